/*
 * Declares a protobuf-net message for one mail entry: int fields mailno, mailstatus and sendtime,
 * three strings, and a repeated list of itempackage.giteminfo messages nested at tag 6. It is the
 * element type of the mails lists in mailinfonoti and mailinforesp, so changing a tag here changes
 * the bytes of all three messages.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;
namespace mail
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"gmailinfo")]
  public class gmailinfo : global::ProtoBuf.IExtensible
  {
    private int _mailno;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mailno", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mailno
    {
      get { return _mailno; }
      set { _mailno = value; }
    }
    private int _mailstatus;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mailstatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mailstatus
    {
      get { return _mailstatus; }
      set { _mailstatus = value; }
    }
    /// <summary>
    /// Starts as an empty string, and with DefaultValue("") an empty mailhead is not written; the
    /// same holds for mailcontent and mailsender.
    /// </summary>
    private string _mailhead = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mailhead", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mailhead
    {
      get { return _mailhead; }
      set { _mailhead = value; }
    }
    private string _mailcontent = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"mailcontent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mailcontent
    {
      get { return _mailcontent; }
      set { _mailcontent = value; }
    }
    private string _mailsender = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"mailsender", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mailsender
    {
      get { return _mailsender; }
      set { _mailsender = value; }
    }
    /// <summary>
    /// Readonly and get-only, so the list is never replaced: callers Add to it, and protobuf-net
    /// appends decoded giteminfo entries, so merging into an instance that already has items keeps
    /// the old ones.
    /// </summary>
    private readonly List<itempackage.giteminfo> _iteminfos = new List<itempackage.giteminfo>();
    [global::ProtoBuf.ProtoMember(6, Name=@"iteminfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<itempackage.giteminfo> iteminfos
    {
      get { return _iteminfos; }
    }
  
    /// <summary>
    /// Like the other int fields, sendtime is omitted when 0, so a receiver cannot tell 0 from a
    /// missing value.
    /// </summary>
    private int _sendtime;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"sendtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int sendtime
    {
      get { return _sendtime; }
      set { _sendtime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
