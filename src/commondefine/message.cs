/*
 * Maps a set of plain data classes to the protocol buffers wire format through protobuf-net, with
 * each class pairing private backing fields and public properties tagged by a field number. On the
 * wire the number identifies each value, not the property name. The classes hold no logic of their
 * own. The serializer reads and writes the properties, skips optional fields that still hold their
 * declared default, and keeps any field number it does not recognise in a per-instance extension
 * object, so those fields survive a read-then-write round trip. GMail is the only class that nests
 * other messages, through its item list and two optional sub-messages.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace commondefine
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMail")]
  public partial class GMail : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The public parameterless constructor is what protobuf-net uses to create an empty GMail
    /// before it applies fields from the stream. A field missing from the stream keeps the initial
    /// value set here, so reading zero bytes gives an object equal to a freshly constructed one.
    /// </summary>
    public GMail() {}
    
    /// <summary>
    /// Because the field is optional and its default is 0, a mailno of 0 is never written. A reader
    /// cannot tell "sent as zero" from "not sent", and both come back as 0. The same holds for
    /// every int field with default(int) in this document.
    /// </summary>
    private int _mailno = default(int);
    /// <summary>
    /// Field numbers 1 to 11 are the contract with the peer that reads these bytes. Renaming the
    /// property or the Name string leaves the bytes unchanged, but renumbering or reusing a number
    /// breaks compatibility. Worked example: mailno = 300 is written as key byte 0x08 (field 1,
    /// varint wire type) followed by the varint bytes 0xAC 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mailno", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int mailno
    {
      get { return _mailno; }
      set { _mailno = value; }
    }
    private int _mailstatus = default(int);
    /// <summary>
    /// With TwosComplement, a negative int is sign-extended to 64 bits before varint encoding. For
    /// example, mailstatus = -1 costs ten bytes after the key, while any value from 0 to 127 costs
    /// one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mailstatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int mailstatus
    {
      get { return _mailstatus; }
      set { _mailstatus = value; }
    }
    private int _mailtype = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mailtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int mailtype
    {
      get { return _mailtype; }
      set { _mailtype = value; }
    }
    /// <summary>
    /// The backing string starts as string.Empty and the declared default is "", so an empty title
    /// is left out when writing. A title absent from the stream reads back as empty, not null. A
    /// null title is also skipped when writing, so it too comes back as empty.
    /// </summary>
    private string _title = string.Empty;
    /// <summary>
    /// A string with DataFormat.Default is written length-delimited as UTF-8: the key 0x22 (field 4
    /// shifted left three bits, ORed with wire type 2), then the byte length, then the bytes. For
    /// example, "Hi" becomes 0x22 0x02 0x48 0x69.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }
    /// <summary>
    /// content follows the same string rules as title, with key byte 0x2A for field 5. Its length
    /// prefix counts UTF-8 bytes, not characters, so a non-ASCII character adds more than one to
    /// the prefix.
    /// </summary>
    private string _content = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    /// <summary>
    /// receivetime and source are plain signed 32-bit values. The class stores whatever the stream
    /// holds and applies no range or ordering check against the other fields.
    /// </summary>
    private int _receivetime = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"receivetime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int receivetime
    {
      get { return _receivetime; }
      set { _receivetime = value; }
    }
    private int _source = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int source
    {
      get { return _source; }
      set { _source = value; }
    }

    /// <summary>
    /// The list is created once, is readonly and has no setter. protobuf-net adds each decoded
    /// element to this existing list, so deserializing into an instance that already holds items
    /// appends rather than replaces. Elements keep stream order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<commondefine.GItemTransaction> _items = new global::System.Collections.Generic.List<commondefine.GItemTransaction>();
    /// <summary>
    /// A repeated message field has no default: each element is written as its own field-8 entry
    /// with key byte 0x42 and a length prefix, and the entries are not packed. An empty list writes
    /// nothing and reads back as an empty list, never null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<commondefine.GItemTransaction> items
    {
      get { return _items; }
    }
  
    /// <summary>
    /// A null transitem means field 9 is left out entirely. When it is set, the nested
    /// GItemTransaction is written length-prefixed after key byte 0x4A. If field 9 occurs more than
    /// once in a stream, protobuf rules merge the later occurrence into the object already read.
    /// </summary>
    private commondefine.GItemTransaction _transitem = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"transitem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public commondefine.GItemTransaction transitem
    {
      get { return _transitem; }
      set { _transitem = value; }
    }
    /// <summary>
    /// strengthen follows the same null-means-absent rule as transitem. Its key byte is 0x52, which
    /// is field 10 shifted left three bits, ORed with wire type 2.
    /// </summary>
    private commondefine.GStrengthenInfo _strengthen = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"strengthen", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public commondefine.GStrengthenInfo strengthen
    {
      get { return _strengthen; }
      set { _strengthen = value; }
    }
    /// <summary>
    /// energy is field 11, so its key is (11 &lt;&lt; 3) | 0 = 88 = 0x58. Any field number up to 15
    /// keeps its key to a single byte.
    /// </summary>
    private int _energy = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int energy
    {
      get { return _energy; }
      set { _energy = value; }
    }
    /// <summary>
    /// This explicit IExtensible member is what protobuf-net calls to store and replay unknown
    /// fields. When it meets a field number not declared here, for example a field 12 from a peer
    /// with a wider contract, it asks with createIfMissing true and the storage is created lazily.
    /// On write it asks again and re-emits what was kept.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    /// <summary>
    /// extensionObject stays null until an unknown field is read. It belongs to this instance only
    /// and is not exposed as a property.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMailGenralInfo")]
  public partial class GMailGenralInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// All three fields are optional ints defaulting to 0, so an instance with every value at zero
    /// serializes to an empty byte sequence.
    /// </summary>
    public GMailGenralInfo() {}
    
    /// <summary>
    /// minmailno and maxmailno are independent fields. Nothing here keeps minmailno less than or
    /// equal to maxmailno, so code that relies on that ordering has to check it itself.
    /// </summary>
    private int _minmailno = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"minmailno", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int minmailno
    {
      get { return _minmailno; }
      set { _minmailno = value; }
    }
    private int _maxmailno = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"maxmailno", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int maxmailno
    {
      get { return _maxmailno; }
      set { _maxmailno = value; }
    }
    /// <summary>
    /// synctime is field 3 with key byte 0x18, and a zero value is not transmitted.
    /// </summary>
    private int _synctime = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"synctime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int synctime
    {
      get { return _synctime; }
      set { _synctime = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    private global::ProtoBuf.IExtension extensionObject;
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GTreasurebox")]
  public partial class GTreasurebox : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The constructor gives protobuf-net a public way to create instances. Every counter and time
    /// field starts at 0 and stays 0 if the stream omits it.
    /// </summary>
    public GTreasurebox() {}
    
    private int _boxid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"boxid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int boxid
    {
      get { return _boxid; }
      set { _boxid = value; }
    }
    /// <summary>
    /// expriedtime and opendate are independent signed ints. No relation between them, or to any
    /// clock, is checked in this class.
    /// </summary>
    private int _expriedtime = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"expriedtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int expriedtime
    {
      get { return _expriedtime; }
      set { _expriedtime = value; }
    }
    private int _opendate = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"opendate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int opendate
    {
      get { return _opendate; }
      set { _opendate = value; }
    }
    /// <summary>
    /// opentimes and freeopentimes are separate counters with no bounds or link to each other here.
    /// A negative value is stored as is and costs ten bytes on the wire.
    /// </summary>
    private int _opentimes = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"opentimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int opentimes
    {
      get { return _opentimes; }
      set { _opentimes = value; }
    }
    private int _freeopentimes = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"freeopentimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int freeopentimes
    {
      get { return _freeopentimes; }
      set { _freeopentimes = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    private global::ProtoBuf.IExtension extensionObject;
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GItemInMarket")]
  public partial class GItemInMarket : global::ProtoBuf.IExtensible
  {
    public GItemInMarket() {}
    
    /// <summary>
    /// itemid is a 64-bit value encoded as a varint. For example, 1L &lt;&lt; 35 has 36 significant
    /// bits and so takes six varint bytes, and any negative itemid takes ten.
    /// </summary>
    private long _itemid = default(long);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(long))]
    public long itemid
    {
      get { return _itemid; }
      set { _itemid = value; }
    }
    /// <summary>
    /// A bool is written as varint 1 when true. False equals the declared default, so it is omitted
    /// and reads back as false.
    /// </summary>
    private bool _isbind = default(bool);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"isbind", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool isbind
    {
      get { return _isbind; }
      set { _isbind = value; }
    }
    private int _quantity = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int quantity
    {
      get { return _quantity; }
      set { _quantity = value; }
    }
    /// <summary>
    /// starttime, endtime, discountstarttime and discountendtime are four independent ints (fields
    /// 4 to 7). Nothing here requires a start to come before its end.
    /// </summary>
    private int _starttime = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"starttime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int starttime
    {
      get { return _starttime; }
      set { _starttime = value; }
    }
    private int _endtime = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"endtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int endtime
    {
      get { return _endtime; }
      set { _endtime = value; }
    }
    private int _discountstarttime = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"discountstarttime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int discountstarttime
    {
      get { return _discountstarttime; }
      set { _discountstarttime = value; }
    }
    private int _discountendtime = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"discountendtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int discountendtime
    {
      get { return _discountendtime; }
      set { _discountendtime = value; }
    }
    /// <summary>
    /// discount is stored exactly as received. This class applies no scale, range or sign check to
    /// it.
    /// </summary>
    private int _discount = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"discount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int discount
    {
      get { return _discount; }
      set { _discount = value; }
    }
    /// <summary>
    /// limitcount is field 9, written with key byte 0x48. A zero value is omitted.
    /// </summary>
    private int _limitcount = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"limitcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int limitcount
    {
      get { return _limitcount; }
      set { _limitcount = value; }
    }
    /// <summary>
    /// mark is field 10 as a varint, so its key byte is 0x50. The same field number carries a
    /// length-delimited message in GMail, which is harmless because field numbers are scoped per
    /// message type.
    /// </summary>
    private int _mark = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"mark", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int mark
    {
      get { return _mark; }
      set { _mark = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    private global::ProtoBuf.IExtension extensionObject;
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GBuildingMapInfo")]
  public partial class GBuildingMapInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Four optional ints make up this message. An instance with every value at zero serializes to
    /// zero bytes.
    /// </summary>
    public GBuildingMapInfo() {}
    
    private int _buildingtype = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buildingtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int buildingtype
    {
      get { return _buildingtype; }
      set { _buildingtype = value; }
    }
    private int _buildingid = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buildingid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int buildingid
    {
      get { return _buildingid; }
      set { _buildingid = value; }
    }
    /// <summary>
    /// x and y are signed and may be negative. Under TwosComplement, a coordinate of -1 costs ten
    /// bytes after its key, whereas 0 costs nothing.
    /// </summary>
    private int _x = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }
    private int _y = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int y
    {
      get { return _y; }
      set { _y = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    private global::ProtoBuf.IExtension extensionObject;
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GBuildingDetailInfo")]
  public partial class GBuildingDetailInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Fields 1 and 2 match GBuildingMapInfo, but later numbers differ. If bytes from a
    /// GBuildingMapInfo are read as this type, x lands in vplot and y in buildinglevel with no
    /// error, because the wire types match. The message type must therefore come from context.
    /// </summary>
    public GBuildingDetailInfo() {}
    
    private int _buildingtype = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buildingtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int buildingtype
    {
      get { return _buildingtype; }
      set { _buildingtype = value; }
    }
    private int _buildingid = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buildingid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int buildingid
    {
      get { return _buildingid; }
      set { _buildingid = value; }
    }
    private int _vplot = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"vplot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int vplot
    {
      get { return _vplot; }
      set { _vplot = value; }
    }
    /// <summary>
    /// buildinglevel and buildingstatus are stored as given, with no range check.
    /// </summary>
    private int _buildinglevel = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"buildinglevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int buildinglevel
    {
      get { return _buildinglevel; }
      set { _buildinglevel = value; }
    }
    private int _buildingstatus = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"buildingstatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int buildingstatus
    {
      get { return _buildingstatus; }
      set { _buildingstatus = value; }
    }
    private int _starttime = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"starttime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int starttime
    {
      get { return _starttime; }
      set { _starttime = value; }
    }
    /// <summary>
    /// seedid is field 7 as a 64-bit varint with key byte 0x38. A value of 0 is omitted and reads
    /// back as 0.
    /// </summary>
    private long _seedid = default(long);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"seedid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(long))]
    public long seedid
    {
      get { return _seedid; }
      set { _seedid = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    private global::ProtoBuf.IExtension extensionObject;
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GResourceInfo")]
  public partial class GResourceInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Only two optional ints make up this message. A resourcecount of 0 is indistinguishable on
    /// the wire from an absent count.
    /// </summary>
    public GResourceInfo() {}
    
    private int _resourceid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"resourceid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int resourceid
    {
      get { return _resourceid; }
      set { _resourceid = value; }
    }
    private int _resourcecount = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"resourcecount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int resourcecount
    {
      get { return _resourcecount; }
      set { _resourcecount = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    private global::ProtoBuf.IExtension extensionObject;
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GVGardenInfo")]
  public partial class GVGardenInfo : global::ProtoBuf.IExtensible
  {
    public GVGardenInfo() {}
    
    /// <summary>
    /// Here buildingid is field 1, not field 2 as in the building classes. Field numbers are per
    /// class, so bytes cannot be shared across these types by property name.
    /// </summary>
    private int _buildingid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buildingid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int buildingid
    {
      get { return _buildingid; }
      set { _buildingid = value; }
    }
    private int _vplot = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"vplot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int vplot
    {
      get { return _vplot; }
      set { _vplot = value; }
    }
    private int _plotstatus = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"plotstatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int plotstatus
    {
      get { return _plotstatus; }
      set { _plotstatus = value; }
    }
    /// <summary>
    /// seedid is field 4 in this class, with key byte 0x20, while it is field 7 in
    /// GBuildingDetailInfo.
    /// </summary>
    private long _seedid = default(long);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"seedid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(long))]
    public long seedid
    {
      get { return _seedid; }
      set { _seedid = value; }
    }
    private int _starttime = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"starttime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int starttime
    {
      get { return _starttime; }
      set { _starttime = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    private global::ProtoBuf.IExtension extensionObject;
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMineInfo")]
  public partial class GMineInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The layout is four optional ints. buildingtype and buildingid use the same numbers as in
    /// GBuildingMapInfo, but fields 3 and 4 carry different properties.
    /// </summary>
    public GMineInfo() {}
    
    private int _buildingtype = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buildingtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int buildingtype
    {
      get { return _buildingtype; }
      set { _buildingtype = value; }
    }
    private int _buildingid = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buildingid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int buildingid
    {
      get { return _buildingid; }
      set { _buildingid = value; }
    }
    private int _operatedate = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"operatedate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int operatedate
    {
      get { return _operatedate; }
      set { _operatedate = value; }
    }
    /// <summary>
    /// operatetimes and operatedate are independent. Any reset of the counter tied to the date has
    /// to happen in the code that sets them.
    /// </summary>
    private int _operatetimes = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"operatetimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int operatetimes
    {
      get { return _operatetimes; }
      set { _operatetimes = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    private global::ProtoBuf.IExtension extensionObject;
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GGuildInfo")]
  public partial class GGuildInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The constructor leaves both string fields empty and all ints at zero, which is also what a
    /// reader sees for any field the stream omits.
    /// </summary>
    public GGuildInfo() {}
    
    private int _guildid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guildid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int guildid
    {
      get { return _guildid; }
      set { _guildid = value; }
    }
    /// <summary>
    /// guildname is field 2, written length-prefixed after key byte 0x12. An empty or null name is
    /// omitted.
    /// </summary>
    private string _guildname = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"guildname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string guildname
    {
      get { return _guildname; }
      set { _guildname = value; }
    }
    private int _guildexp = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"guildexp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int guildexp
    {
      get { return _guildexp; }
      set { _guildexp = value; }
    }
    private int _guildlevel = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"guildlevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int guildlevel
    {
      get { return _guildlevel; }
      set { _guildlevel = value; }
    }
    private int _guilddevote = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"guilddevote", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int guilddevote
    {
      get { return _guilddevote; }
      set { _guilddevote = value; }
    }
    /// <summary>
    /// guilddesc is field 6, with key byte 0x32. Its length prefix counts UTF-8 bytes.
    /// </summary>
    private string _guilddesc = string.Empty;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"guilddesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string guilddesc
    {
      get { return _guilddesc; }
      set { _guilddesc = value; }
    }
    private int _membercount = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"membercount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int membercount
    {
      get { return _membercount; }
      set { _membercount = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    private global::ProtoBuf.IExtension extensionObject;
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GGuildMemberInfo")]
  public partial class GGuildMemberInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Ten optional fields make up this message. Only those holding non-default values are written,
    /// so a member with just roleid set serializes to a single key and varint.
    /// </summary>
    public GGuildMemberInfo() {}
    
    private int _roleid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private string _rolename = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rolename", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string rolename
    {
      get { return _rolename; }
      set { _rolename = value; }
    }
    private int _rolelevel = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rolelevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int rolelevel
    {
      get { return _rolelevel; }
      set { _rolelevel = value; }
    }
    private int _career = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int career
    {
      get { return _career; }
      set { _career = value; }
    }
    private int _lastonlinetime = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"lastonlinetime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int lastonlinetime
    {
      get { return _lastonlinetime; }
      set { _lastonlinetime = value; }
    }
    private int _roledevote = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"roledevote", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int roledevote
    {
      get { return _roledevote; }
      set { _roledevote = value; }
    }
    private int _rolejob = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"rolejob", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int rolejob
    {
      get { return _rolejob; }
      set { _rolejob = value; }
    }
    private int _devotedate = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"devotedate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int devotedate
    {
      get { return _devotedate; }
      set { _devotedate = value; }
    }
    private int _devotetimes = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"devotetimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int devotetimes
    {
      get { return _devotetimes; }
      set { _devotetimes = value; }
    }
    /// <summary>
    /// canfetchbonus is field 10 as a bool, key byte 0x50 followed by 0x01 when true. False is not
    /// written.
    /// </summary>
    private bool _canfetchbonus = default(bool);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"canfetchbonus", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool canfetchbonus
    {
      get { return _canfetchbonus; }
      set { _canfetchbonus = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    private global::ProtoBuf.IExtension extensionObject;
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GGuildSkillInfo")]
  public partial class GGuildSkillInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Two optional ints: skillid is field 1 with key 0x08 and skilllevel is field 2 with key 0x10.
    /// </summary>
    public GGuildSkillInfo() {}
    
    private int _skillid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"skillid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int skillid
    {
      get { return _skillid; }
      set { _skillid = value; }
    }
    private int _skilllevel = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skilllevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int skilllevel
    {
      get { return _skilllevel; }
      set { _skilllevel = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    private global::ProtoBuf.IExtension extensionObject;
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GGuildEventInfo")]
  public partial class GGuildEventInfo : global::ProtoBuf.IExtensible
  {
    public GGuildEventInfo() {}
    
    /// <summary>
    /// eventid is field 1 and eventtimes field 3, both varints. eventcontent between them is a
    /// length-delimited string.
    /// </summary>
    private int _eventid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"eventid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int eventid
    {
      get { return _eventid; }
      set { _eventid = value; }
    }
    /// <summary>
    /// eventcontent is field 2, key byte 0x12. An empty string is omitted and reads back as
    /// string.Empty.
    /// </summary>
    private string _eventcontent = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"eventcontent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string eventcontent
    {
      get { return _eventcontent; }
      set { _eventcontent = value; }
    }
    private int _eventtimes = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"eventtimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int eventtimes
    {
      get { return _eventtimes; }
      set { _eventtimes = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    /// <summary>
    /// As in every class in this document, this field holds the unknown fields read for this
    /// instance and stays null if there were none.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
  }
}
