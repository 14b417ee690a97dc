/*
 * Checks the protobuf-net contracts of the game's messages. Fields survive a serialize and
 * deserialize cycle, required fields reach the wire even at zero, and fields unknown to a contract
 * are carried through. The ISerializable constructor restores the values. RoundTrip rewinds the
 * stream it wrote and reads it back, while Bytes returns the written bytes for exact comparison.
 */
using System.IO;
using System.Runtime.Serialization;
using ProtoBuf;
using soccer;
using Xunit;

public class ProtocolTests
{
    private static T RoundTrip<T>(T message)
    {
        var stream = new MemoryStream();
        Serializer.Serialize(stream, message);
        // Without rewinding, Deserialize would start at the end of the stream and find no bytes to
        // read.
        stream.Position = 0;
        return Serializer.Deserialize<T>(stream);
    }

    private static byte[] Bytes<T>(T message)
    {
        var stream = new MemoryStream();
        Serializer.Serialize(stream, message);
        return stream.ToArray();
    }

    [Fact]
    public void MessagesReadBackEqual()
    {
        var message = new envelope { compression_type = envelope.compression_type_enum.compressed, compressed_data = new byte[] { 1, 2, 3 }, uncompressed_size = 42 };
        var back = RoundTrip(message);
        Assert.Equal(envelope.compression_type_enum.compressed, back.compression_type);
        Assert.Equal(new byte[] { 1, 2, 3 }, back.compressed_data);
        Assert.Equal(42, back.uncompressed_size);

        // The negative quantity checks that signed values come back unchanged.
        var product = RoundTrip(new product_info { id = 7, quantity = -3 });
        Assert.Equal(new[] { 7, -3 }, new[] { product.id, product.quantity });
        Assert.Equal(250, RoundTrip(new tier_info { id = 2, population = 250 }).population);
        Assert.Equal("u1", RoundTrip(new user_mission_progress { user_id = "u1", progress = 5 }).user_id);
        var timings = RoundTrip(new mission_timings { mission_id = 3, starts_in_s = 10, ends_in_s = 20 });
        Assert.Equal(new[] { 3, 10, 20 }, new[] { timings.mission_id, timings.starts_in_s, timings.ends_in_s });
        Assert.Equal(gift_action_type.consume_gift, RoundTrip(new GiftHolder { action = gift_action_type.consume_gift }).action);
    }

    /// <summary>
    /// Wrapping the enum in a contract of its own lets its value go through a round trip as a
    /// single field.
    /// </summary>
    [ProtoContract]
    public class GiftHolder
    {
        [ProtoMember(1)]
        public gift_action_type action { get; set; }
    }

    /// <summary>
    /// Mirrors id and quantity and adds field 9, which WireRules uses as the field product_info
    /// reads as unknown.
    /// </summary>
    [ProtoContract]
    public class product_info_v2
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public int quantity { get; set; }
        [ProtoMember(9)] public string extra { get; set; }
    }

    [Fact]
    public void WireRules()
    {
        // Required fields are written even when zero; uncompressed_size 0 is not.
        Assert.Equal(new byte[] { 0x08, 0x00 }, Bytes(new envelope()));
        Assert.Equal(new byte[] { 0x08, 0x00, 0x10, 0x00 }, Bytes(new product_info()));

        // A field this contract does not know survives a read and a write.
        var stream = new MemoryStream();
        Serializer.Serialize(stream, new product_info_v2 { id = 1, quantity = 2, extra = "kept" });
        stream.Position = 0;
        // Reading as product_info keeps the extra field's bytes, so writing known again emits them
        // and product_info_v2 can read extra back.
        var known = Serializer.Deserialize<product_info>(stream);
        var again = new MemoryStream(Bytes(known));
        Assert.Equal("kept", Serializer.Deserialize<product_info_v2>(again).extra);

        // The ISerializable path rebuilds an equal message.
        var original = new product_info { id = 5, quantity = 9 };
        var info = new SerializationInfo(typeof(product_info), new FormatterConverter());
        ((ISerializable)original).GetObjectData(info, new StreamingContext());
        // The (SerializationInfo, StreamingContext) constructor is non-public, so it is found
        // through reflection.
        var ctor = typeof(product_info).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(SerializationInfo), typeof(StreamingContext) }, null);
        var rebuilt = (product_info)ctor.Invoke(new object[] { info, new StreamingContext() });
        Assert.Equal(new[] { 5, 9 }, new[] { rebuilt.id, rebuilt.quantity });
    }
}
