/*
 * Protobuf contract with one required ip string and an optional subnetMask. The nullable backing
 * field lets a mask that was never set be told apart from an explicit 0, and only a mask that was
 * set is written.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace Elsalix.common.messages.discovery {
  [Serializable]
  [ProtoContract(Name=@"AddStaticIP")]
  public class AddStaticIP : IExtensible {
    private string _ip;
    [ProtoMember(1, IsRequired = true, Name=@"ip", DataFormat = DataFormat.Default)]
    public string ip {
      get { return _ip; }
      set { _ip = value; } }
    private uint? _subnetMask;
    [ProtoMember(2, IsRequired = false, Name=@"subnetMask", DataFormat = DataFormat.TwosComplement)]
    public uint subnetMask {
      get { return _subnetMask ?? default(uint); }
      set { _subnetMask = value; } }
    [XmlIgnore]
    [Browsable(false)] // hide stupid designer-generated specified-tracking properties
    public bool subnetMaskSpecified {
      get { return _subnetMask != null; }
      // Setting true on an unset mask stores 0, so the mask is then written; setting false on a
      // set mask clears it; any other call changes nothing.
      set { if (value == (_subnetMask == null)) _subnetMask = value ? this.subnetMask : (uint?)null; } }
    private bool ShouldSerializesubnetMask() { return subnetMaskSpecified; }
    private void ResetsubnetMask() { subnetMaskSpecified = false; }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
