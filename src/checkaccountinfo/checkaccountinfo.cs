/*
 * Defines two protobuf-net replies with the same shape: an errorcode, an int uin and a long
 * createtime under tags 1 to 3. Neither class derives from the other, so code handling both must
 * read each one separately, even though their wire bytes are interchangeable.
 */
namespace checkaccountinfo
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"_checkaccountinforesp")]
  public class _checkaccountinforesp : global::ProtoBuf.IExtensible
  {
    private int _errorcode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    private int _uin;
    /// <summary>
    /// A uin of 0 is never written, so a reply without tag 2 and a reply with uin 0 decode alike.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"uin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uin
    {
      get { return _uin; }
      set { _uin = value; }
    }
    /// <summary>
    /// createtime is a 64-bit long, also written as a plain varint: negative values take ten bytes,
    /// and 0 is omitted.
    /// </summary>
    private long _createtime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"createtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long createtime
    {
      get { return _createtime; }
      set { _createtime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Mirrors _checkaccountinforesp tag for tag; changing the tags or types of only one of them
  /// makes the two decode differently.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"_registeraccountresp")]
  public class _registeraccountresp : global::ProtoBuf.IExtensible
  {
    private int _errorcode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    private int _uin;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"uin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uin
    {
      get { return _uin; }
      set { _uin = value; }
    }
    private long _createtime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"createtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long createtime
    {
      get { return _createtime; }
      set { _createtime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
