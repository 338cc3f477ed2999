/*
 * Declares a protobuf-net message whose only payload is an int errorcode at field tag 1, with an
 * extension slot that keeps unknown fields.
 */
using System;
using ProtoBuf;
namespace login
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"heartbeatresp")]
  public class heartbeatresp : global::ProtoBuf.IExtensible
  {
    private int _errorcode;
    /// <summary>
    /// Required, so tag 1 is written even when errorcode is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
