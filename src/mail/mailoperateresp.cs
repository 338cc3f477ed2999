/*
 * Declares a protobuf-net message of four optional ints that repeats roleid, mailno and
 * operatetype from mailoperatereq behind a leading errorcode. Because errorcode takes tag 1, each
 * repeated field sits one tag higher than in mailoperatereq, so bytes of one decode into the wrong
 * fields of the other.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace mail
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"mailoperateresp")]
  public class mailoperateresp : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Optional with default 0, so an errorcode of 0 is not written at all.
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
    /// <summary>
    /// Tag 3 here, against tag 2 for mailno in mailoperatereq; keep these numbers fixed when
    /// editing, since changing one breaks readers built on the old layout.
    /// </summary>
    private int _mailno;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mailno", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mailno
    {
      get { return _mailno; }
      set { _mailno = value; }
    }
    private int _operatetype;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"operatetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int operatetype
    {
      get { return _operatetype; }
      set { _operatetype = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
