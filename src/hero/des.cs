/*
 * Defines protobuf-net message contracts for hero operations: request and response pairs, plus
 * notifications that carry experience changes. Each class only holds data. Its ProtoMember tag
 * numbers fix the wire layout, and the protobuf-net serializer reads and writes the bytes. Each
 * class whose name ends in resp puts errorcode at tag 1 and places its other fields after it.
 * Those fields reuse the request's field names, though not always its tag numbers. Nested messages
 * tie the contracts together: heroinfo in heroinforesp and upherostarresp, gheroruneinfo in
 * runeoperateresp, gherorefine in the refine responses, and gheroexp (declared here) in
 * heroexpchangenoti. Every class implements IExtensible, so fields it does not declare survive a
 * decode and re-encode round trip.
 */
namespace hero
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Request holding only a roleid at tag 1. A roleid of 0 equals the DefaultValue, so such a
    /// request serializes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name="heroinforeq")]
    public class heroinforeq : IExtensible
    {
        /// <summary>
        /// Backing field for roleid. It stays 0 until it is set, or until a decoded message carries
        /// tag 1.
        /// </summary>
        private int _roleid;
        /// <summary>
        /// Per-instance store for unknown fields. It stays null until protobuf-net asks for it with
        /// createIfMissing true, so a message with only declared fields allocates no store.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Explicit interface implementation, so the store is not part of the public surface.
        /// protobuf-net calls it through IExtensible when it meets an undeclared tag while reading.
        /// The ref lets the helper assign a newly created store into this instance's field.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Varint at tag 1. With IsRequired false and DefaultValue 0, protobuf-net leaves the field
        /// out when it is 0, so a receiver cannot tell an explicit 0 from an absent field. Example:
        /// roleid 5 encodes as 08 05, where the key byte is 1&lt;&lt;3|0 = 8. A negative value
        /// under TwosComplement takes ten bytes.
        /// </summary>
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
    }

    /// <summary>
    /// Response listing heroinfo entries for one role, together with errorcode and roleid.
    /// </summary>
    [Serializable, ProtoContract(Name="heroinforesp")]
    public class heroinforesp : IExtensible
    {
        /// <summary>
        /// Readonly and created at construction, so heros never returns null. protobuf-net fills it
        /// by calling Add on this existing list, which is why the property needs no setter.
        /// </summary>
        private readonly List<heroinfo> _heros = new List<heroinfo>();
        private int _errorcode;
        private IExtension extensionObject;
        private int _roleid;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Tag 1 in every response here. In the paired request, tag 1 holds roleid, so bytes from
        /// one contract decoded as the other would put values in the wrong fields.
        /// </summary>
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

        /// <summary>
        /// Repeated nested heroinfo at tag 3. Each element is written as its own length-delimited
        /// entry with key byte 0x1A (3&lt;&lt;3|2), and an empty list writes nothing. Merging into
        /// an instance that already holds items appends to them rather than replacing them.
        /// </summary>
        [ProtoMember(3, Name="heros", DataFormat=DataFormat.Default)]
        public List<heroinfo> heros
        {
            get
            {
                // Returns the same list instance on every call, so items added or removed through
                // it change what is serialized.
                return this._heros;
            }
        }

        /// <summary>
        /// Declared after heros but tagged 2. protobuf-net writes fields in tag order rather than
        /// declaration order, so on the wire roleid comes before heros.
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
    }

    /// <summary>
    /// Request of four scalar fields, roleid, herotype, itemindex and bactive, tagged 1 to 4 in
    /// declaration order.
    /// </summary>
    [Serializable, ProtoContract(Name="activeheroitemreq")]
    public class activeheroitemreq : IExtensible
    {
        private int _roleid;
        private int _herotype;
        private int _itemindex;
        private bool _bactive;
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

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="herotype", DataFormat=DataFormat.TwosComplement)]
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

        /// <summary>
        /// Plain varint at tag 3. Nothing here bounds the index, so any range check belongs to the
        /// receiver of the message.
        /// </summary>
        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="itemindex", DataFormat=DataFormat.TwosComplement)]
        public int itemindex
        {
            get
            {
                return this._itemindex;
            }
            set
            {
                this._itemindex = value;
            }
        }

        /// <summary>
        /// Varint bool at tag 4, key 0x20. False equals the DefaultValue and is left off the wire,
        /// so only true is transmitted, as the bytes 20 01.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="bactive", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool bactive
        {
            get
            {
                return this._bactive;
            }
            set
            {
                this._bactive = value;
            }
        }
    }

    /// <summary>
    /// Response to activeheroitemreq. It carries errorcode followed by the request's four values.
    /// </summary>
    [Serializable, ProtoContract(Name="activeheroitemresp")]
    public class activeheroitemresp : IExtensible
    {
        private int _errorcode;
        private int _herotype;
        private int _roleid;
        private int _itemindex;
        private bool _bactive;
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

        /// <summary>
        /// herotype keeps tag 2, the same as in activeheroitemreq, while roleid moves from tag 1
        /// there to tag 3 here. Copy values between the two contracts by property name.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="herotype", DataFormat=DataFormat.TwosComplement)]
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

        /// <summary>
        /// Tagged 3 here even though it is declared with the fields of the request. Changing the
        /// number would break decoding of bytes already written with tag 3.
        /// </summary>
        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement)]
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

        [DefaultValue(0), ProtoMember(4, IsRequired=false, Name="itemindex", DataFormat=DataFormat.TwosComplement)]
        public int itemindex
        {
            get
            {
                return this._itemindex;
            }
            set
            {
                this._itemindex = value;
            }
        }

        /// <summary>
        /// Tag 5 is one above the request's bactive tag of 4, because errorcode takes tag 1.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="bactive", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool bactive
        {
            get
            {
                return this._bactive;
            }
            set
            {
                this._bactive = value;
            }
        }
    }

    /// <summary>
    /// Request with roleid at tag 1 and herotype at tag 2. It has the same shape as upherostarreq
    /// and saverefinereq but a different contract name.
    /// </summary>
    [ProtoContract(Name="upherostagereq"), Serializable]
    public class upherostagereq : IExtensible
    {
        private int _roleid;
        private int _herotype;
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

        [ProtoMember(2, IsRequired=false, Name="herotype", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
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
    }

    [ProtoContract(Name="upherostageresp"), Serializable]
    public class upherostageresp : IExtensible
    {
        /// <summary>
        /// Readonly list backing heroskilllevel. It is never null, and decoding adds to it.
        /// </summary>
        private readonly List<int> _heroskilllevel = new List<int>();
        private int _errorcode;
        private int _roleid;
        private int _herotype;
        private int _herostage;
        private IExtension extensionObject;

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

        [ProtoMember(3, IsRequired=false, Name="herotype", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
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

        /// <summary>
        /// Single varint at tag 4. It is omitted when it is 0, so a decoded 0 may mean either
        /// absent or zero.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="herostage", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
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
        /// Repeated int at tag 5 without IsPacked, so each value gets its own key. For example, [3,
        /// 4] is written as 28 03 28 04, where 0x28 is 5&lt;&lt;3|0. Element order is kept.
        /// </summary>
        [ProtoMember(5, Name="heroskilllevel", DataFormat=DataFormat.TwosComplement)]
        public List<int> heroskilllevel
        {
            get
            {
                return this._heroskilllevel;
            }
        }
    }

    /// <summary>
    /// Request with roleid and herotype at tags 1 and 2, answered by upherostarresp.
    /// </summary>
    [ProtoContract(Name="upherostarreq"), Serializable]
    public class upherostarreq : IExtensible
    {
        private int _roleid;
        private int _herotype;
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

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="herotype", DataFormat=DataFormat.TwosComplement)]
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
    }

    [Serializable, ProtoContract(Name="upherostarresp")]
    public class upherostarresp : IExtensible
    {
        private int _errorcode;
        private int _roleid;
        private int _herotype;
        private int _herostar;
        /// <summary>
        /// Reference to a nested message. It is null until it is set or decoded from tag 5.
        /// </summary>
        private heroinfo _hero;
        private IExtension extensionObject;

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

        [ProtoMember(3, IsRequired=false, Name="herotype", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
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

        /// <summary>
        /// Varint at tag 4, omitted when it is 0, like the other scalars here.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="herostar", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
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

        /// <summary>
        /// Nested heroinfo at tag 5, written length-delimited. DefaultValue((string) null) matches
        /// a null reference, and a null hero is not written, so after decoding, hero stays null
        /// unless tag 5 was present.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="hero", DataFormat=DataFormat.Default), DefaultValue((string) null)]
        public heroinfo hero
        {
            get
            {
                return this._hero;
            }
            set
            {
                this._hero = value;
            }
        }
    }

    /// <summary>
    /// Request naming a role, a herotype and a heroskillindex at tags 1 to 3.
    /// </summary>
    [Serializable, ProtoContract(Name="upheroskillreq")]
    public class upheroskillreq : IExtensible
    {
        private int _roleid;
        private int _herotype;
        private int _heroskillindex;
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

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="herotype", DataFormat=DataFormat.TwosComplement)]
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

        /// <summary>
        /// Varint at tag 3. An index of 0 equals the DefaultValue and is not written, so a receiver
        /// sees index 0 and an absent index alike.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="heroskillindex", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int heroskillindex
        {
            get
            {
                return this._heroskillindex;
            }
            set
            {
                this._heroskillindex = value;
            }
        }
    }

    /// <summary>
    /// Response to upheroskillreq. Tags 2 to 4 repeat the request's three fields, and tag 5 carries
    /// the resulting level.
    /// </summary>
    [Serializable, ProtoContract(Name="upheroskillresp")]
    public class upheroskillresp : IExtensible
    {
        private int _errorcode;
        private int _roleid;
        private int _herotype;
        private int _heroskillindex;
        private int _heroskilllevel;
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

        [ProtoMember(3, IsRequired=false, Name="herotype", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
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

        [DefaultValue(0), ProtoMember(4, IsRequired=false, Name="heroskillindex", DataFormat=DataFormat.TwosComplement)]
        public int heroskillindex
        {
            get
            {
                return this._heroskillindex;
            }
            set
            {
                this._heroskillindex = value;
            }
        }

        /// <summary>
        /// A single int at tag 5. In upherostageresp, tag 5 is a repeated list named
        /// heroskilllevel, so the two contracts cannot be decoded as one another.
        /// </summary>
        [DefaultValue(0), ProtoMember(5, IsRequired=false, Name="heroskilllevel", DataFormat=DataFormat.TwosComplement)]
        public int heroskilllevel
        {
            get
            {
                return this._heroskilllevel;
            }
            set
            {
                this._heroskilllevel = value;
            }
        }
    }

    /// <summary>
    /// Request with five scalar fields at tags 1 to 5, followed by a repeated giteminfo list at tag
    /// 6.
    /// </summary>
    [Serializable, ProtoContract(Name="runeoperatereq")]
    public class runeoperatereq : IExtensible
    {
        /// <summary>
        /// The element type giteminfo is declared under itempackage, not in this namespace. The
        /// list is created here and is never null.
        /// </summary>
        private readonly List<itempackage.giteminfo> _items = new List<itempackage.giteminfo>();
        private int _roleid;
        private int _operatetype;
        private int _herotype;
        private int _runeindex;
        private int _oldruneindex;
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

        /// <summary>
        /// Varint at tag 2. Its values are not interpreted in this contract; 0 is omitted on the
        /// wire like the other scalars.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="operatetype", DataFormat=DataFormat.TwosComplement)]
        public int operatetype
        {
            get
            {
                return this._operatetype;
            }
            set
            {
                this._operatetype = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="herotype", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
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

        [ProtoMember(4, IsRequired=false, Name="runeindex", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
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

        /// <summary>
        /// Tag 5 holds a second rune index next to runeindex at tag 4. Both are plain ints with
        /// default 0, so an unset value and slot 0 encode the same way.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="oldruneindex", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int oldruneindex
        {
            get
            {
                return this._oldruneindex;
            }
            set
            {
                this._oldruneindex = value;
            }
        }

        /// <summary>
        /// Repeated nested message at tag 6 with no setter. Callers add to the list rather than
        /// assign one, and each element is written as its own length-delimited entry with key 0x32
        /// (6&lt;&lt;3|2).
        /// </summary>
        [ProtoMember(6, Name="items", DataFormat=DataFormat.Default)]
        public List<itempackage.giteminfo> items
        {
            get
            {
                return this._items;
            }
        }
    }

    /// <summary>
    /// Response to runeoperatereq. The request's five scalars appear here at tags 2 to 6, each one
    /// above its request tag, and the result comes last.
    /// </summary>
    [ProtoContract(Name="runeoperateresp"), Serializable]
    public class runeoperateresp : IExtensible
    {
        private int _errorcode;
        private int _roleid;
        private int _operatetype;
        private int _herotype;
        private int _runeindex;
        private int _oldruneindex;
        /// <summary>
        /// Nested rune data. It stays null when tag 7 is absent from the decoded bytes.
        /// </summary>
        private gheroruneinfo _runeinfo;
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

        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="operatetype", DataFormat=DataFormat.TwosComplement)]
        public int operatetype
        {
            get
            {
                return this._operatetype;
            }
            set
            {
                this._operatetype = value;
            }
        }

        [ProtoMember(4, IsRequired=false, Name="herotype", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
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

        [ProtoMember(5, IsRequired=false, Name="runeindex", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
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

        /// <summary>
        /// Tag 6, where runeoperatereq uses tag 5 for the same name. The shift of one comes from
        /// errorcode taking tag 1.
        /// </summary>
        [DefaultValue(0), ProtoMember(6, IsRequired=false, Name="oldruneindex", DataFormat=DataFormat.TwosComplement)]
        public int oldruneindex
        {
            get
            {
                return this._oldruneindex;
            }
            set
            {
                this._oldruneindex = value;
            }
        }

        /// <summary>
        /// Nested gheroruneinfo at tag 7, length-delimited. It is written only when it is non-null.
        /// </summary>
        [ProtoMember(7, IsRequired=false, Name="runeinfo", DataFormat=DataFormat.Default), DefaultValue((string) null)]
        public gheroruneinfo runeinfo
        {
            get
            {
                return this._runeinfo;
            }
            set
            {
                this._runeinfo = value;
            }
        }
    }

    /// <summary>
    /// Request with roleid, herotype and operatetype at tags 1 to 3, answered by refineheroresp.
    /// </summary>
    [ProtoContract(Name="refineheroreq"), Serializable]
    public class refineheroreq : IExtensible
    {
        private int _roleid;
        private int _herotype;
        private int _operatetype;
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

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="herotype", DataFormat=DataFormat.TwosComplement)]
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

        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="operatetype", DataFormat=DataFormat.TwosComplement)]
        public int operatetype
        {
            get
            {
                return this._operatetype;
            }
            set
            {
                this._operatetype = value;
            }
        }
    }

    /// <summary>
    /// Response carrying errorcode, the request's three values at tags 2 to 4, and a gherorefine at
    /// tag 5.
    /// </summary>
    [ProtoContract(Name="refineheroresp"), Serializable]
    public class refineheroresp : IExtensible
    {
        private int _errorcode;
        private int _roleid;
        private int _herotype;
        private int _operatetype;
        private gherorefine _herorefine;
        private IExtension extensionObject;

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

        [ProtoMember(3, IsRequired=false, Name="herotype", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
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

        [ProtoMember(4, IsRequired=false, Name="operatetype", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int operatetype
        {
            get
            {
                return this._operatetype;
            }
            set
            {
                this._operatetype = value;
            }
        }

        /// <summary>
        /// Nested gherorefine at tag 5. In saverefineresp the same type sits at tag 4, so code
        /// reading both responses must not assume one tag.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="herorefine", DataFormat=DataFormat.Default), DefaultValue((string) null)]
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
    }

    /// <summary>
    /// Request with roleid and herotype at tags 1 and 2. Unlike refineheroreq, it has no
    /// operatetype.
    /// </summary>
    [Serializable, ProtoContract(Name="saverefinereq")]
    public class saverefinereq : IExtensible
    {
        private int _roleid;
        private int _herotype;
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

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="herotype", DataFormat=DataFormat.TwosComplement)]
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
    }

    /// <summary>
    /// Response with errorcode, roleid, herotype and a nested gherorefine at tags 1 to 4.
    /// </summary>
    [Serializable, ProtoContract(Name="saverefineresp")]
    public class saverefineresp : IExtensible
    {
        private int _errorcode;
        private int _roleid;
        private int _herotype;
        private gherorefine _herorefine;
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

        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="herotype", DataFormat=DataFormat.TwosComplement)]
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

        /// <summary>
        /// Nested gherorefine at tag 4. It is left out when null, so a decoded response without tag
        /// 4 has a null herorefine.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(4, IsRequired=false, Name="herorefine", DataFormat=DataFormat.Default)]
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
    }

    /// <summary>
    /// Nested record pairing a herotype with an exp value. It has no roleid or errorcode and
    /// appears only as an element of heroexpchangenoti.expinfo.
    /// </summary>
    [ProtoContract(Name="gheroexp"), Serializable]
    public class gheroexp : IExtensible
    {
        private int _herotype;
        private int _exp;
        private IExtension extensionObject;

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

        /// <summary>
        /// Varint at tag 2. An exp of 0 is not written, so an entry with exp 0 encodes as just its
        /// herotype field.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="exp", DataFormat=DataFormat.TwosComplement)]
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

    /// <summary>
    /// Notification with no paired request. It holds a roleid and a list of per-hero experience
    /// entries.
    /// </summary>
    [Serializable, ProtoContract(Name="heroexpchangenoti")]
    public class heroexpchangenoti : IExtensible
    {
        /// <summary>
        /// Created at construction and readonly, so expinfo is never null. An empty list adds no
        /// bytes to the message.
        /// </summary>
        private readonly List<gheroexp> _expinfo = new List<gheroexp>();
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

        /// <summary>
        /// Repeated gheroexp at tag 2, each element length-delimited with key 0x12 (2&lt;&lt;3|2).
        /// Entries keep list order, and duplicate herotypes are all kept because nothing here
        /// checks for them.
        /// </summary>
        [ProtoMember(2, Name="expinfo", DataFormat=DataFormat.Default)]
        public List<gheroexp> expinfo
        {
            get
            {
                return this._expinfo;
            }
        }
    }

    /// <summary>
    /// Request written with fully qualified global:: names and with each field placed next to its
    /// property. The attributes work as in the classes above; DefaultValue(default(int)) is the
    /// same as DefaultValue(0).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"settingherosreq")]
    public class settingherosreq : global::ProtoBuf.IExtensible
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
        /// Readonly int list for heros. It is never null, and decoding appends to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _heros = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Repeated int at tag 2 without IsPacked, so each hero id gets its own key. For example,
        /// [7, 9] becomes 10 07 10 09, where 0x10 is 2&lt;&lt;3|0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"heros", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> heros
        {
            get { return _heros; }
        }
        private int _operatetype;
        /// <summary>
        /// operatetype comes after heros at tag 3. It is omitted when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"operatetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int operatetype
        {
            get { return _operatetype; }
            set { _operatetype = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Same extension-store accessor as the other classes, written on one line. It keeps
        /// undeclared tags for re-encoding.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Response holding only errorcode at tag 1, so an errorcode of 0 serializes to an empty
    /// message.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"settingherosresp")]
    public class settingherosresp : global::ProtoBuf.IExtensible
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
    /// Notification holding only exp at tag 1, with no roleid. An exp of 0 produces an empty
    /// message.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"playerexpchangenoti")]
    public class playerexpchangenoti : global::ProtoBuf.IExtensible
    {
        private int _exp;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
