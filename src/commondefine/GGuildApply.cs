/*
 * Carries the applyid, applyname, applytime, applycareer and applylevel fields as a protobuf-net
 * message on tags 1 to 5. All members are optional, with zero defaults for the ints and an
 * empty-string default for the name.
 */
using System;
using ProtoBuf;

namespace commondefine{
    [Serializable, ProtoContract(Name=@"GGuildApply")]
    public partial class GGuildApply : IExtensible
    {
        private int _applyid;
        [ProtoMember(1, IsRequired = false, Name=@"applyid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int applyid
        {
            get { return _applyid; }
            set { _applyid = value; }
        }

        /// <summary>
        /// Initialised to string.Empty so a message with no tag 2 reads back as empty rather than
        /// null; because this matches the DefaultValue, an empty name is also not written.
        /// </summary>
        private string _applyname = string.Empty;
        [ProtoMember(2, IsRequired = false, Name=@"applyname", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string applyname
        {
            get { return _applyname; }
            set { _applyname = value; }
        }

        private int _applytime;
        /// <summary>
        /// Sent as a 32-bit signed varint, so a positive applytime takes at most five bytes and any
        /// value must fit the int range.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"applytime", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int applytime
        {
            get { return _applytime; }
            set { _applytime = value; }
        }

        private int _applycareer;
        [ProtoMember(4, IsRequired = false, Name=@"applycareer", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int applycareer
        {
            get { return _applycareer; }
            set { _applycareer = value; }
        }

        private int _applylevel;
        [ProtoMember(5, IsRequired = false, Name=@"applylevel", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int applylevel
        {
            get { return _applylevel; }
            set { _applylevel = value; }
        }

        private IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
