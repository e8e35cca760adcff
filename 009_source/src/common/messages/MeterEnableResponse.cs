// MeterEnableResponse: meter channel message (TCP 4992/4995), missing from the first commit; protobuf-net generated style.
namespace Elsalix.common.messages
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    /// <summary>
    /// Reply carrying a request's refId and an optional ExceptionMsg. refId is always written, but
    /// exceptionMsg only when set, so a reply without it holds only field 1.
    /// </summary>
    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"MeterEnableResponse")]
    public class MeterEnableResponse : global::ProtoBuf.IExtensible
    {
        private int _refId;
        /// <summary>
        /// Null until it is set or decoded. Check for null before reading the text through
        /// exceptionMsg.exceptionMsg.
        /// </summary>
        private MeterEnableResponse.ExceptionMsg _exceptionMsg;
        private global::ProtoBuf.IExtension extensionObject;

        public MeterEnableResponse()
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

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"exceptionMsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public MeterEnableResponse.ExceptionMsg exceptionMsg
        {
            get
            {
                return _exceptionMsg;
            }
            set
            {
                this._exceptionMsg = value;
            }
        }
        /// <summary>
        /// protobuf-net calls ShouldSerialize{name} by convention. Returning false for a null
        /// reference keeps field 2 off the wire.
        /// </summary>
        private bool ShouldSerializeexceptionMsg() { return _exceptionMsg != null; }

        [global::System.Serializable()]
        [global::ProtoBuf.ProtoContractAttribute(Name=@"ExceptionMsg")]
        public class ExceptionMsg : global::ProtoBuf.IExtensible
        {
            private string _exceptionMsg;
            private global::ProtoBuf.IExtension extensionObject;

            public ExceptionMsg()
            {
            }

            [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"exceptionMsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string exceptionMsg
            {
                get
                {
                    // An unset text reads as an empty string. Use exceptionMsgSpecified, not the
                    // text, to tell an absent message from an empty one.
                    return _exceptionMsg ?? "";
                }
                set
                {
                    this._exceptionMsg = value;
                }
            }

            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool exceptionMsgSpecified
            {
                get { return this._exceptionMsg != null; }
                set
                {
                    // Acts only when the flag would change. Setting true on an unset text stores
                    // the getter's result "", so an empty string is then written. Setting false on
                    // a set text stores null. Any other case leaves the field alone.
                    if (value == (this._exceptionMsg == null))
                    {
                        this._exceptionMsg = value ? this.exceptionMsg : (string)null;
                    }
                }
            }
            /// <summary>
            /// Serialization follows the Specified flag. exceptionMsg = "" is written as an empty
            /// string, while null writes nothing.
            /// </summary>
            private bool ShouldSerializeexceptionMsg() { return exceptionMsgSpecified; }
            private void ResetexceptionMsg() { exceptionMsgSpecified = false; }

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
