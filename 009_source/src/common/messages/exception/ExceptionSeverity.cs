/*
 * Protobuf enum of exception severities; each ProtoEnum value equals the member's C# value, 0 to
 * 5, and Error sits at 5 after Unknown at 4, so numeric order does not follow the listed names.
 */
using System;
using ProtoBuf;

namespace Elsalix.common.messages.exception
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ExceptionSeverity")]
    public enum ExceptionSeverity
    {

        [global::ProtoBuf.ProtoEnum(Name = @"Recoverable", Value = 0)]
        Recoverable = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"Alert", Value = 1)]
        Alert = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"Critical", Value = 2)]
        Critical = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"Fatal", Value = 3)]
        Fatal = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"Unknown", Value = 4)]
        Unknown = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"Error", Value = 5)]
        Error = 5,
    }

}
