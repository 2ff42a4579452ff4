/*
 * Defines protobuf-net message contracts that wrap one int, long or string identifier, a list of
 * them, or one time value, each also marked for CodeTitans JSON and .NET serialization. The
 * single-value types keep the field in a nullable backing store so an absent field can be told
 * apart from a zero. Their public getters hide this and return a default, while the Specified flag
 * and the ShouldSerialize and Reset methods expose it to serializers. The list types expose one
 * readonly list that is filled in place, and every type keeps undeclared fields in an extension
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.lormenia.game.protobuf.data
{
  [global::ProtoBuf.ProtoContract(Name=@"pbId32")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbId32 : global::ProtoBuf.IExtensible
  {
    public pbId32() {}

    /// <summary>
    /// Null means the field was never set or was cleared; any assigned value, including 0, marks it
    /// present so it will be written.
    /// </summary>
    private int? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      // Reading an unset field yields 0, so check idSpecified to tell an absent id from a real
      // zero.
      get { return _id ?? default(int); }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      // Acts only when the requested state differs from the current one: from unset, true stores
      // the getter's fallback 0; from set, false clears to null; a repeated true keeps the stored
      // value, so _id 7 stays 7.
      set { if (value == (_id == null)) _id = value ? this.id : (int?) null; }
    }
    /// <summary>
    /// protobuf-net looks up this name pattern before writing field id and skips the field when it
    /// returns false; Resetid is the matching pattern for returning the member to unset.
    /// </summary>
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// Created lazily and stays null until protobuf-net needs to store fields this contract does
    /// not declare.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// The repeated form of pbId32.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"pbId32R")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbId32R : global::ProtoBuf.IExtensible
  {
    public pbId32R() {}

    /// <summary>
    /// Readonly and without a setter, so callers add and remove through this same list and can
    /// never replace it; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _ids = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Not packed, so each element is written with its own field 1 tag, and a negative value takes
    /// ten bytes as a varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> ids
    {
      get { return _ids; }
    }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract(Name=@"pbId64")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbId64 : global::ProtoBuf.IExtensible
  {
    public pbId64() {}

    private long? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long id
    {
      get { return _id ?? default(long); }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      // Same transition rule as pbId32.idSpecified: only a change of state does anything, and
      // switching on from unset stores 0.
      set { if (value == (_id == null)) _id = value ? this.id : (long?) null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// The repeated form of pbId64.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"pbId64R")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbId64R : global::ProtoBuf.IExtensible
  {
    public pbId64R() {}

    private readonly global::System.Collections.Generic.List<long> _ids = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> ids
    {
      get { return _ids; }
    }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract(Name=@"pbIdString")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbIdString : global::ProtoBuf.IExtensible
  {
    public pbIdString() {}

    /// <summary>
    /// Unlike the numeric types, assigning null through id also clears the field and makes
    /// idSpecified false.
    /// </summary>
    private string _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string id
    {
      // An unset field reads as an empty string, which only idSpecified tells apart from a set
      // empty string.
      get { return _id ?? ""; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      // Switching on from unset stores the getter's empty string, so the field is then written as
      // present but empty.
      set { if (value == (_id == null)) _id = value ? this.id : (string) null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// The repeated form of pbIdString.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"pbIdStringR")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbIdStringR : global::ProtoBuf.IExtensible
  {
    public pbIdStringR() {}

    /// <summary>
    /// Elements are written in list order, each as its own length-delimited field 1 entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _ids = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ids", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> ids
    {
      get { return _ids; }
    }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract(Name=@"pbDateInfo")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbDateInfo : global::ProtoBuf.IExtensible
  {
    public pbDateInfo() {}

    // Milliseconds since 1970-01-01 UTC.
    private long? _time;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long time
    {
      // An unset time reads as 0, the same as a time exactly at the epoch, so check timeSpecified
      // before relying on it.
      get { return _time ?? default(long); }
      set { _time = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool timeSpecified
    {
      get { return _time != null; }
      // Same transition rule as the id types: switching on from unset stores 0, and switching off
      // clears the value.
      set { if (value == (_time == null)) _time = value ? this.time : (long?) null; }
    }
    private bool ShouldSerializetime() { return timeSpecified; }
    private void Resettime() { timeSpecified = false; }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}
