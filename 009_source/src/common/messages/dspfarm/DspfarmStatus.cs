/*
 * protobuf-net contract for status, with four required bool flags at tags 1 to 4. Each flag is
 * written as a varint 0 or 1, and IsRequired makes all four go on the wire even when false, so an
 * all-clear status still costs 8 bytes: a 1-byte tag and a 1-byte value per flag. Readers can tell
 * the individual conditions apart, because each has its own tag.
 */
using System;
using ProtoBuf;

namespace Elsalix.common.messages.dspfarm
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DspfarmStatus")]
  public partial class DspfarmStatus : global::ProtoBuf.IExtensible
  {
    public DspfarmStatus() {}
    
    private bool _configurationNotLoaded;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"configurationNotLoaded", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool configurationNotLoaded
    {
      get { return _configurationNotLoaded; }
      set { _configurationNotLoaded = value; }
    }
    private bool _configurationNotFound;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"configurationNotFound", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool configurationNotFound
    {
      get { return _configurationNotFound; }
      set { _configurationNotFound = value; }
    }
    private bool _configurationInvalid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"configurationInvalid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool configurationInvalid
    {
      get { return _configurationInvalid; }
      set { _configurationInvalid = value; }
    }
    /// <summary>
    /// Tag 4; it is independent of the three configuration flags, so any combination can be sent.
    /// </summary>
    private bool _dspHardwareError;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"dspHardwareError", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool dspHardwareError
    {
      get { return _dspHardwareError; }
      set { _dspHardwareError = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
