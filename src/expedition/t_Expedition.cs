/*
 * Declares the protobuf-net message contracts for the expedition feature: a status response, a
 * start request/response pair and an end request/response pair. Each class only holds data, and
 * protobuf-net maps every property to a wire field by its ProtoMember tag number, so the tag, not
 * the property name or its position, decides compatibility with the other side. Scalar fields
 * default to 0 or false and, because their DefaultValue attributes match those values, are left
 * off the wire when unset. List fields are getter-only and are filled in place during
 * deserialization. The same field names recur across messages, such as roleid, opponentroleid,
 * heros, herohps and key, but each class numbers them on its own.
 */
namespace expedition
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"expeditionresp")]
  public partial class expeditionresp : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net uses the parameterless constructor to create an instance before it assigns the
    /// fields read from the stream, so it must stay if a constructor with parameters is ever added.
    /// </summary>
    public expeditionresp() {}
    
    /// <summary>
    /// Defaults to 0. With IsRequired false and a matching DefaultValue, protobuf-net writes
    /// nothing for 0, so a reader cannot tell an explicit 0 from an absent field. Any other value
    /// goes under tag 1 as a varint, so 5 becomes the bytes 0x08 0x05.
    /// </summary>
    private int _errorcode = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    /// <summary>
    /// TwosComplement writes ints as plain varints. Small positive values take one or two bytes,
    /// but a negative value such as -1 is sign-extended to 64 bits and takes ten bytes. Changing
    /// this format on an existing tag would make old and new readers decode the same bytes
    /// differently.
    /// </summary>
    private int _operatetype = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"operatetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int operatetype
    {
      get { return _operatetype; }
      set { _operatetype = value; }
    }
    /// <summary>
    /// In this response roleid is tag 3, while the start and end messages below put it at tag 1 or
    /// 2. Matching is by tag within each class, so same-named properties cannot be exchanged at the
    /// byte level.
    /// </summary>
    private int _roleid = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private int _expeditioncount = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"expeditioncount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int expeditioncount
    {
      get { return _expeditioncount; }
      set { _expeditioncount = value; }
    }
    private int _barrier = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"barrier", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int barrier
    {
      get { return _barrier; }
      set { _barrier = value; }
    }
    private int _bufid = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"bufid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int bufid
    {
      get { return _bufid; }
      set { _bufid = value; }
    }
    /// <summary>
    /// Readonly and getter-only, so protobuf-net appends decoded gherohp entries to this existing
    /// list instead of replacing it. Deserializing into an instance that already holds entries
    /// therefore adds to them. Each element is written as its own length-delimited sub-message
    /// under header byte 0x3A, that is (7 &lt;&lt; 3) | 2, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<common.gherohp> _herohps = new global::System.Collections.Generic.List<common.gherohp>();
    [global::ProtoBuf.ProtoMember(7, Name=@"herohps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<common.gherohp> herohps
    {
      get { return _herohps; }
    }
  
    /// <summary>
    /// Holds gexpeditionopponent entries under tag 8, following the same append-on-read and
    /// one-sub-message-per-element rules as herohps. Wire order is list order and is kept on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<gexpeditionopponent> _opponents = new global::System.Collections.Generic.List<gexpeditionopponent>();
    [global::ProtoBuf.ProtoMember(8, Name=@"opponents", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<gexpeditionopponent> opponents
    {
      get { return _opponents; }
    }
  
    private int _gold = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gold
    {
      get { return _gold; }
      set { _gold = value; }
    }
    /// <summary>
    /// Tag 10 still fits a one-byte field header: (10 &lt;&lt; 3) | 0 = 80 = 0x50. Tags up to 15
    /// need one header byte, and tags from 16 on need two.
    /// </summary>
    private int _maxbarrier = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"maxbarrier", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int maxbarrier
    {
      get { return _maxbarrier; }
      set { _maxbarrier = value; }
    }
    /// <summary>
    /// Holds fields whose tags this contract does not declare, so they survive a read-then-write
    /// round trip. Extensible.GetExtensionObject creates the store only when createIfMissing is
    /// true, and otherwise may return null.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"startexpeditionreq")]
  public partial class startexpeditionreq : global::ProtoBuf.IExtensible
  {
    public startexpeditionreq() {}
    
    /// <summary>
    /// Here roleid is tag 1, while startexpeditionresp carries roleid under tag 2 because errorcode
    /// takes tag 1 there.
    /// </summary>
    private int _roleid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private int _opponentroleid = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"opponentroleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opponentroleid
    {
      get { return _opponentroleid; }
      set { _opponentroleid = value; }
    }
    /// <summary>
    /// A list of ints under tag 3 without IsPacked, so each element is written as its own
    /// header-and-varint pair. For example, {101, 102} becomes 0x18 0x65 0x18 0x66. The list starts
    /// empty, so a request with no entries adds no bytes for this field.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _heros = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"heros", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> heros
    {
      get { return _heros; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"startexpeditionresp")]
  public partial class startexpeditionresp : global::ProtoBuf.IExtensible
  {
    public startexpeditionresp() {}
    
    /// <summary>
    /// errorcode is tag 1 in each response class of this file. When no code was sent, a reader sees
    /// the default 0.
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
    private int _opponentroleid = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"opponentroleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opponentroleid
    {
      get { return _opponentroleid; }
      set { _opponentroleid = value; }
    }
    /// <summary>
    /// In this response heros is tag 4, with header 0x18 replaced by 0x20, because errorcode
    /// occupies tag 1 and the fields shared with the request follow it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _heros = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(4, Name=@"heros", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> heros
    {
      get { return _heros; }
    }
  
    /// <summary>
    /// key is tag 5 here and tag 7 in endexpeditionreq. A value assigned from one message to the
    /// other keeps its number, while its field header changes from 0x28 to 0x38.
    /// </summary>
    private int _key = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"endexpeditionreq")]
  public partial class endexpeditionreq : global::ProtoBuf.IExtensible
  {
    public endexpeditionreq() {}
    
    private int _roleid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private int _opponentroleid = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"opponentroleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opponentroleid
    {
      get { return _opponentroleid; }
      set { _opponentroleid = value; }
    }
    /// <summary>
    /// herohps and opponentherohps hold the same gherohp type and are kept apart on the wire only
    /// by tags 3 and 4. Swapping those numbers would silently swap the two lists for any reader
    /// still using the old ones.
    /// </summary>
    private readonly global::System.Collections.Generic.List<common.gherohp> _herohps = new global::System.Collections.Generic.List<common.gherohp>();
    [global::ProtoBuf.ProtoMember(3, Name=@"herohps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<common.gherohp> herohps
    {
      get { return _herohps; }
    }
  
    private readonly global::System.Collections.Generic.List<common.gherohp> _opponentherohps = new global::System.Collections.Generic.List<common.gherohp>();
    [global::ProtoBuf.ProtoMember(4, Name=@"opponentherohps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<common.gherohp> opponentherohps
    {
      get { return _opponentherohps; }
    }
  
    /// <summary>
    /// Bools are varints 0 or 1, so true under tag 5 is written as 0x28 0x01. False is omitted, so
    /// a flag that was never sent reads as false.
    /// </summary>
    private bool _istimeout = default(bool);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"istimeout", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool istimeout
    {
      get { return _istimeout; }
      set { _istimeout = value; }
    }
    /// <summary>
    /// istimeout and isinterrupted are independent fields, and nothing here stops both from being
    /// true at once.
    /// </summary>
    private bool _isinterrupted = default(bool);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"isinterrupted", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isinterrupted
    {
      get { return _isinterrupted; }
      set { _isinterrupted = value; }
    }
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
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"endexpeditionresp")]
  public partial class endexpeditionresp : global::ProtoBuf.IExtensible
  {
    public endexpeditionresp() {}
    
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
    private int _opponentroleid = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"opponentroleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opponentroleid
    {
      get { return _opponentroleid; }
      set { _opponentroleid = value; }
    }
    private readonly global::System.Collections.Generic.List<common.gherohp> _herohps = new global::System.Collections.Generic.List<common.gherohp>();
    [global::ProtoBuf.ProtoMember(4, Name=@"herohps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<common.gherohp> herohps
    {
      get { return _herohps; }
    }
  
    private bool _isinterrupted = default(bool);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"isinterrupted", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isinterrupted
    {
      get { return _isinterrupted; }
      set { _isinterrupted = value; }
    }
    /// <summary>
    /// Each giteminfo from the itempackage namespace is written as a sub-message under tag 6, so
    /// that type must itself be serializable by protobuf-net for this list to encode.
    /// </summary>
    private readonly global::System.Collections.Generic.List<itempackage.giteminfo> _prizes = new global::System.Collections.Generic.List<itempackage.giteminfo>();
    [global::ProtoBuf.ProtoMember(6, Name=@"prizes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<itempackage.giteminfo> prizes
    {
      get { return _prizes; }
    }
  
    /// <summary>
    /// bSuccess at tag 7 is separate from errorcode. A response may carry errorcode 0 with bSuccess
    /// false, and when either field is absent it reads back as its default.
    /// </summary>
    private bool _bSuccess = default(bool);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"bSuccess", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool bSuccess
    {
      get { return _bSuccess; }
      set { _bSuccess = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
