/*
 * Declares two protobuf-net contracts, pbRewardItem and pbRewardItemList, that have no fields of
 * their own. Each implements IExtensible, so every field read from the wire lands in its extension
 * object and is written back out when the object is serialized again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.lormenia.game.protobuf.data
{
  [global::ProtoBuf.ProtoContract(Name=@"pbRewardItem")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbRewardItem : global::ProtoBuf.IExtensible
  {
    public pbRewardItem() {}

    /// <summary>
    /// Stays null until GetExtensionObject is called with createIfMissing true.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract(Name=@"pbRewardItemList")]
  [global::CodeTitans.JSon.JSonSerializableAttribute(AllowAllFields = true, IgnoreStatic = false)]
  [global::System.Serializable]
  public class pbRewardItemList : global::ProtoBuf.IExtensible
  {
    public pbRewardItemList() {}

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}
