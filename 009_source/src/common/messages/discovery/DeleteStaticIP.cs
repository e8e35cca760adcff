/*
 * Protobuf contract with only a required ip string under tag 1; unlike AddStaticIP it has no
 * subnetMask field, just the address.
 */
using System;
using ProtoBuf;

namespace Elsalix.common.messages.discovery {
  [Serializable]
  [ProtoContract(Name=@"DeleteStaticIP")]
  public class DeleteStaticIP : IExtensible {
    private string _ip;
    [ProtoMember(1, IsRequired = true, Name=@"ip", DataFormat = DataFormat.Default)]
    public string ip {
      get { return _ip; }
      set { _ip = value; } }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
