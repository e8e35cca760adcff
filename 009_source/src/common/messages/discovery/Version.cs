using System;
using ProtoBuf;

namespace Elsalix.common.messages.discovery {
  /// <summary>
  /// All four parts are required and written even when zero. Each is a plain varint, so values
  /// 0..127 take one byte apiece.
  /// </summary>
  [Serializable]
  [ProtoContract(Name=@"Version")]
  public class Version : IExtensible {
    /// <summary>
    /// The parts are independent; nothing in this class compares or orders versions.
    /// </summary>
    private uint _major;
    [ProtoMember(1, IsRequired = true, Name=@"major", DataFormat = DataFormat.TwosComplement)]
    public uint major {
      get { return _major; }
      set { _major = value; } }
    private uint _minor;
    [ProtoMember(2, IsRequired = true, Name=@"minor", DataFormat = DataFormat.TwosComplement)]
    public uint minor {
      get { return _minor; }
      set { _minor = value; } }
    private uint _revision;
    [ProtoMember(3, IsRequired = true, Name=@"revision", DataFormat = DataFormat.TwosComplement)]
    public uint revision {
      get { return _revision; }
      set { _revision = value; } }
    private uint _build;
    [ProtoMember(4, IsRequired = true, Name=@"build", DataFormat = DataFormat.TwosComplement)]
    public uint build {
      get { return _build; }
      set { _build = value; } }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
