/*
 * Defines a protobuf-net message that wraps a payload, either as a req object or as raw bytes,
 * along with a flag saying whether it is compressed and an optional uncompressed size. The same
 * protobuf encoding also backs .NET ISerializable, so both serialization paths produce identical
 * data. Unknown fields are kept through IExtensible, and a separate enum lists gift actions.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ProtoBuf;

namespace soccer
{
  [Serializable, ProtoContract(Name=@"envelope")]
  public class envelope : IExtensible, ISerializable
  {
    public envelope() {}
    
    private compression_type_enum _compression_type;
    /// <summary>
    /// IsRequired makes protobuf-net always write this field, even at 0 (uncompressed).
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"compression_type", DataFormat = DataFormat.TwosComplement)]
    public compression_type_enum compression_type
    {
      get { return _compression_type; }
      set { _compression_type = value; }
    }
    private req _uncompressed_data = null;
    /// <summary>
    /// A null DefaultValue lets protobuf-net skip the field when it is unset.
    /// </summary>
    [DefaultValue(null)]
    [ProtoMember(2, IsRequired = false, Name=@"uncompressed_data", DataFormat = DataFormat.Default)]
    public req uncompressed_data
    {
      get { return _uncompressed_data; }
      set { _uncompressed_data = value; }
    }
    private byte[] _compressed_data = null;
    [DefaultValue(null)]
    [ProtoMember(3, IsRequired = false, Name=@"compressed_data", DataFormat = DataFormat.Default)]
    public byte[] compressed_data
    {
      get { return _compressed_data; }
      set { _compressed_data = value; }
    }
    private int _uncompressed_size = default(int);
    /// <summary>
    /// Because 0 matches DefaultValue, a size of 0 is not written and reads back as 0.
    /// </summary>
    [DefaultValue(default(int))]
    [ProtoMember(4, IsRequired = false, Name=@"uncompressed_size", DataFormat = DataFormat.TwosComplement)]
    public int uncompressed_size
    {
      get { return _uncompressed_size; }
      set { _uncompressed_size = value; }
    }

    /// <summary>
    /// Runtime deserialization calls this constructor, which merges the protobuf data held in info
    /// into a fresh instance.
    /// </summary>
    protected envelope(SerializationInfo info, StreamingContext context) : this()
    {
      global::ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      global::ProtoBuf.Serializer.Serialize(info, this);
    }

    #region Implementation of IExtensible
    /// <summary>
    /// Holds fields not in this contract so they survive a round trip; it is created only when
    /// createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  
    [ProtoContract(Name=@"compression_type_enum")]
    public enum compression_type_enum
    {
            
      [ProtoEnum(Name=@"uncompressed")]
      uncompressed = 0,
            
      [ProtoEnum(Name=@"compressed")]
      compressed = 1
    }
  
  }
  
  /// <summary>
  /// Values start at 1, so no member equals the enum's default of 0.
  /// </summary>
  [ProtoContract(Name=@"gift_action_type")]
  public enum gift_action_type
  {
        
    [ProtoEnum(Name=@"send_gift")]
    send_gift = 1,
        
    [ProtoEnum(Name=@"send_gift_request")]
    send_gift_request = 2,
        
    [ProtoEnum(Name=@"consume_gift")]
    consume_gift = 3,
        
    [ProtoEnum(Name=@"consume_gift_request")]
    consume_gift_request = 4
  }
  
}
