/*
 * Declares a protobuf-net message of eight optional fields at tags 1 to 8: six ints, one string
 * and one bool. Every field is left out of the output when it equals its default, so an
 * all-default history encodes to no bytes; nothing in the type links the fields to each other.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace mine
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"gminehistory")]
  public class gminehistory : global::ProtoBuf.IExtensible
  {
    private int _broleid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"broleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int broleid
    {
      get { return _broleid; }
      set { _broleid = value; }
    }
    /// <summary>
    /// Initialized to an empty string, which is also its declared default, so an unset name is not
    /// written.
    /// </summary>
    private string _brolename = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"brolename", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string brolename
    {
      get { return _brolename; }
      set { _brolename = value; }
    }
    /// <summary>
    /// A 32-bit int with no unit or range check in this type.
    /// </summary>
    private int _battletime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"battletime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battletime
    {
      get { return _battletime; }
      set { _battletime = value; }
    }
    /// <summary>
    /// gold and the other counts are signed ints with TwosComplement encoding, so a negative amount
    /// is accepted and costs ten bytes on the wire.
    /// </summary>
    private int _gold;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gold
    {
      get { return _gold; }
      set { _gold = value; }
    }
    private int _expmetrial;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"expmetrial", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int expmetrial
    {
      get { return _expmetrial; }
      set { _expmetrial = value; }
    }
    private int _minecount;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"minecount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int minecount
    {
      get { return _minecount; }
      set { _minecount = value; }
    }
    /// <summary>
    /// Encoded as a varint 0 or 1; false equals the default and is omitted, so absent and false
    /// read the same.
    /// </summary>
    private bool _bhasfetch;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"bhasfetch", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool bhasfetch
    {
      get { return _bhasfetch; }
      set { _bhasfetch = value; }
    }
    /// <summary>
    /// Tag 8 is the last declared tag; new fields need numbers not already used in this message.
    /// </summary>
    private int _battletype;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"battletype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battletype
    {
      get { return _battletype; }
      set { _battletype = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
