/*
 * protobuf-net contract for one routing change, with required int destination under tag 1 and
 * source under tag 2. TwosComplement writes an int32 as a plain varint: 3 takes 1 byte, while a
 * negative value such as -1 is sign-extended to 10 bytes.
 */
using System;
using ProtoBuf;


namespace Elsalix.common.messages.dspfarm
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DspfarmRealTimeRouting")]
  public partial class DspfarmRealTimeRouting : global::ProtoBuf.IExtensible
  {
    public DspfarmRealTimeRouting() {}
    
    /// <summary>
    /// Always written, since it is required, even when it is zero.
    /// </summary>
    private int _destination;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"destination", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int destination
    {
      get { return _destination; }
      set { _destination = value; }
    }
    private int _source;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int source
    {
      get { return _source; }
      set { _source = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
