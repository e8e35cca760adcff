/*
 * Empty protobuf-net message contract with no declared fields. Any field read into an instance is
 * kept in the extension store and written back out when the instance is serialized again.
 */
namespace Elsalix.common.messages.model
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    [global::System.Serializable()]
    [global::ProtoBuf.ProtoContractAttribute(Name=@"ModelMessage")]
    public class ModelMessage : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        public ModelMessage()
        {
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
