/*
 * Holds the fight protocol's messages as protobuf-net classes: the room info sent when loading
 * starts, single player commands grouped into per-frame rounds, lists of resent rounds, and the
 * end-of-fight report with its player and answer records and the reply to it. Every optional
 * scalar keeps a nullable backing field, so an absent value reads as a default yet is not written.
 * A Specified property, a ShouldSerialize method and a Reset method show that presence to the
 * serializer and to callers. Repeated fields are get-only lists that the serializer fills, and
 * each class keeps an extension object for fields it has no member for.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.lormenia.game.protobuf.data
{
  /// <summary>
  /// What a client needs to load the fight.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"pbFightInfo")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbFightInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net builds the object with this constructor and then sets each member it finds on
    /// the wire, so any field the sender left out keeps its initial state.
    /// </summary>
    public pbFightInfo() {}

    // The room's members, each with the fight info it entered the room with.
    private readonly global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbRoomInfo> _players = new global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbRoomInfo>();
    /// <summary>
    /// Repeated field 1 holds one length-delimited pbRoomInfo record per element. Reading appends
    /// each record to this list in wire order, and an empty list writes no bytes, so a message with
    /// no players reads back as an empty list rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"players", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbRoomInfo> players
    {
      // There is only a getter, so callers fill the list with Add or AddRange instead of assigning
      // a new one.
      get { return _players; }
    }

    /// <summary>
    /// The serializer keeps fields whose numbers this class has no member for in this object, so
    /// writing the object again carries them along. The object is created only when
    /// GetExtensionObject is called with createIfMissing set to true.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Sent with ENTERFIGHTROOMLOADING when the room starts loading.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"pbKcpFightInfo")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbKcpFightInfo : global::ProtoBuf.IExtensible
  {
    public pbKcpFightInfo() {}

    /// <summary>
    /// A message-typed field has no nullable wrapper and no Specified pair. Null is both its
    /// default and its absent state, as DefaultValue(null) tells the serializer, so a null value is
    /// not written and an absent field reads back as null.
    /// </summary>
    private com.lormenia.game.protobuf.data.pbFightInfo _fight_info = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fight_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public com.lormenia.game.protobuf.data.pbFightInfo fight_info
    {
      // Readers check this for null before using players, because a message without field 1 leaves
      // it null.
      get { return _fight_info; }
      set { _fight_info = value; }
    }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// One player command of a fight.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"pbFightCmd")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbFightCmd : global::ProtoBuf.IExtensible
  {
    public pbFightCmd() {}

    /// <summary>
    /// The int? backing is what separates an unset id from a real 0. The getter folds both to 0,
    /// and only user_idSpecified can tell them apart.
    /// </summary>
    private int? _user_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int user_id
    {
      get { return _user_id ?? default(int); }
      set { _user_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool user_idSpecified
    {
      get { return _user_id != null; }
      // The setter acts only when the requested state differs from the current one. Setting true
      // while unset stores this.user_id, which is 0, so the field becomes present with the value
      // 0. Setting false while set stores null. Setting true while the value is already 7 leaves
      // 7.
      set { if (value == (_user_id == null)) _user_id = value ? this.user_id : (int?) null; }
    }
    /// <summary>
    /// protobuf-net finds ShouldSerializeuser_id and Resetuser_id by name. The first decides
    /// whether field 1 is written and the second clears it; both go through the Specified property.
    /// </summary>
    private bool ShouldSerializeuser_id() { return user_idSpecified; }
    private void Resetuser_id() { user_idSpecified = false; }

    // A NetActionType value.
    private int? _cmd_id;
    /// <summary>
    /// Field 2 is written as a plain varint with key byte (2 &lt;&lt; 3) | 0 = 0x10. In the
    /// TwosComplement format a negative value takes ten bytes, while a value under 128 takes one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cmd_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cmd_id
    {
      get { return _cmd_id ?? default(int); }
      set { _cmd_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool cmd_idSpecified
    {
      get { return _cmd_id != null; }
      set { if (value == (_cmd_id == null)) _cmd_id = value ? this.cmd_id : (int?) null; }
    }
    private bool ShouldSerializecmd_id() { return cmd_idSpecified; }
    /// <summary>
    /// Reset clears field 2 by storing null; after that cmd_id reads 0 and is left out of the next
    /// write.
    /// </summary>
    private void Resetcmd_id() { cmd_idSpecified = false; }

    // Set by the server: the frame of the round carrying the command.
    private int? _frame;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"frame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int frame
    {
      // The getter gives 0 while the field is unset, so a command that has carried no frame yet
      // reads as frame 0; frameSpecified shows whether a frame was actually set.
      get { return _frame ?? default(int); }
      set { _frame = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool frameSpecified
    {
      get { return _frame != null; }
      set { if (value == (_frame == null)) _frame = value ? this.frame : (int?) null; }
    }
    private bool ShouldSerializeframe() { return frameSpecified; }
    private void Resetframe() { frameSpecified = false; }

    private int? _actor_id;
    /// <summary>
    /// Field 4 uses key byte (4 &lt;&lt; 3) | 0 = 0x20. Like every int field in these messages, it
    /// is written only while its Specified flag is true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"actor_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int actor_id
    {
      get { return _actor_id ?? default(int); }
      set { _actor_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool actor_idSpecified
    {
      get { return _actor_id != null; }
      set { if (value == (_actor_id == null)) _actor_id = value ? this.actor_id : (int?) null; }
    }
    private bool ShouldSerializeactor_id() { return actor_idSpecified; }
    private void Resetactor_id() { actor_idSpecified = false; }

    // The action's own parameters.
    private byte[] _data;
    /// <summary>
    /// Field 5 is length-delimited: the key (5 &lt;&lt; 3) | 2 = 0x2A, then the byte count, then
    /// the bytes. So an array of 3 bytes takes 5 bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] data
    {
      // Unlike the int fields, data has no fallback: an unset value reads as null, and the setter
      // keeps the caller's array itself rather than a copy.
      get { return _data ?? null; }
      set { _data = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool dataSpecified
    {
      get { return _data != null; }
      // Setting dataSpecified true while unset stores this.data, which is still null, so nothing
      // changes and the field stays absent. Only assigning an array makes it present, and setting
      // the flag false drops the array.
      set { if (value == (_data == null)) _data = value ? this.data : (byte[]) null; }
    }
    private bool ShouldSerializedata() { return dataSpecified; }
    private void Resetdata() { dataSpecified = false; }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract(Name=@"pbFightRound")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbFightRound : global::ProtoBuf.IExtensible
  {
    public pbFightRound() {}

    // Server frames count up from 1, one every 50 ms.
    private int? _frame;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"frame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int frame
    {
      // frame is optional like every scalar here; a round whose frame was not written reads as 0
      // and reports frameSpecified as false.
      get { return _frame ?? default(int); }
      set { _frame = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool frameSpecified
    {
      get { return _frame != null; }
      set { if (value == (_frame == null)) _frame = value ? this.frame : (int?) null; }
    }
    /// <summary>
    /// When frameSpecified is false, ShouldSerializeframe returns false, so a round without a frame
    /// is written with its command list only.
    /// </summary>
    private bool ShouldSerializeframe() { return frameSpecified; }
    private void Resetframe() { frameSpecified = false; }

    // The commands the server received during the frame, in the order received.
    private readonly global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbFightCmd> _cmds = new global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbFightCmd>();
    /// <summary>
    /// Repeated field 2: each pbFightCmd is its own length-delimited record, written in list order
    /// and appended in that order when read, so the list keeps the order the sender built. A frame
    /// with no commands still reads as an empty list, not null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"cmds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbFightCmd> cmds
    {
      get { return _cmds; }
    }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Rounds resent on request, in frame order.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"pbFightRoundList")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbFightRoundList : global::ProtoBuf.IExtensible
  {
    public pbFightRoundList() {}

    /// <summary>
    /// Repeated field 1 holds pbFightRound records, and the serializer keeps list order on both
    /// sides. Any frame order comes only from how the sender filled the list; nothing here sorts or
    /// checks it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbFightRound> _rounds = new global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbFightRound>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rounds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbFightRound> rounds
    {
      get { return _rounds; }
    }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// A client's report of the end of the fight.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"pbFightOverReq")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbFightOverReq : global::ProtoBuf.IExtensible
  {
    public pbFightOverReq() {}

    /// <summary>
    /// Field 1 is a length-prefixed UTF-8 string. The getter never returns null, so
    /// lesson_idSpecified is the only way to learn whether the sender set it.
    /// </summary>
    private string _lesson_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"lesson_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string lesson_id
    {
      get { return _lesson_id ?? ""; }
      set { _lesson_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool lesson_idSpecified
    {
      get { return _lesson_id != null; }
      // For strings, setting the flag true while unset stores the getter's fallback, so the field
      // becomes present and will be written. This differs from the byte array, whose fallback is
      // null.
      set { if (value == (_lesson_id == null)) _lesson_id = value ? this.lesson_id : (string) null; }
    }
    private bool ShouldSerializelesson_id() { return lesson_idSpecified; }
    private void Resetlesson_id() { lesson_idSpecified = false; }

    private int? _team_a;
    /// <summary>
    /// team_a is field 2 and team_b is field 4, with their names as fields 3 and 5. Each of the
    /// four has its own flag, so a report may carry a team name without its number, or the reverse.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"team_a", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int team_a
    {
      get { return _team_a ?? default(int); }
      set { _team_a = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool team_aSpecified
    {
      get { return _team_a != null; }
      // Setting team_aSpecified true while unset stores 0 and makes field 2 present, so the report
      // then carries team 0 instead of leaving the team out.
      set { if (value == (_team_a == null)) _team_a = value ? this.team_a : (int?) null; }
    }
    private bool ShouldSerializeteam_a() { return team_aSpecified; }
    private void Resetteam_a() { team_aSpecified = false; }

    private string _team_a_name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"team_a_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string team_a_name
    {
      get { return _team_a_name ?? ""; }
      set { _team_a_name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool team_a_nameSpecified
    {
      get { return _team_a_name != null; }
      set { if (value == (_team_a_name == null)) _team_a_name = value ? this.team_a_name : (string) null; }
    }
    private bool ShouldSerializeteam_a_name() { return team_a_nameSpecified; }
    private void Resetteam_a_name() { team_a_nameSpecified = false; }

    private int? _team_b;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"team_b", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int team_b
    {
      get { return _team_b ?? default(int); }
      set { _team_b = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool team_bSpecified
    {
      get { return _team_b != null; }
      set { if (value == (_team_b == null)) _team_b = value ? this.team_b : (int?) null; }
    }
    private bool ShouldSerializeteam_b() { return team_bSpecified; }
    private void Resetteam_b() { team_bSpecified = false; }

    private string _team_b_name;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"team_b_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string team_b_name
    {
      get { return _team_b_name ?? ""; }
      set { _team_b_name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool team_b_nameSpecified
    {
      get { return _team_b_name != null; }
      set { if (value == (_team_b_name == null)) _team_b_name = value ? this.team_b_name : (string) null; }
    }
    private bool ShouldSerializeteam_b_name() { return team_b_nameSpecified; }
    private void Resetteam_b_name() { team_b_nameSpecified = false; }

    // 1 team A, 2 team B, 3 a draw.
    private int? _winner;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"winner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int winner
    {
      // An absent winner reads as 0, which is none of 1, 2 or 3; winnerSpecified tells an absent
      // winner apart from one sent as 0.
      get { return _winner ?? default(int); }
      set { _winner = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool winnerSpecified
    {
      get { return _winner != null; }
      set { if (value == (_winner == null)) _winner = value ? this.winner : (int?) null; }
    }
    private bool ShouldSerializewinner() { return winnerSpecified; }
    private void Resetwinner() { winnerSpecified = false; }

    private readonly global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.PlayerResult> _players = new global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.PlayerResult>();
    /// <summary>
    /// Repeated field 7 holds PlayerResult records. Lists carry no Specified flag, so an empty list
    /// and a missing field read back the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"players", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.PlayerResult> players
    {
      get { return _players; }
    }

    private readonly global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.AnswerResult> _answers = new global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.AnswerResult>();
    /// <summary>
    /// Repeated field 8 holds AnswerResult records and is independent of players. Nothing in this
    /// class pairs an entry here with one in players beyond the sid that each record holds.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"answers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.AnswerResult> answers
    {
      get { return _answers; }
    }

    private int? _game_id;
    /// <summary>
    /// Field 9 still fits a one-byte key, (9 &lt;&lt; 3) | 0 = 72; tags of 16 and up would need a
    /// two-byte key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"game_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int game_id
    {
      get { return _game_id ?? default(int); }
      set { _game_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool game_idSpecified
    {
      get { return _game_id != null; }
      // Clearing game_idSpecified sets the backing value to null, so the id is dropped from the
      // next write and reads back as 0.
      set { if (value == (_game_id == null)) _game_id = value ? this.game_id : (int?) null; }
    }
    private bool ShouldSerializegame_id() { return game_idSpecified; }
    private void Resetgame_id() { game_idSpecified = false; }

    /// <summary>
    /// This is kept apart from the nested records: each PlayerResult and AnswerResult holds its own
    /// extension object for the fields it lacks.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract(Name=@"pbFightOverAck")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbFightOverAck : global::ProtoBuf.IExtensible
  {
    public pbFightOverAck() {}

    // The winner of the report it answers.
    private int? _winner;
    /// <summary>
    /// Here winner is field 1, while pbFightOverReq carries winner as field 6. Tags belong to each
    /// message, so the reply has to be read with this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"winner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int winner
    {
      get { return _winner ?? default(int); }
      set { _winner = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool winnerSpecified
    {
      get { return _winner != null; }
      set { if (value == (_winner == null)) _winner = value ? this.winner : (int?) null; }
    }
    private bool ShouldSerializewinner() { return winnerSpecified; }
    /// <summary>
    /// Resetwinner clears the reply's winner through winnerSpecified, which leaves the getter at 0.
    /// </summary>
    private void Resetwinner() { winnerSpecified = false; }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract(Name=@"PlayerResult")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class PlayerResult : global::ProtoBuf.IExtensible
  {
    public PlayerResult() {}

    private int? _sid;
    /// <summary>
    /// Each field of this record is an optional int with a one-byte key; an absent one reads as 0,
    /// and its Specified flag reads false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sid
    {
      get { return _sid ?? default(int); }
      set { _sid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool sidSpecified
    {
      get { return _sid != null; }
      set { if (value == (_sid == null)) _sid = value ? this.sid : (int?) null; }
    }
    private bool ShouldSerializesid() { return sidSpecified; }
    private void Resetsid() { sidSpecified = false; }

    private int? _right_sum;
    /// <summary>
    /// right_sum and wrong_sum are fields 2 and 3 and are set separately. Nothing in the class
    /// keeps them in step with score or with the word lists of AnswerResult.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"right_sum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int right_sum
    {
      get { return _right_sum ?? default(int); }
      set { _right_sum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool right_sumSpecified
    {
      get { return _right_sum != null; }
      set { if (value == (_right_sum == null)) _right_sum = value ? this.right_sum : (int?) null; }
    }
    private bool ShouldSerializeright_sum() { return right_sumSpecified; }
    private void Resetright_sum() { right_sumSpecified = false; }

    private int? _wrong_sum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"wrong_sum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wrong_sum
    {
      get { return _wrong_sum ?? default(int); }
      set { _wrong_sum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool wrong_sumSpecified
    {
      get { return _wrong_sum != null; }
      set { if (value == (_wrong_sum == null)) _wrong_sum = value ? this.wrong_sum : (int?) null; }
    }
    private bool ShouldSerializewrong_sum() { return wrong_sumSpecified; }
    private void Resetwrong_sum() { wrong_sumSpecified = false; }

    private int? _score;
    /// <summary>
    /// score is field 4, with key byte 0x20. A negative score, which the int type allows, would
    /// take ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int score
    {
      get { return _score ?? default(int); }
      set { _score = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool scoreSpecified
    {
      get { return _score != null; }
      set { if (value == (_score == null)) _score = value ? this.score : (int?) null; }
    }
    private bool ShouldSerializescore() { return scoreSpecified; }
    private void Resetscore() { scoreSpecified = false; }

    private int? _bp_cur;
    /// <summary>
    /// bp_cur and game_cur are fields 5 and 6, with key bytes (5 &lt;&lt; 3) = 0x28 and (6 &lt;&lt;
    /// 3) = 0x30.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"bp_cur", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bp_cur
    {
      get { return _bp_cur ?? default(int); }
      set { _bp_cur = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool bp_curSpecified
    {
      get { return _bp_cur != null; }
      set { if (value == (_bp_cur == null)) _bp_cur = value ? this.bp_cur : (int?) null; }
    }
    private bool ShouldSerializebp_cur() { return bp_curSpecified; }
    private void Resetbp_cur() { bp_curSpecified = false; }

    private int? _game_cur;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"game_cur", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int game_cur
    {
      get { return _game_cur ?? default(int); }
      set { _game_cur = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool game_curSpecified
    {
      get { return _game_cur != null; }
      set { if (value == (_game_cur == null)) _game_cur = value ? this.game_cur : (int?) null; }
    }
    private bool ShouldSerializegame_cur() { return game_curSpecified; }
    private void Resetgame_cur() { game_curSpecified = false; }

    // 1 team A, 2 team B.
    private int? _team;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int team
    {
      // An absent team reads as 0, which is neither 1 nor 2, so teamSpecified shows a record whose
      // team was not sent.
      get { return _team ?? default(int); }
      set { _team = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool teamSpecified
    {
      get { return _team != null; }
      set { if (value == (_team == null)) _team = value ? this.team : (int?) null; }
    }
    private bool ShouldSerializeteam() { return teamSpecified; }
    private void Resetteam() { teamSpecified = false; }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract(Name=@"AnswerResult")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class AnswerResult : global::ProtoBuf.IExtensible
  {
    public AnswerResult() {}

    private int? _sid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sid
    {
      get { return _sid ?? default(int); }
      set { _sid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool sidSpecified
    {
      get { return _sid != null; }
      set { if (value == (_sid == null)) _sid = value ? this.sid : (int?) null; }
    }
    private bool ShouldSerializesid() { return sidSpecified; }
    private void Resetsid() { sidSpecified = false; }

    private int? _score;
    /// <summary>
    /// score and total_score are fields 2 and 3, stored separately. The class derives neither from
    /// the other, and each is written only when its own flag is set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int score
    {
      get { return _score ?? default(int); }
      set { _score = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool scoreSpecified
    {
      get { return _score != null; }
      set { if (value == (_score == null)) _score = value ? this.score : (int?) null; }
    }
    private bool ShouldSerializescore() { return scoreSpecified; }
    private void Resetscore() { scoreSpecified = false; }

    private int? _total_score;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"total_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_score
    {
      get { return _total_score ?? default(int); }
      set { _total_score = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool total_scoreSpecified
    {
      get { return _total_score != null; }
      set { if (value == (_total_score == null)) _total_score = value ? this.total_score : (int?) null; }
    }
    private bool ShouldSerializetotal_score() { return total_scoreSpecified; }
    private void Resettotal_score() { total_scoreSpecified = false; }

    private int? _level;
    /// <summary>
    /// level is field 4 and reads as 0 when absent, like the other ints.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level ?? default(int); }
      set { _level = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool levelSpecified
    {
      get { return _level != null; }
      set { if (value == (_level == null)) _level = value ? this.level : (int?) null; }
    }
    private bool ShouldSerializelevel() { return levelSpecified; }
    private void Resetlevel() { levelSpecified = false; }

    private readonly global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.AnswerResult.Word> _right = new global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.AnswerResult.Word>();
    /// <summary>
    /// Repeated fields 5 and 6 both hold AnswerResult.Word records. Because the same class serves
    /// both, the list an entry sits in is what sets it apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"right", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.AnswerResult.Word> right
    {
      get { return _right; }
    }

    private readonly global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.AnswerResult.Word> _wrong = new global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.AnswerResult.Word>();
    [global::ProtoBuf.ProtoMember(6, Name=@"wrong", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.AnswerResult.Word> wrong
    {
      get { return _wrong; }
    }

    private string _book;
    /// <summary>
    /// book is a string (field 7) whose getter never returns null, while chapter and section are
    /// ints (fields 8 and 9) that read as 0 when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"book", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string book
    {
      get { return _book ?? ""; }
      set { _book = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool bookSpecified
    {
      get { return _book != null; }
      set { if (value == (_book == null)) _book = value ? this.book : (string) null; }
    }
    private bool ShouldSerializebook() { return bookSpecified; }
    private void Resetbook() { bookSpecified = false; }

    private int? _chapter;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"chapter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chapter
    {
      get { return _chapter ?? default(int); }
      set { _chapter = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool chapterSpecified
    {
      get { return _chapter != null; }
      set { if (value == (_chapter == null)) _chapter = value ? this.chapter : (int?) null; }
    }
    private bool ShouldSerializechapter() { return chapterSpecified; }
    private void Resetchapter() { chapterSpecified = false; }

    private int? _section;
    /// <summary>
    /// section is field 9; the class does not require chapter when section is set, nor the reverse.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"section", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int section
    {
      get { return _section ?? default(int); }
      set { _section = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool sectionSpecified
    {
      get { return _section != null; }
      set { if (value == (_section == null)) _section = value ? this.section : (int?) null; }
    }
    private bool ShouldSerializesection() { return sectionSpecified; }
    private void Resetsection() { sectionSpecified = false; }

    private string _time;
    /// <summary>
    /// time travels as text, as field 10 with key byte (10 &lt;&lt; 3) | 2 = 82. Nothing here
    /// parses it, so its format is whatever the sender wrote.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string time
    {
      get { return _time ?? ""; }
      set { _time = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool timeSpecified
    {
      get { return _time != null; }
      set { if (value == (_time == null)) _time = value ? this.time : (string) null; }
    }
    private bool ShouldSerializetime() { return timeSpecified; }
    private void Resettime() { timeSpecified = false; }

    /// <summary>
    /// Word is nested in AnswerResult, so other code names it AnswerResult.Word. It is a message of
    /// its own, and its tags start again from 1.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Word")]
    [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
    [global::System.Serializable]
    public class Word : global::ProtoBuf.IExtensible
    {
      public Word() {}

      private string _en;
      /// <summary>
      /// Both members are strings on tags 1 and 2 of Word's own numbering. Their getters never
      /// return null, so enSpecified and chSpecified carry presence.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"en", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string en
      {
        get { return _en ?? ""; }
        set { _en = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool enSpecified
      {
        get { return _en != null; }
        set { if (value == (_en == null)) _en = value ? this.en : (string) null; }
      }
      private bool ShouldSerializeen() { return enSpecified; }
      private void Reseten() { enSpecified = false; }

      private string _ch;
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ch", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string ch
      {
        get { return _ch ?? ""; }
        set { _ch = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool chSpecified
      {
        get { return _ch != null; }
        set { if (value == (_ch == null)) _ch = value ? this.ch : (string) null; }
      }
      private bool ShouldSerializech() { return chSpecified; }
      private void Resetch() { chSpecified = false; }

      /// <summary>
      /// Word keeps its own extension object, separate from that of the enclosing AnswerResult.
      /// </summary>
      private ProtoBuf.IExtension extensionObject;
      ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// This follows the nested class but belongs to AnswerResult itself.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}
