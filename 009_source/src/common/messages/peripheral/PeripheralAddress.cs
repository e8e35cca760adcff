/*
 * Defines the protobuf-net contract that addresses one peripheral by three required unsigned
 * numbers: periphId (field 1), network (field 2) and node (field 3). TwosComplement on a uint
 * writes a plain varint, so a small value such as 5 takes one byte.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace Elsalix.common.messages.peripheral {
  [Serializable, ProtoContractAttribute(Name=@"PeripheralAddress")]
  public class PeripheralAddress : IExtensible {
    private uint _periphId;
    [ProtoMember(1, IsRequired = true, Name=@"periphId", DataFormat = DataFormat.TwosComplement)]
    public uint periphId {
      get { return _periphId; }
      set { _periphId = value; }
    }
    private uint _network;
    [ProtoMember(2, IsRequired = true, Name=@"network", DataFormat = DataFormat.TwosComplement)]
    public uint network {
      get { return _network; }
      set { _network = value; }
    }
    private uint _node;
    [ProtoMember(3, IsRequired = true, Name=@"node", DataFormat = DataFormat.TwosComplement)]
    public uint node {
      get { return _node; }
      set { _node = value; }
    }
    
    /// <summary>
    /// Holds fields outside this contract so they are written back when the object is encoded
    /// again.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
