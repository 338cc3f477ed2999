/*
 * Carries a bufid, an x,y position, a userid and a uniqueid as a protobuf-net message on tags 1 to
 * 5. Every member is optional and is left off the wire when it equals its zero default.
 */
using System;
using ProtoBuf;

namespace commondefine{
    [Serializable, ProtoContract(Name=@"binfo")]
    public partial class binfo : IExtensible
    {
        private int _bufid;
        [ProtoMember(1, IsRequired = false, Name=@"bufid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bufid
        {
            get { return _bufid; }
            set { _bufid = value; }
        }

        private float _x;
        /// <summary>
        /// FixedSize stores the float as exactly four bytes, so every nonzero coordinate costs the
        /// same; 0.0f matches the default and is skipped, so a point at the origin sends neither x
        /// nor y.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"x", DataFormat = DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float x
        {
            get { return _x; }
            set { _x = value; }
        }

        private float _y;
        [ProtoMember(3, IsRequired = false, Name=@"y", DataFormat = DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float y
        {
            get { return _y; }
            set { _y = value; }
        }

        private int _userid;
        [ProtoMember(4, IsRequired = false, Name=@"userid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int userid
        {
            get { return _userid; }
            set { _userid = value; }
        }

        /// <summary>
        /// Like userid, a zero uniqueid is omitted and reads back as zero, so zero cannot be told
        /// apart from an absent value.
        /// </summary>
        private int _uniqueid;
        [ProtoMember(5, IsRequired = false, Name=@"uniqueid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int uniqueid
        {
            get { return _uniqueid; }
            set { _uniqueid = value; }
        }

        /// <summary>
        /// Unknown tags from the wire are parked here on read and emitted again on write; the
        /// object is allocated only when needed.
        /// </summary>
        private IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
