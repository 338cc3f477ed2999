/*
 * Declares a protobuf-net message of three optional ints, herotype, maxhp and curhp at tags 1 to
 * 3; grobberymineinfo embeds it as a nested message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace mine
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"gminecar")]
  public class gminecar : global::ProtoBuf.IExtensible
  {
    private int _herotype;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"herotype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int herotype
    {
      get { return _herotype; }
      set { _herotype = value; }
    }
    /// <summary>
    /// A maxhp of 0 is omitted from the output, so after decoding it is indistinguishable from a
    /// message that never set it.
    /// </summary>
    private int _maxhp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"maxhp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int maxhp
    {
      get { return _maxhp; }
      set { _maxhp = value; }
    }
    /// <summary>
    /// No check ties curhp to maxhp; any pair of ints is accepted and serialized as given.
    /// </summary>
    private int _curhp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"curhp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int curhp
    {
      get { return _curhp; }
      set { _curhp = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
