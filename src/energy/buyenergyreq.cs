/*
 * Request message with a roleid and an operatetype on tags 1 and 2, serialized by protobuf-net;
 * buyenergyresp carries the same two fields on tags 2 and 3, after an errorcode.
 */
using System;
using ProtoBuf;
using commondefine;

namespace energy
{
    [Serializable, ProtoContract(Name = @"buyenergyreq")]
    public partial class buyenergyreq : IExtensible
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
        /// operatetype is an unconstrained int here; a value of 0 is omitted and reads back as 0.
        /// </summary>
        private int _operatetype;
        [ProtoMember(2, IsRequired = false, Name = @"operatetype", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int operatetype
        {
            get { return _operatetype; }
            set { _operatetype = value; }
        }

        private IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
