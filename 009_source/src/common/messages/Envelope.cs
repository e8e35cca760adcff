/*
 * Defines the top-level protobuf-net message for one exchange. It has two required enum headers
 * (command and messageType), optional payload slots, four repeated payload lists and an optional
 * envelope-level error code. Each property is bound to a fixed field number through ProtoMember,
 * and those numbers, not the property names, are what appear on the wire. Renumbering a member
 * therefore changes what peers decode. Nothing in the class ties messageType to which payload is
 * filled: a sender sets the header and the matching payload itself, and a receiver reads the
 * header to choose which slot to look at.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace Elsalix.common.messages
{
    [Serializable, ProtoContract(Name = @"Envelope")]
    public class Envelope : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A new envelope has command WriteResponse and messageType Discovery (both 0), every
        /// payload slot null and every list empty.
        /// </summary>
        public Envelope() { }

        private Command _command;
        /// <summary>
        /// IsRequired makes this field be written on every serialization, even when it holds 0
        /// (WriteResponse). TwosComplement encodes the enum number as a plain varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"command", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Command command
        {
            get { return _command; }
            set { _command = value; }
        }

        private MessageType _messageType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"messageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public MessageType messageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        /// <summary>
        /// Optional nested messages start as null, and a null slot is left out of the encoded
        /// output, so an envelope carries only the payloads that were assigned.
        /// </summary>
        private discovery.HostDiscoveryMessage _discoveryMessage = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"discoveryMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public discovery.HostDiscoveryMessage discoveryMessage
        {
            get { return _discoveryMessage; }
            set { _discoveryMessage = value; }
        }

        private hostcontrol.HostControlMessage _hostControlMessage = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"hostControlMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public hostcontrol.HostControlMessage hostControlMessage
        {
            get { return _hostControlMessage; }
            set { _hostControlMessage = value; }
        }

        private model.ModelMessage _modelMessage = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"modelMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public model.ModelMessage modelMessage
        {
            get { return _modelMessage; }
            set { _modelMessage = value; }
        }

        private exception.ExceptionMessage _exceptionMessage = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"exceptionMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public exception.ExceptionMessage exceptionMessage
        {
            get { return _exceptionMessage; }
            set { _exceptionMessage = value; }
        }

        /// <summary>
        /// Repeated fields are exposed through getter-only properties over readonly lists. Callers
        /// add or clear items rather than replace the list, the property is never null, and
        /// decoding has to fill this same list instance.
        /// </summary>
        private readonly List<block.BlockMessage> _blockMessages = new List<block.BlockMessage>();
        [global::ProtoBuf.ProtoMember(7, Name = @"blockMessages", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<block.BlockMessage> blockMessages
        {
            get { return _blockMessages; }
        }

        private readonly List<peripheral.PeripheralMessage> _peripheralMessages = new List<peripheral.PeripheralMessage>();
        [global::ProtoBuf.ProtoMember(8, Name = @"peripheralMessages", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<peripheral.PeripheralMessage> peripheralMessages
        {
            get { return _peripheralMessages; }
        }

        private readonly List<dspfarm.DspfarmMessage> _dspfarmMessages = new List<dspfarm.DspfarmMessage>();
        [global::ProtoBuf.ProtoMember(9, Name = @"dspfarmMessages", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<dspfarm.DspfarmMessage> dspfarmMessages
        {
            get { return _dspfarmMessages; }
        }

        private readonly List<ops.OpsMessage> _opsMessages = new List<ops.OpsMessage>();
        [global::ProtoBuf.ProtoMember(10, Name = @"opsMessages", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ops.OpsMessage> opsMessages
        {
            get { return _opsMessages; }
        }

        /// <summary>
        /// Stored as a nullable so that absence can be told apart from an explicit None. The getter
        /// reports None in both cases; only envelopeExceptionSpecified shows whether a value was
        /// assigned.
        /// </summary>
        private EnvelopeException? _envelopeException;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"envelopeException", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public EnvelopeException envelopeException
        {
            get { return _envelopeException ?? EnvelopeException.None; }
            set { _envelopeException = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool envelopeExceptionSpecified
        {
            get { return _envelopeException != null; }
            set
            {
                // This only acts when the request changes presence. Setting true while null stores
                // None explicitly, taken from the getter's fallback. Setting false while
                // UnableToProcess is held clears it to null. Setting true on an already present
                // value leaves it unchanged.
                if (value == (_envelopeException == null)) _envelopeException = value ? this.envelopeException : (EnvelopeException?)null;
            }
        }

        /// <summary>
        /// These ShouldSerialize/Reset methods follow the naming convention that serializers and
        /// designers look up by reflection. The field is written only when a value was assigned,
        /// including an explicit None.
        /// </summary>
        private bool ShouldSerializeenvelopeException() { return envelopeExceptionSpecified; }
        private void ResetenvelopeException() { envelopeExceptionSpecified = false; }

        #region Implement IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Hands protobuf-net the storage for fields this contract does not declare, creating it
        /// only when createIfMissing is true. Unknown fields read from a peer can then be written
        /// back out.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion

        #region Nested classes
        [global::ProtoBuf.ProtoContract(Name=@"Command")]
        public enum Command
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"WriteResponse", Value=0)]
            WriteResponse = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"WriteRequest", Value=1)]
            WriteRequest = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"ReadResponse", Value=2)]
            ReadResponse = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"ReadRequest", Value=3)]
            ReadRequest = 3,
            /// <summary>
            /// WriteRequest, SENDOPSMESSAGE and request all have the number 1. They compare equal
            /// in C# and cannot be told apart once encoded, and a switch over this enum may hold
            /// only one case label for that value.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"SENDOPSMESSAGE", Value=1)]
            SENDOPSMESSAGE = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"request", Value=1)]
            request = 1
        }

        [global::ProtoBuf.ProtoContract(Name = @"EnvelopeException")]
        public enum EnvelopeException
        {

            /// <summary>
            /// None (0) is also what the envelopeException getter returns when the field was never
            /// set.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"None", Value = 0)]
            None = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"UnableToProcess", Value = 1)]
            UnableToProcess = 1
        }

        [global::ProtoBuf.ProtoContract(Name=@"MessageType")]
        public enum MessageType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"Discovery", Value=0)]
            Discovery = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"HostControl", Value=1)]
            HostControl = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"Model", Value=2)]
            Model = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"Block", Value=3)]
            Block = 3,
            [global::ProtoBuf.ProtoEnum(Name=@"Peripheral", Value=4)]
            Peripheral = 4,
            [global::ProtoBuf.ProtoEnum(Name=@"Exception", Value=5)]
            Exception = 5,
            [global::ProtoBuf.ProtoEnum(Name=@"Dspfarm", Value=6)]
            Dspfarm = 6,
            [global::ProtoBuf.ProtoEnum(Name=@"Ops", Value=7)]
            Ops = 7,
            [global::ProtoBuf.ProtoEnum(Name=@"keepAlive", Value=8)]
            keepAlive = 8,
            /// <summary>
            /// The lowercase names reuse the numbers of their capitalized counterparts: discovery
            /// is 0 like Discovery, and ops and opsMsg are 7 like Ops. Either spelling produces the
            /// same encoded value. Model, Block, Dspfarm and keepAlive each have a single name.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"discovery", Value=0)]
            discovery = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"hostControl", Value=1)]
            hostControl = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"peripheral", Value=4)]
            peripheral = 4,
            [global::ProtoBuf.ProtoEnum(Name=@"exception", Value=5)]
            exception = 5,
            [global::ProtoBuf.ProtoEnum(Name=@"ops", Value=7)]
            ops = 7,
            [global::ProtoBuf.ProtoEnum(Name=@"opsMsg", Value=7)]
            opsMsg = 7
        }
        #endregion
    }
}
