using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.lormenia.game.protobuf.cmd
{
  /// <summary>
  /// The envelope of every message on the wire: PackageBase writes it behind a length prefix.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"CmdData")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class CmdData : global::ProtoBuf.IExtensible
  {
    public CmdData() {}

    // The message code, one of the CmdCode constants.
    private int? _cmd;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cmd
    {
      get { return _cmd ?? default(int); }
      set { _cmd = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool cmdSpecified
    {
      get { return _cmd != null; }
      set { if (value == (_cmd == null)) _cmd = value ? this.cmd : (int?) null; }
    }
    private bool ShouldSerializecmd() { return cmdSpecified; }
    private void Resetcmd() { cmdSpecified = false; }

    // The payload message of the type CmdCode names for the code; unset when it has none.
    private byte[] _data;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] data
    {
      get { return _data ?? null; }
      set { _data = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool dataSpecified
    {
      get { return _data != null; }
      set { if (value == (_data == null)) _data = value ? this.data : (byte[]) null; }
    }
    private bool ShouldSerializedata() { return dataSpecified; }
    private void Resetdata() { dataSpecified = false; }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}
