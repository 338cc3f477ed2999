/*
 * protobuf-net message contracts for rank requests and responses. A request names a role and a
 * rank type, and a response holds an error code, the rank type and a list of per-role entries.
 * Each entry pairs a login.rolebaseinfo with one int. Every class implements IExtensible, so
 * fields it does not declare are kept when read and written back.
 */
namespace rank
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"rankreq")]
  public class rankreq : global::ProtoBuf.IExtensible
  {
    private int _roleid;
    /// <summary>
    /// The ProtoMember number is the field's tag on the wire, and changing it breaks reading data
    /// written with the old tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private int _ranktype;
    /// <summary>
    /// TwosComplement writes ints as varints, so a negative value takes ten bytes; with a default
    /// of 0, protobuf-net skips a 0, and a missing field reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ranktype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ranktype
    {
      get { return _ranktype; }
      set { _ranktype = value; }
    }
    /// <summary>
    /// Holds the undeclared-field data and is created only when GetExtensionObject is called with
    /// createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"rankresp")]
  public class rankresp : global::ProtoBuf.IExtensible
  {
    private int _errorcode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    private int _ranktype;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ranktype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ranktype
    {
      get { return _ranktype; }
      set { _ranktype = value; }
    }
    /// <summary>
    /// The list has no setter, so deserializing appends to this instance, and callers add to or
    /// clear it rather than replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<grankinfo> _rankinfos = new global::System.Collections.Generic.List<grankinfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"rankinfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<grankinfo> rankinfos
    {
      get { return _rankinfos; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"grankinfo")]
  public class grankinfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null by default, and a null baseinfo is left out of the message.
    /// </summary>
    private login.rolebaseinfo _baseinfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public login.rolebaseinfo baseinfo
    {
      get { return _baseinfo; }
      set { _baseinfo = value; }
    }
    private int _opt1;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"opt1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opt1
    {
      get { return _opt1; }
      set { _opt1 = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
