/*
 * protobuf-net contract that holds an ordered list of BlockFilterStage messages under repeated tag
 * 1. The list is created once and exposed without a setter, so callers add stages to it and
 * deserialisation fills the same instance; an empty list writes nothing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Elsalix.common.messages.block
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BlockFilterComposite")]
  public partial class BlockFilterComposite : global::ProtoBuf.IExtensible
  {
    public BlockFilterComposite() {}
    
    /// <summary>
    /// Readonly, so the list reference never changes for the life of the object.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BlockFilterStage> _filterStage = new global::System.Collections.Generic.List<BlockFilterStage>();
    [global::ProtoBuf.ProtoMember(1, Name=@"filterStage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BlockFilterStage> filterStage
    {
      get { return _filterStage; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
