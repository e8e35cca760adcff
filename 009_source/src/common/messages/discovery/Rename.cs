/*
 * Protobuf contract whose single displayName is required and so is always written. Unlike
 * HostRecord's displayName, its getter returns null rather than "" when nothing was set.
 */
using System;
using ProtoBuf;

namespace Elsalix.common.messages.discovery {
  [Serializable]
  [ProtoContract(Name=@"Rename")]
  public class Rename : IExtensible {
    private string _displayName;
    [ProtoMember(1, IsRequired = true, Name=@"displayName", DataFormat = DataFormat.Default)]
    public string displayName {
      get { return _displayName; }
      set { _displayName = value; } }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
