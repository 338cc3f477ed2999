/*
 * Notification message carrying a roleid and one nested genergyinfo, serialized by protobuf-net on
 * tags 1 and 2.
 */
using System;
using ProtoBuf;
using commondefine;

namespace energy
{
    [Serializable, ProtoContract(Name = @"energyinfonoti")]
    public partial class energyinfonoti : IExtensible
    {
        private int _roleid;
        [ProtoMember(1, IsRequired = false, Name = @"roleid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleid
        {
            get { return _roleid; }
            set { _roleid = value; }
        }

        /// <summary>
        /// Defaults to null, and a null value is not written; a received message without tag 2
        /// leaves energy null, so callers must check before reading its fields.
        /// </summary>
        private genergyinfo _energy = null;
        [ProtoMember(2, IsRequired = false, Name = @"energy", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(genergyinfo))]
        public genergyinfo energy
        {
            get { return _energy; }
            set { _energy = value; }
        }

        private IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
