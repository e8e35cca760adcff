// MeterData: meter channel message (TCP 4992/4995), missing from the first commit; protobuf-net generated style.
namespace Elsalix.common.messages
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    /// <summary>
    /// Wire message pairing a required refId with repeated Meter entries, so one message can carry
    /// readings for many meters. Each Meter holds a meterId and its list of float values.
    /// </summary>
    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"MeterData")]
    public class MeterData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required field 1, so it is written even when 0. As an int in TwosComplement format, a
        /// negative refId such as -1 takes a ten-byte varint on the wire.
        /// </summary>
        private int _refId;
        /// <summary>
        /// Readonly and created with the object, so meterData is never null. protobuf-net adds
        /// decoded Meter entries to this same list, and an empty list writes nothing for field 2.
        /// </summary>
        private readonly System.Collections.Generic.List<MeterData.Meter> _meterData = new System.Collections.Generic.List<MeterData.Meter>();
        private global::ProtoBuf.IExtension extensionObject;

        public MeterData()
        {
        }

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"refId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int refId
        {
            get
            {
                return this._refId;
            }
            set
            {
                this._refId = value;
            }
        }

        [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"meterData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<MeterData.Meter> meterData
        {
            get { return _meterData; }
        }

        [global::System.Serializable()]
        [global::ProtoBuf.ProtoContractAttribute(Name=@"Meter")]
        public class Meter : global::ProtoBuf.IExtensible
        {
            private uint _meterId;
            /// <summary>
            /// The list is not marked packed, so each float goes out as its own field-2 entry: tag
            /// byte 0x15 and four fixed bytes. Three readings take 3 × 5 = 15 bytes.
            /// </summary>
            private readonly System.Collections.Generic.List<float> _values = new System.Collections.Generic.List<float>();
            private global::ProtoBuf.IExtension extensionObject;

            public Meter()
            {
            }

            [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"meterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint meterId
            {
                get
                {
                    return this._meterId;
                }
                set
                {
                    this._meterId = value;
                }
            }

            [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"values", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public System.Collections.Generic.List<float> values
            {
                get { return _values; }
            }

            /// <summary>
            /// Extensible.GetExtensionObject creates the store only when createIfMissing is true.
            /// protobuf-net keeps fields with unknown numbers there, so they survive a decode and
            /// re-encode.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
