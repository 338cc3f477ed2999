/*
 * Declares a protobuf-net message with errorcode at tag 1, then roleid, operatetype, mineid,
 * minetype and timetype at tags 2 to 6, each one tag higher than in mineoperatereq, and an
 * optional nested gmineinfo at tag 7. It has no heros field of its own; the nested mineinfo
 * carries gmineinfo.heros.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace mine
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"mineoperateresp")]
  public class mineoperateresp : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Optional, so a zero errorcode is omitted and reads back as 0.
    /// </summary>
    private int _errorcode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    private int _roleid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private int _operatetype;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"operatetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int operatetype
    {
      get { return _operatetype; }
      set { _operatetype = value; }
    }
    private int _mineid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"mineid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mineid
    {
      get { return _mineid; }
      set { _mineid = value; }
    }
    private int _minetype;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"minetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int minetype
    {
      get { return _minetype; }
      set { _minetype = value; }
    }
    /// <summary>
    /// Tag 6 here against tag 5 in mineoperatereq; the numbers, not the names, decide where a value
    /// lands when decoding.
    /// </summary>
    private int _timetype;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"timetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int timetype
    {
      get { return _timetype; }
      set { _timetype = value; }
    }
    /// <summary>
    /// Defaults to null and is omitted when null; a decoded message lacking tag 7 leaves mineinfo
    /// null, so callers must check before reading it.
    /// </summary>
    private gmineinfo _mineinfo;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"mineinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public gmineinfo mineinfo
    {
      get { return _mineinfo; }
      set { _mineinfo = value; }
    }
    /// <summary>
    /// Lazily created by GetExtensionObject when createIfMissing is true; holds fields whose tags
    /// this class does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
