/*
 * Response message with an errorcode, a roleid and a repeated list of genergyinfo entries on tag
 * 3, serialized by protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using commondefine;

namespace energy
{
    [Serializable, ProtoContract(Name = @"energyinforesp")]
    public partial class energyinforesp : IExtensible
    {
        /// <summary>
        /// Readonly and getter-only: protobuf-net fills it by adding to the existing list, so
        /// deserializing into an instance that already holds entries appends to them rather than
        /// replacing them. An empty list writes no tag 3 at all.
        /// </summary>
        private readonly List<genergyinfo> _energys = new List<genergyinfo>();
        [ProtoMember(3, Name = @"energys", DataFormat = DataFormat.Default)]
        public List<genergyinfo> energys
        {
            get { return _energys; }
        }

        private int _errorcode;
        [ProtoMember(1, IsRequired = false, Name = @"errorcode", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errorcode
        {
            get { return _errorcode; }
            set { _errorcode = value; }
        }

        private int _roleid;
        [ProtoMember(2, IsRequired = false, Name = @"roleid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleid
        {
            get { return _roleid; }
            set { _roleid = value; }
        }

        private IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
