/*
 * Declares protobuf-net message classes for configuration tables. Each record type has a *_ARRAY
 * wrapper whose only member, field 1, is a repeated list of that record, so a whole table is a
 * single root message that a generic reader such as ConfigTool.ReadOneDataConfig<T> can take as T.
 * Member numbers, not property names or declaration order, set the wire layout. Optional scalars
 * carry DefaultValue attributes that match their field initializers, key members are marked
 * IsRequired, and lists are getter-only and filled in place. Every class keeps an extension store,
 * so fields it does not declare survive a read followed by a write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace veldarex
{
    /// <summary>
    /// One announcement row: tid is required and str is optional. [Serializable] is only for .NET
    /// runtime serialization; protobuf-net reads the ProtoContract and ProtoMember attributes
    /// instead.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ANNOUNCEMENT")]
    public class ANNOUNCEMENT : IExtensible
    {
        private int _tid;
        /// <summary>
        /// Starts null. Extensible.GetExtensionObject allocates it the first time it is needed, and
        /// protobuf-net keeps fields with undeclared numbers there so they are written back out
        /// when the object is serialized again.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Initialized to string.Empty to match DefaultValue(""). When field 2 is absent from the
        /// data, str reads back as an empty string rather than null.
        /// </summary>
        private string _str = string.Empty;

        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through an
        /// IExtensible reference. With createIfMissing false it returns null for as long as nothing
        /// unknown has been stored.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// IsRequired means tid is always written, even when it is zero. tid 0 goes out as 08 00
        /// (tag for field 1 as a varint, then the value), and tid 300 goes out as 08 AC 02.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "tid", DataFormat = DataFormat.TwosComplement)]
        public int tid
        {
            get { return _tid; }
            set { _tid = value; }
        }

        /// <summary>
        /// Written only when it differs from the DefaultValue, so an empty str adds no bytes. A
        /// real value is tag 0x12 (field 2, length-delimited), then a length varint, then UTF-8
        /// bytes; for example, "ok" becomes 12 02 6F 6B.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "str", DataFormat = DataFormat.Default)]
        public string str
        {
            get { return _str; }
            set { _str = value; }
        }
    }

    /// <summary>
    /// Root message for the announcement table. Its single field holds the rows in the order they
    /// appear in the data.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ANNOUNCEMENT_ARRAY")]
    public class ANNOUNCEMENT_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Must be readonly and created up front because items has no setter. protobuf-net adds
        /// each decoded row to this existing list, so deserializing into an instance that already
        /// has rows appends to them instead of replacing them.
        /// </summary>
        private readonly List<ANNOUNCEMENT> _items = new List<ANNOUNCEMENT>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Each row is written as tag 0x0A, a length varint, then the row's own bytes. Zero rows
        /// produce zero bytes, and reading that back gives an empty list, never null.
        /// </summary>
        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<ANNOUNCEMENT> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// A rank band and its reward items. The two bounds are plain optional ints stored exactly as
    /// given, and the rewards are a list of this class's own nested iteminfo.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ARENA_PRIZE")]
    public class ARENA_PRIZE : IExtensible
    {
        private int _arena_startrank;
        private int _arena_endrank;
        private IExtension extensionObject;
        /// <summary>
        /// Holds ARENA_PRIZE.iteminfo. That is a separate type from the iteminfo classes nested in
        /// COMPOSITION and TASK_PRIZE, even though all three use the contract name iteminfo and the
        /// same two fields, so moving entries between them requires copying.
        /// </summary>
        private readonly List<ARENA_PRIZE.iteminfo> _items = new List<ARENA_PRIZE.iteminfo>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// TwosComplement is a plain varint. Non-negative values take one to five bytes, but a
        /// negative value such as -1 is sign-extended and takes ten bytes (FF FF FF FF FF FF FF FF
        /// FF 01) plus the tag. The order of the DefaultValue and ProtoMember attributes does not
        /// change the contract.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "arena_startrank", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int arena_startrank
        {
            get { return _arena_startrank; }
            set { _arena_startrank = value; }
        }

        /// <summary>
        /// Zero equals the DefaultValue, so an end rank of 0 writes nothing and reads back as the
        /// int default of 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(2, IsRequired = false, Name = "arena_endrank", DataFormat = DataFormat.TwosComplement)]
        public int arena_endrank
        {
            get { return _arena_endrank; }
            set { _arena_endrank = value; }
        }

        /// <summary>
        /// Field 3, with each entry stored as a length-delimited nested message, so every entry
        /// begins with tag 0x1A.
        /// </summary>
        [ProtoMember(3, Name = "items", DataFormat = DataFormat.Default)]
        public List<ARENA_PRIZE.iteminfo> items
        {
            get { return _items; }
        }

        /// <summary>
        /// A reward entry whose members are both optional. An entry with itemid 0 and itemcount 0
        /// serializes to an empty message, which appears inside the parent as 1A 00.
        /// </summary>
        [Serializable]
        [ProtoContract(Name = "iteminfo")]
        public class iteminfo : IExtensible
        {
            private int _itemid;
            private int _itemcount;
            private IExtension extensionObject;

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

            [ProtoMember(1, IsRequired = false, Name = "itemid", DataFormat = DataFormat.TwosComplement)]
            [DefaultValue(0)]
            public int itemid
            {
                get { return _itemid; }
                set { _itemid = value; }
            }

            [DefaultValue(0)]
            [ProtoMember(2, IsRequired = false, Name = "itemcount", DataFormat = DataFormat.TwosComplement)]
            public int itemcount
            {
                get { return _itemcount; }
                set { _itemcount = value; }
            }
        }
    }

    /// <summary>
    /// Table root for ARENA_PRIZE rows, with the same single-list shape as every other *_ARRAY
    /// class here.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ARENA_PRIZE_ARRAY")]
    public class ARENA_PRIZE_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<ARENA_PRIZE> _items = new List<ARENA_PRIZE>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<ARENA_PRIZE> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Entry keyed by a required id, with an optional ip string and an optional port int. ip is
    /// stored as plain text and is not parsed here.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "AUTH")]
    public class AUTH : IExtensible
    {
        private int _id;
        private int _port;
        private IExtension extensionObject;
        /// <summary>
        /// string.Empty matches DefaultValue(""), so a row without field 2 has ip equal to ""
        /// rather than null.
        /// </summary>
        private string _ip = string.Empty;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Required, so id is always written, at minimum as 08 00, regardless of its value.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "ip", DataFormat = DataFormat.Default)]
        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        /// <summary>
        /// Varint encoded, so 8080 becomes 18 90 3F (the tag for field 3 as a varint, then two
        /// value bytes). A port of 0 equals the default and is omitted.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "port", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int port
        {
            get { return _port; }
            set { _port = value; }
        }
    }

    /// <summary>
    /// Table root for AUTH rows, holding the entries in the order they were read.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "AUTH_ARRAY")]
    public class AUTH_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<AUTH> _items = new List<AUTH>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<AUTH> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// The largest record: a required tid, twenty-five optional float stats, one optional int
    /// modelID, and three repeated int lists numbered 28 to 30. Fields 1 to 15 use one-byte tags
    /// and fields 16 to 30 use two-byte tags.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ATTR")]
    public class ATTR : IExtensible
    {
        private int _tid;
        /// <summary>
        /// Every float backing field starts at 0f, which matches its DefaultValue(0f), so any stat
        /// absent from the data reads as 0.
        /// </summary>
        private float _strup;
        private float _advup;
        private float _intup;
        private float _str;
        private float _adv;
        private float _intel;
        private float _hp;
        private float _attack;
        private float _mgi;
        private float _def;
        private float _mgidef;
        private float _strcri;
        private float _physicspenetrate;
        private float _magicpenetrate;
        private float _physicshit;
        private float _physicsdodge;
        private float _magichit;
        private float _magicdodge;
        private float _magiccritical;
        private float _physicsvampire;
        private float _magicvampire;
        private float _mov;
        private float _attacksp;
        private float _attackrange;
        private int _modelID;
        private float _viewRange;
        private IExtension extensionObject;
        /// <summary>
        /// These lists exist before deserialization begins, as the getter-only properties require,
        /// and decoded ints are appended in the order they appear on the wire.
        /// </summary>
        private readonly List<int> _skillseq1 = new List<int>();
        private readonly List<int> _skillseq2 = new List<int>();
        private readonly List<int> _skillseq3 = new List<int>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Required key of the row, always written even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "tid", DataFormat = DataFormat.TwosComplement)]
        public int tid
        {
            get { return _tid; }
            set { _tid = value; }
        }

        /// <summary>
        /// FixedSize float: every stored stat is a 4-byte IEEE single after its tag. For example,
        /// strup 1.5 is 15 00 00 C0 3F, where tag 0x15 is field 2 with wire type 5. A value of 0 is
        /// skipped.
        /// </summary>
        [DefaultValue(0f)]
        [ProtoMember(2, IsRequired = false, Name = "strup", DataFormat = DataFormat.FixedSize)]
        public float strup
        {
            get { return _strup; }
            set { _strup = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = "advup", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float advup
        {
            get { return _advup; }
            set { _advup = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = "intup", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float intup
        {
            get { return _intup; }
            set { _intup = value; }
        }

        /// <summary>
        /// This str is a float within ATTR and has nothing to do with ANNOUNCEMENT.str, which is a
        /// string; member names only need to be unique within one message.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = "str", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float str
        {
            get { return _str; }
            set { _str = value; }
        }

        [DefaultValue(0f)]
        [ProtoMember(6, IsRequired = false, Name = "adv", DataFormat = DataFormat.FixedSize)]
        public float adv
        {
            get { return _adv; }
            set { _adv = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = "intel", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float intel
        {
            get { return _intel; }
            set { _intel = value; }
        }

        [DefaultValue(0f)]
        [ProtoMember(8, IsRequired = false, Name = "hp", DataFormat = DataFormat.FixedSize)]
        public float hp
        {
            get { return _hp; }
            set { _hp = value; }
        }

        [ProtoMember(9, IsRequired = false, Name = "attack", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float attack
        {
            get { return _attack; }
            set { _attack = value; }
        }

        [DefaultValue(0f)]
        [ProtoMember(10, IsRequired = false, Name = "mgi", DataFormat = DataFormat.FixedSize)]
        public float mgi
        {
            get { return _mgi; }
            set { _mgi = value; }
        }

        [DefaultValue(0f)]
        [ProtoMember(11, IsRequired = false, Name = "def", DataFormat = DataFormat.FixedSize)]
        public float def
        {
            get { return _def; }
            set { _def = value; }
        }

        [ProtoMember(12, IsRequired = false, Name = "mgidef", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float mgidef
        {
            get { return _mgidef; }
            set { _mgidef = value; }
        }

        [ProtoMember(13, IsRequired = false, Name = "strcri", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float strcri
        {
            get { return _strcri; }
            set { _strcri = value; }
        }

        [ProtoMember(14, IsRequired = false, Name = "physicspenetrate", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float physicspenetrate
        {
            get { return _physicspenetrate; }
            set { _physicspenetrate = value; }
        }

        [ProtoMember(15, IsRequired = false, Name = "magicpenetrate", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float magicpenetrate
        {
            get { return _magicpenetrate; }
            set { _magicpenetrate = value; }
        }

        /// <summary>
        /// From field 16 onward a tag no longer fits in one byte. physicshit has tag (16 &lt;&lt;
        /// 3) | 5 = 133, written as 85 01, so a non-zero value costs six bytes instead of the five
        /// used by fields 2 to 15.
        /// </summary>
        [ProtoMember(16, IsRequired = false, Name = "physicshit", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float physicshit
        {
            get { return _physicshit; }
            set { _physicshit = value; }
        }

        [DefaultValue(0f)]
        [ProtoMember(17, IsRequired = false, Name = "physicsdodge", DataFormat = DataFormat.FixedSize)]
        public float physicsdodge
        {
            get { return _physicsdodge; }
            set { _physicsdodge = value; }
        }

        [DefaultValue(0f)]
        [ProtoMember(18, IsRequired = false, Name = "magichit", DataFormat = DataFormat.FixedSize)]
        public float magichit
        {
            get { return _magichit; }
            set { _magichit = value; }
        }

        [DefaultValue(0f)]
        [ProtoMember(19, IsRequired = false, Name = "magicdodge", DataFormat = DataFormat.FixedSize)]
        public float magicdodge
        {
            get { return _magicdodge; }
            set { _magicdodge = value; }
        }

        [DefaultValue(0f)]
        [ProtoMember(20, IsRequired = false, Name = "magiccritical", DataFormat = DataFormat.FixedSize)]
        public float magiccritical
        {
            get { return _magiccritical; }
            set { _magiccritical = value; }
        }

        [ProtoMember(21, IsRequired = false, Name = "physicsvampire", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float physicsvampire
        {
            get { return _physicsvampire; }
            set { _physicsvampire = value; }
        }

        [DefaultValue(0f)]
        [ProtoMember(22, IsRequired = false, Name = "magicvampire", DataFormat = DataFormat.FixedSize)]
        public float magicvampire
        {
            get { return _magicvampire; }
            set { _magicvampire = value; }
        }

        [DefaultValue(0f)]
        [ProtoMember(23, IsRequired = false, Name = "mov", DataFormat = DataFormat.FixedSize)]
        public float mov
        {
            get { return _mov; }
            set { _mov = value; }
        }

        [DefaultValue(0f)]
        [ProtoMember(24, IsRequired = false, Name = "attacksp", DataFormat = DataFormat.FixedSize)]
        public float attacksp
        {
            get { return _attacksp; }
            set { _attacksp = value; }
        }

        [DefaultValue(0f)]
        [ProtoMember(25, IsRequired = false, Name = "attackrange", DataFormat = DataFormat.FixedSize)]
        public float attackrange
        {
            get { return _attackrange; }
            set { _attackrange = value; }
        }

        /// <summary>
        /// The only int among the stats. As a varint, small ids take one byte after the tag, and
        /// the tag for field 26 is D0 01.
        /// </summary>
        [ProtoMember(26, IsRequired = false, Name = "modelID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int modelID
        {
            get { return _modelID; }
            set { _modelID = value; }
        }

        /// <summary>
        /// Field 27 comes after modelID in numbering even though its backing field is declared
        /// between the floats and modelID; field numbers alone determine the wire layout.
        /// </summary>
        [ProtoMember(27, IsRequired = false, Name = "viewRange", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float viewRange
        {
            get { return _viewRange; }
            set { _viewRange = value; }
        }

        /// <summary>
        /// Not packed, so each int carries its own tag. skillseq1 [10, 20] is encoded as E0 01 0A
        /// E0 01 14, and an empty list writes nothing and reads back empty.
        /// </summary>
        [ProtoMember(28, Name = "skillseq1", DataFormat = DataFormat.TwosComplement)]
        public List<int> skillseq1
        {
            get { return _skillseq1; }
        }

        /// <summary>
        /// Same encoding as skillseq1, but under field 29 with tag E8 01 before each element.
        /// </summary>
        [ProtoMember(29, Name = "skillseq2", DataFormat = DataFormat.TwosComplement)]
        public List<int> skillseq2
        {
            get { return _skillseq2; }
        }

        /// <summary>
        /// Same again under field 30, with tag F0 01 before each element.
        /// </summary>
        [ProtoMember(30, Name = "skillseq3", DataFormat = DataFormat.TwosComplement)]
        public List<int> skillseq3
        {
            get { return _skillseq3; }
        }
    }

    /// <summary>
    /// Table root for ATTR rows; each row is nested under tag 0x0A with its byte length.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ATTR_ARRAY")]
    public class ATTR_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<ATTR> _items = new List<ATTR>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<ATTR> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Buff entry: a required bufid, optional desc and icon strings, and an optional skillid.
    /// skillid is member 4 even though its backing field is declared second.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "BUF_SETTING")]
    public class BUF_SETTING : IExtensible
    {
        private int _bufid;
        private int _skillid;
        private IExtension extensionObject;
        /// <summary>
        /// Both string backing fields start empty, matching their DefaultValue, so rows without
        /// text read back as "" and not null.
        /// </summary>
        private string _desc = string.Empty;
        private string _icon = string.Empty;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Required and always written, so a row with bufid 0 still contributes 08 00.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "bufid", DataFormat = DataFormat.TwosComplement)]
        public int bufid
        {
            get { return _bufid; }
            set { _bufid = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "desc", DataFormat = DataFormat.Default)]
        public string desc
        {
            get { return _desc; }
            set { _desc = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = "icon", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        /// <summary>
        /// Optional varint at field 4 (tag 0x20), omitted when it is 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(4, IsRequired = false, Name = "skillid", DataFormat = DataFormat.TwosComplement)]
        public int skillid
        {
            get { return _skillid; }
            set { _skillid = value; }
        }
    }

    /// <summary>
    /// Table root for BUF_SETTING rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "BUF_SETTING_ARRAY")]
    public class BUF_SETTING_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<BUF_SETTING> _items = new List<BUF_SETTING>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<BUF_SETTING> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Chapter row with a required id, an optional name, a repeated int list fubenList and an
    /// optional bool elite.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "CHAPTER")]
    public class CHAPTER : IExtensible
    {
        private int _id;
        private bool _elite;
        private IExtension extensionObject;
        private string _name = string.Empty;
        /// <summary>
        /// Readonly and pre-created, because protobuf-net appends into this list through the
        /// getter-only property.
        /// </summary>
        private readonly List<int> _fubenList = new List<int>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Unpacked repeated varints, so fubenList [5, 7] is encoded as 18 05 18 07. Duplicate
        /// values are kept as separate entries.
        /// </summary>
        [ProtoMember(3, Name = "fubenList", DataFormat = DataFormat.TwosComplement)]
        public List<int> fubenList
        {
            get { return _fubenList; }
        }

        /// <summary>
        /// With DataFormat.Default a bool is a varint 0 or 1. false equals the DefaultValue and is
        /// not written, while true is written as 20 01.
        /// </summary>
        [DefaultValue(false)]
        [ProtoMember(4, IsRequired = false, Name = "elite", DataFormat = DataFormat.Default)]
        public bool elite
        {
            get { return _elite; }
            set { _elite = value; }
        }
    }

    /// <summary>
    /// Table root for CHAPTER rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "CHAPTER_ARRAY")]
    public class CHAPTER_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<CHAPTER> _items = new List<CHAPTER>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<CHAPTER> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Neither member is required, so a COMMON with value 0 and an empty mapping serializes to zero
    /// bytes and shows up inside COMMON_ARRAY as just 0A 00.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "COMMON")]
    public class COMMON : IExtensible
    {
        private int _value;
        private IExtension extensionObject;
        private string _mapping = string.Empty;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Inside the setter, value refers to C#'s implicit setter parameter and not to this
        /// property, so _value = value stores the number being assigned.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(1, IsRequired = false, Name = "value", DataFormat = DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Optional string at field 2, omitted when empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "mapping", DataFormat = DataFormat.Default)]
        public string mapping
        {
            get { return _mapping; }
            set { _mapping = value; }
        }
    }

    /// <summary>
    /// Table root for COMMON rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "COMMON_ARRAY")]
    public class COMMON_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<COMMON> _items = new List<COMMON>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<COMMON> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Recipe-style row: a required targetid plus a list of this class's own iteminfo entries at
    /// field 2, each prefixed with tag 0x12.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "COMPOSITION")]
    public class COMPOSITION : IExtensible
    {
        private int _targetid;
        private IExtension extensionObject;
        private readonly List<COMPOSITION.iteminfo> _items = new List<COMPOSITION.iteminfo>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "targetid", DataFormat = DataFormat.TwosComplement)]
        public int targetid
        {
            get { return _targetid; }
            set { _targetid = value; }
        }

        [ProtoMember(2, Name = "items", DataFormat = DataFormat.Default)]
        public List<COMPOSITION.iteminfo> items
        {
            get { return _items; }
        }

        /// <summary>
        /// Has the same two optional ints as ARENA_PRIZE.iteminfo but is a separate nested type.
        /// Both members default to 0 and are omitted at that value.
        /// </summary>
        [Serializable]
        [ProtoContract(Name = "iteminfo")]
        public class iteminfo : IExtensible
        {
            private int _itemid;
            private int _itemcount;
            private IExtension extensionObject;

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

            [ProtoMember(1, IsRequired = false, Name = "itemid", DataFormat = DataFormat.TwosComplement)]
            [DefaultValue(0)]
            public int itemid
            {
                get { return _itemid; }
                set { _itemid = value; }
            }

            [ProtoMember(2, IsRequired = false, Name = "itemcount", DataFormat = DataFormat.TwosComplement)]
            [DefaultValue(0)]
            public int itemcount
            {
                get { return _itemcount; }
                set { _itemcount = value; }
            }
        }
    }

    /// <summary>
    /// Table root for COMPOSITION rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "COMPOSITION_ARRAY")]
    public class COMPOSITION_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<COMPOSITION> _items = new List<COMPOSITION>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<COMPOSITION> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Hero row with a required tid, four optional strings, optional ints and a float, and two
    /// repeated int lists, skill at field 7 and fuwen at field 12, placed between the scalar
    /// fields. List members can take any field number.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "HERO")]
    public class HERO : IExtensible
    {
        private int _tid;
        private int _modelscale;
        private float _energy;
        private int _Probability;
        private int _attrid;
        private int _attrtype;
        private int _soul;
        private int _star;
        private IExtension extensionObject;
        private string _name = string.Empty;
        private string _icon = string.Empty;
        private string _info = string.Empty;
        private string _modelname = string.Empty;
        /// <summary>
        /// Both lists are pre-created and readonly, since their properties only have getters and
        /// deserialization appends into them.
        /// </summary>
        private readonly List<int> _skill = new List<int>();
        private readonly List<int> _fuwen = new List<int>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "tid", DataFormat = DataFormat.TwosComplement)]
        public int tid
        {
            get { return _tid; }
            set { _tid = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = "icon", DataFormat = DataFormat.Default)]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = "info", DataFormat = DataFormat.Default)]
        public string info
        {
            get { return _info; }
            set { _info = value; }
        }

        [DefaultValue("")]
        [ProtoMember(5, IsRequired = false, Name = "modelname", DataFormat = DataFormat.Default)]
        public string modelname
        {
            get { return _modelname; }
            set { _modelname = value; }
        }

        /// <summary>
        /// Integer varint, omitted when it is 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(6, IsRequired = false, Name = "modelscale", DataFormat = DataFormat.TwosComplement)]
        public int modelscale
        {
            get { return _modelscale; }
            set { _modelscale = value; }
        }

        [ProtoMember(7, Name = "skill", DataFormat = DataFormat.TwosComplement)]
        public List<int> skill
        {
            get { return _skill; }
        }

        /// <summary>
        /// Fixed 4-byte float at field 8 (tag 0x45), omitted when it is 0.
        /// </summary>
        [DefaultValue(0f)]
        [ProtoMember(8, IsRequired = false, Name = "energy", DataFormat = DataFormat.FixedSize)]
        public float energy
        {
            get { return _energy; }
            set { _energy = value; }
        }

        /// <summary>
        /// The property keeps its capital P as written, and its contract name is spelled the same
        /// way.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(9, IsRequired = false, Name = "Probability", DataFormat = DataFormat.TwosComplement)]
        public int Probability
        {
            get { return _Probability; }
            set { _Probability = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(10, IsRequired = false, Name = "attrid", DataFormat = DataFormat.TwosComplement)]
        public int attrid
        {
            get { return _attrid; }
            set { _attrid = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(11, IsRequired = false, Name = "attrtype", DataFormat = DataFormat.TwosComplement)]
        public int attrtype
        {
            get { return _attrtype; }
            set { _attrtype = value; }
        }

        /// <summary>
        /// Unpacked ints at field 12, each preceded by tag 0x60.
        /// </summary>
        [ProtoMember(12, Name = "fuwen", DataFormat = DataFormat.TwosComplement)]
        public List<int> fuwen
        {
            get { return _fuwen; }
        }

        /// <summary>
        /// Fields 13 and 14 still get one-byte tags (0x68 and 0x70); tags only grow to two bytes
        /// from field 16.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(13, IsRequired = false, Name = "soul", DataFormat = DataFormat.TwosComplement)]
        public int soul
        {
            get { return _soul; }
            set { _soul = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(14, IsRequired = false, Name = "star", DataFormat = DataFormat.TwosComplement)]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }
    }

    /// <summary>
    /// Table root for HERO rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "HERO_ARRAY")]
    public class HERO_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<HERO> _items = new List<HERO>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<HERO> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Item row keyed by a required id. The remaining strings and ints are optional and default to
    /// empty or 0.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ITEM")]
    public class ITEM : IExtensible
    {
        private int _id;
        private int _type;
        private int _pingzhi;
        private int _level;
        private int _price;
        private int _runeexp;
        private IExtension extensionObject;
        /// <summary>
        /// The three string fields start as string.Empty, matching their DefaultValue attributes.
        /// </summary>
        private string _name = string.Empty;
        private string _icon = string.Empty;
        private string _info = string.Empty;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = "icon", DataFormat = DataFormat.Default)]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = "info", DataFormat = DataFormat.Default)]
        public string info
        {
            get { return _info; }
            set { _info = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(5, IsRequired = false, Name = "type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Optional varint at field 6, omitted when it is 0; a negative value would take ten bytes.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(6, IsRequired = false, Name = "pingzhi", DataFormat = DataFormat.TwosComplement)]
        public int pingzhi
        {
            get { return _pingzhi; }
            set { _pingzhi = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(7, IsRequired = false, Name = "level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(8, IsRequired = false, Name = "price", DataFormat = DataFormat.TwosComplement)]
        public int price
        {
            get { return _price; }
            set { _price = value; }
        }

        /// <summary>
        /// Optional varint at field 9, the last member of ITEM.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(9, IsRequired = false, Name = "runeexp", DataFormat = DataFormat.TwosComplement)]
        public int runeexp
        {
            get { return _runeexp; }
            set { _runeexp = value; }
        }
    }

    /// <summary>
    /// Table root for ITEM rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ITEM_ARRAY")]
    public class ITEM_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<ITEM> _items = new List<ITEM>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<ITEM> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Row with a required id, optional strings sencename and monstername, ints level and tili, and
    /// two repeated int lists, items and xy.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "FUBEN")]
    public class FUBEN : IExtensible
    {
        private int _id;
        private int _level;
        private int _tili;
        private IExtension extensionObject;
        private string _name = string.Empty;
        private string _icon = string.Empty;
        private string _sencename = string.Empty;
        private string _monstername = string.Empty;
        /// <summary>
        /// Holds plain ints for field 8, not nested records; it shares its name with the wrapper
        /// lists but has a different element type.
        /// </summary>
        private readonly List<int> _items = new List<int>();
        private readonly List<int> _xy = new List<int>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = "icon", DataFormat = DataFormat.Default)]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = "sencename", DataFormat = DataFormat.Default)]
        public string sencename
        {
            get { return _sencename; }
            set { _sencename = value; }
        }

        [DefaultValue("")]
        [ProtoMember(5, IsRequired = false, Name = "monstername", DataFormat = DataFormat.Default)]
        public string monstername
        {
            get { return _monstername; }
            set { _monstername = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(6, IsRequired = false, Name = "level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(7, IsRequired = false, Name = "tili", DataFormat = DataFormat.TwosComplement)]
        public int tili
        {
            get { return _tili; }
            set { _tili = value; }
        }

        /// <summary>
        /// Unpacked varints, each preceded by tag 0x40.
        /// </summary>
        [ProtoMember(8, Name = "items", DataFormat = DataFormat.TwosComplement)]
        public List<int> items
        {
            get { return _items; }
        }

        /// <summary>
        /// Unpacked varints at field 9, each preceded by tag 0x48. The class stores whatever count
        /// of values the data contains.
        /// </summary>
        [ProtoMember(9, Name = "xy", DataFormat = DataFormat.TwosComplement)]
        public List<int> xy
        {
            get { return _xy; }
        }
    }

    /// <summary>
    /// Table root for FUBEN rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "FUBEN_ARRAY")]
    public class FUBEN_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<FUBEN> _items = new List<FUBEN>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<FUBEN> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Row with a required tid, optional name, attrid, energy and modelname, and a skill list at
    /// field 6.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "MONSTER")]
    public class MONSTER : IExtensible
    {
        private int _tid;
        private int _attrid;
        private float _energy;
        private IExtension extensionObject;
        private string _name = string.Empty;
        private string _modelname = string.Empty;
        private readonly List<int> _skill = new List<int>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "tid", DataFormat = DataFormat.TwosComplement)]
        public int tid
        {
            get { return _tid; }
            set { _tid = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(3, IsRequired = false, Name = "attrid", DataFormat = DataFormat.TwosComplement)]
        public int attrid
        {
            get { return _attrid; }
            set { _attrid = value; }
        }

        /// <summary>
        /// Fixed 4-byte float: energy 0.5 is encoded as 25 00 00 00 3F, where tag 0x25 is field 4
        /// with wire type 5.
        /// </summary>
        [DefaultValue(0f)]
        [ProtoMember(4, IsRequired = false, Name = "energy", DataFormat = DataFormat.FixedSize)]
        public float energy
        {
            get { return _energy; }
            set { _energy = value; }
        }

        [DefaultValue("")]
        [ProtoMember(5, IsRequired = false, Name = "modelname", DataFormat = DataFormat.Default)]
        public string modelname
        {
            get { return _modelname; }
            set { _modelname = value; }
        }

        /// <summary>
        /// Unpacked ints, each preceded by tag 0x30; an empty list reads back as an empty list.
        /// </summary>
        [ProtoMember(6, Name = "skill", DataFormat = DataFormat.TwosComplement)]
        public List<int> skill
        {
            get { return _skill; }
        }
    }

    /// <summary>
    /// Table root for MONSTER rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "MONSTER_ARRAY")]
    public class MONSTER_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<MONSTER> _items = new List<MONSTER>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<MONSTER> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// A required tid plus a list of nested iteminfo at field 2. This iteminfo has only itemid, so
    /// it cannot be used in place of the two-field iteminfo types.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "HERO_STAGE")]
    public class HERO_STAGE : IExtensible
    {
        private int _tid;
        private IExtension extensionObject;
        private readonly List<HERO_STAGE.iteminfo> _items = new List<HERO_STAGE.iteminfo>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "tid", DataFormat = DataFormat.TwosComplement)]
        public int tid
        {
            get { return _tid; }
            set { _tid = value; }
        }

        [ProtoMember(2, Name = "items", DataFormat = DataFormat.Default)]
        public List<HERO_STAGE.iteminfo> items
        {
            get { return _items; }
        }

        /// <summary>
        /// Single optional member, so an entry with itemid 0 is an empty message written as 12 00
        /// inside its parent.
        /// </summary>
        [Serializable]
        [ProtoContract(Name = "iteminfo")]
        public class iteminfo : IExtensible
        {
            private int _itemid;
            private IExtension extensionObject;

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

            [DefaultValue(0)]
            [ProtoMember(1, IsRequired = false, Name = "itemid", DataFormat = DataFormat.TwosComplement)]
            public int itemid
            {
                get { return _itemid; }
                set { _itemid = value; }
            }
        }
    }

    /// <summary>
    /// Table root for HERO_STAGE rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "HERO_STAGE_ARRAY")]
    public class HERO_STAGE_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<HERO_STAGE> _items = new List<HERO_STAGE>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<HERO_STAGE> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// The only member is the required id, so each row is at least 08 00, and any other field in
    /// the data goes into the extension store.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "HERO_RUNE")]
    public class HERO_RUNE : IExtensible
    {
        private int _id;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
    }

    /// <summary>
    /// Table root for HERO_RUNE rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "HERO_RUNE_ARRAY")]
    public class HERO_RUNE_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<HERO_RUNE> _items = new List<HERO_RUNE>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<HERO_RUNE> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// The only record here keyed by a string. key is required and always written, so an empty key
    /// still goes out as 0A 00.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ERRORCODE")]
    public class ERRORCODE : IExtensible
    {
        private IExtension extensionObject;
        private string _key = string.Empty;
        private string _value = string.Empty;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "key", DataFormat = DataFormat.Default)]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "value", DataFormat = DataFormat.Default)]
        public string value
        {
            get { return _value; }
            set { _value = value; }
        }
    }

    /// <summary>
    /// Table root for ERRORCODE rows; duplicate keys are kept as separate entries.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ERRORCODE_ARRAY")]
    public class ERRORCODE_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<ERRORCODE> _items = new List<ERRORCODE>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<ERRORCODE> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Server row with a required id, an optional name and an optional zoneid varint.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "SERVER")]
    public class SERVER : IExtensible
    {
        private int _id;
        private int _zoneid;
        private IExtension extensionObject;
        private string _name = string.Empty;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Optional varint at field 3, omitted when it is 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(3, IsRequired = false, Name = "zoneid", DataFormat = DataFormat.TwosComplement)]
        public int zoneid
        {
            get { return _zoneid; }
            set { _zoneid = value; }
        }
    }

    /// <summary>
    /// Table root for SERVER rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "SERVER_ARRAY")]
    public class SERVER_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<SERVER> _items = new List<SERVER>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<SERVER> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Zone row with a required id, an optional name and a gate_table list of gateinfo entries at
    /// field 3.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ZONE")]
    public class ZONE : IExtensible
    {
        private int _id;
        private IExtension extensionObject;
        private string _name = string.Empty;
        /// <summary>
        /// Pre-created and readonly because gate_table has only a getter; entries are appended as
        /// they are decoded.
        /// </summary>
        private readonly List<ZONE.gateinfo> _gate_table = new List<ZONE.gateinfo>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(3, Name = "gate_table", DataFormat = DataFormat.Default)]
        public List<ZONE.gateinfo> gate_table
        {
            get { return _gate_table; }
        }

        /// <summary>
        /// ip and port are both optional, so a gateinfo has no key and an empty one is written as
        /// 1A 00 inside ZONE.
        /// </summary>
        [Serializable]
        [ProtoContract(Name = "gateinfo")]
        public class gateinfo : IExtensible
        {
            private int _port;
            private IExtension extensionObject;
            private string _ip = string.Empty;

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

            [DefaultValue("")]
            [ProtoMember(1, IsRequired = false, Name = "ip", DataFormat = DataFormat.Default)]
            public string ip
            {
                get { return _ip; }
                set { _ip = value; }
            }

            [DefaultValue(0)]
            [ProtoMember(2, IsRequired = false, Name = "port", DataFormat = DataFormat.TwosComplement)]
            public int port
            {
                get { return _port; }
                set { _port = value; }
            }
        }
    }

    /// <summary>
    /// Table root for ZONE rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ZONE_ARRAY")]
    public class ZONE_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<ZONE> _items = new List<ZONE>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<ZONE> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// level is the required key and exp is optional. This matches PLAYER_LEVEL in field numbers
    /// and types, so their bytes are interchangeable on the wire even though the C# types are not.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "HERO_LEVEL")]
    public class HERO_LEVEL : IExtensible
    {
        private int _level;
        private int _exp;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(2, IsRequired = false, Name = "exp", DataFormat = DataFormat.TwosComplement)]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
    }

    [Serializable]
    [ProtoContract(Name = "HERO_LEVEL_ARRAY")]
    public class HERO_LEVEL_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<HERO_LEVEL> _items = new List<HERO_LEVEL>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<HERO_LEVEL> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Same layout as HERO_LEVEL: level is required at field 1 and exp is an optional varint at
    /// field 2.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "PLAYER_LEVEL")]
    public class PLAYER_LEVEL : IExtensible
    {
        private int _level;
        private int _exp;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(2, IsRequired = false, Name = "exp", DataFormat = DataFormat.TwosComplement)]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
    }

    /// <summary>
    /// Table root for PLAYER_LEVEL rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "PLAYER_LEVEL_ARRAY")]
    public class PLAYER_LEVEL_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<PLAYER_LEVEL> _items = new List<PLAYER_LEVEL>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<PLAYER_LEVEL> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Row with a required id, optional ints type, attributeType and modifierProperty, and a
    /// repeated float list slist.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "SPELLEXTRA")]
    public class SPELLEXTRA : IExtensible
    {
        private int _id;
        private int _type;
        private int _attributeType;
        private int _modifierProperty;
        private IExtension extensionObject;
        private readonly List<float> _slist = new List<float>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(2, IsRequired = false, Name = "type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(3, IsRequired = false, Name = "attributeType", DataFormat = DataFormat.TwosComplement)]
        public int attributeType
        {
            get { return _attributeType; }
            set { _attributeType = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(4, IsRequired = false, Name = "modifierProperty", DataFormat = DataFormat.TwosComplement)]
        public int modifierProperty
        {
            get { return _modifierProperty; }
            set { _modifierProperty = value; }
        }

        /// <summary>
        /// Unpacked fixed floats: each element is tag 0x2D plus four bytes, so [1, 2] takes ten
        /// bytes, 2D 00 00 80 3F 2D 00 00 00 40.
        /// </summary>
        [ProtoMember(5, Name = "slist", DataFormat = DataFormat.FixedSize)]
        public List<float> slist
        {
            get { return _slist; }
        }
    }

    /// <summary>
    /// Table root for SPELLEXTRA rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "SPELLEXTRA_ARRAY")]
    public class SPELLEXTRA_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<SPELLEXTRA> _items = new List<SPELLEXTRA>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<SPELLEXTRA> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Row with a required id, three optional strings and an attrs list of FUWEN.attr at field 5
    /// (tag 0x2A per entry).
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "FUWEN")]
    public class FUWEN : IExtensible
    {
        private int _id;
        private IExtension extensionObject;
        private string _name = string.Empty;
        private string _icon = string.Empty;
        private string _info = string.Empty;
        private readonly List<FUWEN.attr> _attrs = new List<FUWEN.attr>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = "icon", DataFormat = DataFormat.Default)]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = "info", DataFormat = DataFormat.Default)]
        public string info
        {
            get { return _info; }
            set { _info = value; }
        }

        [ProtoMember(5, Name = "attrs", DataFormat = DataFormat.Default)]
        public List<FUWEN.attr> attrs
        {
            get { return _attrs; }
        }

        /// <summary>
        /// id and value are both varint ints. Unlike EQUIPATTR.attrinfo, value here is an int, so
        /// it cannot hold fractions.
        /// </summary>
        [Serializable]
        [ProtoContract(Name = "attr")]
        public class attr : IExtensible
        {
            private int _id;
            private int _value;
            private IExtension extensionObject;

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

            [DefaultValue(0)]
            [ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
            public int id
            {
                get { return _id; }
                set { _id = value; }
            }

            [DefaultValue(0)]
            [ProtoMember(2, IsRequired = false, Name = "value", DataFormat = DataFormat.TwosComplement)]
            public int value
            {
                get { return _value; }
                set { _value = value; }
            }
        }
    }

    /// <summary>
    /// Table root for FUWEN rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "FUWEN_ARRAY")]
    public class FUWEN_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<FUWEN> _items = new List<FUWEN>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<FUWEN> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// A required tid plus an attrs list of attrinfo entries at field 2.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "EQUIPATTR")]
    public class EQUIPATTR : IExtensible
    {
        private int _tid;
        private IExtension extensionObject;
        private readonly List<EQUIPATTR.attrinfo> _attrs = new List<EQUIPATTR.attrinfo>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "tid", DataFormat = DataFormat.TwosComplement)]
        public int tid
        {
            get { return _tid; }
            set { _tid = value; }
        }

        [ProtoMember(2, Name = "attrs", DataFormat = DataFormat.Default)]
        public List<EQUIPATTR.attrinfo> attrs
        {
            get { return _attrs; }
        }

        /// <summary>
        /// An id varint paired with a fixed float value; both are optional and default to 0.
        /// </summary>
        [Serializable]
        [ProtoContract(Name = "attrinfo")]
        public class attrinfo : IExtensible
        {
            private int _id;
            private float _value;
            private IExtension extensionObject;

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

            [DefaultValue(0)]
            [ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
            public int id
            {
                get { return _id; }
                set { _id = value; }
            }

            /// <summary>
            /// A value of 0f matches the DefaultValue and is skipped on write. Any non-zero value
            /// is tag 0x15 followed by four bytes.
            /// </summary>
            [DefaultValue(0f)]
            [ProtoMember(2, IsRequired = false, Name = "value", DataFormat = DataFormat.FixedSize)]
            public float value
            {
                get { return _value; }
                set { _value = value; }
            }
        }
    }

    /// <summary>
    /// Table root for EQUIPATTR rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "EQUIPATTR_ARRAY")]
    public class EQUIPATTR_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<EQUIPATTR> _items = new List<EQUIPATTR>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<EQUIPATTR> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Row keyed by a required taskid, with three optional strings, nine optional int fields and
    /// two repeated int lists, itemprizes at field 8 and heros at field 9.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "PUB_TASK")]
    public class PUB_TASK : IExtensible
    {
        private int _taskid;
        private int _donecount;
        private int _energycount;
        private int _tasktime;
        private int _heroslot;
        private int _power;
        private int _powerprob;
        private int _condprob;
        private int _unsurpportprob;
        private IExtension extensionObject;
        private string _name = string.Empty;
        private string _icon = string.Empty;
        private string _info = string.Empty;
        /// <summary>
        /// Readonly, pre-created lists filled by appending during deserialization.
        /// </summary>
        private readonly List<int> _itemprizes = new List<int>();
        private readonly List<int> _heros = new List<int>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "taskid", DataFormat = DataFormat.TwosComplement)]
        public int taskid
        {
            get { return _taskid; }
            set { _taskid = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = "icon", DataFormat = DataFormat.Default)]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = "info", DataFormat = DataFormat.Default)]
        public string info
        {
            get { return _info; }
            set { _info = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(5, IsRequired = false, Name = "donecount", DataFormat = DataFormat.TwosComplement)]
        public int donecount
        {
            get { return _donecount; }
            set { _donecount = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(6, IsRequired = false, Name = "energycount", DataFormat = DataFormat.TwosComplement)]
        public int energycount
        {
            get { return _energycount; }
            set { _energycount = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(7, IsRequired = false, Name = "tasktime", DataFormat = DataFormat.TwosComplement)]
        public int tasktime
        {
            get { return _tasktime; }
            set { _tasktime = value; }
        }

        /// <summary>
        /// Unpacked varints, each preceded by tag 0x40.
        /// </summary>
        [ProtoMember(8, Name = "itemprizes", DataFormat = DataFormat.TwosComplement)]
        public List<int> itemprizes
        {
            get { return _itemprizes; }
        }

        /// <summary>
        /// Unpacked varints, each preceded by tag 0x48; values are kept in the order they were
        /// read.
        /// </summary>
        [ProtoMember(9, Name = "heros", DataFormat = DataFormat.TwosComplement)]
        public List<int> heros
        {
            get { return _heros; }
        }

        [DefaultValue(0)]
        [ProtoMember(10, IsRequired = false, Name = "heroslot", DataFormat = DataFormat.TwosComplement)]
        public int heroslot
        {
            get { return _heroslot; }
            set { _heroslot = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(11, IsRequired = false, Name = "power", DataFormat = DataFormat.TwosComplement)]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }

        /// <summary>
        /// Plain ints; this class applies no range or scale to them.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(12, IsRequired = false, Name = "powerprob", DataFormat = DataFormat.TwosComplement)]
        public int powerprob
        {
            get { return _powerprob; }
            set { _powerprob = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(13, IsRequired = false, Name = "condprob", DataFormat = DataFormat.TwosComplement)]
        public int condprob
        {
            get { return _condprob; }
            set { _condprob = value; }
        }

        /// <summary>
        /// Optional varint at field 14, the last member of PUB_TASK.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(14, IsRequired = false, Name = "unsurpportprob", DataFormat = DataFormat.TwosComplement)]
        public int unsurpportprob
        {
            get { return _unsurpportprob; }
            set { _unsurpportprob = value; }
        }
    }

    /// <summary>
    /// Table root for PUB_TASK rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "PUB_TASK_ARRAY")]
    public class PUB_TASK_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<PUB_TASK> _items = new List<PUB_TASK>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<PUB_TASK> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// A required id with optional text and modelname strings. This has the same field numbers and
    /// types as GUIDE, so the bytes of either deserialize as the other.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "STORY")]
    public class STORY : IExtensible
    {
        private int _id;
        private IExtension extensionObject;
        private string _text = string.Empty;
        private string _modelname = string.Empty;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "text", DataFormat = DataFormat.Default)]
        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = "modelname", DataFormat = DataFormat.Default)]
        public string modelname
        {
            get { return _modelname; }
            set { _modelname = value; }
        }
    }

    /// <summary>
    /// Table root for STORY rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "STORY_ARRAY")]
    public class STORY_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<STORY> _items = new List<STORY>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<STORY> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Same layout as STORY: a required id at field 1 and optional strings at fields 2 and 3.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "GUIDE")]
    public class GUIDE : IExtensible
    {
        private int _id;
        private IExtension extensionObject;
        private string _text = string.Empty;
        private string _modelname = string.Empty;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "text", DataFormat = DataFormat.Default)]
        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = "modelname", DataFormat = DataFormat.Default)]
        public string modelname
        {
            get { return _modelname; }
            set { _modelname = value; }
        }
    }

    /// <summary>
    /// Table root for GUIDE rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "GUIDE_ARRAY")]
    public class GUIDE_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<GUIDE> _items = new List<GUIDE>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<GUIDE> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Row with a required taskid, three optional strings, step and exp varints, and a list of its
    /// own iteminfo at field 7, each entry preceded by tag 0x3A.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "TASK_PRIZE")]
    public class TASK_PRIZE : IExtensible
    {
        private int _taskid;
        private int _step;
        private int _exp;
        private IExtension extensionObject;
        private string _name = string.Empty;
        private string _icon = string.Empty;
        private string _info = string.Empty;
        private readonly List<TASK_PRIZE.iteminfo> _items = new List<TASK_PRIZE.iteminfo>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "taskid", DataFormat = DataFormat.TwosComplement)]
        public int taskid
        {
            get { return _taskid; }
            set { _taskid = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = "icon", DataFormat = DataFormat.Default)]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = "info", DataFormat = DataFormat.Default)]
        public string info
        {
            get { return _info; }
            set { _info = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(5, IsRequired = false, Name = "step", DataFormat = DataFormat.TwosComplement)]
        public int step
        {
            get { return _step; }
            set { _step = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(6, IsRequired = false, Name = "exp", DataFormat = DataFormat.TwosComplement)]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        [ProtoMember(7, Name = "items", DataFormat = DataFormat.Default)]
        public List<TASK_PRIZE.iteminfo> items
        {
            get { return _items; }
        }

        /// <summary>
        /// Two optional ints, itemid and itemcount, both defaulting to 0; a separate type from the
        /// other two-field iteminfo classes.
        /// </summary>
        [Serializable]
        [ProtoContract(Name = "iteminfo")]
        public class iteminfo : IExtensible
        {
            private int _itemid;
            private int _itemcount;
            private IExtension extensionObject;

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

            [DefaultValue(0)]
            [ProtoMember(1, IsRequired = false, Name = "itemid", DataFormat = DataFormat.TwosComplement)]
            public int itemid
            {
                get { return _itemid; }
                set { _itemid = value; }
            }

            [DefaultValue(0)]
            [ProtoMember(2, IsRequired = false, Name = "itemcount", DataFormat = DataFormat.TwosComplement)]
            public int itemcount
            {
                get { return _itemcount; }
                set { _itemcount = value; }
            }
        }
    }

    /// <summary>
    /// Table root for TASK_PRIZE rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "TASK_PRIZE_ARRAY")]
    public class TASK_PRIZE_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<TASK_PRIZE> _items = new List<TASK_PRIZE>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<TASK_PRIZE> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Declares no members, so every field in the data goes into the extension store, and an
    /// instance with no stored extensions serializes to zero bytes.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "INPURCHASE_IOS")]
    public class INPURCHASE_IOS : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Each item is written as 0A followed by a length; an item with no stored extensions is just
    /// 0A 00.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "INPURCHASE_IOS_ARRAY")]
    public class INPURCHASE_IOS_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<INPURCHASE_IOS> _items = new List<INPURCHASE_IOS>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<INPURCHASE_IOS> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// A required level and an optional energymaxcount varint.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ENERGY_LIMIT")]
    public class ENERGY_LIMIT : IExtensible
    {
        private int _level;
        private int _energymaxcount;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(2, IsRequired = false, Name = "energymaxcount", DataFormat = DataFormat.TwosComplement)]
        public int energymaxcount
        {
            get { return _energymaxcount; }
            set { _energymaxcount = value; }
        }
    }

    /// <summary>
    /// Table root for ENERGY_LIMIT rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ENERGY_LIMIT_ARRAY")]
    public class ENERGY_LIMIT_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<ENERGY_LIMIT> _items = new List<ENERGY_LIMIT>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<ENERGY_LIMIT> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Row with a required id, fixed floats radius, damageradius and height, and the string
    /// deadsound. height is field 5, numbered after the string even though its backing field is
    /// declared with the other floats.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "MODEL")]
    public class MODEL : IExtensible
    {
        private int _id;
        private float _radius;
        private float _damageradius;
        private float _height;
        private IExtension extensionObject;
        private string _deadsound = string.Empty;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [DefaultValue(0f)]
        [ProtoMember(2, IsRequired = false, Name = "radius", DataFormat = DataFormat.FixedSize)]
        public float radius
        {
            get { return _radius; }
            set { _radius = value; }
        }

        [DefaultValue(0f)]
        [ProtoMember(3, IsRequired = false, Name = "damageradius", DataFormat = DataFormat.FixedSize)]
        public float damageradius
        {
            get { return _damageradius; }
            set { _damageradius = value; }
        }

        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = "deadsound", DataFormat = DataFormat.Default)]
        public string deadsound
        {
            get { return _deadsound; }
            set { _deadsound = value; }
        }

        [DefaultValue(0f)]
        [ProtoMember(5, IsRequired = false, Name = "height", DataFormat = DataFormat.FixedSize)]
        public float height
        {
            get { return _height; }
            set { _height = value; }
        }
    }

    /// <summary>
    /// Table root for MODEL rows.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "MODEL_ARRAY")]
    public class MODEL_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<MODEL> _items = new List<MODEL>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<MODEL> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// A required herotype int and an optional text string; herotype 0 is still written as 08 00.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "SPEEK")]
    public class SPEEK : IExtensible
    {
        private int _herotype;
        private IExtension extensionObject;
        private string _text = string.Empty;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = true, Name = "herotype", DataFormat = DataFormat.TwosComplement)]
        public int herotype
        {
            get { return _herotype; }
            set { _herotype = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "text", DataFormat = DataFormat.Default)]
        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }

    /// <summary>
    /// Table root for SPEEK rows, with the same single-list shape at field 1 as every other
    /// wrapper.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "SPEEK_ARRAY")]
    public class SPEEK_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<SPEEK> _items = new List<SPEEK>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<SPEEK> items
        {
            get { return _items; }
        }
    }
}
