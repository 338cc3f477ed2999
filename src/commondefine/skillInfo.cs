/*
 * Declares skillInfo, a protobuf-net message with no declared fields; every field it reads goes to
 * its extension object.
 */
namespace commondefine
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"skillInfo")]
  public class skillInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
