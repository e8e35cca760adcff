/*
 * Defines the protobuf-net contract that reports a peripheral's condition. It holds a state enum
 * plus unsigned hardware revision, bootloader and firmware versions, serial number, firmware
 * progress and error code, all optional. Each field is backed by a nullable, so its getter returns
 * the type default when the field was never set or received. The Specified property reports
 * whether a value is present, and the ShouldSerialize/Reset pair lets protobuf-net write only
 * present fields and clear one on reset. The class checks no relationship between the state and
 * the other numbers.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace Elsalix.common.messages.peripheral {
  [Serializable, ProtoContractAttribute(Name=@"PeripheralState")]
  public class PeripheralState : IExtensible {
    [ProtoContractAttribute(Name=@"StateType")]
    public enum StateType {
      
      [ProtoEnum(Name=@"Added", Value=0)]
      Added = 0,
      
      [ProtoEnum(Name=@"FirmwareUpdate", Value=1)]
      FirmwareUpdate = 1,
      
      [ProtoEnum(Name=@"Rebooting", Value=2)]
      Rebooting = 2,
      
      [ProtoEnum(Name=@"UpToDate", Value=3)]
      UpToDate = 3,
      
      [ProtoEnum(Name=@"Online", Value=4)]
      Online = 4,
      
      [ProtoEnum(Name=@"Offline", Value=5)]
      Offline = 5,
    }
    
    private PeripheralState.StateType? _state;
    [ProtoMember(1, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
    public PeripheralState.StateType state {
      get { return _state ?? PeripheralState.StateType.Added; }
      set { _state = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool stateSpecified {
      get { return _state != null; }
      // Sets presence only when it changes: from absent, true stores the getter's Added, and from
      // present, false drops the value. Example: with state set to Online, stateSpecified = false
      // makes state read Added, and field 1 is no longer written.
      set { if (value == (_state == null)) _state = value ? this.state : (PeripheralState.StateType?)null; }
    }
    private bool ShouldSerializestate() { return stateSpecified; }
    private void Resetstate() { stateSpecified = false; }
    
    private uint? _hardwareRevision;
    /// <summary>
    /// Written as an unsigned varint, and an absent value reads 0.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"hardwareRevision", DataFormat = DataFormat.TwosComplement)]
    public uint hardwareRevision {
      get { return _hardwareRevision ?? default(uint); }
      set { _hardwareRevision = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool hardwareRevisionSpecified {
      get { return _hardwareRevision != null; }
      set { if (value == (_hardwareRevision == null)) _hardwareRevision = value ? this.hardwareRevision : (uint?)null; }
    }
    private bool ShouldSerializehardwareRevision() { return hardwareRevisionSpecified; }
    private void ResethardwareRevision() { hardwareRevisionSpecified = false; }
    
    private uint? _bootloaderVersion;
    [ProtoMember(3, IsRequired = false, Name=@"bootloaderVersion", DataFormat = DataFormat.TwosComplement)]
    public uint bootloaderVersion {
      get { return _bootloaderVersion ?? default(uint); }
      set { _bootloaderVersion = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool bootloaderVersionSpecified {
      get { return _bootloaderVersion != null; }
      set { if (value == (_bootloaderVersion == null)) _bootloaderVersion = value ? this.bootloaderVersion : (uint?)null; }
    }
    private bool ShouldSerializebootloaderVersion() { return bootloaderVersionSpecified; }
    private void ResetbootloaderVersion() { bootloaderVersionSpecified = false; }
    
    private uint? _firmwareVersion;
    /// <summary>
    /// bootloaderVersion and firmwareVersion follow the same nullable pattern, so a reported 0 can
    /// be told apart from none only through their Specified flags.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"firmwareVersion", DataFormat = DataFormat.TwosComplement)]
    public uint firmwareVersion {
      get { return _firmwareVersion ?? default(uint); }
      set { _firmwareVersion = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool firmwareVersionSpecified {
      get { return _firmwareVersion != null; }
      set { if (value == (_firmwareVersion == null)) _firmwareVersion = value ? this.firmwareVersion : (uint?)null; }
    }
    private bool ShouldSerializefirmwareVersion() { return firmwareVersionSpecified; }
    private void ResetfirmwareVersion() { firmwareVersionSpecified = false; }
    
    private uint? _serialNumber;
    /// <summary>
    /// The serial number travels in field 5, and an absent value reads 0.
    /// </summary>
    [ProtoMember(5, IsRequired = false, Name=@"serialNumber", DataFormat = DataFormat.TwosComplement)]
    public uint serialNumber {
      get { return _serialNumber ?? default(uint); }
      set { _serialNumber = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool serialNumberSpecified {
      get { return _serialNumber != null; }
      set { if (value == (_serialNumber == null)) _serialNumber = value ? this.serialNumber : (uint?)null; }
    }
    private bool ShouldSerializeserialNumber() { return serialNumberSpecified; }
    private void ResetserialNumber() { serialNumberSpecified = false; }
    
    private uint? _firmwareProgress;
    /// <summary>
    /// No range is enforced here, so any uint is accepted and written.
    /// </summary>
    [ProtoMember(6, IsRequired = false, Name=@"firmwareProgress", DataFormat = DataFormat.TwosComplement)]
    public uint firmwareProgress {
      get { return _firmwareProgress ?? default(uint); }
      set { _firmwareProgress = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool firmwareProgressSpecified {
      get { return _firmwareProgress != null; }
      set { if (value == (_firmwareProgress == null)) _firmwareProgress = value ? this.firmwareProgress : (uint?)null; }
    }
    private bool ShouldSerializefirmwareProgress() { return firmwareProgressSpecified; }
    private void ResetfirmwareProgress() { firmwareProgressSpecified = false; }
    
    private uint? _errorCode;
    /// <summary>
    /// An absent errorCode reads 0, the same as a sent 0, so check errorCodeSpecified before
    /// treating 0 as reported.
    /// </summary>
    [ProtoMember(7, IsRequired = false, Name=@"errorCode", DataFormat = DataFormat.TwosComplement)]
    public uint errorCode {
      get { return _errorCode ?? default(uint); }
      set { _errorCode = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool errorCodeSpecified {
      get { return _errorCode != null; }
      set { if (value == (_errorCode == null)) _errorCode = value ? this.errorCode : (uint?)null; }
    }
    private bool ShouldSerializeerrorCode() { return errorCodeSpecified; }
    private void ReseterrorCode() { errorCodeSpecified = false; }
    
    private IExtension extensionObject;
    /// <summary>
    /// Fields not in this contract are kept in extensionObject and written back when the object is
    /// encoded again.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
