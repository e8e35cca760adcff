/*
 * Defines the protobuf-net contract for one indexed peripheral parameter: a required index, an
 * optional type tag and four optional value slots for boolean, integer, float and string. Every
 * optional member is stored as a nullable, which keeps absence distinct from a zero or empty
 * value. Getters hide absence by returning the default, each Specified property exposes it, and
 * the paired ShouldSerialize and Reset methods let the serializer skip or clear that field.
 * Nothing in this class ties the type tag to which value slot is filled, so several slots or none
 * may be present.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace Elsalix.common.messages.peripheral {
  [Serializable, ProtoContractAttribute(Name=@"PeripheralParameter")]
  public class PeripheralParameter : IExtensible {
    [ProtoContractAttribute(Name=@"ParameterType")]
    public enum ParameterType {
      
      [ProtoEnum(Name=@"Boolean", Value=0)]
      Boolean = 0,
      
      [ProtoEnum(Name=@"Integer", Value=1)]
      Integer = 1,
      
      [ProtoEnum(Name=@"Float", Value=2)]
      Float = 2,
      
      [ProtoEnum(Name=@"String", Value=3)]
      String = 3,
    }
    
    private uint _index;
    [ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = DataFormat.TwosComplement)]
    public uint index {
      get { return _index; }
      set { _index = value; }
    }
    private PeripheralParameter.ParameterType? _type;
    [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    public PeripheralParameter.ParameterType type {
      get { return _type ?? PeripheralParameter.ParameterType.Boolean; }
      set { _type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool typeSpecified {
      get { return _type != null; }
      // Only acts when the request changes presence: true on an absent tag stores the getter's
      // Boolean, and false sets it back to null. Example: with the tag absent, typeSpecified =
      // true stores Boolean, which is then written as field 2.
      set { if (value == (_type == null)) _type = value ? this.type : (PeripheralParameter.ParameterType?)null; }
    }
    private bool ShouldSerializetype() { return typeSpecified; }
    private void Resettype() { typeSpecified = false; }
    
    private bool? _booleanValue;
    /// <summary>
    /// Encoded as a varint 0 or 1 in field 3.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name=@"booleanValue", DataFormat = DataFormat.Default)]
    public bool booleanValue {
      get { return _booleanValue ?? false; }
      set { _booleanValue = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool booleanValueSpecified {
      get { return _booleanValue != null; }
      set { if (value == (_booleanValue == null)) _booleanValue = value ? this.booleanValue : (bool?)null; }
    }
    private bool ShouldSerializebooleanValue() { return booleanValueSpecified; }
    private void ResetbooleanValue() { booleanValueSpecified = false; }
    
    private int? _integerValue;
    /// <summary>
    /// TwosComplement writes the int as a plain varint, so a negative value such as -1 takes ten
    /// bytes on the wire rather than one.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"integerValue", DataFormat = DataFormat.TwosComplement)]
    public int integerValue {
      get { return _integerValue ?? 0; }
      set { _integerValue = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool integerValueSpecified {
      get { return _integerValue != null; }
      set { if (value == (_integerValue == null)) _integerValue = value ? this.integerValue : (int?)null; }
    }
    private bool ShouldSerializeintegerValue() { return integerValueSpecified; }
    private void ResetintegerValue() { integerValueSpecified = false; }
    
    private float? _floatValue;
    /// <summary>
    /// FixedSize stores the float as four raw bytes, and an absent value reads as 0.
    /// </summary>
    [ProtoMember(5, IsRequired = false, Name=@"floatValue", DataFormat = DataFormat.FixedSize)]
    public float floatValue {
      get { return _floatValue ?? default(float); }
      set { _floatValue = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool floatValueSpecified {
      get { return _floatValue != null; }
      set { if (value == (_floatValue == null)) _floatValue = value ? this.floatValue : (float?)null; }
    }
    private bool ShouldSerializefloatValue() { return floatValueSpecified; }
    private void ResetfloatValue() { floatValueSpecified = false; }
    
    private string _stringValue;
    [ProtoMember(6, IsRequired = false, Name=@"stringValue", DataFormat = DataFormat.Default)]
    public string stringValue {
      // Returns "" when absent, so an empty string and a missing one differ only through
      // stringValueSpecified.
      get { return _stringValue ?? ""; }
      set { _stringValue = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool stringValueSpecified {
      get { return _stringValue != null; }
      set { if (value == (_stringValue == null)) _stringValue = value ? this.stringValue : (string)null; }
    }
    private bool ShouldSerializestringValue() { return stringValueSpecified; }
    private void ResetstringValue() { stringValueSpecified = false; }
    
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
