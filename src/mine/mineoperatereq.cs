/*
 * Declares a protobuf-net message of optional ints roleid, operatetype, mineid, minetype and
 * timetype at tags 1 to 5, plus a repeated int list heros at tag 6. Its mineid, minetype and
 * timetype sit at different tags from the same-named fields of gmineinfo, so bytes of one decode
 * into the wrong fields of the other.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;
namespace mine
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"mineoperatereq")]
  public class mineoperatereq : global::ProtoBuf.IExtensible
  {
    private int _roleid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    /// <summary>
    /// operatetype is a plain int with no defined set of values in this type; 0 is omitted when
    /// writing.
    /// </summary>
    private int _operatetype;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"operatetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int operatetype
    {
      get { return _operatetype; }
      set { _operatetype = value; }
    }
    private int _mineid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mineid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mineid
    {
      get { return _mineid; }
      set { _mineid = value; }
    }
    private int _minetype;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"minetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int minetype
    {
      get { return _minetype; }
      set { _minetype = value; }
    }
    /// <summary>
    /// timetype at tag 5 is one tag below its position in mineoperateresp.
    /// </summary>
    private int _timetype;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"timetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int timetype
    {
      get { return _timetype; }
      set { _timetype = value; }
    }
    /// <summary>
    /// Unpacked repeated ints: each entry is its own key and varint, and decoding appends to the
    /// list, so reusing an instance keeps earlier entries.
    /// </summary>
    private readonly List<int> _heros = new List<int>();
    [global::ProtoBuf.ProtoMember(6, Name=@"heros", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> heros
    {
      get { return _heros; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
 }
