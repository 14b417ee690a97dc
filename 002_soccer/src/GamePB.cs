/*
 * Defines four protobuf-net message contracts, each made of required scalar fields keyed by fixed
 * tag numbers. Each class can travel two ways: directly through protobuf-net, or through .NET
 * ISerializable, where the protected constructor and GetObjectData hand off to protobuf-net so the
 * same protobuf bytes ride inside a SerializationInfo. Each also keeps an extension buffer, so
 * fields with tags the class does not declare survive a read-then-write round trip.
 */
namespace soccer {
  using System;
  using System.Runtime.Serialization;

  [Serializable, ProtoBuf.ProtoContract(Name = @"product_info")]
  public class product_info : ProtoBuf.IExtensible, ISerializable {
    private int _id;
    private int _quantity;
    /// <summary>
    /// Starts null and is filled lazily by GetExtensionObject; it holds incoming fields whose tags
    /// this class does not declare.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;

    public product_info() { }

    /// <summary>
    /// Tags 1 and 2 are the wire identity, so they must not change or be reused; the Name only
    /// matters for schema output. IsRequired makes the value be written even when it is zero.
    /// TwosComplement is plain varint, so a negative id costs ten bytes.
    /// </summary>
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id; }
      set { _id = value; }
    }

    [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"quantity", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int quantity {
      get { return _quantity; }
      set { _quantity = value; }
    }

    #region ISerializable Members
    /// <summary>
    /// Runs this() first so fields start at their defaults, then Merge overwrites them with the
    /// protobuf payload that GetObjectData stored in info.
    /// </summary>
    protected product_info(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    /// <summary>
    /// Stores the whole protobuf encoding of this object in info rather than one entry per field;
    /// the protected constructor reads it back.
    /// </summary>
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }
    #endregion

    #region IExtensible Members
    /// <summary>
    /// With createIfMissing false and no unknown fields seen, this can return null; with true it
    /// allocates the buffer into extensionObject.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

  }

  [Serializable, ProtoBuf.ProtoContract(Name = @"tier_info")]
  public class tier_info : ProtoBuf.IExtensible, ISerializable {
    private int _id;
    private int _population;
    private ProtoBuf.IExtension extensionObject;

    public tier_info() { }

    [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// The tag layout matches product_info, two varints at tags 1 and 2, so the two messages encode
    /// to identical bytes; only the contract name differs.
    /// </summary>
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"population", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int population {
      get { return _population; }
      set { _population = value; }
    }

    #region ISerializable Members
    protected tier_info(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }
    #endregion

    #region IExtensible Members
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

  }

  [Serializable, ProtoBuf.ProtoContract(Name = @"user_mission_progress")]
  public class user_mission_progress : ProtoBuf.IExtensible, ISerializable {
    private string _user_id;
    private double _progress;
    private ProtoBuf.IExtension extensionObject;

    public user_mission_progress() { }

    /// <summary>
    /// Encoded length-delimited as UTF-8 text, unlike the varint fields around it.
    /// </summary>
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = ProtoBuf.DataFormat.Default)]
    public string user_id {
      get { return _user_id; }
      set { _user_id = value; }
    }

    [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"progress", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public double progress {
      get { return _progress; }
      set { _progress = value; }
    }

    #region ISerializable Members
    /// <summary>
    /// Same bridge as in product_info: this constructor restores from info and GetObjectData stores
    /// into it, both through protobuf-net.
    /// </summary>
    protected user_mission_progress(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }
    #endregion

    #region IExtensible Members
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

  }

  [Serializable, ProtoBuf.ProtoContract(Name = @"mission_timings")]
  public class mission_timings : ProtoBuf.IExtensible, ISerializable {
    private int _mission_id;
    private int _starts_in_s;
    private int _ends_in_s;
    private ProtoBuf.IExtension extensionObject;

    public mission_timings() { }

    /// <summary>
    /// Three required varint fields at tags 1 to 3; a zero starts_in_s or ends_in_s is still
    /// written because IsRequired is set.
    /// </summary>
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"mission_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int mission_id {
      get { return _mission_id; }
      set { _mission_id = value; }
    }

    [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"starts_in_s", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int starts_in_s {
      get { return _starts_in_s; }
      set { _starts_in_s = value; }
    }

    [ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"ends_in_s", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int ends_in_s {
      get { return _ends_in_s; }
      set { _ends_in_s = value; }
    }

    #region ISerializable Members
    protected mission_timings(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }
    #endregion

    #region IExtensible Members
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    #endregion

  }
}
