/*
 * Protobuf contract with one required mac string; fields that arrive on the wire but are not in
 * this contract are kept in the extension object, so they survive a round trip.
 */
using System;
using ProtoBuf;

namespace Elsalix.common.messages.discovery {
  [Serializable]
  [ProtoContract(Name=@"BroadcastAnnouncement")]
  public class BroadcastAnnouncement : IExtensible {
    private string _mac;
    [ProtoMember(1, IsRequired = true, Name=@"mac", DataFormat = DataFormat.Default)]
    public string mac {
      get { return _mac; }
      set { _mac = value; } }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
