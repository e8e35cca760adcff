/*
 * Defines the protobuf-net contracts for the discovery messages. DiscoMessage is the envelope: a
 * required messageType says which one of its optional sub-message fields carries the content. Each
 * sub-message class holds the fields for one action. Every class implements IExtensible, so fields
 * that are not in the contract are kept in a per-object extension store rather than dropped.
 * ManualAdd uses the nullable-field pattern with Specified, ShouldSerialize and Reset members, so
 * that its optional timeout is written only when it has been set.
 */
namespace DiscoClientMessages
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// Each sub-message sits at field number enum value + 1, so subscription (1) is field 2 and
    /// displayName (9) is field 10. Nothing here checks that the sub-message matching messageType
    /// is set, or that only one is set.
    /// </summary>
    [Serializable, ProtoContract(Name="DiscoMessage")]
    public class DiscoMessage : IExtensible
    {
        private DiscoMessage.MessageType _messageType;
        private Subscription _subscriptionMsg;
        private AddHost _addHostMsg;
        private RemoveHost _removeHostMsg;
        private ManualAdd _manualAddMsg;
        private ManualAddComplete _manualAddCompleteMsg;
        private ManualRemove _manualRemoveMsg;
        private UpdateHost _updateHostMsg;
        private Locate _locateMsg;
        private DisplayName _displayNameMsg;
        /// <summary>
        /// Holds fields read from the wire that match no member here. It is created lazily by
        /// Extensible.GetExtensionObject.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Like every other sub-message property here, this stays null when the field is absent
        /// from the incoming data.
        /// </summary>
        [ProtoMember(10, IsRequired=false, Name="displayNameMsg", DataFormat=DataFormat.Default), DefaultValue((string) null)]
        public DisplayName displayNameMsg
        {
            get
            {
                return this._displayNameMsg;
            }
            set
            {
                this._displayNameMsg = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="addHostMsg", DataFormat=DataFormat.Default), DefaultValue((string) null)]
        public AddHost addHostMsg
        {
            get
            {
                return this._addHostMsg;
            }
            set
            {
                this._addHostMsg = value;
            }
        }

        [ProtoMember(4, IsRequired=false, Name="removeHostMsg", DataFormat=DataFormat.Default), DefaultValue((string) null)]
        public RemoveHost removeHostMsg
        {
            get
            {
                return this._removeHostMsg;
            }
            set
            {
                this._removeHostMsg = value;
            }
        }

        [DefaultValue((string) null), ProtoMember(5, IsRequired=false, Name="manualAddMsg", DataFormat=DataFormat.Default)]
        public ManualAdd manualAddMsg
        {
            get
            {
                return this._manualAddMsg;
            }
            set
            {
                this._manualAddMsg = value;
            }
        }

        [DefaultValue((string) null), ProtoMember(6, IsRequired=false, Name="manualAddCompleteMsg", DataFormat=DataFormat.Default)]
        public ManualAddComplete manualAddCompleteMsg
        {
            get
            {
                return this._manualAddCompleteMsg;
            }
            set
            {
                this._manualAddCompleteMsg = value;
            }
        }

        [ProtoMember(7, IsRequired=false, Name="manualRemoveMsg", DataFormat=DataFormat.Default), DefaultValue((string) null)]
        public ManualRemove manualRemoveMsg
        {
            get
            {
                return this._manualRemoveMsg;
            }
            set
            {
                this._manualRemoveMsg = value;
            }
        }

        [ProtoMember(8, IsRequired=false, Name="updateHostMsg", DataFormat=DataFormat.Default), DefaultValue((string) null)]
        public UpdateHost updateHostMsg
        {
            get
            {
                return this._updateHostMsg;
            }
            set
            {
                this._updateHostMsg = value;
            }
        }

        [ProtoMember(9, IsRequired=false, Name="locateMsg", DataFormat=DataFormat.Default), DefaultValue((string) null)]
        public Locate locateMsg
        {
            get
            {
                return this._locateMsg;
            }
            set
            {
                this._locateMsg = value;
            }
        }

        /// <summary>
        /// This is the only required field of the envelope, encoded as a plain varint. A new
        /// DiscoMessage holds 0, which matches no MessageType member, so callers must set it before
        /// sending.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="messageType", DataFormat=DataFormat.TwosComplement)]
        public DiscoMessage.MessageType messageType
        {
            get
            {
                return this._messageType;
            }
            set
            {
                this._messageType = value;
            }
        }
        [ProtoMember(2, IsRequired=false, Name="subscriptionMsg", DataFormat=DataFormat.Default), DefaultValue((string) null)]
        public Subscription subscriptionMsg
        {
            get
            {
                return this._subscriptionMsg;
            }
            set
            {
                this._subscriptionMsg = value;
            }
        }

        /// <summary>
        /// The extension store is created only when createIfMissing is true. Otherwise null is
        /// returned while no unknown field has been read.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// These are the numbers used on the wire. Renumbering a member breaks compatibility with
        /// peers that use the same contract.
        /// </summary>
        [ProtoContract(Name="MessageType")]
        public enum MessageType
        {
            [ProtoEnum(Name="subscription", Value=1)]
            subscription = 1,
            [ProtoEnum(Name="addHost", Value=2)]
            addHost = 2,
            [ProtoEnum(Name="removeHost", Value=3)]
            removeHost = 3,
            [ProtoEnum(Name="manualAdd", Value=4)]
            manualAdd = 4,
            [ProtoEnum(Name="manualAddComplete", Value=5)]
            manualAddComplete = 5,
            [ProtoEnum(Name="manualRemove", Value=6)]
            manualRemove = 6,
            [ProtoEnum(Name="updateHost", Value=7)]
            updateHost = 7,
            [ProtoEnum(Name="locate", Value=8)]
            locate = 8,
            [ProtoEnum(Name="displayName", Value=9)]
            displayName = 9
        }
    }

    [Serializable, ProtoContract(Name="Subscription")]
    public class Subscription : IExtensible
    {
        /// <summary>
        /// The list is read-only and has no setter, so protobuf-net adds decoded items to this
        /// existing list. An empty list writes nothing.
        /// </summary>
        private readonly List<int> _hostModels = new List<int>();
        private IExtension extensionObject;

        /// <summary>
        /// ZigZag maps small negative numbers to small varints, so -1 is encoded as 1 and 1 as 2.
        /// The field is not packed, so each model is written with its own tag.
        /// </summary>
        [ProtoMember(1, Name="hostModels", DataFormat=DataFormat.ZigZag)]
        public List<int> hostModels
        {
            get
            {
                return this._hostModels;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="AddHost")]
    public class AddHost : IExtensible
    {
        private Elsalix.common.messages.discovery.HostRecord _host;
        private IExtension extensionObject;

        /// <summary>
        /// Required field holding a HostRecord from the shared discovery namespace. UpdateHost and
        /// RemoveHost have exactly the same shape, so only the envelope's messageType tells the
        /// three apart.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="host", DataFormat=DataFormat.Default)]
        public Elsalix.common.messages.discovery.HostRecord host
        {
            get
            {
                return this._host;
            }
            set
            {
                this._host = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="UpdateHost")]
    public class UpdateHost : IExtensible
    {
        private Elsalix.common.messages.discovery.HostRecord _host;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="host", DataFormat=DataFormat.Default)]
        public Elsalix.common.messages.discovery.HostRecord host
        {
            get
            {
                return this._host;
            }
            set
            {
                this._host = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [ProtoContract(Name="RemoveHost"), Serializable]
    public class RemoveHost : IExtensible
    {
        private Elsalix.common.messages.discovery.HostRecord _host;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="host", DataFormat=DataFormat.Default)]
        public Elsalix.common.messages.discovery.HostRecord host
        {
            get
            {
                return this._host;
            }
            set
            {
                this._host = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="ManualAdd")]
    public class ManualAdd : IExtensible
    {
        private string _ipAddress;
        /// <summary>
        /// Null means the timeout was never set and is left out on write. A value, even 0, means it
        /// is written.
        /// </summary>
        private uint? _timeout;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="ipAddress", DataFormat=DataFormat.Default)]
        public string ipAddress
        {
            get
            {
                return this._ipAddress;
            }
            set
            {
                this._ipAddress = value;
            }
        }

        /// <summary>
        /// Setting this only acts when it changes the state. For example, if _timeout is null,
        /// setting true stores timeout's current getter result, 0. If _timeout is 5, setting true
        /// leaves 5 in place. Setting false clears the value.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public bool timeoutSpecified
        {
            get
            {
                return this._timeout.HasValue;
            }
            set
            {
                // The condition is true only when value differs from the current HasValue.
                if (value == !this._timeout.HasValue)
                {
                    this._timeout = value ? new uint?(this.timeout) : null;
                }
            }
        }

        /// <summary>
        /// The getter returns 0 when unset, so 0 cannot tell "unset" apart from "set to 0"; check
        /// timeoutSpecified for that. The setter always marks the field as specified.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="timeout", DataFormat=DataFormat.TwosComplement)]
        public uint timeout
        {
            get
            {
                uint? nullable = this._timeout;
                if (!nullable.HasValue)
                {
                    return 0;
                }
                return nullable.GetValueOrDefault();
            }
            set
            {
                this._timeout = new uint?(value);
            }
        }

        /// <summary>
        /// protobuf-net finds ShouldSerialize and Reset by name pattern for the timeout member.
        /// This one makes the timeout field appear on the wire only when a value is present.
        /// </summary>
        private bool ShouldSerializetimeout()
        {
            return this.timeoutSpecified;
        }

        /// <summary>
        /// Reset returns the member to its absent state by clearing the nullable.
        /// </summary>
        private void Resettimeout()
        {
            this.timeoutSpecified = false;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="ManualRemove")]
    public class ManualRemove : IExtensible
    {
        private string _mac;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="mac", DataFormat=DataFormat.Default)]
        public string mac
        {
            get
            {
                return this._mac;
            }
            set
            {
                this._mac = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    
    [Serializable, ProtoContract(Name="ManualAddComplete")]
    public class ManualAddComplete : IExtensible
    {
        /// <summary>
        /// The fields are declared in a different order from their field numbers. Only the
        /// ProtoMember numbers, result = 1 and address = 2, decide the wire layout.
        /// </summary>
        private Result _result;
        private string _address;
        private IExtension extensionObject;

        [ProtoMember(2, IsRequired=true, Name="address", DataFormat=DataFormat.Default)]
        public string address
        {
            get
            {
                return this._address;
            }
            set
            {
                this._address = value;
            }
        }

        [ProtoMember(1, IsRequired=true, Name="result", DataFormat=DataFormat.TwosComplement)]
        public Result result
        {
            get
            {
                return this._result;
            }
            set
            {
                this._result = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// 0 is not defined, so a new ManualAddComplete must have its result set before it is
        /// serialized.
        /// </summary>
        [ProtoContract(Name="Result")]
        public enum Result
        {
            [ProtoEnum(Name="Succeeded", Value=1)]
            Succeeded = 1,
            [ProtoEnum(Name="UnsupportedModel", Value=2)]
            UnsupportedModel = 2,
            [ProtoEnum(Name="Failed", Value=3)]
            Failed = 3,
            [ProtoEnum(Name="Duplicate", Value=4)]
            Duplicate = 4
        }
    }
    
    [Serializable, ProtoContract(Name="Locate")]
    public class Locate : IExtensible
    {
        private string _mac;
        private bool _locateOn;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="mac", DataFormat=DataFormat.Default)]
        public string mac
        {
            get
            {
                return this._mac;
            }
            set
            {
                this._mac = value;
            }
        }

        /// <summary>
        /// Because the field is required, it is written even when false. A receiver can therefore
        /// tell "locate off" from a missing value.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="locateOn", DataFormat=DataFormat.Default)]
        public bool locateOn
        {
            get
            {
                return this._locateOn;
            }
            set
            {
                this._locateOn = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [ProtoContract(Name="DisplayName"), Serializable]
    public class DisplayName : IExtensible
    {
        private string _mac;
        private string _name;
        private IExtension extensionObject;

        /// <summary>
        /// Both mac and name are required strings. A null one cannot satisfy the required contract
        /// when the message is written.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="mac", DataFormat=DataFormat.Default)]
        public string mac
        {
            get
            {
                return this._mac;
            }
            set
            {
                this._mac = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
