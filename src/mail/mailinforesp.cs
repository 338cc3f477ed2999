/*
 * Declares a protobuf-net message with errorcode, roleid and a repeated gmailinfo list at tags 1,
 * 2 and 3; the roleid and mails tags are one higher than in mailinfonoti, so the two layouts are
 * not interchangeable.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;
namespace mail
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"mailinforesp")]
  public class mailinforesp : global::ProtoBuf.IExtensible
  {
    private int _errorcode;
    /// <summary>
    /// Unlike heartbeatresp, errorcode here is optional, so an errorcode of 0 is left out and reads
    /// back as 0.
    /// </summary>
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
    /// Get-only list that is filled in place; it is never null.
    /// </summary>
    private readonly List<gmailinfo> _mails = new List<gmailinfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"mails", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<gmailinfo> mails
    {
      get { return _mails; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
