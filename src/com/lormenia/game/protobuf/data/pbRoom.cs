/*
 * Defines three protobuf-net message contracts for room data: a fight-ready notice with a room id,
 * a user count and an opaque byte payload; a change message holding lists of room entries to
 * update and to delete; and that room entry, pairing a player id with opaque user data. Each
 * optional field sits in a nullable or reference backing field, so that "never set" stays distinct
 * from a default value. The Specified properties and the ShouldSerialize/Reset pairs expose that
 * state to serializers. Each class also keeps an extension object, where protobuf-net stores
 * fields it does not recognise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.lormenia.game.protobuf.data
{
  [global::ProtoBuf.ProtoContract(Name=@"pbFightReady")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [System.Serializable]
  public class pbFightReady : global::ProtoBuf.IExtensible
  {
    public pbFightReady() {}
    
    private string _room_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"room_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string room_id
    {
      // An unset id reads as "", so an empty id and a missing one look the same here;
      // room_idSpecified is the only way to tell them apart.
      get { return _room_id ?? ""; }
      set { _room_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool room_idSpecified
    {
      get { return _room_id != null; }
      set
      {
        // Acts only when the requested state differs from the current one. Setting true on a null
        // field stores the getter's "", making the field present but empty. Setting false clears
        // it. Repeating the current state changes nothing.
        if(value == (_room_id == null))
          _room_id = value ? this.room_id : (string) null;
      }
    }
    /// <summary>
    /// protobuf-net and the component model look for methods named ShouldSerialize and Reset
    /// followed by the member name, so unset fields are skipped on write and can be cleared.
    /// </summary>
    private bool ShouldSerializeroom_id() { return room_idSpecified; }
    private void Resetroom_id() { room_idSpecified = false; }

    private int? _user_count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"user_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int user_count
    {
      // An unset count reads as 0. For example, a message without field 2 gives user_count 0 and
      // user_countSpecified false.
      get { return _user_count ?? default(int); }
      set { _user_count = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool user_countSpecified
    {
      get { return _user_count != null; }
      set
      {
        if(value == (_user_count == null))
          _user_count = value ? this.user_count : (int?) null;
      }
    }
    private bool ShouldSerializeuser_count() { return user_countSpecified; }
    private void Resetuser_count() { user_countSpecified = false; }

    private byte[] _unit;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public byte[] unit
      {
          // Unlike room_id, an unset unit reads as null, so callers must null-check before using
          // the bytes.
          get { return _unit ?? null; }
          set { _unit = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool unitSpecified
      {
          get { return _unit != null; }
          set
          {
              // Because the getter returns null when unset, setting this to true leaves the field
              // null; only assigning an array marks it present.
              if (value == (_unit == null))
                  _unit = value ? this.unit : (byte[])null;
          }
      }
      private bool ShouldSerializeunit() { return unitSpecified; }
      private void Resetunit() { unitSpecified = false; }
      private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// protobuf-net calls this to reach the per-instance store for unknown fields, creating it only
    /// when createIfMissing is true.
    /// </summary>
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract(Name=@"pbRoomInfoChange")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbRoomInfoChange : global::ProtoBuf.IExtensible
  {
    public pbRoomInfoChange() {}
    private ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// The list is readonly and created with the object, so it is never null. Deserialization and
    /// callers add items to it rather than replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbRoomInfo> _update_list = new global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbRoomInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"update_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbRoomInfo> update_list
    {
      get { return _update_list; }
    }
  
    /// <summary>
    /// Same contract as update_list, under field number 2.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbRoomInfo> _delete_list = new global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbRoomInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"delete_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.lormenia.game.protobuf.data.pbRoomInfo> delete_list
    {
      get { return _delete_list; }
    }
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract(Name=@"pbRoomInfo")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbRoomInfo : global::ProtoBuf.IExtensible
  {
    public pbRoomInfo() {}
    
    private int? _player_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int player_id
    {
      // An unset id reads as 0. Check player_idSpecified before treating 0 as a real player.
      get { return _player_id ?? default(int); }
      set { _player_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool player_idSpecified
    {
      get { return _player_id != null; }
      set
      {
        // Setting true while unset stores 0 and marks the id present. Setting false clears it.
        if(value == (_player_id == null))
          _player_id = value ? this.player_id : (int?) null;
      }
    }
    private bool ShouldSerializeplayer_id() { return player_idSpecified; }
    private void Resetplayer_id() { player_idSpecified = false; }

    private byte[] _user_data;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"user_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] user_data
    {
      // An unset payload reads as null rather than an empty array.
      get { return _user_data ?? null; }
      set { _user_data = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool user_dataSpecified
    {
      get { return _user_data != null; }
      set
      {
        // As with unit, setting true while unset keeps null; only assigning an array marks it
        // present.
        if(value == (_user_data == null))
          _user_data = value ? this.user_data : (byte[]) null;
      }
    }
    private bool ShouldSerializeuser_data() { return user_dataSpecified; }
    private void Resetuser_data() { user_dataSpecified = false; }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}
