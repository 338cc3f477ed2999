/*
 * Declares a protobuf-net message that shares the mineid, minetype and minecount tags with
 * gmineinfo but replaces the rest with nested messages: lists of hero.heroinfo and common.gherohp
 * and an optional gminecar.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;
namespace mine
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"grobberymineinfo")]
  public class grobberymineinfo : global::ProtoBuf.IExtensible
  {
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
    /// <summary>
    /// Here heros holds full hero.heroinfo messages, each written as a length-prefixed record at
    /// tag 4, where gmineinfo.heros holds plain ints at tag 6.
    /// </summary>
    private readonly List<hero.heroinfo> _heros = new List<hero.heroinfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"heros", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<hero.heroinfo> heros
    {
      get { return _heros; }
    }
  
    /// <summary>
    /// Nothing pairs herohps entries with heros entries; the two lists are encoded independently
    /// and may differ in length.
    /// </summary>
    private readonly List<common.gherohp> _herohps = new List<common.gherohp>();
    [global::ProtoBuf.ProtoMember(5, Name=@"herohps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<common.gherohp> herohps
    {
      get { return _herohps; }
    }
  
    /// <summary>
    /// Nested message whose default is null: a null minecarinfo is omitted, and a message without
    /// tag 6 decodes with minecarinfo still null, so readers must check it.
    /// </summary>
    private gminecar _minecarinfo;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"minecarinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public gminecar minecarinfo
    {
      get { return _minecarinfo; }
      set { _minecarinfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
