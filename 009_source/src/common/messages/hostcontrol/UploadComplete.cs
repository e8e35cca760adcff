/*
 * Same shape as CopyConfig: an optional filename string under tag 1, returned as "" when unset and
 * written only when set.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace Elsalix.common.messages.hostcontrol {
  [Serializable]
  [ProtoContract(Name=@"UploadComplete")]
  public class UploadComplete : IExtensible {
    private string _filename;
    [ProtoMember(1, IsRequired = false, Name=@"filename", DataFormat = DataFormat.Default)]
    public string filename {
      get { return _filename ?? ""; }
      set { _filename = value; } }
    [XmlIgnore]
    [Browsable(false)] // hide stupid designer-generated specified-tracking properties
    public bool filenameSpecified {
      get { return _filename != null; }
      // Setting true on a null filename stores "", which puts an empty filename on the wire; false
      // drops any value back to null; other calls change nothing.
      set { if (value == (_filename == null)) _filename = value ? this.filename : null; } }
    private bool ShouldSerializefilename() { return filenameSpecified; }
    private void Resetfilename() { filenameSpecified = false; }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
