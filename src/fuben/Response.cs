/*
 * Declares protobuf-net message contracts in three namespaces, fuben, guide and hero, with no
 * logic beyond holding values. The serializer finds each member through its ProtoMember tag and
 * reads or writes it through a plain getter and setter. Scalar members tagged IsRequired=false
 * with a DefaultValue are left out of the output while they hold that default. List members have
 * getters only, so deserialization adds elements to the list the object already owns. Each class
 * keeps an extension object so fields with tags it does not declare can be held rather than
 * dropped.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace fuben
{
    /// <summary>
    /// Three int fields tagged 1 to 3; when all three are 0, serialization writes zero bytes, and
    /// deserializing an empty buffer gives back an object with all three at 0.
    /// </summary>
    [ProtoContract(Name="resetfubenresp")]
    [Serializable]
    public class resetfubenresp : IExtensible
    {
        private int _errorcode;
        private int _roleid;
        private int _fubenid;
        /// <summary>
        /// Starts null and is filled only through GetExtensionObject below. Every class in this
        /// file repeats this field and method in the same form.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Delegates to protobuf-net's Extensible helper, which allocates a store in the referenced
        /// field only when createIfMissing is true; with false it returns whatever the field holds,
        /// possibly null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Because 0 is the declared default and the field is optional, an errorcode of 0 is not
        /// written, so a reader cannot tell "sent as 0" from "not sent". TwosComplement is a plain
        /// varint, so a negative value such as -1 takes ten bytes on the wire.
        /// </summary>
        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="errorcode", DataFormat=DataFormat.TwosComplement)]
        public int errorcode
        {
            get
            {
                return this._errorcode;
            }
            set
            {
                this._errorcode = value;
            }
        }

        /// <summary>
        /// Worked encoding: roleid = 300 under tag 2 is written as key byte 0x10 ((2 &lt;&lt; 3) |
        /// 0) followed by the varint 0xAC 0x02, since 300 splits into low seven bits 0x2C with the
        /// continuation bit set and a remaining 2.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement)]
        public int roleid
        {
            get
            {
                return this._roleid;
            }
            set
            {
                this._roleid = value;
            }
        }

        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="fubenid", DataFormat=DataFormat.TwosComplement)]
        public int fubenid
        {
            get
            {
                return this._fubenid;
            }
            set
            {
                this._fubenid = value;
            }
        }
    }

    /// <summary>
    /// Holds two lists and no scalars. In the shown code it is used only as the element type of
    /// swapfubenresp.swapprizes.
    /// </summary>
    [ProtoContract(Name="swapfubenprize")]
    [Serializable]
    public class swapfubenprize : IExtensible
    {
        /// <summary>
        /// Readonly and created here, so the list is never null. Deserializing into an instance
        /// that already has elements appends the new ones after them.
        /// </summary>
        private readonly List<itempackage.giteminfo> _prizes = new List<itempackage.giteminfo>();
        private readonly List<itempackage.giteminfo> _items = new List<itempackage.giteminfo>();
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// A repeated field: each element is written as its own length-delimited record under tag
        /// 1, in list order, and an empty list writes nothing.
        /// </summary>
        [ProtoMember(1, Name="prizes", DataFormat=DataFormat.Default)]
        public List<itempackage.giteminfo> prizes
        {
            get
            {
                return this._prizes;
            }
        }

        /// <summary>
        /// Same repeated encoding as prizes but under tag 2, so the two lists stay separate on the
        /// wire even though they share an element type.
        /// </summary>
        [ProtoMember(2, Name="items", DataFormat=DataFormat.Default)]
        public List<itempackage.giteminfo> items
        {
            get
            {
                return this._items;
            }
        }
    }

    /// <summary>
    /// Five optional int fields tagged 1 to 5. Any field left at 0 is omitted when written.
    /// </summary>
    [ProtoContract(Name="swapfubenreq")]
    [Serializable]
    public class swapfubenreq : IExtensible
    {
        private int _roleid;
        private int _fubenid;
        private int _chaperid;
        private int _fubentype;
        private int _times;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int roleid
        {
            get
            {
                return this._roleid;
            }
            set
            {
                this._roleid = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="fubenid", DataFormat=DataFormat.TwosComplement)]
        public int fubenid
        {
            get
            {
                return this._fubenid;
            }
            set
            {
                this._fubenid = value;
            }
        }

        /// <summary>
        /// The member keeps the spelling chaperid in both the C# name and the Name on the wire
        /// contract. Renaming the property does not change the binary encoding, which depends only
        /// on tag 3.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="chaperid", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int chaperid
        {
            get
            {
                return this._chaperid;
            }
            set
            {
                this._chaperid = value;
            }
        }

        [DefaultValue(0), ProtoMember(4, IsRequired=false, Name="fubentype", DataFormat=DataFormat.TwosComplement)]
        public int fubentype
        {
            get
            {
                return this._fubentype;
            }
            set
            {
                this._fubentype = value;
            }
        }

        /// <summary>
        /// Tag 5; 0 is the default and is not written, so any count the caller wants the receiver
        /// to see must be non-zero to appear in the payload.
        /// </summary>
        [DefaultValue(0), ProtoMember(5, IsRequired=false, Name="times", DataFormat=DataFormat.TwosComplement)]
        public int times
        {
            get
            {
                return this._times;
            }
            set
            {
                this._times = value;
            }
        }
    }

    /// <summary>
    /// Mirrors swapfubenreq's five int names at tags 2 to 6, each shifted up by one because
    /// errorcode holds tag 1. It then adds a nested prize list at tag 7 and a bool at tag 8.
    /// </summary>
    [ProtoContract(Name="swapfubenresp")]
    [Serializable]
    public class swapfubenresp : IExtensible
    {
        private int _errorcode;
        private int _roleid;
        private int _fubenid;
        private int _chaperid;
        private int _fubentype;
        private int _times;
        private bool _btrrigerhiddenfuben;
        private IExtension extensionObject;
        /// <summary>
        /// Readonly so that protobuf-net fills it in place. Each swapfubenprize element carries its
        /// own two inner lists inside its length-delimited record.
        /// </summary>
        private readonly List<swapfubenprize> _swapprizes = new List<swapfubenprize>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="errorcode", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int errorcode
        {
            get
            {
                return this._errorcode;
            }
            set
            {
                this._errorcode = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement)]
        public int roleid
        {
            get
            {
                return this._roleid;
            }
            set
            {
                this._roleid = value;
            }
        }

        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="fubenid", DataFormat=DataFormat.TwosComplement)]
        public int fubenid
        {
            get
            {
                return this._fubenid;
            }
            set
            {
                this._fubenid = value;
            }
        }

        [ProtoMember(4, IsRequired=false, Name="chaperid", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int chaperid
        {
            get
            {
                return this._chaperid;
            }
            set
            {
                this._chaperid = value;
            }
        }

        [DefaultValue(0), ProtoMember(5, IsRequired=false, Name="fubentype", DataFormat=DataFormat.TwosComplement)]
        public int fubentype
        {
            get
            {
                return this._fubentype;
            }
            set
            {
                this._fubentype = value;
            }
        }

        [ProtoMember(6, IsRequired=false, Name="times", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int times
        {
            get
            {
                return this._times;
            }
            set
            {
                this._times = value;
            }
        }

        /// <summary>
        /// Repeated nested messages under tag 7; an element's inner lists are encoded inside that
        /// element's record, so prizes from different elements never mix.
        /// </summary>
        [ProtoMember(7, Name="swapprizes", DataFormat=DataFormat.Default)]
        public List<swapfubenprize> swapprizes
        {
            get
            {
                return this._swapprizes;
            }
        }

        /// <summary>
        /// Bool encoded as a varint 0 or 1; false is the default and is omitted, while true is
        /// written as 0x40 0x01 (tag 8, varint wire type).
        /// </summary>
        [ProtoMember(8, IsRequired=false, Name="btrrigerhiddenfuben", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool btrrigerhiddenfuben
        {
            get
            {
                return this._btrrigerhiddenfuben;
            }
            set
            {
                this._btrrigerhiddenfuben = value;
            }
        }
    }

    /// <summary>
    /// Pairs an id with a count. It appears as the element type of
    /// hiddenfubeninforesp.hiddenfubens.
    /// </summary>
    [ProtoContract(Name="ghiddenfubeninfo")]
    [Serializable]
    public class ghiddenfubeninfo : IExtensible
    {
        private int _fubenid;
        private int _passcount;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="fubenid", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int fubenid
        {
            get
            {
                return this._fubenid;
            }
            set
            {
                this._fubenid = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="passcount", DataFormat=DataFormat.TwosComplement)]
        public int passcount
        {
            get
            {
                return this._passcount;
            }
            set
            {
                this._passcount = value;
            }
        }
    }

    /// <summary>
    /// Has a single field, so a request whose roleid is 0 serializes to an empty payload.
    /// </summary>
    [ProtoContract(Name="hiddenfubeninforeq")]
    [Serializable]
    public class hiddenfubeninforeq : IExtensible
    {
        private int _roleid;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement)]
        public int roleid
        {
            get
            {
                return this._roleid;
            }
            set
            {
                this._roleid = value;
            }
        }
    }

    /// <summary>
    /// Three optional ints plus a repeated list of ghiddenfubeninfo at tag 4. With errorcode,
    /// roleid and resttime at 0 and an empty list, nothing is written.
    /// </summary>
    [ProtoContract(Name="hiddenfubeninforesp")]
    [Serializable]
    public class hiddenfubeninforesp : IExtensible
    {
        private int _errorcode;
        private int _roleid;
        private int _resttime;
        private IExtension extensionObject;
        private readonly List<ghiddenfubeninfo> _hiddenfubens = new List<ghiddenfubeninfo>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="errorcode", DataFormat=DataFormat.TwosComplement)]
        public int errorcode
        {
            get
            {
                return this._errorcode;
            }
            set
            {
                this._errorcode = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement)]
        public int roleid
        {
            get
            {
                return this._roleid;
            }
            set
            {
                this._roleid = value;
            }
        }

        /// <summary>
        /// Optional int at tag 3; as with the other ints, 0 is omitted and negative values use the
        /// ten-byte TwosComplement form.
        /// </summary>
        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="resttime", DataFormat=DataFormat.TwosComplement)]
        public int resttime
        {
            get
            {
                return this._resttime;
            }
            set
            {
                this._resttime = value;
            }
        }

        /// <summary>
        /// Each ghiddenfubeninfo is written as a separate tag-4 record in list order, so element
        /// positions survive a round trip.
        /// </summary>
        [ProtoMember(4, Name="hiddenfubens", DataFormat=DataFormat.Default)]
        public List<ghiddenfubeninfo> hiddenfubens
        {
            get
            {
                return this._hiddenfubens;
            }
        }
    }

    /// <summary>
    /// Two optional ints followed by a repeated int list at tag 3.
    /// </summary>
    [ProtoContract(Name="starthiddenfubenreq")]
    [Serializable]
    public class starthiddenfubenreq : IExtensible
    {
        private int _roleid;
        private int _fubenid;
        private IExtension extensionObject;
        /// <summary>
        /// Created once and exposed without a setter, so callers add ids with heros.Add rather than
        /// assigning a new list.
        /// </summary>
        private readonly List<int> _heros = new List<int>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int roleid
        {
            get
            {
                return this._roleid;
            }
            set
            {
                this._roleid = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="fubenid", DataFormat=DataFormat.TwosComplement)]
        public int fubenid
        {
            get
            {
                return this._fubenid;
            }
            set
            {
                this._fubenid = value;
            }
        }

        /// <summary>
        /// Not marked packed, so each element gets its own key: heros [5, 7] is written as 0x18
        /// 0x05 0x18 0x07. A 0 element is still written, because DefaultValue omission applies only
        /// to the optional scalar fields.
        /// </summary>
        [ProtoMember(3, Name="heros", DataFormat=DataFormat.TwosComplement)]
        public List<int> heros
        {
            get
            {
                return this._heros;
            }
        }
    }

    /// <summary>
    /// Echoes roleid and fubenid at tags 2 and 3 after errorcode, then adds an int key and a
    /// repeated prize list.
    /// </summary>
    [ProtoContract(Name="starthiddenfubenresp")]
    [Serializable]
    public class starthiddenfubenresp : IExtensible
    {
        private int _errorcode;
        private int _roleid;
        private int _fubenid;
        private int _key;
        private IExtension extensionObject;
        private readonly List<itempackage.giteminfo> _prizes = new List<itempackage.giteminfo>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="errorcode", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int errorcode
        {
            get
            {
                return this._errorcode;
            }
            set
            {
                this._errorcode = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int roleid
        {
            get
            {
                return this._roleid;
            }
            set
            {
                this._roleid = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="fubenid", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int fubenid
        {
            get
            {
                return this._fubenid;
            }
            set
            {
                this._fubenid = value;
            }
        }

        /// <summary>
        /// Same int type and tag number 4 as endhiddenfubenreq.key, so the value fits that field
        /// unchanged. Like the other optional ints, a key of 0 is not written.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="key", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int key
        {
            get
            {
                return this._key;
            }
            set
            {
                this._key = value;
            }
        }

        /// <summary>
        /// Repeated itempackage.giteminfo records under tag 5, in list order; an empty list writes
        /// nothing.
        /// </summary>
        [ProtoMember(5, Name="prizes", DataFormat=DataFormat.Default)]
        public List<itempackage.giteminfo> prizes
        {
            get
            {
                return this._prizes;
            }
        }
    }

    /// <summary>
    /// Two ints, a bool and an int key at tags 1 to 4.
    /// </summary>
    [ProtoContract(Name="endhiddenfubenreq")]
    [Serializable]
    public class endhiddenfubenreq : IExtensible
    {
        private int _roleid;
        private int _fubenid;
        private bool _result;
        private int _key;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int roleid
        {
            get
            {
                return this._roleid;
            }
            set
            {
                this._roleid = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="fubenid", DataFormat=DataFormat.TwosComplement)]
        public int fubenid
        {
            get
            {
                return this._fubenid;
            }
            set
            {
                this._fubenid = value;
            }
        }

        /// <summary>
        /// False is the declared default and is omitted, so a false result and an absent one read
        /// back the same, both as false.
        /// </summary>
        [DefaultValue(false), ProtoMember(3, IsRequired=false, Name="result", DataFormat=DataFormat.Default)]
        public bool result
        {
            get
            {
                return this._result;
            }
            set
            {
                this._result = value;
            }
        }

        [ProtoMember(4, IsRequired=false, Name="key", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int key
        {
            get
            {
                return this._key;
            }
            set
            {
                this._key = value;
            }
        }
    }

    /// <summary>
    /// Echoes roleid and fubenid at tags 2 and 3, adds a bool at tag 4, and then puts prizes at tag
    /// 5 and exp at tag 6.
    /// </summary>
    [ProtoContract(Name="endhiddenfubenresp")]
    [Serializable]
    public class endhiddenfubenresp : IExtensible
    {
        private int _errorcode;
        private int _roleid;
        private int _fubenid;
        private bool _result;
        private int _exp;
        private IExtension extensionObject;
        private readonly List<itempackage.giteminfo> _prizes = new List<itempackage.giteminfo>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="errorcode", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int errorcode
        {
            get
            {
                return this._errorcode;
            }
            set
            {
                this._errorcode = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement)]
        public int roleid
        {
            get
            {
                return this._roleid;
            }
            set
            {
                this._roleid = value;
            }
        }

        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="fubenid", DataFormat=DataFormat.TwosComplement)]
        public int fubenid
        {
            get
            {
                return this._fubenid;
            }
            set
            {
                this._fubenid = value;
            }
        }

        [ProtoMember(4, IsRequired=false, Name="result", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool result
        {
            get
            {
                return this._result;
            }
            set
            {
                this._result = value;
            }
        }

        /// <summary>
        /// Declared before exp, and its tag 5 is lower than exp's 6. The tag numbers, not the order
        /// in the source, are what the peer must agree on.
        /// </summary>
        [ProtoMember(5, Name="prizes", DataFormat=DataFormat.Default)]
        public List<itempackage.giteminfo> prizes
        {
            get
            {
                return this._prizes;
            }
        }

        /// <summary>
        /// Optional int at tag 6; 0 is not written, so a receiver sees no exp field when this stays
        /// 0.
        /// </summary>
        [ProtoMember(6, IsRequired=false, Name="exp", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int exp
        {
            get
            {
                return this._exp;
            }
            set
            {
                this._exp = value;
            }
        }
    }
}

namespace guide
{
    /// <summary>
    /// Holds only roleid, so a zero roleid produces an empty message.
    /// </summary>
    [ProtoContract(Name="guideinforeq")]
    [Serializable]
    public class guideinforeq : IExtensible
    {
        private int _roleid;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement)]
        public int roleid
        {
            get
            {
                return this._roleid;
            }
            set
            {
                this._roleid = value;
            }
        }
    }

    /// <summary>
    /// The order of Serializable and ProtoContract in the attribute list has no effect; the
    /// contract name and member tags are what define the message.
    /// </summary>
    [Serializable, ProtoContract(Name="guideinforesp")]
    public class guideinforesp : IExtensible
    {
        private int _errorcode;
        private int _roleid;
        private IExtension extensionObject;
        /// <summary>
        /// Readonly list, never null; values read from the wire are appended to whatever it already
        /// contains.
        /// </summary>
        private readonly List<int> _guides = new List<int>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="errorcode", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int errorcode
        {
            get
            {
                return this._errorcode;
            }
            set
            {
                this._errorcode = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement)]
        public int roleid
        {
            get
            {
                return this._roleid;
            }
            set
            {
                this._roleid = value;
            }
        }

        /// <summary>
        /// Unpacked repeated ints: guides [1, 2] is written as 0x18 0x01 0x18 0x02, and an empty
        /// list adds no bytes.
        /// </summary>
        [ProtoMember(3, Name="guides", DataFormat=DataFormat.TwosComplement)]
        public List<int> guides
        {
            get
            {
                return this._guides;
            }
        }
    }

    /// <summary>
    /// Two optional ints at tags 1 and 2, both omitted when 0.
    /// </summary>
    [ProtoContract(Name="handlerguidereq")]
    [Serializable]
    public class handlerguidereq : IExtensible
    {
        private int _roleid;
        private int _guide;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int roleid
        {
            get
            {
                return this._roleid;
            }
            set
            {
                this._roleid = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="guide", DataFormat=DataFormat.TwosComplement)]
        public int guide
        {
            get
            {
                return this._guide;
            }
            set
            {
                this._guide = value;
            }
        }
    }

    /// <summary>
    /// Repeats handlerguidereq's roleid and guide one tag higher, at 2 and 3, after errorcode at
    /// tag 1.
    /// </summary>
    [ProtoContract(Name="handlerguideresp")]
    [Serializable]
    public class handlerguideresp : IExtensible
    {
        private int _errorcode;
        private int _roleid;
        private int _guide;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="errorcode", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int errorcode
        {
            get
            {
                return this._errorcode;
            }
            set
            {
                this._errorcode = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement)]
        public int roleid
        {
            get
            {
                return this._roleid;
            }
            set
            {
                this._roleid = value;
            }
        }

        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="guide", DataFormat=DataFormat.TwosComplement)]
        public int guide
        {
            get
            {
                return this._guide;
            }
            set
            {
                this._guide = value;
            }
        }
    }
}

namespace hero
{
    /// <summary>
    /// Three optional ints. It appears as the nested herorefine member of heroinfo.
    /// </summary>
    [Serializable, ProtoContract(Name="gherorefine")]
    public class gherorefine : IExtensible
    {
        private int _strength;
        private int _agility;
        private int _intelligence;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Tags 1 to 3 are fixed parts of the wire format: swapping strength and agility tags would
        /// make an older peer read each value into the other field.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="strength", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int strength
        {
            get
            {
                return this._strength;
            }
            set
            {
                this._strength = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="agility", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int agility
        {
            get
            {
                return this._agility;
            }
            set
            {
                this._agility = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="intelligence", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int intelligence
        {
            get
            {
                return this._intelligence;
            }
            set
            {
                this._intelligence = value;
            }
        }
    }

    /// <summary>
    /// Three ints and a bool, all optional and omitted at their defaults of 0 or false.
    /// </summary>
    [ProtoContract(Name="gheroruneinfo")]
    [Serializable]
    public class gheroruneinfo : IExtensible
    {
        private int _runeindex;
        private int _runelevel;
        private int _runeexp;
        private bool _bequiped;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="runeindex", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int runeindex
        {
            get
            {
                return this._runeindex;
            }
            set
            {
                this._runeindex = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="runelevel", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int runelevel
        {
            get
            {
                return this._runelevel;
            }
            set
            {
                this._runelevel = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="runeexp", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int runeexp
        {
            get
            {
                return this._runeexp;
            }
            set
            {
                this._runeexp = value;
            }
        }

        /// <summary>
        /// False is the default and is not written; true is encoded as 0x20 0x01 (tag 4, varint).
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="bequiped", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool bequiped
        {
            get
            {
                return this._bequiped;
            }
            set
            {
                this._bequiped = value;
            }
        }
    }

    /// <summary>
    /// Mixes scalars, three repeated lists and one nested message. Tags run 1 to 8, but they are
    /// declared out of order with heroexp at 6 and herorefine at 7 placed after the two lists.
    /// </summary>
    [Serializable, ProtoContract(Name="heroinfo")]
    public class heroinfo : IExtensible
    {
        private int _herotype;
        private int _herostar;
        private int _herostage;
        private int _heroexp;
        /// <summary>
        /// Stays null until set or read from the wire, unlike the lists, which are created up
        /// front.
        /// </summary>
        private gherorefine _herorefine;
        private IExtension extensionObject;
        /// <summary>
        /// The three lists are readonly and created with the object, so callers never need null
        /// checks on them and fill them with Add.
        /// </summary>
        private readonly List<bool> _heroitemstatus = new List<bool>();
        private readonly List<int> _heroskilllevel = new List<int>();
        private readonly List<gheroruneinfo> _heroruneinfos = new List<gheroruneinfo>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="herotype", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int herotype
        {
            get
            {
                return this._herotype;
            }
            set
            {
                this._herotype = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="herostar", DataFormat=DataFormat.TwosComplement)]
        public int herostar
        {
            get
            {
                return this._herostar;
            }
            set
            {
                this._herostar = value;
            }
        }

        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="herostage", DataFormat=DataFormat.TwosComplement)]
        public int herostage
        {
            get
            {
                return this._herostage;
            }
            set
            {
                this._herostage = value;
            }
        }

        /// <summary>
        /// Each bool element is written with its own tag-4 key in list order, including false
        /// elements, so index i in the list maps to the same index after a round trip.
        /// </summary>
        [ProtoMember(4, Name="heroitemstatus", DataFormat=DataFormat.Default)]
        public List<bool> heroitemstatus
        {
            get
            {
                return this._heroitemstatus;
            }
        }

        /// <summary>
        /// Unpacked ints under tag 5, in list order; negative levels take ten bytes each under
        /// TwosComplement.
        /// </summary>
        [ProtoMember(5, Name="heroskilllevel", DataFormat=DataFormat.TwosComplement)]
        public List<int> heroskilllevel
        {
            get
            {
                return this._heroskilllevel;
            }
        }

        /// <summary>
        /// Declared after the tag-4 and tag-5 lists but numbered 6. The source order does not
        /// matter; only the tag must stay stable.
        /// </summary>
        [ProtoMember(6, IsRequired=false, Name="heroexp", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int heroexp
        {
            get
            {
                return this._heroexp;
            }
            set
            {
                this._heroexp = value;
            }
        }

        /// <summary>
        /// DefaultValue(null) means a null herorefine is not written and a missing field leaves it
        /// null, so readers must check for null before using strength, agility or intelligence.
        /// When the field is present, protobuf-net reads the nested record into a gherorefine,
        /// reusing the existing instance if one is already set.
        /// </summary>
        [DefaultValue(null), ProtoMember(7, IsRequired=false, Name="herorefine", DataFormat=DataFormat.Default)]
        public gherorefine herorefine
        {
            get
            {
                return this._herorefine;
            }
            set
            {
                this._herorefine = value;
            }
        }

        /// <summary>
        /// Repeated nested gheroruneinfo records under tag 8; each element's four fields are
        /// encoded inside its own length-delimited record.
        /// </summary>
        [ProtoMember(8, Name="heroruneinfos", DataFormat=DataFormat.Default)]
        public List<gheroruneinfo> heroruneinfos
        {
            get
            {
                return this._heroruneinfos;
            }
        }
    }
}
