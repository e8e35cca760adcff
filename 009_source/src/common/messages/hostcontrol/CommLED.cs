/*
 * Protobuf enum for a communication LED state whose three members match the first three of
 * ConnectState by name and number.
 */
using System;
using ProtoBuf;

namespace Elsalix.common.messages.hostcontrol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CommLED")]
    public enum CommLED
    {

        [global::ProtoBuf.ProtoEnum(Name = @"NotConnected", Value = 0)]
        NotConnected = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"NonExclusive", Value = 1)]
        NonExclusive = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"Exclusive", Value = 2)]
        Exclusive = 2,
    }
}
