/*
 * Message for a role-creation request, serialized with protobuf-net. Each property maps to a
 * numbered field tag, and the extension object keeps any fields this class does not declare. The
 * properties are plain get/set wrappers over backing fields with no validation.
 */
namespace login
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"createrolereq")]
  public class createrolereq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Starts as an empty string rather than null, matching the DefaultValue below, so a freshly
    /// built request writes no name field.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private long _key;
    /// <summary>
    /// TwosComplement is the plain varint encoding, so a negative key takes ten bytes on the wire.
    /// Tags 1 to 4 must stay unchanged for peers to read the message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long key
    {
      get { return _key; }
      set { _key = value; }
    }
    private int _uin;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"uin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uin
    {
      get { return _uin; }
      set { _uin = value; }
    }
    private int _serverid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"serverid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int serverid
    {
      get { return _serverid; }
      set { _serverid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
