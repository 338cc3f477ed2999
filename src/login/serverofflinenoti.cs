/*
 * Declares a protobuf-net message with two optional int fields, entitytype at tag 1 and serverid
 * at tag 2, both left out of the output when 0.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace login
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"serverofflinenoti")]
  public class serverofflinenoti : global::ProtoBuf.IExtensible
  {
    private int _entitytype;
    /// <summary>
    /// TwosComplement is a plain varint: 5 encodes as the key byte 0x08 followed by 0x05, while any
    /// negative value takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"entitytype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int entitytype
    {
      get { return _entitytype; }
      set { _entitytype = value; }
    }
    private int _serverid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"serverid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int serverid
    {
      get { return _serverid; }
      set { _serverid = value; }
    }
    /// <summary>
    /// Holds fields read from the wire that match no declared tag.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
