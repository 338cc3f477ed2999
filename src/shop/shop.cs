/*
 * protobuf-net contracts for shop traffic: a request for a shop's contents and its reply with the
 * listed items, a request to buy one item and its reply, and an empty notification message. Each
 * listed entry pairs an item with a price, both giteminfo values, and adds a hasbuy flag. Requests
 * carry roleid and shoptype, and the buy request and reply also carry an itemindex. All classes
 * implement IExtensible, keeping undeclared fields when read and writing them back.
 */
namespace shop
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"shopinforeq")]
  public class shopinforeq : global::ProtoBuf.IExtensible
  {
    private int _roleid;
    /// <summary>
    /// Tags only need to be unique within one message; roleid is tag 1 in both shop requests.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private int _shoptype;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"shoptype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int shoptype
    {
      get { return _shoptype; }
      set { _shoptype = value; }
    }
    private int _operatetype;
    /// <summary>
    /// A third int, tag 3, next to roleid and shoptype; as with every int here, a 0 is not written
    /// and reads the same as absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"operatetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int operatetype
    {
      get { return _operatetype; }
      set { _operatetype = value; }
    }
    /// <summary>
    /// Extension storage for fields this class does not declare, so they pass through a read and
    /// write unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"shopinforesp")]
  public class shopinforesp : global::ProtoBuf.IExtensible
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
    /// Filled in place by deserializing since there is no setter; an empty list writes no field 2
    /// at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<giteminshop> _items = new global::System.Collections.Generic.List<giteminshop>();
    [global::ProtoBuf.ProtoMember(2, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<giteminshop> items
    {
      get { return _items; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"giteminshop")]
  public class giteminshop : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// item and itemprice share the giteminfo type, so the price is itself an item entry; either
    /// may be null and is then left out.
    /// </summary>
    private itempackage.giteminfo _item = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public itempackage.giteminfo item
    {
      get { return _item; }
      set { _item = value; }
    }
    private itempackage.giteminfo _itemprice = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"itemprice", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public itempackage.giteminfo itemprice
    {
      get { return _itemprice; }
      set { _itemprice = value; }
    }
    private bool _hasbuy;
    /// <summary>
    /// A bool is written as a varint 0 or 1, and with the false default only true is sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"hasbuy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool hasbuy
    {
      get { return _hasbuy; }
      set { _hasbuy = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"shopbuyitemreq")]
  public class shopbuyitemreq : global::ProtoBuf.IExtensible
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
    /// shoptype keeps tag 2 in both shop requests.
    /// </summary>
    private int _shoptype;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"shoptype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int shoptype
    {
      get { return _shoptype; }
      set { _shoptype = value; }
    }
    private int _itemindex;
    /// <summary>
    /// itemindex is tag 3 here but tag 2 in shopbuyitemresp, so the same name has different tag
    /// numbers in the two messages.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"itemindex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int itemindex
    {
      get { return _itemindex; }
      set { _itemindex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"shopbuyitemresp")]
  public class shopbuyitemresp : global::ProtoBuf.IExtensible
  {
    private int _errorcode;
    /// <summary>
    /// As in the other responses, errorcode 0 is not written and reads back as 0 when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int errorcode
    {
      get { return _errorcode; }
      set { _errorcode = value; }
    }
    private int _itemindex;
    /// <summary>
    /// The reply repeats itemindex, so it can be matched to its request by that value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"itemindex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int itemindex
    {
      get { return _itemindex; }
      set { _itemindex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// No fields: the message carries nothing beyond its type and serializes to zero bytes unless
  /// extension data is present.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"mysteryshopnoti")]
  public class mysteryshopnoti : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
