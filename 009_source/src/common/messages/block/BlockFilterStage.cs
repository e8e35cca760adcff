/*
 * protobuf-net contract for one filter stage: a repeated list of float coefficients under tag 1.
 * FixedSize writes each value as a 4-byte fixed32, and without IsPacked each element carries its
 * own tag.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Elsalix.common.messages.block
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BlockFilterStage")]
  public partial class BlockFilterStage : global::ProtoBuf.IExtensible
  {
    public BlockFilterStage() {}
    
    /// <summary>
    /// Filled in place during deserialisation and has no setter; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<float> _coefs = new global::System.Collections.Generic.List<float>();
    [global::ProtoBuf.ProtoMember(1, Name=@"coefs", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public global::System.Collections.Generic.List<float> coefs
    {
      get { return _coefs; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
