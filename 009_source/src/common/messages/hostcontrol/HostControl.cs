/*
 * Defines protocol-buffer contracts, serialized through protobuf-net attributes, for host control
 * traffic: a wrapper whose required messageType names one kind and whose optional fields 2 to 17
 * carry that kind's payload, plus the payload classes themselves. Optional scalars live in
 * nullable backing fields so an unset field can be told apart from one set to its default value.
 * Each has a getter with a fallback, a Specified flag and ShouldSerialize/Reset hooks that
 * protobuf-net consults before writing. Every class implements IExtensible, so unknown fields read
 * off the wire are kept. Nothing here ties messageType to the payload that is filled, so sender
 * and reader must keep them in step.
 */
namespace Elsalix.common.messages.hostcontrol
{
	/// <summary>
	/// Envelope for every host control exchange: messageType is the only required field, and every
	/// payload reference starts as null. A freshly built message therefore serializes as field 1
	/// alone until a payload is assigned.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HostControlMessage")]
	public class HostControlMessage : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A value-type enum, so an unassigned message reads as HealthStatus (0), and that is what
		/// gets written unless it is changed.
		/// </summary>
		private HostControlMessage.MessageType _messageType;
		/// <summary>
		/// Null means absent. protobuf-net leaves a null reference out of the output, and after a
		/// read only the payloads present in the input are non-null.
		/// </summary>
		private HealthStatus _healthStatus = null;
		private ConnectState _connectState = null;
		private OpenExclusiveConnection _openExclusiveConnection = null;
		private CloseExclusiveConnection _closeExclusiveConnection = null;
		private HostFirmwareUpdate _hostFirmwareUpdate = null;
		private Shutdown _shutdown = null;
		private Subscriptions _subscriptions = null;
		private ClientName _clientName = null;
		private ClientInfo _clientInfo = null;
		private VerboseSetting _verboseSetting = null;
		private CopyConfig _copyConfig = null;
		private DownloadComplete _downloadComplete = null;
		private UploadComplete _uploadComplete = null;
		private Locate _locate = null;
		private Delocate _delocate = null;
		/// <summary>
		/// Nullable so that an unset LED state can be distinguished from an explicit NotConnected;
		/// commLEDSpecified reports which case holds.
		/// </summary>
		private global::System.Nullable<CommLED> _commLED;
		/// <summary>
		/// IsRequired makes the field always written, even at 0. TwosComplement encodes it as a
		/// plain varint of the enum value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"messageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public HostControlMessage.MessageType messageType
    {
			get { return _messageType; }
      set { _messageType = value; }
		}
		/// <summary>
		/// Field numbers run two above the matching MessageType value: HealthStatus is 0 here and
		/// sits in field 2, and Delocate is 14 and sits in field 16.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"healthStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
    public HealthStatus healthStatus
    {
			get { return _healthStatus; }
			set { _healthStatus = value; }
		}
		/// <summary>
		/// The DefaultValue(null) attribute only documents the absent state; presence on the wire
		/// comes from the reference being non-null.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"connectState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ConnectState connectState
    {
			get { return _connectState; }
			set { _connectState = value; }
		}
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"openExclusiveConnection", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public OpenExclusiveConnection openExclusiveConnection
    {
			get { return _openExclusiveConnection; }
			set { _openExclusiveConnection = value; }
		}
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"closeExclusiveConnection", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CloseExclusiveConnection closeExclusiveConnection
    {
			get { return _closeExclusiveConnection; }
			set { _closeExclusiveConnection = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"hostFirmwareUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
    public HostFirmwareUpdate hostFirmwareUpdate
    {
			get { return _hostFirmwareUpdate; }
			set { _hostFirmwareUpdate = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"shutdown", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
    public Shutdown shutdown
    {
			get { return _shutdown; }
			set { _shutdown = value; }
		}
		/// <summary>
		/// Holds a list of SubscriptionSet entries, so one message can subscribe and unsubscribe
		/// several types at once.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"subscriptions", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
    public Subscriptions subscriptions
    {
			get { return _subscriptions; }
			set { _subscriptions = value; }
		}
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"clientName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
    public ClientName clientName
    {
			get { return _clientName; }
			set { _clientName = value; }
		}
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"clientInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ClientInfo clientInfo
    {
			get { return _clientInfo; }
			set { _clientInfo = value; }
		}
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"verboseSetting", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public VerboseSetting verboseSetting
    {
			get { return _verboseSetting; }
			set { _verboseSetting = value; }
		}
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"copyConfig", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
    public CopyConfig copyConfig
    {
			get { return _copyConfig; }
			set { _copyConfig = value; }
		}
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"downloadComplete", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
    public DownloadComplete downloadComplete
    {
			get { return _downloadComplete; }
			set { _downloadComplete = value; }
		}
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"uploadComplete", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UploadComplete uploadComplete
    {
			get { return _uploadComplete; }
			set { _uploadComplete = value; }
		}
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"locate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Locate locate
    {
			get { return _locate; }
			set { _locate = value; }
		}
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"delocate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Delocate delocate
    {
			get { return _delocate; }
			set { _delocate = value; }
		}
		/// <summary>
		/// The one optional payload that is an enum rather than a nested message. It is encoded as
		/// a varint in field 17.
		/// </summary>
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"commLED", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CommLED commLED
    {
			// Reading an unset field yields CommLED.NotConnected, so callers cannot tell "not
			// sent" from "sent as NotConnected" without checking commLEDSpecified.
			get { return _commLED ?? CommLED.NotConnected; }
			set { _commLED = value; }
		}
    /// <summary>
    /// XmlIgnore keeps the presence flag out of XML output, and Browsable(false) hides it from
    /// property grids; it mirrors whether _commLED holds a value.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool commLEDSpecified
    {
			get { return _commLED != null; }
			// Worked cases: with _commLED null, setting true stores the getter's fallback
			// NotConnected; with a value present, setting false clears it to null; setting true
			// when a value is already present, or false when the field is empty, leaves it
			// unchanged.
			set { if (value == (_commLED == null)) _commLED = value ? this.commLED : (global::System.Nullable<CommLED>)null; }
		}
    /// <summary>
    /// protobuf-net calls this by naming convention to decide whether field 17 is written, so an
    /// unset LED adds no bytes.
    /// </summary>
    private bool ShouldSerializecommLED() { return commLEDSpecified; }
		/// <summary>
		/// Called by name to clear the field. It goes through the flag setter so the nulling rule
		/// stays in one place.
		/// </summary>
		private void ResetcommLED() { commLEDSpecified = false; }
		/// <summary>
		/// Lazily created store for fields that are not declared in this contract; it stays null
		/// until something asks for it.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit IExtensible member. With createIfMissing false it returns the current store,
		/// possibly null; with true it creates the store on first use.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			/// <summary>
			/// Selects the payload kind. The names are also written into the contract through
			/// ProtoEnum, so renaming a member changes what schema tools see.
			/// </summary>
			[global::ProtoBuf.ProtoContract(Name=@"MessageType")]
			public enum MessageType
			{
					/// <summary>
					/// Values 0 to 15 are contiguous, one per optional payload field, in the same
					/// order as the properties above.
					/// </summary>
					[global::ProtoBuf.ProtoEnum(Name=@"HealthStatus", Value=0)]
					HealthStatus = 0,
					[global::ProtoBuf.ProtoEnum(Name=@"ConnectState", Value=1)]
					ConnectState = 1,
					[global::ProtoBuf.ProtoEnum(Name=@"OpenExclusiveConnection", Value=2)]
					OpenExclusiveConnection = 2,
					[global::ProtoBuf.ProtoEnum(Name=@"CloseExclusiveConnection", Value=3)]
					CloseExclusiveConnection = 3,
					[global::ProtoBuf.ProtoEnum(Name=@"HostFirmwareUpdate", Value=4)]
					HostFirmwareUpdate = 4,
					[global::ProtoBuf.ProtoEnum(Name=@"Shutdown", Value=5)]
					Shutdown = 5,
					[global::ProtoBuf.ProtoEnum(Name=@"Subscriptions", Value=6)]
					Subscriptions = 6,
					[global::ProtoBuf.ProtoEnum(Name=@"ClientName", Value=7)]
					ClientName = 7,
					[global::ProtoBuf.ProtoEnum(Name=@"ClientInfo", Value=8)]
					ClientInfo = 8,
					[global::ProtoBuf.ProtoEnum(Name=@"VerboseSetting", Value=9)]
					VerboseSetting = 9,
					[global::ProtoBuf.ProtoEnum(Name=@"CopyConfig", Value=10)]
					CopyConfig = 10,
					[global::ProtoBuf.ProtoEnum(Name=@"DownloadComplete", Value=11)]
					DownloadComplete = 11,
					[global::ProtoBuf.ProtoEnum(Name=@"UploadComplete", Value=12)]
					UploadComplete = 12,
					[global::ProtoBuf.ProtoEnum(Name=@"Locate", Value=13)]
					Locate = 13,
					[global::ProtoBuf.ProtoEnum(Name=@"Delocate", Value=14)]
					Delocate = 14,
					[global::ProtoBuf.ProtoEnum(Name=@"CommLED", Value=15)]
					CommLED = 15,
					/// <summary>
					/// Alias that shares value 6 with Subscriptions. On the wire and in comparisons
					/// the two are the same value.
					/// </summary>
					[global::ProtoBuf.ProtoEnum(Name=@"subscribe", Value=6)]
					subscribe = 6,
					/// <summary>
					/// Alias that shares value 15 with CommLED. A switch on MessageType cannot list
					/// both names as separate cases.
					/// </summary>
					[global::ProtoBuf.ProtoEnum(Name=@"routerLEDControl", Value=15)]
					routerLEDControl = 15
			}
	}
	/// <summary>
	/// Carries a single required 32-bit flag word; the meaning of its bits is defined by whatever
	/// produces and reads it.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HealthStatus")]
	public class HealthStatus : global::ProtoBuf.IExtensible
	{
		private uint _healthStatusFlags;
		/// <summary>
		/// FixedSize writes the value as fixed32, always four bytes whatever its size, and
		/// IsRequired makes it written even when zero.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"healthStatusFlags", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public uint healthStatusFlags
    {
			get { return _healthStatusFlags; }
			set { _healthStatusFlags = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Reports whether the current connection is exclusive. The flag is optional, so an empty
	/// ConnectState is valid and reads as false.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ConnectState")]
	public class ConnectState : global::ProtoBuf.IExtensible
	{
		private bool? _exclusive;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"exclusive", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool exclusive
    {
			// Unset reads as false, the same as an explicit false; exclusiveSpecified separates
			// the two cases.
			get { return _exclusive ?? default(bool); }
			set { _exclusive = value; }
		}
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool exclusiveSpecified
    {
			get { return _exclusive != null; }
			// Same presence rule as the other Specified setters: turning it on from empty stores
			// false, and turning it off discards the stored value.
			set { if (value == (_exclusive == null)) _exclusive = value ? this.exclusive : (bool?)null; }
		}
    private bool ShouldSerializeexclusive() { return exclusiveSpecified; }
		private void Resetexclusive() { exclusiveSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

  /// <summary>
  /// Both fields are optional, so the same class can be sent empty as a request or filled with the
  /// outcome and the lock holder.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"OpenExclusiveConnection")]
	public class OpenExclusiveConnection : global::ProtoBuf.IExtensible
	{
		private bool? _accepted;
		/// <summary>
		/// Kept nullable so that "no holder reported" is not confused with a holder value of 0.
		/// </summary>
		private uint? _ipWithExclusiveLock;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"accepted", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool accepted
    {
			get { return _accepted ?? default(bool); }
			set { _accepted = value; }
		}
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool acceptedSpecified
    {
			get { return _accepted != null; }
			set { if (value == (_accepted == null)) _accepted = value ? this.accepted : (bool?)null; }
		}
    private bool ShouldSerializeaccepted() { return acceptedSpecified; }
		private void Resetaccepted() { acceptedSpecified = false; }

    /// <summary>
    /// Encoded as fixed32, four bytes regardless of value; the byte order of the address inside the
    /// uint is set by the peers, not here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ipWithExclusiveLock", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public uint ipWithExclusiveLock
    {
			// Unset reads as 0, so callers must check ipWithExclusiveLockSpecified before treating
			// 0 as a real holder.
			get { return _ipWithExclusiveLock ?? default(uint); }
			set { _ipWithExclusiveLock = value; }
		}
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ipWithExclusiveLockSpecified
    {
			get { return _ipWithExclusiveLock != null; }
      set { if (value == (_ipWithExclusiveLock == null)) _ipWithExclusiveLock = value ? this.ipWithExclusiveLock : (uint?)null; }
		}
    private bool ShouldSerializeipWithExclusiveLock() { return ipWithExclusiveLockSpecified; }
		private void ResetipWithExclusiveLock() { ipWithExclusiveLockSpecified = false; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

  /// <summary>
  /// Has no fields of its own; an empty instance serializes to zero bytes, and its presence in the
  /// envelope is what carries meaning.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CloseExclusiveConnection")]
	public class CloseExclusiveConnection : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Progress report for a firmware update: progress and action are always written, and package
	/// is written only when assigned.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HostFirmwareUpdate")]
	public class HostFirmwareUpdate : global::ProtoBuf.IExtensible
	{
		private float _progress;
		private string _action;
		private string _package;
		/// <summary>
		/// A float with FixedSize is written as a four-byte fixed32 value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float progress
    {
			get { return _progress; }
			set { _progress = value; }
		}
		/// <summary>
		/// Required string with no fallback in its getter; unlike package, it reads as null when
		/// never assigned.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string action
    {
			get { return _action; }
			set { _action = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"package", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string package
    {
			// Unset reads as an empty string. Assigning "" still counts as specified and writes an
			// empty field, while null leaves it out.
			get { return _package ?? ""; }
			set { _package = value; }
		}
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool packageSpecified
    {
			get { return _package != null; }
			// Turning the flag on from null stores the getter's "" result, so the field becomes
			// present but empty.
			set { if (value == (_package == null)) _package = value ? this.package : (string)null; }
		}
    private bool ShouldSerializepackage() { return packageSpecified; }
		private void Resetpackage() { packageSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

  /// <summary>
  /// Carries no data; placing it in the envelope's shutdown field is the whole signal.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Shutdown")]
	public class Shutdown : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// One subscription change: what to do, which envelope type, and an optional list of
	/// second-level types under it.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SubscriptionSet")]
	public class SubscriptionSet : global::ProtoBuf.IExtensible
	{
    private SubscriptionSet.SubscriptionType? _subscriptionType;
    private int? _envelopeMessageType;
		/// <summary>
		/// Readonly so the list instance never changes; protobuf-net fills it by adding items
		/// during a read.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _level2MessageType = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"subscriptionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public SubscriptionSet.SubscriptionType subscriptionType
    {
			// When unset this reads as Subscribe (0), so an entry without field 1 behaves as a
			// subscribe request.
			get { return _subscriptionType ?? SubscriptionSet.SubscriptionType.Subscribe; }
			set { _subscriptionType = value; }
		}
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool subscriptionTypeSpecified
    {
			get { return _subscriptionType != null; }
			set { if (value == (_subscriptionType == null)) _subscriptionType = value ? this.subscriptionType : (global::System.Nullable<SubscriptionSet.SubscriptionType>)null; }
		}
    private bool ShouldSerializesubscriptionType() { return subscriptionTypeSpecified; }
		private void ResetsubscriptionType() { subscriptionTypeSpecified = false; }
		/// <summary>
		/// TwosComplement on int writes a standard varint, so a negative value takes ten bytes on
		/// the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"envelopeMessageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int envelopeMessageType
    {
			// Unset reads as 0; envelopeMessageTypeSpecified tells whether 0 was actually sent.
			get { return _envelopeMessageType ?? default(int); }
			set { _envelopeMessageType = value; }
		}
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool envelopeMessageTypeSpecified
    {
			get { return _envelopeMessageType != null; }
			set { if (value == (_envelopeMessageType == null)) _envelopeMessageType = value ? this.envelopeMessageType : (int?)null; }
		}
    private bool ShouldSerializeenvelopeMessageType() { return envelopeMessageTypeSpecified; }
		private void ResetenvelopeMessageType() { envelopeMessageTypeSpecified = false; }
		/// <summary>
		/// Repeated field 3 without IsPacked, so each element is written with its own tag. An empty
		/// list writes nothing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name=@"level2MessageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> level2MessageType
    {
			// Getter only: callers add to or clear the list rather than replacing it, and reading
			// into an existing instance appends to what is already there.
			get { return _level2MessageType; }
		}

    private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			/// <summary>
			/// Values 0 to 2 written as varints. Subscribe is the fallback that the property getter
			/// returns when the field is missing.
			/// </summary>
			[global::ProtoBuf.ProtoContract(Name=@"SubscriptionType")]
			public enum SubscriptionType
			{
					[global::ProtoBuf.ProtoEnum(Name=@"Subscribe", Value=0)]
					Subscribe = 0,
					[global::ProtoBuf.ProtoEnum(Name=@"Unsubscribe", Value=1)]
					Unsubscribe = 1,
					[global::ProtoBuf.ProtoEnum(Name=@"otherDevice", Value=2)]
					otherDevice = 2
			}
	}
	/// <summary>
	/// Wrapper around a repeated SubscriptionSet field, so several changes travel in one
	/// Subscriptions payload.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Subscriptions")]
	public class Subscriptions : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<SubscriptionSet> _subscriptionSet = new global::System.Collections.Generic.List<SubscriptionSet>();
		/// <summary>
		/// Each entry is its own nested message under field 1; the order of the list is the order
		/// on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"subscriptionSet", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<SubscriptionSet> subscriptionSet
    {
			get { return _subscriptionSet; }
		}

		private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

  /// <summary>
  /// Optional name string. An instance with no name still serializes, just with no fields.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClientName")]
	public class ClientName : global::ProtoBuf.IExtensible
	{
		private string _clientName;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"clientName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string clientName
    {
			// Returns "" when unset; clientNameSpecified separates "no name sent" from "empty name
			// sent".
			get { return _clientName ?? ""; }
			set { _clientName = value; }
		}
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool clientNameSpecified
    {
      get { return _clientName != null; }
      set { if (value == (_clientName == null)) _clientName = value ? this.clientName : (string)null; }
		}
    private bool ShouldSerializeclientName() { return clientNameSpecified; }
		private void ResetclientName() { clientNameSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// List of the connected clients, with one ClientInformation entry for each connection being
	/// reported.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClientInfo")]
	public class ClientInfo : global::ProtoBuf.IExtensible
	{
    /// <summary>
    /// Readonly list with a getter only; the contents are filled on read and changed by callers
    /// through Add or Clear.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ClientInformation> _clientInfo = new global::System.Collections.Generic.List<ClientInformation>();
    [global::ProtoBuf.ProtoMember(1, Name=@"clientInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ClientInformation> clientInfo
    {
			get { return _clientInfo; }
		}

    private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		/// <summary>
		/// One connection record. All four fields are optional and nullable, so a record may carry
		/// any subset of them.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClientInformation")]
		public class ClientInformation : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Backing fields stay null until assigned or read, which is what each Specified flag
			/// reports.
			/// </summary>
			private int? _connectionId;
			private string _name;
			private bool? _exclusive;
			private uint? _connectionIP;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"connectionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int connectionId
      {
				// Unset reads as 0, so a real connection id of 0 can only be recognised through
				// connectionIdSpecified.
				get { return _connectionId ?? default(int); }
				set { _connectionId = value; }
			}
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool connectionIdSpecified
      {
				get { return _connectionId != null; }
				set { if (value == (_connectionId == null)) _connectionId = value ? this.connectionId : (int?)null; }
			}
      private bool ShouldSerializeconnectionId() { return connectionIdSpecified; }
			private void ResetconnectionId() { connectionIdSpecified = false; }

      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string name
      {
				get { return _name ?? ""; }
				set { _name = value; }
			}
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool nameSpecified
      {
				get { return _name != null; }
				set { if (value == (_name == null)) _name = value ? this.name : (string)null; }
			}
      private bool ShouldSerializename() { return nameSpecified; }
			private void Resetname() { nameSpecified = false; }

			/// <summary>
			/// Reads as false when absent, like ConnectState.exclusive, so check exclusiveSpecified
			/// to know whether the value was sent.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"exclusive", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public bool exclusive
      {
				get { return _exclusive ?? default(bool); }
				set { _exclusive = value; }
			}
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool exclusiveSpecified
      {
				get { return _exclusive != null; }
				set { if (value == (_exclusive == null)) _exclusive = value ? this.exclusive : (bool?)null; }
			}
      private bool ShouldSerializeexclusive() { return exclusiveSpecified; }
			private void Resetexclusive() { exclusiveSpecified = false; }

      /// <summary>
      /// Encoded as a four-byte fixed32, like ipWithExclusiveLock; its getter reads 0 when the
      /// field is absent.
      /// </summary>
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"connectionIP", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
      public uint connectionIP
      {
				get { return _connectionIP ?? default(uint); }
				set { _connectionIP = value; }
			}
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool connectionIPSpecified
      {
				get { return _connectionIP != null; }
				set { if (value == (_connectionIP == null)) _connectionIP = value ? this.connectionIP : (uint?)null; }
			}
      private bool ShouldSerializeconnectionIP() { return connectionIPSpecified; }
			private void ResetconnectionIP() { connectionIPSpecified = false; }
			/// <summary>
			/// The nested class keeps its own extension store, separate from the store of the outer
			/// ClientInfo.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
	}
}
