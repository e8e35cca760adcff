/*
 * protobuf-net envelope for dspfarm messages. A required messageType selects the meaning, and four
 * optional payloads sit at tags 2 to 5: config, routing, diag and status. Null payloads are left
 * off the wire, so a message normally carries only the one its type names; nothing here enforces
 * that pairing. Unload, MuteAll and UnmuteAll have no payload field and travel as the type alone.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace Elsalix.common.messages.dspfarm
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DspfarmMessage")]
  public partial class DspfarmMessage : global::ProtoBuf.IExtensible
  {
    public DspfarmMessage() {}
    
    /// <summary>
    /// Enum written as a varint; values 0 to 6 are defined below.
    /// </summary>
    private DspfarmMessage.MessageType _messageType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"messageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public DspfarmMessage.MessageType messageType
    {
      get { return _messageType; }
      set { _messageType = value; }
    }
    /// <summary>
    /// Sent only when not null.
    /// </summary>
    private DspfarmConfiguration _config = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"config", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public DspfarmConfiguration config
    {
      get { return _config; }
      set { _config = value; }
    }
    private DspfarmRealTimeRouting _routing = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"routing", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public DspfarmRealTimeRouting routing
    {
      get { return _routing; }
      set { _routing = value; }
    }
    /// <summary>
    /// Unlike config and routing it has no explicit initialiser, but the null default is the same.
    /// </summary>
    private DspfarmDiagnostics _diag;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"diag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public DspfarmDiagnostics diag
    {
      get { return _diag; }
      set { _diag = value; }
    }
    private DspfarmStatus _status;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public DspfarmStatus status
    {
      get { return _status; }
      set { _status = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    
    /// <summary>
    /// Wire values come from ProtoEnum; reordering members is harmless, but changing Value alters
    /// the protocol.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"MessageType")]
    public enum MessageType
      {
            
      [global::ProtoBuf.ProtoEnum(Name=@"Configuration", Value=0)]
      Configuration = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"RealTimeRouting", Value=1)]
      RealTimeRouting = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Diagnostics", Value=2)]
      Diagnostics = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Status", Value=3)]
      Status = 3,
            
      /// <summary>
      /// Unload is 4 and has no payload field of its own.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"Unload", Value=4)]
      Unload = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"MuteAll", Value=5)]
      MuteAll = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UnmuteAll", Value=6)]
      UnmuteAll = 6
    }
  
  }
  
}
