/*
 * Declares the chat messages exchanged with the server as protobuf-net contracts. A chatreq sends
 * one message of a chattype for a role, and chatresp answers with an error code. chatnoti pushes a
 * single gchat. worldchatreq carries a roleid and a chatno, and worldchatresp returns a newchatno
 * with a list of gchat entries. gchat nests a login.rolebaseinfo together with the text and an int
 * time.
 */
namespace chat
{
  /// <summary>
  /// Tags 1 to 3 identify the fields on the wire, so renaming a property is harmless but changing a
  /// tag number breaks agreement with the other side.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"chatreq")]
  public class chatreq : global::ProtoBuf.IExtensible
  {
    private int _roleid;
    /// <summary>
    /// TwosComplement writes the int as a plain varint: small non-negative values take one or two
    /// bytes, while any negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    /// <summary>
    /// Starting at the empty string means an absent field reads as empty rather than null, and with
    /// this DefaultValue an empty chatmsg is left out when written.
    /// </summary>
    private string _chatmsg = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"chatmsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string chatmsg
    {
      get { return _chatmsg; }
      set { _chatmsg = value; }
    }
    private int _chattype;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"chattype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int chattype
    {
      get { return _chattype; }
      set { _chattype = value; }
    }
    /// <summary>
    /// Holds fields read from the wire that this contract doesn't declare; GetExtensionObject
    /// creates it only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries only an errorcode; common.errorcode.EC_Success is 0, the same as the default, so a
  /// successful reply has no fields on the wire.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"chatresp")]
  public class chatresp : global::ProtoBuf.IExtensible
  {
    private int _errorcode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"chatnoti")]
  public class chatnoti : global::ProtoBuf.IExtensible
  {
    private int _chattype;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chattype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int chattype
    {
      get { return _chattype; }
      set { _chattype = value; }
    }
    /// <summary>
    /// A null chat is not written, and a chatnoti read without tag 2 keeps chat null, so readers
    /// have to check it before use.
    /// </summary>
    private gchat _chat = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"chat", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public gchat chat
    {
      get { return _chat; }
      set { _chat = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"worldchatreq")]
  public class worldchatreq : global::ProtoBuf.IExtensible
  {
    private int _roleid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private int _chatno;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"chatno", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int chatno
    {
      get { return _chatno; }
      set { _chatno = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"worldchatresp")]
  public class worldchatresp : global::ProtoBuf.IExtensible
  {
    private int _newchatno;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"newchatno", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int newchatno
    {
      get { return _newchatno; }
      set { _newchatno = value; }
    }
    /// <summary>
    /// Readonly and get-only: protobuf-net adds decoded entries to this existing list, and each
    /// gchat is written as its own tag-2 entry, so an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<gchat> _chats = new global::System.Collections.Generic.List<gchat>();
    [global::ProtoBuf.ProtoMember(2, Name=@"chats", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<gchat> chats
    {
      get { return _chats; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"gchat")]
  public class gchat : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Nested message from the login namespace, written as a length-prefixed sub-message; null
    /// leaves it out.
    /// </summary>
    private login.rolebaseinfo _baseinfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public login.rolebaseinfo baseinfo
    {
      get { return _baseinfo; }
      set { _baseinfo = value; }
    }
    private string _chatmsg = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"chatmsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string chatmsg
    {
      get { return _chatmsg; }
      set { _chatmsg = value; }
    }
    /// <summary>
    /// chattime is a 32-bit int, so its range tops out at 2147483647; 0 is not written.
    /// </summary>
    private int _chattime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"chattime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int chattime
    {
      get { return _chattime; }
      set { _chattime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
