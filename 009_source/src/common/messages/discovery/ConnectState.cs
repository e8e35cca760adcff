/*
 * Protobuf enum of connection states; each member's ProtoEnum value equals its C# value, 0 to 3,
 * so the number on the wire and in code are the same.
 */
using System;
using ProtoBuf;

namespace Elsalix.common.messages.discovery
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ConnectState")]
    public enum ConnectState
    {

        [global::ProtoBuf.ProtoEnum(Name = @"NotConnected", Value = 0)]
        NotConnected = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"NonExclusive", Value = 1)]
        NonExclusive = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"Exclusive", Value = 2)]
        Exclusive = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"Unavailable", Value = 3)]
        Unavailable = 3,
    }

}
