/*
 * protobuf-net contracts for the reconnect exchange: a request carrying a role ID and a response
 * carrying only an error code.
 */
namespace reconnect
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"reconnectgamereq")]
  public class reconnectgamereq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// roleID is a uint here, unlike the int role ids in the rank and shop messages; as a varint,
    /// values up to 127 take one byte.
    /// </summary>
    private uint _roleID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint roleID
    {
      get { return _roleID; }
      set { _roleID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"reconnectgameresp")]
  public class reconnectgameresp : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Because a default of 0 is not written, a response with errorcode 0 carries no fields at all.
    /// </summary>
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
}
