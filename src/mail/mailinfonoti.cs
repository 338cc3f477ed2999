/*
 * Declares a protobuf-net message pairing a roleid at tag 1 with a repeated list of gmailinfo
 * entries at tag 2.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;
namespace mail
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"mailinfonoti")]
  public class mailinfonoti : global::ProtoBuf.IExtensible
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
    /// Each gmailinfo is written as its own length-prefixed tag 2 record; an empty list writes
    /// nothing, and a decoded message then has an empty list, not null.
    /// </summary>
    private readonly List<gmailinfo> _mails = new List<gmailinfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"mails", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<gmailinfo> mails
    {
      get { return _mails; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
