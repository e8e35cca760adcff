/*
 * protobuf-net contract for one indexed parameter. It has a required unsigned index under tag 1 as
 * a varint and a required float value under tag 2 as a 4-byte fixed32. Both are always written,
 * even when zero.
 */
using System;
using ProtoBuf;

namespace Elsalix.common.messages.block
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BlockParameter")]
  public partial class BlockParameter : global::ProtoBuf.IExtensible
  {
    public BlockParameter() {}
    
    private uint _index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint index
    {
      get { return _index; }
      set { _index = value; }
    }
    /// <summary>
    /// FixedSize stores the float in 4 bytes whatever its magnitude.
    /// </summary>
    private float _value;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float value
    {
      get { return _value; }
      set { _value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
