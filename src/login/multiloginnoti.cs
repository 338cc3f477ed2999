/*
 * Declares a protobuf-net message carrying a single optional int, roleid, at tag 1, plus storage
 * for undeclared fields.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace login
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"multiloginnoti")]
  public class multiloginnoti : global::ProtoBuf.IExtensible
  {
    private int _roleid;
    /// <summary>
    /// As an optional member with default 0, roleid is skipped when it is 0, and an absent tag
    /// reads back as 0.
    /// </summary>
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
