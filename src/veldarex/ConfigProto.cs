using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace veldarex
{
    /// <summary>
    /// Generated protobuf contract. Field numbers and names are the wire format and must match the
    /// data files.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ANNOUNCEMENT")]
    public class ANNOUNCEMENT : IExtensible
    {
        private int _tid;
        private IExtension extensionObject;
        private string _str = string.Empty;

        /// <summary>
        /// Stores unknown fields so that data written by a newer schema keeps them across a round
        /// trip.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// tid is required, so a record without field 1 makes deserialization throw.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "tid", DataFormat = DataFormat.TwosComplement)]
        public int tid
        {
            get { return _tid; }
            set { _tid = value; }
        }

        /// <summary>
        /// DefaultValue must match the field initializer, or protobuf-net skips writing values it
        /// thinks are default and they come back different.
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
    /// Root type of an announcement file, read with
    /// ConfigTool.ReadOneDataConfig&lt;ANNOUNCEMENT_ARRAY&gt;.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ANNOUNCEMENT_ARRAY")]
    public class ANNOUNCEMENT_ARRAY : IExtensible
    {
        private IExtension extensionObject;
        private readonly List<ANNOUNCEMENT> _items = new List<ANNOUNCEMENT>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// The list has only a getter. protobuf-net adds decoded items into the existing list, so
        /// it is never null but still empty for an empty file.
        /// </summary>
        [ProtoMember(1, Name = "items", DataFormat = DataFormat.Default)]
        public List<ANNOUNCEMENT> items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Prize entry for a rank band. Both bounds default to 0 when absent, so a band without bounds
    /// covers only rank 0.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ARENA_PRIZE")]
    public class ARENA_PRIZE : IExtensible
    {
        private int _arena_startrank;
        private int _arena_endrank;
        private IExtension extensionObject;
        private readonly List<ARENA_PRIZE.iteminfo> _items = new List<ARENA_PRIZE.iteminfo>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = false, Name = "arena_startrank", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int arena_startrank
        {
            get { return _arena_startrank; }
            set { _arena_startrank = value; }
        }

        [DefaultValue(0)]
        [ProtoMember(2, IsRequired = false, Name = "arena_endrank", DataFormat = DataFormat.TwosComplement)]
        public int arena_endrank
        {
            get { return _arena_endrank; }
            set { _arena_endrank = value; }
        }

        /// <summary>
        /// Repeated nested messages, appended in file order.
        /// </summary>
        [ProtoMember(3, Name = "items", DataFormat = DataFormat.Default)]
        public List<ARENA_PRIZE.iteminfo> items
        {
            get { return _items; }
        }

        /// <summary>
        /// Item and count pair. This is a different type from COMPOSITION.iteminfo even though it
        /// has the same fields and contract name.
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
    /// Server address entry. Only id is required, so ip may come back empty and port 0.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "AUTH")]
    public class AUTH : IExtensible
    {
        private int _id;
        private int _port;
        private IExtension extensionObject;
        private string _ip = string.Empty;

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
        [ProtoMember(2, IsRequired = false, Name = "ip", DataFormat = DataFormat.Default)]
        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        /// <summary>
        /// TwosComplement encodes int as a plain varint, so negative values take ten bytes on the
        /// wire.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "port", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int port
        {
            get { return _port; }
            set { _port = value; }
        }
    }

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
    /// Unit attribute row keyed by tid. Only tid is required, and every other stat is 0 when
    /// absent.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "ATTR")]
    public class ATTR : IExtensible
    {
        private int _tid;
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
        private readonly List<int> _skillseq1 = new List<int>();
        private readonly List<int> _skillseq2 = new List<int>();
        private readonly List<int> _skillseq3 = new List<int>();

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

        /// <summary>
        /// FixedSize stores the float as 4 raw bytes. Changing DataFormat makes existing files
        /// unreadable for this field.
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
        /// modelID is an int varint among the fixed-size floats, so the data format differs from
        /// its neighbours.
        /// </summary>
        [ProtoMember(26, IsRequired = false, Name = "modelID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int modelID
        {
            get { return _modelID; }
            set { _modelID = value; }
        }

        [ProtoMember(27, IsRequired = false, Name = "viewRange", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(0f)]
        public float viewRange
        {
            get { return _viewRange; }
            set { _viewRange = value; }
        }

        /// <summary>
        /// Repeated ints are non-packed because IsPacked is not set. Decoded values append to the
        /// readonly list in file order.
        /// </summary>
        [ProtoMember(28, Name = "skillseq1", DataFormat = DataFormat.TwosComplement)]
        public List<int> skillseq1
        {
            get { return _skillseq1; }
        }

        [ProtoMember(29, Name = "skillseq2", DataFormat = DataFormat.TwosComplement)]
        public List<int> skillseq2
        {
            get { return _skillseq2; }
        }

        [ProtoMember(30, Name = "skillseq3", DataFormat = DataFormat.TwosComplement)]
        public List<int> skillseq3
        {
            get { return _skillseq3; }
        }
    }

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
    /// Buff display entry. bufid is required, and the order of the field numbers differs from the
    /// declaration order.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "BUF_SETTING")]
    public class BUF_SETTING : IExtensible
    {
        private int _bufid;
        private int _skillid;
        private IExtension extensionObject;
        private string _desc = string.Empty;
        private string _icon = string.Empty;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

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

        [DefaultValue(0)]
        [ProtoMember(4, IsRequired = false, Name = "skillid", DataFormat = DataFormat.TwosComplement)]
        public int skillid
        {
            get { return _skillid; }
            set { _skillid = value; }
        }
    }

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
    /// Chapter row. fubenList keeps file order, which may be the dungeon sequence within the
    /// chapter.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "CHAPTER")]
    public class CHAPTER : IExtensible
    {
        private int _id;
        private bool _elite;
        private IExtension extensionObject;
        private string _name = string.Empty;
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

        [ProtoMember(3, Name = "fubenList", DataFormat = DataFormat.TwosComplement)]
        public List<int> fubenList
        {
            get { return _fubenList; }
        }

        /// <summary>
        /// A missing elite field reads as false.
        /// </summary>
        [DefaultValue(false)]
        [ProtoMember(4, IsRequired = false, Name = "elite", DataFormat = DataFormat.Default)]
        public bool elite
        {
            get { return _elite; }
            set { _elite = value; }
        }
    }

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
    /// Shared value row with no required field. Every field may be absent, giving 0 and an empty
    /// string.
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

        [DefaultValue(0)]
        [ProtoMember(1, IsRequired = false, Name = "value", DataFormat = DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "mapping", DataFormat = DataFormat.Default)]
        public string mapping
        {
            get { return _mapping; }
            set { _mapping = value; }
        }
    }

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
    /// Recipe for targetid, with ingredient items listed under field 2.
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

        /// <summary>
        /// targetid is required, so a missing value throws during deserialization.
        /// </summary>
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
        /// Ingredient id and count. Both default to 0, so a missing entry reads as item 0 with
        /// count 0.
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
}
