/*
 * protobuf-net contract that carries a single required string, routFileName, under tag 1. The
 * string goes on the wire as length-prefixed UTF-8.
 */
using System;
using ProtoBuf;

namespace Elsalix.common.messages.dspfarm
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DspfarmConfiguration")]
  public partial class DspfarmConfiguration : global::ProtoBuf.IExtensible
  {
    public DspfarmConfiguration() {}
    
    /// <summary>
    /// Starts out null; it must be set for the required field to be meaningful.
    /// </summary>
    private string _routFileName;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"routFileName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string routFileName
    {
      get { return _routFileName; }
      set { _routFileName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
