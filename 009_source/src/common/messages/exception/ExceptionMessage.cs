/*
 * Defines the protobuf-net contracts for reporting an error. ExceptionMessage carries a required
 * messageType, an optional ExceptionAddress saying where the error arose, and an optional
 * Exception with its id, severity and text. Every scalar field of the address and of the Exception
 * is optional and kept in a nullable backing field, so an absent value can be told apart from one
 * equal to the default. Each such field has a getter that substitutes a default when absent, a
 * Specified flag that reports and toggles presence, and ShouldSerialize/Reset methods so the
 * serializer writes only present values.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace Elsalix.common.messages.exception
{
    [Serializable, ProtoContract(Name = @"ExceptionAddress")]
    public class ExceptionAddress : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A new address has every field absent: its getters return 0 or an empty string, and every
        /// Specified flag is false.
        /// </summary>
        public ExceptionAddress() {}
        
        private uint? _refid;
        /// <summary>
        /// Reading refid gives 0 both when it is absent and when 0 was assigned; refidSpecified
        /// tells the two apart.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"refid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint refid
        {
            get { return _refid ?? default(uint); }
            set { _refid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool refidSpecified
        {
            get { return _refid != null; }
            set
            {
                // Setting refidSpecified true while refid is absent stores 0 as an explicit value,
                // and setting it false clears any value. Setting it to the state it already has
                // does nothing, so an assigned refid of 42 survives refidSpecified = true.
                if (value == (_refid == null)) _refid = value ? this.refid : (uint?)null;
            }
        }
        /// <summary>
        /// Lets the serializer skip refid unless a value was assigned; Resetrefid clears it back to
        /// absent.
        /// </summary>
        private bool ShouldSerializerefid() { return refidSpecified; }
        private void Resetrefid() { refidSpecified = false; }

        private string _component;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"component", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string component
        {
            // The getter returns an empty string when absent so readers never see null. Assigning
            // null through the setter makes the field absent again, and it is then not written.
            get { return _component ?? ""; }
            set { _component = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool componentSpecified
        {
            get { return _component != null; }
            set
            {
                // Setting componentSpecified true while absent stores an empty string, which is
                // then written as a present, empty field.
                if (value == (_component == null)) _component = value ? this.component : null;
            }
        }

        private bool ShouldSerializecomponent() { return componentSpecified; }
        private void Resetcomponent() { componentSpecified = false; }

        private string _file;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"file", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string file
        {
            get { return _file ?? ""; }
            set { _file = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool fileSpecified
        {
            get { return _file != null; }
            set
            {
                if (value == (_file == null)) _file = value ? this.file : null;
            }
        }
        private bool ShouldSerializefile() { return fileSpecified; }
        private void Resetfile() { fileSpecified = false; }

        private string _function;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"function", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string function
        {
            get { return _function ?? ""; }
            set { _function = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool functionSpecified
        {
            get { return _function != null; }
            set
            {
                if (value == (_function == null)) _function = value ? this.function : null;
            }
        }
        private bool ShouldSerializefunction() { return functionSpecified; }
        private void Resetfunction() { functionSpecified = false; }

        private string _line;
        /// <summary>
        /// line is a string field, not a number: a value such as "120" travels as text, and reading
        /// an absent line gives "" rather than 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"line", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string line
        {
            get { return _line ?? ""; }
            set { _line = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool lineSpecified
        {
            get { return _line != null; }
            set
            {
                if (value == (_line == null)) _line = value ? this.line : null;
            }
        }
        private bool ShouldSerializeline() { return lineSpecified; }
        private void Resetline() { lineSpecified = false; }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"ExceptionMessage")]
    public class ExceptionMessage : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A new message has messageType Exception (0), with both address and exception null and so
        /// left out of the encoded output.
        /// </summary>
        public ExceptionMessage() {}
        
        private MessageType _messageType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"messageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public MessageType messageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        private ExceptionAddress _address = null;
        [DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"address", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ExceptionAddress address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// Inside this namespace the name Exception refers to the contract class declared below,
        /// not System.Exception. Types in the enclosing namespace take precedence over the using
        /// System import, so the framework type must be written as System.Exception here.
        /// </summary>
        private Exception _exception = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"exception", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public Exception exception
        {
            get { return _exception; }
            set { _exception = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        [global::ProtoBuf.ProtoContract(Name=@"MessageType")]
        public enum MessageType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"Exception", Value=0)]
            Exception = 0,
            /// <summary>
            /// standard and Exception are both 0, so they are one value with one encoding. It is
            /// also the default, so a new message already holds it.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"standard", Value=0)]
            standard = 0
        }
  
    }

    [Serializable, ProtoContract(Name = @"Exception")]
    public class Exception : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A new instance has errorId, severity and message all absent; reading them gives 0,
        /// Recoverable and an empty string.
        /// </summary>
        public Exception() {}
        
        private uint? _errorId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"errorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint errorId
        {
            get { return _errorId ?? default(uint); }
            set { _errorId = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool errorIdSpecified
        {
            get { return _errorId != null; }
            set
            {
                // Setting errorIdSpecified true while errorId is absent stores 0 explicitly, so an
                // error id of 0 is then encoded.
                if (value == (_errorId == null)) _errorId = value ? this.errorId : (uint?)null;
            }
        }
        private bool ShouldSerializeerrorId() { return errorIdSpecified; }
        private void ReseterrorId() { errorIdSpecified = false; }

        private ExceptionSeverity? _severity;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"severity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ExceptionSeverity severity
        {
            // When severity was never set, the getter reports ExceptionSeverity.Recoverable.
            // severitySpecified tells whether that value came from an assignment or from the
            // fallback.
            get { return _severity ?? ExceptionSeverity.Recoverable; }
            set { _severity = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool severitySpecified
        {
            get { return _severity != null; }
            set
            {
                // Setting severitySpecified true while absent stores Recoverable as an explicit
                // value, so it is then encoded even though nothing was assigned.
                if (value == (_severity == null)) _severity = value ? this.severity : (ExceptionSeverity?)null;
            }
        }
        private bool ShouldSerializeseverity() { return severitySpecified; }
        private void Resetseverity() { severitySpecified = false; }

        private string _message;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string message
        {
            // Absent and empty read the same here; messageSpecified distinguishes them, and
            // assigning "" makes the field present and written as an empty string.
            get { return _message ?? ""; }
            set { _message = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool messageSpecified
        {
            get { return _message != null; }
            set
            {
                if (value == (_message == null)) _message = value ? this.message : null;
            }
        }
        private bool ShouldSerializemessage() { return messageSpecified; }
        private void Resetmessage() { messageSpecified = false; }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
