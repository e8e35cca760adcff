/*
 * protobuf-net contract for a block message. It has a required messageType and address, a repeated
 * parameter list, and an optional coefficient payload. messageType names which payload applies,
 * Parameters or Coefficients, but nothing here enforces that the matching field is filled.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Elsalix.common.messages.block
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BlockMessage")]
  public partial class BlockMessage : global::ProtoBuf.IExtensible
  {
    public BlockMessage() {}
    
    /// <summary>
    /// Enum written as a varint; Parameters is 0 and Coefficients is 1.
    /// </summary>
    private BlockMessage.MessageType _messageType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"messageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public BlockMessage.MessageType messageType
    {
      get { return _messageType; }
      set { _messageType = value; }
    }
    /// <summary>
    /// Required nested message that identifies the target block.
    /// </summary>
    private BlockAddress _address;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"address", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public BlockAddress address
    {
      get { return _address; }
      set { _address = value; }
    }
    /// <summary>
    /// Repeated tag 3; it has no setter and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BlockParameter> _parameters = new global::System.Collections.Generic.List<BlockParameter>();
    [global::ProtoBuf.ProtoMember(3, Name=@"parameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BlockParameter> parameters
    {
      get { return _parameters; }
    }
  
    /// <summary>
    /// Optional; with DefaultValue(null) it is left off the wire while null.
    /// </summary>
    private BlockInstanceCoefs _coefficients;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"coefficients", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public BlockInstanceCoefs coefficients
    {
      get { return _coefficients; }
      set { _coefficients = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    
    /// <summary>
    /// The values are fixed by ProtoEnum, so renaming a member does not change what is sent, while
    /// changing a Value does.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"MessageType")]
    public enum MessageType
      {
            
      [global::ProtoBuf.ProtoEnum(Name=@"Parameters", Value=0)]
      Parameters = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Coefficients", Value=1)]
      Coefficients = 1
    }
  
  }
  
}
