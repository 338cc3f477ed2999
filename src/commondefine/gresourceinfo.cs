/*
 * Pairs a teamid with a holdresource count in a protobuf-net message on tags 1 and 2, both
 * optional ints defaulting to zero.
 */
using System;
using ProtoBuf;

namespace commondefine{
    [Serializable, ProtoContract(Name=@"gresourceinfo")]
    public partial class gresourceinfo : IExtensible
    {
        private int _teamid;
        [ProtoMember(1, IsRequired = false, Name=@"teamid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teamid
        {
            get { return _teamid; }
            set { _teamid = value; }
        }

        /// <summary>
        /// A zero holdresource is not written, so a team holding nothing serializes to only its
        /// teamid field.
        /// </summary>
        private int _holdresource;
        [ProtoMember(2, IsRequired = false, Name=@"holdresource", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int holdresource
        {
            get { return _holdresource; }
            set { _holdresource = value; }
        }

        private IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
