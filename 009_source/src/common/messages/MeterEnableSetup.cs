// MeterEnableSetup: meter channel message (TCP 4992/4995), missing from the first commit; protobuf-net generated style.
namespace Elsalix.common.messages
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    /// <summary>
    /// Request with a required refId and a list of meter ids. An empty list writes only field 1.
    /// </summary>
    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"MeterEnableSetup")]
    public class MeterEnableSetup : global::ProtoBuf.IExtensible
    {
        private int _refId;
        /// <summary>
        /// Readonly and never null; callers add ids to it. Each uint goes out as its own field-2
        /// varint with tag byte 0x10, so id 300 takes 1 + 2 = 3 bytes.
        /// </summary>
        private readonly System.Collections.Generic.List<uint> _meterIds = new System.Collections.Generic.List<uint>();
        private global::ProtoBuf.IExtension extensionObject;

        public MeterEnableSetup()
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

        [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"meterIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<uint> meterIds
        {
            get { return _meterIds; }
        }

        /// <summary>
        /// Holds unknown fields from decoded data, so they are written back when the object is
        /// re-encoded.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
