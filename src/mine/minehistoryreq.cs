/*
 * Declares a protobuf-net message holding only roleid at tag 1, the same wire layout as
 * mineinforeq and mailinforeq, so bytes of one decode as the others.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace mine
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"minehistoryreq")]
  public class minehistoryreq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A roleid of 0 is not written, leaving an empty message.
    /// </summary>
    private int _roleid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
