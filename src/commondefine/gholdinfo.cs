/*
 * Carries holdstatus, holdteamid and flagno as a protobuf-net message on tags 1 to 3, each
 * optional and left off the wire when zero.
 */
using System;
using ProtoBuf;

namespace commondefine{
    [Serializable, ProtoContract(Name=@"gholdinfo")]
    public partial class gholdinfo : IExtensible
    {
        private int _holdstatus;
        /// <summary>
        /// Because zero is omitted, a status or team id of 0 is indistinguishable from a missing
        /// field on the receiving side, and both read back as 0.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"holdstatus", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int holdstatus
        {
            get { return _holdstatus; }
            set { _holdstatus = value; }
        }

        private int _holdteamid;
        [ProtoMember(2, IsRequired = false, Name=@"holdteamid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int holdteamid
        {
            get { return _holdteamid; }
            set { _holdteamid = value; }
        }

        private int _flagno;
        [ProtoMember(3, IsRequired = false, Name=@"flagno", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int flagno
        {
            get { return _flagno; }
            set { _flagno = value; }
        }

        private IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
