/*
 * Defines the item-package messages exchanged with the server as protobuf-net contracts. giteminfo
 * pairs an itemid with an itemcount and is reused by the other messages. packageinforeq asks about
 * a role's package, and packageinforesp returns an errorcode with a list of giteminfo.
 * iteminfonoti pushes a list of giteminfo on its own. The use, sell, composition and buy-special
 * requests each pair with a response that carries only an errorcode. Every request starts with
 * roleid under tag 1.
 */
namespace itempackage
{
  /// <summary>
  /// Pairs an itemid with an itemcount. Both default to 0 and zeros aren't written, so a giteminfo
  /// with both fields at 0 encodes as zero bytes, yet it still counts as an entry inside a list.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"giteminfo")]
  public class giteminfo : global::ProtoBuf.IExtensible
  {
    private int _itemid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int itemid
    {
      get { return _itemid; }
      set { _itemid = value; }
    }
    /// <summary>
    /// itemcount is signed, so a negative count can be encoded, taking ten bytes as a varint.
    /// </summary>
    private int _itemcount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"itemcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int itemcount
    {
      get { return _itemcount; }
      set { _itemcount = value; }
    }
    /// <summary>
    /// Unknown fields read from the wire are kept here and written back out, so they survive a
    /// decode and re-encode.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries only roleid; a roleid of 0 isn't written, so the request body is then empty.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"packageinforeq")]
  public class packageinforeq : global::ProtoBuf.IExtensible
  {
    private int _roleid;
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

  /// <summary>
  /// Answers packageinforeq with an errorcode at tag 1 and the item list at tag 2.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"packageinforesp")]
  public class packageinforesp : global::ProtoBuf.IExtensible
  {
    private int _errorcode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    /// <summary>
    /// Get-only list: deserialising adds decoded entries to this list, so merging a second payload
    /// into the same instance appends to the first one's items.
    /// </summary>
    private readonly global::System.Collections.Generic.List<giteminfo> _items = new global::System.Collections.Generic.List<giteminfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<giteminfo> items
    {
      get { return _items; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Holds only a list at tag 1; an empty list writes nothing, so an empty notification has no
  /// bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"iteminfonoti")]
  public class iteminfonoti : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<giteminfo> _items = new global::System.Collections.Generic.List<giteminfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<giteminfo> items
    {
      get { return _items; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries roleid, the giteminfo to use under tag 2, and an int target under tag 3.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"useitemreq")]
  public class useitemreq : global::ProtoBuf.IExtensible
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
    /// item is null by default and is then left out; when set, it is written as a length-prefixed
    /// sub-message.
    /// </summary>
    private giteminfo _item = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public giteminfo item
    {
      get { return _item; }
      set { _item = value; }
    }
    /// <summary>
    /// target defaults to 0, which is not written and reads back as 0.
    /// </summary>
    private int _target;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int target
    {
      get { return _target; }
      set { _target = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// errorcode only; success (EC_Success, 0) equals the default, so a successful reply has an empty
  /// body.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"useitemresp")]
  public class useitemresp : global::ProtoBuf.IExtensible
  {
    private int _errorcode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Tags 1 and 2 match useitemreq, so the two request bodies differ on the wire only when
  /// useitemreq has a non-zero target.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sellitemreq")]
  public class sellitemreq : global::ProtoBuf.IExtensible
  {
    private int _roleid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private giteminfo _item = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public giteminfo item
    {
      get { return _item; }
      set { _item = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries only the errorcode for a sell, with 0 as its default and success value.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sellitemresp")]
  public class sellitemresp : global::ProtoBuf.IExtensible
  {
    private int _errorcode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Names the item by a bare itemid at tag 2 and an int count at tag 3 instead of a nested
  /// giteminfo, so its wire layout differs from useitemreq and sellitemreq even though the fields
  /// look alike.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"compositionreq")]
  public class compositionreq : global::ProtoBuf.IExtensible
  {
    private int _roleid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private int _itemid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int itemid
    {
      get { return _itemid; }
      set { _itemid = value; }
    }
    /// <summary>
    /// count defaults to 0 and is then omitted; a negative count still encodes, taking ten bytes.
    /// </summary>
    private int _count;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries only the errorcode for a composition; a zero code leaves the body empty.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"compositionresp")]
  public class compositionresp : global::ProtoBuf.IExtensible
  {
    private int _errorcode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// type is a plain int with no enum in this namespace; 0 is its default and isn't written.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"buyspecialitemreq")]
  public class buyspecialitemreq : global::ProtoBuf.IExtensible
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
    /// Tag 2 here is an int varint, whereas tag 2 in useitemreq and sellitemreq is a nested
    /// message, so these bodies can't be read as one another.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries only the errorcode for buyspecialitemreq, following the same default-0 rule as the
  /// other responses.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"buyspecialitemresp")]
  public class buyspecialitemresp : global::ProtoBuf.IExtensible
  {
    private int _errorcode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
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
