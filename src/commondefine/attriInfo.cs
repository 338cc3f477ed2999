/*
 * Declares attriInfo, a protobuf-net message with no declared fields; any field it receives is
 * kept in its extension object.
 */
namespace commondefine
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"attriInfo")]
  public class attriInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
