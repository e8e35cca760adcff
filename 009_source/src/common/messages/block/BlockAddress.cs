/*
 * protobuf-net contract for a block address made of two required unsigned fields: bType under tag
 * 1 and relativeId under tag 2, both written as plain varints. IsRequired makes both fields go on
 * the wire even when they are zero.
 */
using System;
using ProtoBuf;

namespace Elsalix.common.messages.block
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BlockAddress")]
  public partial class BlockAddress : global::ProtoBuf.IExtensible
  {
    public BlockAddress() {}
    
    private uint _bType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint bType
    {
      get { return _bType; }
      set { _bType = value; }
    }
    private uint _relativeId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"relativeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint relativeId
    {
      get { return _relativeId; }
      set { _relativeId = value; }
    }
    /// <summary>
    /// protobuf-net stores unrecognised fields here when reading, so they are written back out on
    /// reserialisation.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
