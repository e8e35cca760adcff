/*
 * Record of one host: a required mac, hostModel and version, a repeated list of static addresses,
 * and optional address, name, state, health and DHCP fields. Each optional field keeps a nullable
 * backing value so that unset differs from a default. Its getter returns the default ("" for
 * strings, 0, false, or ConnectState.NotConnected), its Specified flag reports whether a value was
 * set, and only fields that were set are written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace Elsalix.common.messages.discovery {
  [Serializable]
  [ProtoContract(Name=@"HostRecord")]
  public class HostRecord : IExtensible {
    private string _mac;
    private string _llAddress;
    private string _dhcpAddress;
    /// <summary>
    /// Created once and readonly, so the list is never null. With no setter on staticAddresses,
    /// protobuf-net adds decoded entries to this same instance, and callers change the contents
    /// through Add or Clear.
    /// </summary>
    private readonly List<string> _staticAddresses = new List<string>();
    private int _hostModel;
    /// <summary>
    /// This type is the discovery Version contract declared alongside, because a type in the
    /// enclosing namespace takes precedence over System.Version brought in by the using directive.
    /// </summary>
    private Version _version;
    private string _displayName;
    /// <summary>
    /// The nullable backing fields hold null until their property is set, and that null is what the
    /// Specified properties and ShouldSerialize methods test.
    /// </summary>
    private ConnectState? _connectState;
    private uint? _healthStatus;
    private string _manualAddress;
    private bool? _dhcpEnabled;
    private string _hostName;
    [ProtoMember(1, IsRequired = true, Name=@"mac", DataFormat = DataFormat.Default)]
    public string mac {
      get { return _mac; }
      set { _mac = value; } }
    [ProtoMember(2, IsRequired = false, Name=@"llAddress", DataFormat = DataFormat.Default)]
    public string llAddress {
      get { return _llAddress ?? ""; }
      set { _llAddress = value; } }
    [XmlIgnore]
    [Browsable(false)] // hide stupid designer-generated specified-tracking properties
    public bool llAddressSpecified {
      get { return _llAddress != null; }
      // Setting true on an unset address stores "", so an empty string is then written; setting
      // false clears it; other calls do nothing. Every optional field below follows the same
      // pattern.
      set { if (value == (_llAddress == null)) _llAddress = value ? this.llAddress : null; } }
    private bool ShouldSerializellAddress() { return llAddressSpecified; }
    private void ResetllAddress() { llAddressSpecified = false; }

    [ProtoMember(3, IsRequired = false, Name=@"dhcpAddress", DataFormat = DataFormat.Default)]
    public string dhcpAddress {
      get { return _dhcpAddress ?? ""; }
      set { _dhcpAddress = value; } }
    [XmlIgnore]
    [Browsable(false)] // hide stupid designer-generated specified-tracking properties
    public bool dhcpAddressSpecified {
      get { return _dhcpAddress != null; }
      set { if (value == (_dhcpAddress == null)) _dhcpAddress = value ? this.dhcpAddress : null; } }
    private bool ShouldSerializedhcpAddress() { return dhcpAddressSpecified; }
    private void ResetdhcpAddress() { dhcpAddressSpecified = false; }

    /// <summary>
    /// Repeated field: each string is written as its own tag-4 entry, and an empty list writes
    /// nothing.
    /// </summary>
    [ProtoMember(4, Name=@"staticAddresses", DataFormat = DataFormat.Default)]
    public List<string> staticAddresses {
      get { return _staticAddresses; } }
    /// <summary>
    /// ZigZag encoding keeps negative values short on the wire; for example, -1 is written as the
    /// varint 1 rather than in ten bytes. Because the member is required, 0 is still written.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name=@"hostModel", DataFormat = DataFormat.ZigZag)]
    public int hostModel {
      get { return _hostModel; }
      set { _hostModel = value; } }
    [ProtoMember(6, IsRequired = true, Name=@"version", DataFormat = DataFormat.Default)]
    public Version version {
      get { return _version; }
      set { _version = value; } }
    [ProtoMember(7, IsRequired = false, Name=@"displayName", DataFormat = DataFormat.Default)]
    public string displayName {
      get { return _displayName ?? ""; }
      set { _displayName = value; } }
    [XmlIgnore]
    [Browsable(false)] // hide stupid designer-generated specified-tracking properties
    public bool displayNameSpecified {
      get { return _displayName != null; }
      set { if (value == (_displayName == null)) _displayName = value ? this.displayName : null; } }
    private bool ShouldSerializedisplayName() { return displayNameSpecified; }
    private void ResetdisplayName() { displayNameSpecified = false; }

    [ProtoMember(8, IsRequired = false, Name=@"connectState", DataFormat = DataFormat.TwosComplement)]
    public ConnectState connectState {
      // An unset state reads as ConnectState.NotConnected, yet connectStateSpecified stays false
      // and nothing is written until a value is assigned.
      get { return _connectState ?? ConnectState.NotConnected; }
      set { _connectState = value; } }
    [XmlIgnore]
    [Browsable(false)] // hide stupid designer-generated specified-tracking properties
    public bool connectStateSpecified {
      get { return _connectState != null; }
      set { if (value == (_connectState == null)) _connectState = value ? this.connectState : (ConnectState?)null; } }
    private bool ShouldSerializeconnectState() { return connectStateSpecified; }
    private void ResetconnectState() { connectStateSpecified = false; }

    [ProtoMember(9, IsRequired = false, Name=@"healthStatus", DataFormat = DataFormat.FixedSize)]
    public uint healthStatus {
      get { return _healthStatus ?? default(uint); }
      set { _healthStatus = value; } }
    [XmlIgnore]
    [Browsable(false)] // hide stupid designer-generated specified-tracking properties
    public bool healthStatusSpecified {
      get { return _healthStatus != null; }
      set { if (value == (_healthStatus == null)) _healthStatus = value ? this.healthStatus : (uint?)null; } }
    private bool ShouldSerializehealthStatus() { return healthStatusSpecified; }
    private void ResethealthStatus() { healthStatusSpecified = false; }

    [ProtoMember(10, IsRequired = false, Name=@"manualAddress", DataFormat = DataFormat.Default)]
    public string manualAddress {
      get { return _manualAddress ?? ""; }
      set { _manualAddress = value; } }
    [XmlIgnore]
    [Browsable(false)] // hide stupid designer-generated specified-tracking properties
    public bool manualAddressSpecified {
      get { return _manualAddress != null; }
      set { if (value == (_manualAddress == null)) _manualAddress = value ? this.manualAddress : null; } }
    private bool ShouldSerializemanualAddress() { return manualAddressSpecified; }
    private void ResetmanualAddress() { manualAddressSpecified = false; }

    [ProtoMember(11, IsRequired = false, Name=@"dhcpEnabled", DataFormat = DataFormat.Default)]
    public bool dhcpEnabled {
      // An unset value reads as false, so check dhcpEnabledSpecified before treating false as an
      // explicit setting.
      get { return _dhcpEnabled ?? default(bool); }
      set { _dhcpEnabled = value; } }
    [XmlIgnore]
    [Browsable(false)] // hide stupid designer-generated specified-tracking properties
    public bool dhcpEnabledSpecified {
      get { return _dhcpEnabled != null; }
      set { if (value == (_dhcpEnabled == null)) _dhcpEnabled = value ? this.dhcpEnabled : (bool?)null; } }
    private bool ShouldSerializedhcpEnabled() { return dhcpEnabledSpecified; }
    private void ResetdhcpEnabled() { dhcpEnabledSpecified = false; }

    [ProtoMember(12, IsRequired = false, Name=@"hostName", DataFormat = DataFormat.Default)]
    public string hostName {
      // Like the other strings, an unset value reads as "", so an empty hostName and a missing one
      // look the same unless hostNameSpecified is checked.
      get { return _hostName ?? ""; }
      set { _hostName = value; } }
    [XmlIgnore]
    [Browsable(false)] // hide stupid designer-generated specified-tracking properties
    public bool hostNameSpecified {
      get { return _hostName != null; }
      set { if (value == (_hostName == null)) _hostName = value ? this.hostName : null; } }
    private bool ShouldSerializehostName() { return hostNameSpecified; }
    private void ResethostName() { hostNameSpecified = false; }

    /// <summary>
    /// Holds fields received on the wire that this contract does not know, so they are written back
    /// out when the object is serialized again.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
