/*
 * protobuf-net contract that wraps a list of BlockFilterComposite messages under repeated tag 3.
 * It forms the nesting BlockInstanceCoefs, then composites, then stages, then floats. Tags 1 and 2
 * are not declared, so any such fields read from the wire go to the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace Elsalix.common.messages.block
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BlockInstanceCoefs")]
  public partial class BlockInstanceCoefs : global::ProtoBuf.IExtensible
  {
    public BlockInstanceCoefs() {}
    
    /// <summary>
    /// Readonly list with no setter; callers add composites rather than replace the list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BlockFilterComposite> _filter = new global::System.Collections.Generic.List<BlockFilterComposite>();
    [global::ProtoBuf.ProtoMember(3, Name=@"filter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BlockFilterComposite> filter
    {
      get { return _filter; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
