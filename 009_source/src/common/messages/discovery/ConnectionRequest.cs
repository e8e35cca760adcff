/*
 * Protobuf contract with no fields of its own, so it serializes to an empty body; unknown incoming
 * fields go to the extension object.
 */
using System;
using ProtoBuf;

namespace Elsalix.common.messages.discovery {
  [Serializable]
  [ProtoContract(Name=@"ConnectionRequest")]
  public class ConnectionRequest : IExtensible {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
