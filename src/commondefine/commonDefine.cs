/*
 * Defines protobuf-net message contracts for binary exchange. They cover monster and trap
 * placement, a role's state with its weapons, and item, equipment, strengthening, trade and
 * black-market records. Each class maps its properties to numbered wire fields through
 * ProtoMember. The field number and DataFormat decide the bytes, not the property name, so
 * changing either breaks compatibility with whatever reads or writes the same messages. Scalars
 * are get/set pairs over private backing fields, repeated fields are get-only lists that the
 * serializer fills by adding items, and every class keeps an IExtension so fields it does not
 * declare survive a read-then-write round trip.
 */
using commondefine;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace commondefine
{
    /// <summary>
    /// One monster's snapshot. Fields 1 to 3 are required, so they are written even when they hold
    /// zero. Every other scalar is omitted from the output when it equals its DefaultValue, which
    /// keeps a typical message small.
    /// </summary>
    [Serializable, ProtoContract(Name="monsterlist")]
    public class monsterlist : IExtensible
    {
        /// <summary>
        /// Holds unrecognised fields met while reading. Extensible.GetExtensionObject creates it
        /// only when createIfMissing is true, so instances that never saw an unknown field carry no
        /// extension object.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        /// <summary>
        /// Required varint. TwosComplement writes an int as a sign-extended 64-bit varint, so 1
        /// costs one byte but -1 costs ten bytes.
        /// </summary>
        private int _mID;
        [ProtoMember(1, IsRequired=true, Name="mID", DataFormat=DataFormat.TwosComplement)]
        public int mID
        {
            get
            {
                return this._mID;
            }
            set
            {
                this._mID = value;
            }
        }
        private int _tID;
        [ProtoMember(2, IsRequired=true, Name="tID", DataFormat=DataFormat.TwosComplement)]
        public int tID
        {
            get
            {
                return this._tID;
            }
            set
            {
                this._tID = value;
            }
        }
        private int _roletype;
        [ProtoMember(3, IsRequired=true, Name="roletype", DataFormat=DataFormat.TwosComplement)]
        public int roletype
        {
            get
            {
                return this._roletype;
            }
            set
            {
                this._roletype = value;
            }
        }
        /// <summary>
        /// FixedSize makes the float wire type 5, always four bytes whatever the value. With field
        /// 4 the tag byte is (4&lt;&lt;3)|5 = 37. Exactly 0f is not written, and a reader that sees
        /// no field 4 keeps the initializer 0f.
        /// </summary>
        private float _posx = 0f;
        [ProtoMember(4, IsRequired=false, Name="posx", DataFormat=DataFormat.FixedSize), DefaultValue((float) 0f)]
        public float posx
        {
            get
            {
                return this._posx;
            }
            set
            {
                this._posx = value;
            }
        }
        private float _posy = 0f;
        [DefaultValue((float) 0f), ProtoMember(5, IsRequired=false, Name="posy", DataFormat=DataFormat.FixedSize)]
        public float posy
        {
            get
            {
                return this._posy;
            }
            set
            {
                this._posy = value;
            }
        }
        /// <summary>
        /// The initializer must stay equal to DefaultValue. The writer skips a value equal to
        /// DefaultValue, and the reader leaves an absent field at whatever the constructor set. If
        /// this were initialised to 100, a sent health of 0 would be omitted and read back as 100.
        /// </summary>
        private int _health = 0;
        [ProtoMember(6, IsRequired=false, Name="health", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int health
        {
            get
            {
                return this._health;
            }
            set
            {
                this._health = value;
            }
        }
        private int _speed = 0;
        [DefaultValue(0), ProtoMember(7, IsRequired=false, Name="speed", DataFormat=DataFormat.TwosComplement)]
        public int speed
        {
            get
            {
                return this._speed;
            }
            set
            {
                this._speed = value;
            }
        }
        /// <summary>
        /// Carried as an int varint, not a bool, so values other than 0 and 1 pass through
        /// unchanged; 0 is omitted.
        /// </summary>
        private int _bopen = 0;
        [ProtoMember(8, IsRequired=false, Name="bopen", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int bopen
        {
            get
            {
                return this._bopen;
            }
            set
            {
                this._bopen = value;
            }
        }
        /// <summary>
        /// Readonly and get-only, so the serializer adds decoded skillInfo items to this same list
        /// rather than assigning a new one. Deserializing into an already filled instance therefore
        /// appends to its contents. An empty list writes nothing at all.
        /// </summary>
        private readonly List<skillInfo> _skillList = new List<skillInfo>();
        [ProtoMember(9, Name="skillList", DataFormat=DataFormat.Default)]
        public List<skillInfo> skillList
        {
            get
            {
                return this._skillList;
            }
        }

        private int _teamID = 0;
        [DefaultValue(0), ProtoMember(10, IsRequired=false, Name="teamID", DataFormat=DataFormat.TwosComplement)]
        public int teamID
        {
            get
            {
                return this._teamID;
            }
            set
            {
                this._teamID = value;
            }
        }
        private int _angle = 0;
        [DefaultValue(0), ProtoMember(11, IsRequired=false, Name="angle", DataFormat=DataFormat.TwosComplement)]
        public int angle
        {
            get
            {
                return this._angle;
            }
            set
            {
                this._angle = value;
            }
        }
        /// <summary>
        /// A bool with DataFormat.Default is a varint 0 or 1; false matches the default and is not
        /// written.
        /// </summary>
        private bool _isboss = false;
        [DefaultValue(false), ProtoMember(12, IsRequired=false, Name="isboss", DataFormat=DataFormat.Default)]
        public bool isboss
        {
            get
            {
                return this._isboss;
            }
            set
            {
                this._isboss = value;
            }
        }
        private bool _iselite = false;
        [ProtoMember(13, IsRequired=false, Name="iselite", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool iselite
        {
            get
            {
                return this._iselite;
            }
            set
            {
                this._iselite = value;
            }
        }
        private int _maxhealth = 0;
        [ProtoMember(14, IsRequired=false, Name="maxhealth", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int maxhealth
        {
            get
            {
                return this._maxhealth;
            }
            set
            {
                this._maxhealth = value;
            }
        }
        /// <summary>
        /// Field 15 is the highest number whose tag still fits in one byte; for a length-delimited
        /// item the tag is (15&lt;&lt;3)|2 = 122.
        /// </summary>
        private readonly List<attriInfo> _ainfo = new List<attriInfo>();
        [ProtoMember(15, Name="ainfo", DataFormat=DataFormat.Default)]
        public List<attriInfo> ainfo
        {
            get
            {
                return this._ainfo;
            }
        }
    }

/// <summary>
/// One trap's placement. Only id is required, and the coordinates here are integers rather than the
/// fixed-size floats monsterlist uses.
/// </summary>
[Serializable, ProtoContract(Name="traplist")]
public class traplist : IExtensible
{
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
    private int _id;
    [ProtoMember(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
    public int id
    {
        get
        {
            return this._id;
        }
        set
        {
            this._id = value;
        }
    }
    private int _belongID = 0;
    [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="belongID", DataFormat=DataFormat.TwosComplement)]
    public int belongID
    {
        get
        {
            return this._belongID;
        }
        set
        {
            this._belongID = value;
        }
    }
    /// <summary>
    /// A varint integer unlike monsterlist.posx, so a fractional coordinate cannot be carried in
    /// this field.
    /// </summary>
    private int _posx = 0;
    [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="posx", DataFormat=DataFormat.TwosComplement)]
    public int posx
    {
        get
        {
            return this._posx;
        }
        set
        {
            this._posx = value;
        }
    }
    private int _posy = 0;
    [ProtoMember(4, IsRequired=false, Name="posy", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int posy
    {
        get
        {
            return this._posy;
        }
        set
        {
            this._posy = value;
        }
    }
    /// <summary>
    /// Unsigned, so TwosComplement is a plain varint with no sign extension. The largest value,
    /// 4294967295, takes five bytes, and 0 is omitted.
    /// </summary>
    private uint _bufID = 0;
    [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="bufID", DataFormat=DataFormat.TwosComplement)]
    public uint bufID
    {
        get
        {
            return this._bufID;
        }
        set
        {
            this._bufID = value;
        }
    }
    private int _teamID = 0;
    [ProtoMember(6, IsRequired=false, Name="teamID", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int teamID
    {
        get
        {
            return this._teamID;
        }
        set
        {
            this._teamID = value;
        }
    }
}

/// <summary>
/// Weapon slots for a role, carried as entries of roleInfo.item. Field numbers run 1, 2, 3, 4, 6,
/// 8. Data a sender puts under 5 or 7 lands in the extension store instead of any property here.
/// </summary>
[Serializable, ProtoContract(Name="iteminfo")]
public class iteminfo : IExtensible
{
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
    /// <summary>
    /// Required long varint. It is written even when 0, while the other two weapon ids are omitted
    /// at 0.
    /// </summary>
    private long _bigweaponID;
    [ProtoMember(1, IsRequired=true, Name="bigweaponID", DataFormat=DataFormat.TwosComplement)]
    public long bigweaponID
    {
        get
        {
            return this._bigweaponID;
        }
        set
        {
            this._bigweaponID = value;
        }
    }
    private long _smallweaponID = 0L;
    [DefaultValue((long) 0L), ProtoMember(2, IsRequired=false, Name="smallweaponID", DataFormat=DataFormat.TwosComplement)]
    public long smallweaponID
    {
        get
        {
            return this._smallweaponID;
        }
        set
        {
            this._smallweaponID = value;
        }
    }
    private long _curweaponID = 0L;
    [ProtoMember(3, IsRequired=false, Name="curweaponID", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
    public long curweaponID
    {
        get
        {
            return this._curweaponID;
        }
        set
        {
            this._curweaponID = value;
        }
    }
    private int _cd = 0;
    [ProtoMember(4, IsRequired=false, Name="cd", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int cd
    {
        get
        {
            return this._cd;
        }
        set
        {
            this._cd = value;
        }
    }
    private int _buttlenum = 0;
    [DefaultValue(0), ProtoMember(6, IsRequired=false, Name="buttlenum", DataFormat=DataFormat.TwosComplement)]
    public int buttlenum
    {
        get
        {
            return this._buttlenum;
        }
        set
        {
            this._buttlenum = value;
        }
    }
    private long _flyerID = 0L;
    [DefaultValue((long) 0L), ProtoMember(8, IsRequired=false, Name="flyerID", DataFormat=DataFormat.TwosComplement)]
    public long flyerID
    {
        get
        {
            return this._flyerID;
        }
        set
        {
            this._flyerID = value;
        }
    }
}

/// <summary>
/// A role's full state. Only roleID is required; three repeated members carry nested messages, and
/// the rest are optional scalars.
/// </summary>
[ProtoContract(Name="roleInfo"), Serializable]
public class roleInfo : IExtensible
{
    /// <summary>
    /// Same unknown-field store as in monsterlist.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
    private int _roleID;
    [ProtoMember(1, IsRequired=true, Name="roleID", DataFormat=DataFormat.TwosComplement)]
    public int roleID
    {
        get
        {
            return this._roleID;
        }
        set
        {
            this._roleID = value;
        }
    }
    /// <summary>
    /// Written as a length-prefixed UTF-8 string when it differs from DefaultValue.
    /// </summary>
    private string _name = string.Empty;
    [ProtoMember(2, IsRequired=false, Name="name", DataFormat=DataFormat.Default), DefaultValue("")]
    public string name
    {
        get
        {
            return this._name;
        }
        set
        {
            this._name = value;
        }
    }
    private int _gender = 0;
    [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="gender", DataFormat=DataFormat.TwosComplement)]
    public int gender
    {
        get
        {
            return this._gender;
        }
        set
        {
            this._gender = value;
        }
    }
    private int _career = 0;
    [ProtoMember(4, IsRequired=false, Name="career", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int career
    {
        get
        {
            return this._career;
        }
        set
        {
            this._career = value;
        }
    }
    private int _level = 0;
    [ProtoMember(5, IsRequired=false, Name="level", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int level
    {
        get
        {
            return this._level;
        }
        set
        {
            this._level = value;
        }
    }
    private int _curExp = 0;
    [ProtoMember(6, IsRequired=false, Name="curExp", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int curExp
    {
        get
        {
            return this._curExp;
        }
        set
        {
            this._curExp = value;
        }
    }
    private int _maxExp = 0;
    [DefaultValue(0), ProtoMember(7, IsRequired=false, Name="maxExp", DataFormat=DataFormat.TwosComplement)]
    public int maxExp
    {
        get
        {
            return this._maxExp;
        }
        set
        {
            this._maxExp = value;
        }
    }
    private float _posx = 0f;
    [DefaultValue((float) 0f), ProtoMember(8, IsRequired=false, Name="posx", DataFormat=DataFormat.FixedSize)]
    public float posx
    {
        get
        {
            return this._posx;
        }
        set
        {
            this._posx = value;
        }
    }
    private float _posy = 0f;
    [DefaultValue((float) 0f), ProtoMember(9, IsRequired=false, Name="posy", DataFormat=DataFormat.FixedSize)]
    public float posy
    {
        get
        {
            return this._posy;
        }
        set
        {
            this._posy = value;
        }
    }
    /// <summary>
    /// Each iteminfo is written as its own length-delimited sub-message under field 10, one per
    /// list entry, in list order.
    /// </summary>
    private readonly List<iteminfo> _item = new List<iteminfo>();
    [ProtoMember(10, Name="item", DataFormat=DataFormat.Default)]
    public List<iteminfo> item
    {
        get
        {
            return this._item;
        }
    }
    private readonly List<skillInfo> _skillList = new List<skillInfo>();
    [ProtoMember(11, Name="skillList", DataFormat=DataFormat.Default)]
    public List<skillInfo> skillList
    {
        get
        {
            return this._skillList;
        }
    }
    /// <summary>
    /// info and weaponattri both hold attriInfo but sit on fields 12 and 15. The reader routes each
    /// item by field number, so swapping the numbers would swap the two lists' contents.
    /// </summary>
    private readonly List<attriInfo> _info = new List<attriInfo>();
    [ProtoMember(12, Name="info", DataFormat=DataFormat.Default)]
    public List<attriInfo> info
    {
        get
        {
            return this._info;
        }
    }
    private int _gamecoin = 0;
    [DefaultValue(0), ProtoMember(13, IsRequired=false, Name="gamecoin", DataFormat=DataFormat.TwosComplement)]
    public int gamecoin
    {
        get
        {
            return this._gamecoin;
        }
        set
        {
            this._gamecoin = value;
        }
    }
    private int _money = 0;
    [ProtoMember(14, IsRequired=false, Name="money", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int money
    {
        get
        {
            return this._money;
        }
        set
        {
            this._money = value;
        }
    }
    private readonly List<attriInfo> _weaponattri = new List<attriInfo>();
    [ProtoMember(15, Name="weaponattri", DataFormat=DataFormat.Default)]
    public List<attriInfo> weaponattri
    {
        get
        {
            return this._weaponattri;
        }
    }
    /// <summary>
    /// 0x10 is field 16, the first that needs a two-byte tag. (16&lt;&lt;3)|0 = 128 encodes as the
    /// varint bytes 0x80 0x01.
    /// </summary>
    private int _teamID = 0;
    [DefaultValue(0), ProtoMember(0x10, IsRequired=false, Name="teamID", DataFormat=DataFormat.TwosComplement)]
    public int teamID
    {
        get
        {
            return this._teamID;
        }
        set
        {
            this._teamID = value;
        }
    }
}

/// <summary>
/// An equipped item. All three fields are required, so every instance writes all three even when
/// they are zero.
/// </summary>
[ProtoContract(Name="GEquipment"), Serializable]
public class GEquipment : IExtensible
{
    /// <summary>
    /// Same unknown-field store as in monsterlist.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
    private int _equipno;
    [ProtoMember(1, IsRequired=true, Name="equipno", DataFormat=DataFormat.TwosComplement)]
    public int equipno
    {
        get
        {
            return this._equipno;
        }
        set
        {
            this._equipno = value;
        }
    }
    private long _itemid;
    [ProtoMember(2, IsRequired=true, Name="itemid", DataFormat=DataFormat.TwosComplement)]
    public long itemid
    {
        get
        {
            return this._itemid;
        }
        set
        {
            this._itemid = value;
        }
    }
    private long _uniqueid;
    [ProtoMember(3, IsRequired=true, Name="uniqueid", DataFormat=DataFormat.TwosComplement)]
    public long uniqueid
    {
        get
        {
            return this._uniqueid;
        }
        set
        {
            this._uniqueid = value;
        }
    }
}

/// <summary>
/// Holds an itemid and uniqueid pair under the same numbers and formats as GItem's fields 1 and 2.
/// GItemKey bytes read as a GItem therefore fill those two ids and leave the other fields at their
/// defaults.
/// </summary>
[ProtoContract(Name="GItemKey"), Serializable]
public class GItemKey : IExtensible
{
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
    private long _itemid;
    [ProtoMember(1, IsRequired=true, Name="itemid", DataFormat=DataFormat.TwosComplement)]
    public long itemid
    {
        get
        {
            return this._itemid;
        }
        set
        {
            this._itemid = value;
        }
    }
    private long _uniqueid;
    [ProtoMember(2, IsRequired=true, Name="uniqueid", DataFormat=DataFormat.TwosComplement)]
    public long uniqueid
    {
        get
        {
            return this._uniqueid;
        }
        set
        {
            this._uniqueid = value;
        }
    }
}

/// <summary>
/// An item stack. Fields 1 and 2 are required; quantity, binding, payway and needmail are optional.
/// When a GItem is read as a GItemKey, fields 3 to 6 land in that key's extension store.
/// </summary>
[Serializable, ProtoContract(Name="GItem")]
public class GItem : IExtensible
{
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
    private long _itemid;
    [ProtoMember(1, IsRequired=true, Name="itemid", DataFormat=DataFormat.TwosComplement)]
    public long itemid
    {
        get
        {
            return this._itemid;
        }
        set
        {
            this._itemid = value;
        }
    }
    private long _uniqueid;
    [ProtoMember(2, IsRequired=true, Name="uniqueid", DataFormat=DataFormat.TwosComplement)]
    public long uniqueid
    {
        get
        {
            return this._uniqueid;
        }
        set
        {
            this._uniqueid = value;
        }
    }
    /// <summary>
    /// 0 is omitted, and a reader that sees no field 3 keeps the initializer 0, so an absent
    /// quantity reads as 0, not 1.
    /// </summary>
    private int _quantity = 0;
    [ProtoMember(3, IsRequired=false, Name="quantity", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int quantity
    {
        get
        {
            return this._quantity;
        }
        set
        {
            this._quantity = value;
        }
    }
    /// <summary>
    /// Bool varint; only true is written.
    /// </summary>
    private bool _isbind = false;
    [ProtoMember(4, IsRequired=false, Name="isbind", DataFormat=DataFormat.Default), DefaultValue(false)]
    public bool isbind
    {
        get
        {
            return this._isbind;
        }
        set
        {
            this._isbind = value;
        }
    }
    private int _payway = 0;
    [ProtoMember(5, IsRequired=false, Name="payway", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int payway
    {
        get
        {
            return this._payway;
        }
        set
        {
            this._payway = value;
        }
    }
    private bool _needmail = false;
    [ProtoMember(6, IsRequired=false, Name="needmail", DataFormat=DataFormat.Default), DefaultValue(false)]
    public bool needmail
    {
        get
        {
            return this._needmail;
        }
        set
        {
            this._needmail = value;
        }
    }
}

/// <summary>
/// Splits a stack's count into bound and unbound quantities, each omitted at 0. Its first two
/// fields match GItem and GItemKey.
/// </summary>
[ProtoContract(Name="GItemInfo"), Serializable]
public class GItemInfo : IExtensible
{
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
    /// <summary>
    /// Required, written even when 0.
    /// </summary>
    private long _itemid;
    [ProtoMember(1, IsRequired=true, Name="itemid", DataFormat=DataFormat.TwosComplement)]
    public long itemid
    {
        get
        {
            return this._itemid;
        }
        set
        {
            this._itemid = value;
        }
    }
    private long _uniqueid;
    [ProtoMember(2, IsRequired=true, Name="uniqueid", DataFormat=DataFormat.TwosComplement)]
    public long uniqueid
    {
        get
        {
            return this._uniqueid;
        }
        set
        {
            this._uniqueid = value;
        }
    }
    private int _bindquantity = 0;
    [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="bindquantity", DataFormat=DataFormat.TwosComplement)]
    public int bindquantity
    {
        get
        {
            return this._bindquantity;
        }
        set
        {
            this._bindquantity = value;
        }
    }
    private int _unbindquantity = 0;
    [ProtoMember(4, IsRequired=false, Name="unbindquantity", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int unbindquantity
    {
        get
        {
            return this._unbindquantity;
        }
        set
        {
            this._unbindquantity = value;
        }
    }
    /// <summary>
    /// Plain int varint; 0 is omitted.
    /// </summary>
    private int _time = 0;
    [ProtoMember(5, IsRequired=false, Name="time", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int time
    {
        get
        {
            return this._time;
        }
        set
        {
            this._time = value;
        }
    }
}

/// <summary>
/// A type/value pair used in GStrengthenInfo's three attribute lists. The backing fields have no
/// initializer, but an int starts at 0, which matches DefaultValue(0). A pair of zeros therefore
/// serializes to an empty sub-message and reads back as zeros.
/// </summary>
[ProtoContract(Name="GAttr"), Serializable]
public class GAttr : IExtensible
{
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
    /// <summary>
    /// Optional despite having no explicit initializer; a negative type takes ten bytes under
    /// TwosComplement.
    /// </summary>
    private int _type;
    [ProtoMember(1, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int type
    {
        get
        {
            return this._type;
        }
        set
        {
            this._type = value;
        }
    }
    private int _value;
    [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="value", DataFormat=DataFormat.TwosComplement)]
    public int value
    {
        get
        {
            return this._value;
        }
        set
        {
            this._value = value;
        }
    }
}

/// <summary>
/// Strengthening state for one item, keyed by the required uniqueid. It holds three GAttr lists on
/// fields 4, 5 and 6 plus a list of inlay ids.
/// </summary>
[ProtoContract(Name="GStrengthenInfo"), Serializable]
public class GStrengthenInfo : IExtensible
{
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
    private long _uniqueid;
    [ProtoMember(1, IsRequired=true, Name="uniqueid", DataFormat=DataFormat.TwosComplement)]
    public long uniqueid
    {
        get
        {
            return this._uniqueid;
        }
        set
        {
            this._uniqueid = value;
        }
    }
    /// <summary>
    /// Optional count; 0 is omitted.
    /// </summary>
    private int _strengthentimes = 0;
    [ProtoMember(2, IsRequired=false, Name="strengthentimes", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int strengthentimes
    {
        get
        {
            return this._strengthentimes;
        }
        set
        {
            this._strengthentimes = value;
        }
    }
    private bool _isupquality = false;
    [ProtoMember(3, IsRequired=false, Name="isupquality", DataFormat=DataFormat.Default), DefaultValue(false)]
    public bool isupquality
    {
        get
        {
            return this._isupquality;
        }
        set
        {
            this._isupquality = value;
        }
    }
    /// <summary>
    /// Each GAttr is written as its own sub-message under field 4. The lists on fields 5 and 6 are
    /// separate, so an attribute's list is decided only by its field number.
    /// </summary>
    private readonly List<GAttr> _attrs = new List<GAttr>();
    [ProtoMember(4, Name="attrs", DataFormat=DataFormat.Default)]
    public List<GAttr> attrs
    {
        get
        {
            return this._attrs;
        }
    }
    private readonly List<GAttr> _qualityattr = new List<GAttr>();
    [ProtoMember(5, Name="qualityattr", DataFormat=DataFormat.Default)]
    public List<GAttr> qualityattr
    {
        get
        {
            return this._qualityattr;
        }
    }
    private readonly List<GAttr> _remakeattr = new List<GAttr>();
    [ProtoMember(6, Name="remakeattr", DataFormat=DataFormat.Default)]
    public List<GAttr> remakeattr
    {
        get
        {
            return this._remakeattr;
        }
    }
    /// <summary>
    /// A repeated long written unpacked, since IsPacked is not set: every id gets its own tag.
    /// Three ids cost three tag bytes plus each id's varint.
    /// </summary>
    private readonly List<long> _inlayids = new List<long>();
    [ProtoMember(7, Name="inlayids", DataFormat=DataFormat.TwosComplement)]
    public List<long> inlayids
    {
        get
        {
            return this._inlayids;
        }
    }
}

/// <summary>
/// A traded item. Unlike GItem, every field is optional, so a zero itemid or uniqueid is not
/// written. Field 3 here is isbind and field 4 is quantity, the reverse of GItem's order, so GItem
/// bytes do not decode correctly as this type.
/// </summary>
[ProtoContract(Name="GItemTransaction"), Serializable]
public class GItemTransaction : IExtensible
{
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
    /// <summary>
    /// No initializer, but the long default 0 matches DefaultValue(0L), so an absent field reads
    /// back as 0.
    /// </summary>
    private long _itemid;
    [ProtoMember(1, IsRequired=false, Name="itemid", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
    public long itemid
    {
        get
        {
            return this._itemid;
        }
        set
        {
            this._itemid = value;
        }
    }
    private long _uniqueid;
    [ProtoMember(2, IsRequired=false, Name="uniqueid", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
    public long uniqueid
    {
        get
        {
            return this._uniqueid;
        }
        set
        {
            this._uniqueid = value;
        }
    }
    private bool _isbind = false;
    [ProtoMember(3, IsRequired=false, Name="isbind", DataFormat=DataFormat.Default), DefaultValue(false)]
    public bool isbind
    {
        get
        {
            return this._isbind;
        }
        set
        {
            this._isbind = value;
        }
    }
    /// <summary>
    /// Field 4, unlike GItem where quantity is field 3.
    /// </summary>
    private int _quantity = 0;
    [ProtoMember(4, IsRequired=false, Name="quantity", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int quantity
    {
        get
        {
            return this._quantity;
        }
        set
        {
            this._quantity = value;
        }
    }
}

/// <summary>
/// A black-market entry. Every field is optional, and every initializer equals its DefaultValue, so
/// a freshly constructed instance serializes to zero bytes.
/// </summary>
[ProtoContract(Name="GItemBlackMarket"), Serializable]
public class GItemBlackMarket : IExtensible
{
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
    /// <summary>
    /// Int varint; 0 is omitted.
    /// </summary>
    private int _levelinterval = 0;
    [ProtoMember(1, IsRequired=false, Name="levelinterval", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int levelinterval
    {
        get
        {
            return this._levelinterval;
        }
        set
        {
            this._levelinterval = value;
        }
    }
    private long _itemid = 0L;
    [DefaultValue((long) 0L), ProtoMember(2, IsRequired=false, Name="itemid", DataFormat=DataFormat.TwosComplement)]
    public long itemid
    {
        get
        {
            return this._itemid;
        }
        set
        {
            this._itemid = value;
        }
    }
    private bool _isbind = false;
    [ProtoMember(3, IsRequired=false, Name="isbind", DataFormat=DataFormat.Default), DefaultValue(false)]
    public bool isbind
    {
        get
        {
            return this._isbind;
        }
        set
        {
            this._isbind = value;
        }
    }
    private int _quantity = 0;
    [ProtoMember(4, IsRequired=false, Name="quantity", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int quantity
    {
        get
        {
            return this._quantity;
        }
        set
        {
            this._quantity = value;
        }
    }
    /// <summary>
    /// Bool varint; only true is written.
    /// </summary>
    private bool _isbuy = false;
    [DefaultValue(false), ProtoMember(5, IsRequired=false, Name="isbuy", DataFormat=DataFormat.Default)]
    public bool isbuy
    {
        get
        {
            return this._isbuy;
        }
        set
        {
            this._isbuy = value;
        }
    }
    /// <summary>
    /// bindgem, unbindgem and gold are three independent ints on fields 6, 7 and 8, each omitted
    /// when 0 and read back as 0 when absent.
    /// </summary>
    private int _bindgem = 0;
    [DefaultValue(0), ProtoMember(6, IsRequired=false, Name="bindgem", DataFormat=DataFormat.TwosComplement)]
    public int bindgem
    {
        get
        {
            return this._bindgem;
        }
        set
        {
            this._bindgem = value;
        }
    }
    private int _unbindgem = 0;
    [DefaultValue(0), ProtoMember(7, IsRequired=false, Name="unbindgem", DataFormat=DataFormat.TwosComplement)]
    public int unbindgem
    {
        get
        {
            return this._unbindgem;
        }
        set
        {
            this._unbindgem = value;
        }
    }
    private int _gold = 0;
    [ProtoMember(8, IsRequired=false, Name="gold", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
    public int gold
    {
        get
        {
            return this._gold;
        }
        set
        {
            this._gold = value;
        }
    }
}
}
