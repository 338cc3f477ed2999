/*
 * Login request as a protobuf-net contract with an unsigned uin under tag 1 and an unsigned 64-bit
 * value under tag 2, plus an extension slot for unknown fields.
 */
namespace login
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"loginreq")]
  public class loginreq : global::ProtoBuf.IExtensible
  {
    private uint _uin;
    /// <summary>
    /// Both fields use plain varint encoding: a uint takes at most five bytes and a ulong at most
    /// ten, and a value of 0 is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint uin
    {
      get { return _uin; }
      set { _uin = value; }
    }
    private ulong _privateKey;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"privateKey", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong privateKey
    {
      get { return _privateKey; }
      set { _privateKey = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
