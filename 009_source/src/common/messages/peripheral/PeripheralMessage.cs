/*
 * Defines the protobuf-net envelope for traffic about one peripheral: a required message type and
 * address, a repeated list of parameters, an optional state record and an optional firmware file
 * name. The file name's presence is tracked by whether its backing field is null. The Specified
 * property and the ShouldSerialize/Reset pair let the serializer skip or clear field 5.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace Elsalix.common.messages.peripheral {
  [Serializable, ProtoContractAttribute(Name=@"PeripheralMessage")]
  public class PeripheralMessage : IExtensible {
    [ProtoContractAttribute(Name=@"MessageType")]
    public enum MessageType {
      
      [ProtoEnum(Name=@"Parameter", Value=0)]
      Parameter = 0,
      
      [ProtoEnum(Name=@"State", Value=1)]
      State = 1,
      
      [ProtoEnum(Name=@"FirmwareUpdate", Value=2)]
      FirmwareUpdate = 2,
      
      [ProtoEnum(Name=@"ForcedFirmwareUpdate", Value=3)]
      ForcedFirmwareUpdate = 3,
    }
    
    private string _firmwareFileName;
    [ProtoMember(5, IsRequired = false, Name=@"firmwareFileName", DataFormat = DataFormat.Default)]
    public string firmwareFileName {
      // An absent name reads as "", so callers must check firmwareFileNameSpecified to tell an
      // unsent name from an empty one.
      get { return _firmwareFileName ?? ""; }
      set { _firmwareFileName = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool firmwareFileNameSpecified {
      get { return _firmwareFileName != null; }
      // Acts only when presence changes: setting true while absent stores the getter's result, so
      // null becomes "", and setting false nulls the field. Example: starting from null, setting
      // true gives "", and setting true again leaves it unchanged.
      set { if (value == (_firmwareFileName == null)) _firmwareFileName = value ? this.firmwareFileName : (string)null; }
    }
    private bool ShouldSerializefirmwareFileName() { return firmwareFileNameSpecified; }
    private void ResetfirmwareFileName() { firmwareFileNameSpecified = false; }
    
    private PeripheralMessage.MessageType _messageType;
    [ProtoMember(1, IsRequired = true, Name=@"messageType", DataFormat = DataFormat.TwosComplement)]
    public PeripheralMessage.MessageType messageType {
      get { return _messageType; }
      set { _messageType = value; }
    }
    private PeripheralAddress _address;
    [ProtoMember(2, IsRequired = true, Name=@"address", DataFormat = DataFormat.Default)]
    public PeripheralAddress address {
      get { return _address; }
      set { _address = value; }
    }
    /// <summary>
    /// Readonly and getter-only, so the list is never null, and decoded parameters are added into
    /// this same instance.
    /// </summary>
    private readonly List<PeripheralParameter> _parameters = new List<PeripheralParameter>();
    [ProtoMember(3, Name=@"parameters", DataFormat = DataFormat.Default)]
    public List<PeripheralParameter> parameters {
      get { return _parameters; }
    }
    
    private PeripheralState _stateMsg;
    /// <summary>
    /// A null state is the default and is not written.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"stateMsg", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public PeripheralState stateMsg {
      get { return _stateMsg; }
      set { _stateMsg = value; }
    }
    
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
