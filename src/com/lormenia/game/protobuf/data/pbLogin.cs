/*
 * Defines the login handshake messages for protobuf-net: a request carrying one optional player id
 * and an empty reply, both using the same optional-field and extension pattern as the id wrappers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.lormenia.game.protobuf.data
{
  /// <summary>
  /// Sent by Service after each connect.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"pbLoginRequest")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbLoginRequest : global::ProtoBuf.IExtensible
  {
    public pbLoginRequest() {}

    // The player this connection speaks for.
    private int? _player_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int player_id
    {
      // Unset reads as 0, so a request without a player id looks like player 0 unless
      // player_idSpecified is checked.
      get { return _player_id ?? default(int); }
      set { _player_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool player_idSpecified
    {
      get { return _player_id != null; }
      // Only a change of state acts: true from unset stores 0, and false from set clears the id.
      set { if (value == (_player_id == null)) _player_id = value ? this.player_id : (int?) null; }
    }
    private bool ShouldSerializeplayer_id() { return player_idSpecified; }
    private void Resetplayer_id() { player_idSpecified = false; }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// The server's answer to a login; it carries nothing.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"pbLoginRespond")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbLoginRespond : global::ProtoBuf.IExtensible
  {
    public pbLoginRespond() {}

    /// <summary>
    /// Though the reply declares no fields, this store keeps any fields a sender includes, so they
    /// are not lost when the message is read.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}
