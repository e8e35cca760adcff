/*
 * Carries two optional ints, connectionId and verboseSetting. Each reads as 0 when unset and is
 * written only when set, so the Specified flags tell "not sent" apart from 0.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace Elsalix.common.messages.hostcontrol {
  [Serializable]
  [ProtoContract(Name=@"VerboseSetting")]
  public class VerboseSetting : IExtensible {
    private int? _connectionId;
    private int? _verboseSetting;
    /// <summary>
    /// TwosComplement writes a plain varint, so a negative value such as -1 takes ten bytes, unlike
    /// the ZigZag format used for HostRecord.hostModel.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"connectionId", DataFormat = DataFormat.TwosComplement)]
    public int connectionId {
      get { return _connectionId ?? default(int); }
      set { _connectionId = value; } }
    [XmlIgnore]
    [Browsable(false)] // hide stupid designer-generated specified-tracking properties
    public bool connectionIdSpecified {
      get { return _connectionId != null; }
      set { if (value == (_connectionId == null)) _connectionId = value ? this.connectionId : (int?)null; } }
    private bool ShouldSerializeconnectionId() { return connectionIdSpecified; }
    private void ResetconnectionId() { connectionIdSpecified = false; }

    [ProtoMember(2, IsRequired = false, Name=@"verboseSetting", DataFormat = DataFormat.TwosComplement)]
    public int verboseSetting {
      get { return _verboseSetting ?? default(int); }
      set { _verboseSetting = value; } }
    [XmlIgnore]
    [Browsable(false)] // hide stupid designer-generated specified-tracking properties
    public bool verboseSettingSpecified {
      get { return _verboseSetting != null; }
      // Setting true on an unset value stores 0 and causes it to be written; setting false clears
      // it; other calls leave it unchanged. connectionIdSpecified behaves the same way.
      set { if (value == (_verboseSetting == null)) _verboseSetting = value ? this.verboseSetting : (int?)null; } }
    private bool ShouldSerializeverboseSetting() { return verboseSettingSpecified; }
    private void ResetverboseSetting() { verboseSettingSpecified = false; }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
