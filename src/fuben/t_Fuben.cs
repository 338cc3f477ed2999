/*
 * Declares the protobuf-net message contracts for fuben data: a per-entry record, an info
 * request/response, start and end battle request/response pairs, and a reset request. Within this
 * file gfubeninfo appears only as the element type of fubeninforesp.fubeninfos, where each entry
 * is nested as a length-delimited sub-message. The battle messages repeat fubenid, chaperid and
 * fubentype, and the end pair shares resultstar, yet each class numbers these fields on its own.
 * Values therefore match by tag per class, never by name. Scalars left at 0 or false are not
 * written, and lists are filled in place when read.
 */
namespace fuben
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"gfubeninfo")]
  public partial class gfubeninfo : global::ProtoBuf.IExtensible
  {
    public gfubeninfo() {}
    
    /// <summary>
    /// fubenid is tag 1 here, tag 2 in startbattlereq, endbattlereq and resetfubenreq, and tag 3 in
    /// startbattleresp and endbattleresp. Moving a value between these classes must go through
    /// property assignment, never a byte copy.
    /// </summary>
    private int _fubenid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fubenid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fubenid
    {
      get { return _fubenid; }
      set { _fubenid = value; }
    }
    /// <summary>
    /// result is a plain int with no range check here, so any value the sender sets is written.
    /// Only 0 is skipped.
    /// </summary>
    private int _result = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// haspasstimes is a varint count under tag 3: a value of 3 encodes as 0x18 0x03, and 0 is not
    /// written.
    /// </summary>
    private int _haspasstimes = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"haspasstimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int haspasstimes
    {
      get { return _haspasstimes; }
      set { _haspasstimes = value; }
    }
    /// <summary>
    /// resetcount is tag 4 and is a separate counter from haspasstimes. Nothing in this class ties
    /// the two together or limits either one, so a negative value is also written, at ten bytes.
    /// </summary>
    private int _resetcount = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"resetcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int resetcount
    {
      get { return _resetcount; }
      set { _resetcount = value; }
    }
    /// <summary>
    /// Each class keeps its own extension store, so unknown tags read into one gfubeninfo entry
    /// stay with that entry when the enclosing fubeninforesp is written back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"fubeninforeq")]
  public partial class fubeninforeq : global::ProtoBuf.IExtensible
  {
    public fubeninforeq() {}
    
    /// <summary>
    /// fubeninforeq carries only roleid. An instance with roleid 0 serializes to zero bytes, which
    /// is still a valid, empty message that decodes back to roleid 0.
    /// </summary>
    private int _roleid = default(int);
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
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"fubeninforesp")]
  public partial class fubeninforesp : global::ProtoBuf.IExtensible
  {
    public fubeninforesp() {}
    
    private int _errorcode = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    private int _roleid = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    /// <summary>
    /// Entries are appended in wire order when read, and repeated fubenid values are kept as
    /// separate entries because nothing here merges or deduplicates them. Each gfubeninfo is
    /// written as header 0x1A, that is (3 &lt;&lt; 3) | 2, followed by its byte length and its own
    /// fields.
    /// </summary>
    private readonly global::System.Collections.Generic.List<gfubeninfo> _fubeninfos = new global::System.Collections.Generic.List<gfubeninfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"fubeninfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<gfubeninfo> fubeninfos
    {
      get { return _fubeninfos; }
    }
  
    /// <summary>
    /// A tag 4 bool: true is written as 0x20 0x01, and false leaves no bytes, so a response that
    /// omits it reads as false.
    /// </summary>
    private bool _bhiddenfubenopen = default(bool);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bhiddenfubenopen", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool bhiddenfubenopen
    {
      get { return _bhiddenfubenopen; }
      set { _bhiddenfubenopen = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"startbattlereq")]
  public partial class startbattlereq : global::ProtoBuf.IExtensible
  {
    public startbattlereq() {}
    
    /// <summary>
    /// roleid and fubenid use tags 1 and 2 here, just as in resetfubenreq. Bytes that hold only
    /// those two fields therefore parse the same under either class, and the class the reader picks
    /// decides what the message means.
    /// </summary>
    private int _roleid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private int _fubenid = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fubenid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fubenid
    {
      get { return _fubenid; }
      set { _fubenid = value; }
    }
    /// <summary>
    /// chaperid is used as spelled in both the property and the Name string. Only tag 3 goes on the
    /// wire, so renaming the property keeps the bytes the same, while the Name string is what
    /// protobuf-net uses when it exports a schema.
    /// </summary>
    private int _chaperid = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"chaperid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int chaperid
    {
      get { return _chaperid; }
      set { _chaperid = value; }
    }
    /// <summary>
    /// fubentype is an unchecked int at tag 4. It is echoed under tag 5 in both responses, shifted
    /// by errorcode at tag 1.
    /// </summary>
    private int _fubentype = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"fubentype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fubentype
    {
      get { return _fubentype; }
      set { _fubentype = value; }
    }
    /// <summary>
    /// Unpacked repeated ints under tag 5: {7, 8} becomes 0x28 0x07 0x28 0x08, with one header per
    /// element. Each entry therefore adds at least two bytes, and an empty list adds none.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _heros = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(5, Name=@"heros", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> heros
    {
      get { return _heros; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"startbattleresp")]
  public partial class startbattleresp : global::ProtoBuf.IExtensible
  {
    public startbattleresp() {}
    
    /// <summary>
    /// As in the other responses, errorcode is tag 1 and reads as 0 whenever the sender left it
    /// unset.
    /// </summary>
    private int _errorcode = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    private int _roleid = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    /// <summary>
    /// From fubenid onward this response repeats the request's fields one tag higher: fubenid 3,
    /// chaperid 4, fubentype 5.
    /// </summary>
    private int _fubenid = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fubenid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fubenid
    {
      get { return _fubenid; }
      set { _fubenid = value; }
    }
    private int _chaperid = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"chaperid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int chaperid
    {
      get { return _chaperid; }
      set { _chaperid = value; }
    }
    private int _fubentype = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"fubentype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fubentype
    {
      get { return _fubentype; }
      set { _fubentype = value; }
    }
    /// <summary>
    /// prizes under tag 6 are written as one sub-message per giteminfo with header 0x32. On read
    /// they are appended to this readonly list, so reusing an instance accumulates entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<itempackage.giteminfo> _prizes = new global::System.Collections.Generic.List<itempackage.giteminfo>();
    [global::ProtoBuf.ProtoMember(6, Name=@"prizes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<itempackage.giteminfo> prizes
    {
      get { return _prizes; }
    }
  
    /// <summary>
    /// key is tag 7 here and tag 6 in endbattlereq. The number carries over unchanged when assigned
    /// across, while its header byte changes from 0x38 to 0x30.
    /// </summary>
    private int _key = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int key
    {
      get { return _key; }
      set { _key = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"endbattlereq")]
  public partial class endbattlereq : global::ProtoBuf.IExtensible
  {
    public endbattlereq() {}
    
    private int _roleid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private int _fubenid = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fubenid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fubenid
    {
      get { return _fubenid; }
      set { _fubenid = value; }
    }
    private int _chaperid = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"chaperid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int chaperid
    {
      get { return _chaperid; }
      set { _chaperid = value; }
    }
    private int _fubentype = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"fubentype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fubentype
    {
      get { return _fubentype; }
      set { _fubentype = value; }
    }
    /// <summary>
    /// resultstar is tag 5 here and tag 6 in endbattleresp. As a TwosComplement int it has no range
    /// check, so any int the sender sets is written as is.
    /// </summary>
    private int _resultstar = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"resultstar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int resultstar
    {
      get { return _resultstar; }
      set { _resultstar = value; }
    }
    private int _key = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int key
    {
      get { return _key; }
      set { _key = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"endbattleresp")]
  public partial class endbattleresp : global::ProtoBuf.IExtensible
  {
    public endbattleresp() {}
    
    /// <summary>
    /// In this response errorcode at tag 1 pushes roleid to tag 2 and the battle fields to tags 3
    /// to 6, one above endbattlereq.
    /// </summary>
    private int _errorcode = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    private int _roleid = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private int _fubenid = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fubenid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fubenid
    {
      get { return _fubenid; }
      set { _fubenid = value; }
    }
    private int _chaperid = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"chaperid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int chaperid
    {
      get { return _chaperid; }
      set { _chaperid = value; }
    }
    private int _fubentype = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"fubentype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fubentype
    {
      get { return _fubentype; }
      set { _fubentype = value; }
    }
    private int _resultstar = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"resultstar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int resultstar
    {
      get { return _resultstar; }
      set { _resultstar = value; }
    }
    /// <summary>
    /// prizes moves to tag 7 here, with header 0x3A, compared with tag 6 in startbattleresp. The
    /// element rules are the same: one sub-message each, appended on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<itempackage.giteminfo> _prizes = new global::System.Collections.Generic.List<itempackage.giteminfo>();
    [global::ProtoBuf.ProtoMember(7, Name=@"prizes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<itempackage.giteminfo> prizes
    {
      get { return _prizes; }
    }
  
    /// <summary>
    /// exp is tag 8 with header 0x40. A value of 100 encodes as 0x40 0x64, but 200 encodes as 0x40
    /// 0xC8 0x01, because values from 128 need a second varint byte.
    /// </summary>
    private int _exp = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    /// <summary>
    /// btrrigerhiddenfuben is a tag 9 bool with header 0x48. Like every bool here, only true
    /// produces bytes.
    /// </summary>
    private bool _btrrigerhiddenfuben = default(bool);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"btrrigerhiddenfuben", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool btrrigerhiddenfuben
    {
      get { return _btrrigerhiddenfuben; }
      set { _btrrigerhiddenfuben = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"resetfubenreq")]
  public partial class resetfubenreq : global::ProtoBuf.IExtensible
  {
    public resetfubenreq() {}
    
    /// <summary>
    /// resetfubenreq carries just roleid and fubenid at tags 1 and 2. A message with both fields
    /// left at 0 is empty on the wire.
    /// </summary>
    private int _roleid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private int _fubenid = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fubenid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fubenid
    {
      get { return _fubenid; }
      set { _fubenid = value; }
    }
    /// <summary>
    /// This message's extension store follows the same rule: an unknown tag in a resetfubenreq is
    /// kept here only once the store has been created, and a call with createIfMissing false may
    /// return null.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
