/*
 * Declares protobuf-net message contracts for operations requests. Configuration and Debug each
 * pair a required action enum (field 1) with an optional file name (field 2), while
 * RouteTableUpdate carries a single required SQL string. Each class also implements IExtensible,
 * which keeps wire fields outside the contract in an extension object so they are kept through a
 * decode and re-encode.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace Elsalix.common.messages.ops {
  [Serializable, ProtoContractAttribute(Name=@"Configuration")]
  public class Configuration : IExtensible {
    /// <summary>
    /// Values start at 1, so a new Configuration holds action 0, which is no named member, until
    /// the property is set.
    /// </summary>
    [ProtoContractAttribute(Name=@"Action")]
    public enum Action {
      
      [ProtoEnum(Name=@"Load", Value=1)]
      Load = 1,
      
      [ProtoEnum(Name=@"Unload", Value=2)]
      Unload = 2,
    }
    
    private string _filename = "";
    /// <summary>
    /// Starts as the empty string, and because that matches DefaultValue, protobuf-net skips
    /// writing field 2 when the name is empty.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"filename", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string filename {
      get { return _filename; }
      set { _filename = value; }
    }
    private Configuration.Action _action;
    [ProtoMember(1, IsRequired = true, Name=@"action", DataFormat = DataFormat.TwosComplement)]
    public Configuration.Action action {
      get { return _action; }
      set { _action = value; }
    }
    
    private IExtension extensionObject;
    /// <summary>
    /// Explicit interface member whose store lives in extensionObject and is created only when
    /// createIfMissing is true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [Serializable, ProtoContractAttribute(Name=@"RouteTableUpdate")]
  public class RouteTableUpdate : IExtensible {
    private string _sql;
    /// <summary>
    /// There is no initializer, so sql is null until it is assigned, even though field 1 is marked
    /// required.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"sql", DataFormat = DataFormat.Default)]
    public string sql {
      get { return _sql; }
      set { _sql = value; }
    }
    
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [Serializable, ProtoContractAttribute(Name=@"Debug")]
  public class Debug : IExtensible {
    /// <summary>
    /// Only one action is defined, again numbered from 1, so the default 0 lies outside the enum.
    /// </summary>
    [ProtoContractAttribute(Name=@"Action")]
    public enum Action {
      
      [ProtoEnum(Name=@"DumpAllObjs", Value=1)]
      DumpAllObjs = 1,
    }
    
    private string _filename = "";
    [ProtoMember(2, IsRequired = false, Name=@"filename", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string filename {
      get { return _filename; }
      set { _filename = value; }
    }
    private Debug.Action _action;
    [ProtoMember(1, IsRequired = true, Name=@"action", DataFormat = DataFormat.TwosComplement)]
    public Debug.Action action {
      get { return _action; }
      set { _action = value; }
    }
    
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
