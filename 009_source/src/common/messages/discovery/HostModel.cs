/*
 * Protobuf-net enum mapping two host model names to wire values 101 and 301.
 */
using System;
using ProtoBuf;

namespace Elsalix.common.messages.discovery {
  [ProtoContract(Name=@"HostModel")]
  public enum HostModel {
    [ProtoEnum(Name=@"eto_mongoose", Value=101)]
    eto_mongoose = 101,
    [ProtoEnum(Name=@"master_rooster", Value=301)]
    master_rooster = 301
  }
}
