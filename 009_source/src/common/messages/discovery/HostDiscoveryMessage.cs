/*
 * Envelope message made of a required messageType, one optional sub-message slot for each
 * MessageType value, and an optional refId. The enum values and the slots pair up by name, and
 * each value n matches the slot at tag n + 2; for example, Rename = 3 pairs with rename at tag 5.
 * The class does not check that the slot that is set matches messageType, or that only one slot is
 * set.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace Elsalix.common.messages.discovery {
  [Serializable]
  [ProtoContract(Name=@"HostDiscoveryMessage")]
  public class HostDiscoveryMessage : IExtensible {
    [ProtoContract(Name=@"MessageType")]
    public enum MessageType {
      [ProtoEnum(Name=@"BroadcastAnnouncement", Value=0)]
      BroadcastAnnouncement = 0,
      [ProtoEnum(Name=@"ConnectionRequest", Value=1)]
      ConnectionRequest = 1,
      [ProtoEnum(Name=@"HostRecord", Value=2)]
      HostRecord = 2,
      [ProtoEnum(Name=@"Rename", Value=3)]
      Rename = 3,
      [ProtoEnum(Name=@"Locate", Value=4)]
      Locate = 4,
      [ProtoEnum(Name=@"Delocate", Value=5)]
      Delocate = 5,
      [ProtoEnum(Name=@"AddStaticIP", Value=6)]
      AddStaticIP = 6,
      [ProtoEnum(Name=@"DeleteStaticIP", Value=7)]
      DeleteStaticIP = 7,
      [ProtoEnum(Name=@"EnableDHCP", Value=8)]
      EnableDHCP = 8,
      [ProtoEnum(Name=@"DisableDHCP", Value=9)]
      DisableDHCP = 9,
    }

    private HostDiscoveryMessage.MessageType _messageType;
    /// <summary>
    /// Because this member is required, it is written even when it holds 0 (BroadcastAnnouncement)
    /// rather than being left out as a default.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"messageType", DataFormat = DataFormat.TwosComplement)]
    public HostDiscoveryMessage.MessageType messageType {
      get { return _messageType; }
      set { _messageType = value; } }
    private BroadcastAnnouncement _broadcastAnnouncement;
    /// <summary>
    /// The payload slots from here through tag 11 are all optional references, and a null slot is
    /// not written. Each slot's type resolves to the class of the same name in this discovery
    /// namespace, not to the hostcontrol one.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"broadcastAnnouncement", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public BroadcastAnnouncement broadcastAnnouncement {
      get { return _broadcastAnnouncement; }
      set { _broadcastAnnouncement = value; } }
    private ConnectionRequest _connectionRequest;
    [ProtoMember(3, IsRequired = false, Name=@"connectionRequest", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public ConnectionRequest connectionRequest {
      get { return _connectionRequest; }
      set { _connectionRequest = value; } }
    private HostRecord _hostRecord;
    [ProtoMember(4, IsRequired = false, Name=@"hostRecord", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public HostRecord hostRecord {
      get { return _hostRecord; }
      set { _hostRecord = value; } }
    private Rename _rename;
    [ProtoMember(5, IsRequired = false, Name=@"rename", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public Rename rename {
      get { return _rename; }
      set { _rename = value; } }
    private Locate _locate;
    [ProtoMember(6, IsRequired = false, Name=@"locate", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public Locate locate {
      get { return _locate; }
      set { _locate = value; } }
    private Delocate _delocate;
    [ProtoMember(7, IsRequired = false, Name=@"delocate", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public Delocate delocate {
      get { return _delocate; }
      set { _delocate = value; } }
    private AddStaticIP _addStaticIP;
    [ProtoMember(8, IsRequired = false, Name=@"addStaticIP", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public AddStaticIP addStaticIP {
      get { return _addStaticIP; }
      set { _addStaticIP = value; } }
    private DeleteStaticIP _deleteStaticIP;
    [ProtoMember(9, IsRequired = false, Name=@"deleteStaticIP", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public DeleteStaticIP deleteStaticIP {
      get { return _deleteStaticIP; }
      set { _deleteStaticIP = value; } }
    private EnableDHCP _enableDHCP;
    [ProtoMember(10, IsRequired = false, Name=@"enableDHCP", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public EnableDHCP enableDHCP {
      get { return _enableDHCP; }
      set { _enableDHCP = value; } }
    private DisableDHCP _disableDHCP;
    [ProtoMember(11, IsRequired = false, Name=@"disableDHCP", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public DisableDHCP disableDHCP {
      get { return _disableDHCP; }
      set { _disableDHCP = value; } }
    private uint? _refId;
    /// <summary>
    /// Optional uint written as a plain varint. The getter returns 0 when it is unset, so use
    /// refIdSpecified to tell an unset refId from an explicit 0.
    /// </summary>
    [ProtoMember(12, IsRequired = false, Name=@"refId", DataFormat = DataFormat.TwosComplement)]
    public uint refId {
      get { return _refId ?? default(uint); }
      set { _refId = value; } }
    [XmlIgnore]
    [Browsable(false)] // hide stupid designer-generated specified-tracking properties
    public bool refIdSpecified {
      get { return _refId != null; }
      // Setting true on an unset refId stores 0 so it gets written; setting false on a set refId
      // clears it; other calls leave it alone.
      set { if (value == (_refId == null)) _refId = value ? this.refId : (uint?)null; } }
    private bool ShouldSerializerefId() { return refIdSpecified; }
    private void ResetrefId() { refIdSpecified = false; }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
