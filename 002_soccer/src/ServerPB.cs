// The server exchanges' messages, in the style of GamePB.cs.
namespace soccer {
  using System;
  using System.Collections.Generic;
  using System.Runtime.Serialization;

  /// <summary>
  /// The envelope for every exchange in this file: type says which optional members matter, and the
  /// others stay null, 0 or empty. A member that is null, like an unset nested message or string,
  /// is not written to the wire, so a request carries only what its type needs.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name = @"req")]
  public class req : ProtoBuf.IExtensible, ISerializable {
    /// <summary>
    /// Holds fields read from the wire whose tags this contract does not declare; it stays null
    /// until GetExtensionObject is asked with createIfMissing true, which protobuf-net does on
    /// meeting an unknown tag.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// protobuf-net builds instances through this parameterless constructor before filling members
    /// from the wire; the ISerializable constructor chains to it as well.
    /// </summary>
    public req() { }

    /// <summary>
    /// Tag 1 as a plain varint. req_type has no member with value 0, so a new req holds 0 here
    /// until type is set, and that 0 names no kind.
    /// </summary>
    [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public req_type type { get; set; }

    /// <summary>
    /// Tag 2, the nested session payload; only tag numbers travel on the wire, so the Name strings
    /// here can change without affecting decoding while the numbers cannot.
    /// </summary>
    [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"create_session", DataFormat = ProtoBuf.DataFormat.Default)]
    public create_session create_session { get; set; }

    /// <summary>
    /// Tag 3; strings go as length-prefixed UTF-8, and one that was not sent reads back as null
    /// rather than empty.
    /// </summary>
    [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"user_id", DataFormat = ProtoBuf.DataFormat.Default)]
    public string user_id { get; set; }

    [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"fake_avatar_id", DataFormat = ProtoBuf.DataFormat.Default)]
    public string fake_avatar_id { get; set; }

    /// <summary>
    /// Tag 5; false is what the receiver sees both when false was sent and when the field was
    /// omitted, so the two cannot be told apart.
    /// </summary>
    [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"full_profile", DataFormat = ProtoBuf.DataFormat.Default)]
    public bool full_profile { get; set; }

    [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"country_code", DataFormat = ProtoBuf.DataFormat.Default)]
    public string country_code { get; set; }

    [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"pom_id", DataFormat = ProtoBuf.DataFormat.Default)]
    public string pom_id { get; set; }

    /// <summary>
    /// Tag 8, a repeated int written with one tag per element because IsPacked is not set. The list
    /// has no setter, so decoding adds to this instance's list; decoding twice into one object
    /// appends instead of replacing, and an empty list writes nothing.
    /// </summary>
    [ProtoBuf.ProtoMember(8, Name = @"product_ids", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public List<int> product_ids { get; } = new List<int>();

    /// <summary>
    /// Tag 9, the user_data message defined below, whose counters UIUserDataContent.FillData shows.
    /// </summary>
    [ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"user_data", DataFormat = ProtoBuf.DataFormat.Default)]
    public user_data user_data { get; set; }

    /// <summary>
    /// Tags 10 to 12 hold the seasonal leaderboard messages defined later in this file; each is
    /// null unless the sender filled it.
    /// </summary>
    [ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"seasonal_leaderboard_response", DataFormat = ProtoBuf.DataFormat.Default)]
    public seasonal_leaderboard_response seasonal_leaderboard_response { get; set; }

    [ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"seasonal_leaderboard_result", DataFormat = ProtoBuf.DataFormat.Default)]
    public seasonal_leaderboard_result seasonal_leaderboard_result { get; set; }

    [ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"seasonal_leaderboard_country_result", DataFormat = ProtoBuf.DataFormat.Default)]
    public seasonal_leaderboard_country_result seasonal_leaderboard_country_result { get; set; }

    /// <summary>
    /// Tag 13, a repeated message: each product_info is written as its own length-delimited entry;
    /// like product_ids, the list is never null.
    /// </summary>
    [ProtoBuf.ProtoMember(13, Name = @"products", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<product_info> products { get; } = new List<product_info>();

    /// <summary>
    /// Tag 14, a count as plain varint; 0 is both the starting count and the value read when the
    /// field is absent.
    /// </summary>
    [ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"attempt_count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int attempt_count { get; set; }

    [ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"free_ticket_available", DataFormat = ProtoBuf.DataFormat.Default)]
    public bool free_ticket_available { get; set; }

    /// <summary>
    /// Tag 16, the chat_message_notification message below, with the user and chat ids.
    /// </summary>
    [ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"chat_message_notification", DataFormat = ProtoBuf.DataFormat.Default)]
    public chat_message_notification chat_message_notification { get; set; }

    /// <summary>
    /// Tag 17, a string that is null when no error was sent; setting it does not clear the other
    /// members, so a reply can carry an error alongside a payload.
    /// </summary>
    [ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"error", DataFormat = ProtoBuf.DataFormat.Default)]
    public string error { get; set; }

    /// <summary>What a req asks or answers; a reply carries the type of its request.</summary>
    [ProtoBuf.ProtoContract(Name = @"req_type")]
    public enum req_type {
      /// <summary>
      /// Members start at 1, and the wire carries only these numbers, so renumbering a member
      /// changes what the other side decodes.
      /// </summary>
      [ProtoBuf.ProtoEnum(Name = @"create_session")]
      create_session = 1,
      [ProtoBuf.ProtoEnum(Name = @"user_data")]
      user_data = 2,
      [ProtoBuf.ProtoEnum(Name = @"seasonal_leaderboard")]
      seasonal_leaderboard = 3,
      [ProtoBuf.ProtoEnum(Name = @"seasonal_leaderboard_country")]
      seasonal_leaderboard_country = 4,
      [ProtoBuf.ProtoEnum(Name = @"special_event_entry")]
      special_event_entry = 5,
      [ProtoBuf.ProtoEnum(Name = @"special_event_award")]
      special_event_award = 6,
      [ProtoBuf.ProtoEnum(Name = @"pom_bag")]
      pom_bag = 7,
      [ProtoBuf.ProtoEnum(Name = @"chat_message")]
      chat_message = 8
    }

    /// <summary>
    /// Rebuilds a req from a SerializationInfo: this() runs first, and the list initializers with
    /// it, so Merge reads the protobuf bytes stored in info into an instance whose lists already
    /// exist and appends to them.
    /// </summary>
    protected req(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    /// <summary>
    /// Writes this object as its protobuf encoding into info, so a formatter that goes through
    /// ISerializable stores the protobuf form rather than the individual properties.
    /// </summary>
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }

    /// <summary>
    /// Explicit IExtensible member used by protobuf-net: the field goes by ref so Extensible can
    /// create the store into it when createIfMissing is true, and return the existing store, or
    /// none, otherwise.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// A friend reference carrying one user id; create_session.friends holds a list of them.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name = @"friend_info")]
  public class friend_info : ProtoBuf.IExtensible, ISerializable {
    private ProtoBuf.IExtension extensionObject;

    public friend_info() { }

    [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"user_id", DataFormat = ProtoBuf.DataFormat.Default)]
    public string user_id { get; set; }

    protected friend_info(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Declares no members: any fields a sender puts in it are kept in the extension store, and
  /// serializing the object writes those stored fields back out.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name = @"user_info_update")]
  public class user_info_update : ProtoBuf.IExtensible, ISerializable {
    private ProtoBuf.IExtension extensionObject;

    public user_info_update() { }

    protected user_info_update(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Carried in req tag 16: which user and which chat a message notice concerns.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name = @"chat_message_notification")]
  public class chat_message_notification : ProtoBuf.IExtensible, ISerializable {
    private ProtoBuf.IExtension extensionObject;

    public chat_message_notification() { }

    [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"user_id", DataFormat = ProtoBuf.DataFormat.Default)]
    public string user_id { get; set; }

    /// <summary>
    /// Tag 2, a plain varint: a negative chat_id would take ten bytes, since int32 values are
    /// sign-extended to 64 bits on the wire.
    /// </summary>
    [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"chat_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int chat_id { get; set; }

    protected chat_message_notification(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// The session-opening payload of req tag 2: identity, progress, currencies, owned products,
  /// friends and equipped customizations in one message.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name = @"create_session")]
  public class create_session : ProtoBuf.IExtensible, ISerializable {
    private ProtoBuf.IExtension extensionObject;

    public create_session() { }

    /// <summary>
    /// Tag 1; realm_enum declares only email = 1, so any other number, including the 0 of an unset
    /// realm, names no member.
    /// </summary>
    [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"realm", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public realm_enum realm { get; set; }

    [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"user_name", DataFormat = ProtoBuf.DataFormat.Default)]
    public string user_name { get; set; }

    [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"user_id", DataFormat = ProtoBuf.DataFormat.Default)]
    public string user_id { get; set; }

    [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"display_name", DataFormat = ProtoBuf.DataFormat.Default)]
    public string display_name { get; set; }

    [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"country_code", DataFormat = ProtoBuf.DataFormat.Default)]
    public string country_code { get; set; }

    /// <summary>
    /// Tags 6 and 7, level and xp as plain varints; both read as 0 when not sent.
    /// </summary>
    [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int level { get; set; }

    [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"xp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int xp { get; set; }

    /// <summary>
    /// Tags 8, 11 and 12 are repeated messages with getter-only lists that start empty and are
    /// filled in place during decoding.
    /// </summary>
    [ProtoBuf.ProtoMember(8, Name = @"products", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<product_info> products { get; } = new List<product_info>();

    /// <summary>
    /// Tags 9 and 10, the two currency balances as signed ints; a value of 0 and an absent field
    /// read the same.
    /// </summary>
    [ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"hard_currency", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int hard_currency { get; set; }

    [ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"soft_currency", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int soft_currency { get; set; }

    [ProtoBuf.ProtoMember(11, Name = @"friends", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<friend_info> friends { get; } = new List<friend_info>();

    [ProtoBuf.ProtoMember(12, Name = @"equipped_items", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<customization_info> equipped_items { get; } = new List<customization_info>();

    [ProtoBuf.ProtoContract(Name = @"realm_enum")]
    public enum realm_enum {
      [ProtoBuf.ProtoEnum(Name = @"email")]
      email = 1
    }

    protected create_session(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// The user's record: the profile popup's UIUserDataContent.FillData prints matches_played,
  /// matches_won, winnings and last_match_score, each with ToString.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name = @"user_data")]
  public class user_data : ProtoBuf.IExtensible, ISerializable {
    private ProtoBuf.IExtension extensionObject;

    public user_data() { }

    [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"user_id", DataFormat = ProtoBuf.DataFormat.Default)]
    public string user_id { get; set; }

    [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"display_name", DataFormat = ProtoBuf.DataFormat.Default)]
    public string display_name { get; set; }

    [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"country_code", DataFormat = ProtoBuf.DataFormat.Default)]
    public string country_code { get; set; }

    [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int level { get; set; }

    /// <summary>
    /// Tag 5, a list of product_info entries under the name cups; it starts empty, never null.
    /// </summary>
    [ProtoBuf.ProtoMember(5, Name = @"cups", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<product_info> cups { get; } = new List<product_info>();

    /// <summary>
    /// Tag 6 reuses the name equipped_items, but here as a list of customization_info, each of
    /// which has its own string equipped_items.
    /// </summary>
    [ProtoBuf.ProtoMember(6, Name = @"equipped_items", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<customization_info> equipped_items { get; } = new List<customization_info>();

    [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"matches_played", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int matches_played { get; set; }

    [ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"matches_won", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int matches_won { get; set; }

    /// <summary>
    /// Tag 9, unsigned 64-bit; as a varint any value up to ulong.MaxValue fits in ten bytes, and
    /// FillData prints it in full.
    /// </summary>
    [ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"winnings", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public ulong winnings { get; set; }

    [ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"last_match_score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int last_match_score { get; set; }

    /// <summary>
    /// Tag 11, an int with no unit given in the contract.
    /// </summary>
    [ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"last_gameplay", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int last_gameplay { get; set; }

    protected user_data(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// One slot's customization: slot_id picks the slot and equipped_items is a single string here,
  /// unlike the list of the same name in user_data and create_session.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name = @"customization_info")]
  public class customization_info : ProtoBuf.IExtensible, ISerializable {
    private ProtoBuf.IExtension extensionObject;

    public customization_info() { }

    [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"slot_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int slot_id { get; set; }

    [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"equipped_items", DataFormat = ProtoBuf.DataFormat.Default)]
    public string equipped_items { get; set; }

    protected customization_info(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// One player's row in a seasonal leaderboard: identity and country, level, rank and winnings.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name = @"leaderboard_entry")]
  public class leaderboard_entry : ProtoBuf.IExtensible, ISerializable {
    private ProtoBuf.IExtension extensionObject;

    public leaderboard_entry() { }

    [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"user_id", DataFormat = ProtoBuf.DataFormat.Default)]
    public string user_id { get; set; }

    [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"display_name", DataFormat = ProtoBuf.DataFormat.Default)]
    public string display_name { get; set; }

    [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"country_code", DataFormat = ProtoBuf.DataFormat.Default)]
    public string country_code { get; set; }

    /// <summary>
    /// Tag 4, a string id, null when not sent.
    /// </summary>
    [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"facebook_id", DataFormat = ProtoBuf.DataFormat.Default)]
    public string facebook_id { get; set; }

    [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int level { get; set; }

    /// <summary>
    /// Tag 6, unsigned, so an absent rank and rank 0 both read as 0.
    /// </summary>
    [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public uint rank { get; set; }

    [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"winnings", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public ulong winnings { get; set; }

    protected leaderboard_entry(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// One country's row, read by WclCountryRankItem: rank and winnings are printed with ToString,
  /// and country_code looks up both the flag sprite and the localized name.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name = @"leaderboard_country_entry")]
  public class leaderboard_country_entry : ProtoBuf.IExtensible, ISerializable {
    private ProtoBuf.IExtension extensionObject;

    public leaderboard_country_entry() { }

    [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"country_code", DataFormat = ProtoBuf.DataFormat.Default)]
    public string country_code { get; set; }

    [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public uint rank { get; set; }

    [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"winnings", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public ulong winnings { get; set; }

    protected leaderboard_country_entry(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// An award paid at the end of a season: type says which currency amount is in.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name = @"leaderboard_award")]
  public class leaderboard_award : ProtoBuf.IExtensible, ISerializable {
    private ProtoBuf.IExtension extensionObject;

    public leaderboard_award() { }

    /// <summary>
    /// Tag 1; result_type has no 0 member, so an award without a type holds 0, which is neither
    /// cash nor coins.
    /// </summary>
    [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public result_type type { get; set; }

    /// <summary>
    /// Tag 2, unsigned 64-bit amount in the currency that type names.
    /// </summary>
    [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"amount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public ulong amount { get; set; }

    [ProtoBuf.ProtoContract(Name = @"result_type")]
    public enum result_type {
      [ProtoBuf.ProtoEnum(Name = @"RESULT_TYPE_CASH")]
      RESULT_TYPE_CASH = 1,
      [ProtoBuf.ProtoEnum(Name = @"RESULT_TYPE_COINS")]
      RESULT_TYPE_COINS = 2
    }

    protected leaderboard_award(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// The season's outcome for the user (req tag 11): the award and the user's final leaderboard
  /// row, each a nested message that may be null.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name = @"seasonal_leaderboard_result")]
  public class seasonal_leaderboard_result : ProtoBuf.IExtensible, ISerializable {
    private ProtoBuf.IExtension extensionObject;

    public seasonal_leaderboard_result() { }

    [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"award", DataFormat = ProtoBuf.DataFormat.Default)]
    public leaderboard_award award { get; set; }

    [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"user_leaderboard", DataFormat = ProtoBuf.DataFormat.Default)]
    public leaderboard_entry user_leaderboard { get; set; }

    protected seasonal_leaderboard_result(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// A country's season outcome (req tag 12): the country code and the list of its top contributors
  /// as leaderboard rows.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name = @"seasonal_leaderboard_country_result")]
  public class seasonal_leaderboard_country_result : ProtoBuf.IExtensible, ISerializable {
    private ProtoBuf.IExtension extensionObject;

    public seasonal_leaderboard_country_result() { }

    [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"country_code", DataFormat = ProtoBuf.DataFormat.Default)]
    public string country_code { get; set; }

    /// <summary>
    /// Tag 2; each leaderboard_entry is a full row, so every contributor can carry name, country,
    /// rank and winnings.
    /// </summary>
    [ProtoBuf.ProtoMember(2, Name = @"top_contributors", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<leaderboard_entry> top_contributors { get; } = new List<leaderboard_entry>();

    protected seasonal_leaderboard_country_result(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// The leaderboard state sent in req tag 10: registration data, the user's own row, the country
  /// rows, and when to ask again.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name = @"seasonal_leaderboard_response")]
  public class seasonal_leaderboard_response : ProtoBuf.IExtensible, ISerializable {
    private ProtoBuf.IExtension extensionObject;

    public seasonal_leaderboard_response() { }

    [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"seasonal_leaderboard_registration_data", DataFormat = ProtoBuf.DataFormat.Default)]
    public seasonal_leaderboard_registration_data seasonal_leaderboard_registration_data { get; set; }

    [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"user_leaderboard", DataFormat = ProtoBuf.DataFormat.Default)]
    public leaderboard_entry user_leaderboard { get; set; }

    /// <summary>
    /// Tag 3, the country rows in the order they arrive; the list starts empty and is filled in
    /// place.
    /// </summary>
    [ProtoBuf.ProtoMember(3, Name = @"country_leaderboard", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<leaderboard_country_entry> country_leaderboard { get; } = new List<leaderboard_country_entry>();

    /// <summary>
    /// Tag 4, seconds as an int; an absent field reads as 0, the same as a sent 0, so the receiver
    /// cannot tell "update now" from "not sent".
    /// </summary>
    [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"secs_to_next_update", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int secs_to_next_update { get; set; }

    protected seasonal_leaderboard_response(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Registration data for a season, holding just the leaderboard's string id.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name = @"seasonal_leaderboard_registration_data")]
  public class seasonal_leaderboard_registration_data : ProtoBuf.IExtensible, ISerializable {
    private ProtoBuf.IExtension extensionObject;

    public seasonal_leaderboard_registration_data() { }

    [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"seasonal_leaderboard_id", DataFormat = ProtoBuf.DataFormat.Default)]
    public string seasonal_leaderboard_id { get; set; }

    protected seasonal_leaderboard_registration_data(SerializationInfo info, StreamingContext context) : this() {
      ProtoBuf.Serializer.Merge(info, this);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      ProtoBuf.Serializer.Serialize(info, this);
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
