/*
 * Holds a slot count, two gear values, three fetch counters, a bool flag, an energy total and a
 * fragment total as a protobuf-net message on tags 1 to 9. Every member is optional with a zero or
 * false default, and protobuf-net omits any member equal to its default, so an all-zero instance
 * serializes to no bytes beyond any kept extension data. A reader therefore cannot tell an
 * explicit zero from an absent field.
 */
using System;
using ProtoBuf;

namespace commondefine{
    [Serializable, ProtoContract(Name=@"GCrystalInfo")]
    public partial class GCrystalInfo : IExtensible
    {
        private int _slotcount;
        /// <summary>
        /// Tag numbers, not member order, fix the wire layout; renumbering any member breaks
        /// compatibility with peers built on the old numbers.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"slotcount", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int slotcount
        {
            get { return _slotcount; }
            set { _slotcount = value; }
        }

        private int _curcommongear;
        [ProtoMember(2, IsRequired = false, Name=@"curcommongear", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int curcommongear
        {
            get { return _curcommongear; }
            set { _curcommongear = value; }
        }

        private int _curadvancegear;
        [ProtoMember(3, IsRequired = false, Name=@"curadvancegear", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int curadvancegear
        {
            get { return _curadvancegear; }
            set { _curadvancegear = value; }
        }

        private int _freefetchcount;
        [ProtoMember(4, IsRequired = false, Name=@"freefetchcount", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int freefetchcount
        {
            get { return _freefetchcount; }
            set { _freefetchcount = value; }
        }

        private int _commonfetchcount;
        [ProtoMember(5, IsRequired = false, Name=@"commonfetchcount", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int commonfetchcount
        {
            get { return _commonfetchcount; }
            set { _commonfetchcount = value; }
        }

        private int _advancefetchcount;
        [ProtoMember(6, IsRequired = false, Name=@"advancefetchcount", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int advancefetchcount
        {
            get { return _advancefetchcount; }
            set { _advancefetchcount = value; }
        }

        private bool _hadadvancefetch;
        /// <summary>
        /// DataFormat.Default for a bool writes a varint of 0 or 1; false equals the default and is
        /// omitted.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name=@"hadadvancefetch", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool hadadvancefetch
        {
            get { return _hadadvancefetch; }
            set { _hadadvancefetch = value; }
        }

        private int _energy;
        /// <summary>
        /// As with the other ints here, a negative energy would be encoded as a ten-byte varint
        /// because TwosComplement does not zigzag.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name=@"energy", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int energy
        {
            get { return _energy; }
            set { _energy = value; }
        }

        private int _fragment;
        [ProtoMember(9, IsRequired = false, Name=@"fragment", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fragment
        {
            get { return _fragment; }
            set { _fragment = value; }
        }

        /// <summary>
        /// Keeps fields whose tags this type does not declare, such as a tag 10 from a newer
        /// sender, so they are written back out when the object is serialized again.
        /// </summary>
        private IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
