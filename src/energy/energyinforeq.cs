/*
 * Request message with a roleid, an energytype and an isalltype flag, serialized by protobuf-net.
 */
using System;
using ProtoBuf;
using commondefine;

namespace energy
{
    [Serializable, ProtoContract(Name = @"energyinforeq")]
    public partial class energyinforeq : IExtensible
    {
        private int _roleid;
        [ProtoMember(1, IsRequired = false, Name = @"roleid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleid
        {
            get { return _roleid; }
            set { _roleid = value; }
        }

        private bool _isalltype;
        /// <summary>
        /// isalltype is declared before energytype but carries tag 3; protobuf-net orders fields by
        /// tag, so energytype (tag 2) is written first. A false flag is omitted.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"isalltype", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isalltype
        {
            get { return _isalltype; }
            set { _isalltype = value; }
        }

        private int _energytype;
        /// <summary>
        /// An energytype of 0 is not written, so a request for type 0 and a request with no type
        /// look the same on the wire.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"energytype", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int energytype
        {
            get { return _energytype; }
            set { _energytype = value; }
        }

        private IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
