/*
 * Declares a protobuf-net message of three optional ints: roleid at tag 1, mailno at tag 2 and
 * operatetype at tag 3.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace mail
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"mailoperatereq")]
  public class mailoperatereq : global::ProtoBuf.IExtensible
  {
    private int _roleid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    /// <summary>
    /// Any field left at 0 is omitted, so a message with all three at 0 encodes to zero bytes.
    /// </summary>
    private int _mailno;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mailno", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mailno
    {
      get { return _mailno; }
      set { _mailno = value; }
    }
    /// <summary>
    /// operatetype is a bare int; this type defines no set of allowed values and accepts any int,
    /// including negatives, which encode as ten-byte varints.
    /// </summary>
    private int _operatetype;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"operatetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
