/*
 * Declares a protobuf-net message of errorcode at tag 1, roleid at tag 2 and a repeated list of
 * gmineinfo at tag 3, the same layout as mailinforesp with mine entries in place of mail entries.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;
namespace mine
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"mineinforesp")]
  public class mineinforesp : global::ProtoBuf.IExtensible
  {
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
    /// <summary>
    /// Each gmineinfo is a length-prefixed record under tag 3; the list is created with the object,
    /// so it is empty rather than null when none arrive.
    /// </summary>
    private readonly List<gmineinfo> _mineinfos = new List<gmineinfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"mineinfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<gmineinfo> mineinfos
    {
      get { return _mineinfos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
