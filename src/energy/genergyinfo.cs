/*
 * Describes the state of one energytype as a protobuf-net message: energytype, energycount,
 * energymaxcount, resttime and buytimes on tags 1 to 5. It is the element type of
 * energyinforesp.energys and the nested value of energyinfonoti.energy.
 */
using System;
using ProtoBuf;

namespace energy{
    [Serializable, ProtoContract(Name=@"genergyinfo")]
    public partial class genergyinfo : IExtensible
    {
        private int _energytype;
        [ProtoMember(1, IsRequired = false, Name=@"energytype", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int energytype
        {
            get { return _energytype; }
            set { _energytype = value; }
        }

        private int _energycount;
        /// <summary>
        /// Nothing in this type ties energycount to energymaxcount; a count above the max, or a
        /// negative one, serializes as given, and a negative value costs ten bytes as a varint.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"energycount", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int energycount
        {
            get { return _energycount; }
            set { _energycount = value; }
        }

        private int _energymaxcount;
        [ProtoMember(3, IsRequired = false, Name=@"energymaxcount", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int energymaxcount
        {
            get { return _energymaxcount; }
            set { _energymaxcount = value; }
        }

        private int _resttime;
        /// <summary>
        /// resttime is a bare int with no unit stated in this type; zero is omitted, so a reader
        /// sees 0 both when it was sent and when it was absent.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"resttime", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int resttime
        {
            get { return _resttime; }
            set { _resttime = value; }
        }

        private int _buytimes;
        [ProtoMember(5, IsRequired = false, Name=@"buytimes", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buytimes
        {
            get { return _buytimes; }
            set { _buytimes = value; }
        }

        private IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
