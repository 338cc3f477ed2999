/*
 * Login reply as a protobuf-net contract: an error code, a nested rolebaseinfo message and a
 * server time, with an extension slot for unknown fields.
 */
namespace login
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"loginresp")]
  public class loginresp : global::ProtoBuf.IExtensible
  {
    private int _errorcode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    /// <summary>
    /// Null by default, and when null the field is not written, so readers must check baseinfo for
    /// null before reading role data.
    /// </summary>
    private rolebaseinfo _baseinfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"baseinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public rolebaseinfo baseinfo
    {
      get { return _baseinfo; }
      set { _baseinfo = value; }
    }
    private long _servertime;
    /// <summary>
    /// A value of 0 equals the default, is not written, and reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"servertime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long servertime
    {
      get { return _servertime; }
      set { _servertime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
