/*
 * Declares a protobuf-net message describing one mine entry: optional ints mineid, minetype,
 * minecount, timetype, endtime and mineeffect, plus a repeated int list heros at tag 6.
 * mineinforesp carries a list of these and mineoperateresp embeds one.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;
namespace mine
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"gmineinfo")]
  public class gmineinfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// mineid shares tag 1 and int encoding with grobberymineinfo.mineid, but the two messages
    /// differ from tag 4 onward.
    /// </summary>
    private int _mineid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mineid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mineid
    {
      get { return _mineid; }
      set { _mineid = value; }
    }
    private int _minetype;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"minetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int minetype
    {
      get { return _minetype; }
      set { _minetype = value; }
    }
    private int _minecount;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"minecount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int minecount
    {
      get { return _minecount; }
      set { _minecount = value; }
    }
    private int _timetype;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"timetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int timetype
    {
      get { return _timetype; }
      set { _timetype = value; }
    }
    /// <summary>
    /// A 32-bit int that this type does not interpret; 0 is omitted on write.
    /// </summary>
    private int _endtime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"endtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int endtime
    {
      get { return _endtime; }
      set { _endtime = value; }
    }
    /// <summary>
    /// Repeated ints with TwosComplement and no packing, so each element gets its own key: heros
    /// [5, 7] encodes as 0x30 0x05 0x30 0x07, and an empty list writes nothing.
    /// </summary>
    private readonly List<int> _heros = new List<int>();
    [global::ProtoBuf.ProtoMember(6, Name=@"heros", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> heros
    {
      get { return _heros; }
    }
  
    /// <summary>
    /// mineeffect sits at tag 7, after the heros list; changing its tag breaks decoding of stored
    /// or sent messages.
    /// </summary>
    private int _mineeffect;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"mineeffect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mineeffect
    {
      get { return _mineeffect; }
      set { _mineeffect = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
