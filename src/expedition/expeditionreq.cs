/*
 * Request message with a roleid and an operatetype on tags 1 and 2, the same layout as
 * buyenergyreq but a separate contract in the expedition namespace.
 */
using System;
using ProtoBuf;
using commondefine;

namespace expedition {
    [Serializable, ProtoContract(Name = @"expeditionreq")]
    public partial class expeditionreq : IExtensible {
        private int _roleid;
        [ProtoMember(1, IsRequired = false, Name = @"roleid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleid {
            get { return _roleid; }
            set { _roleid = value; }
        }

        private int _operatetype;
        /// <summary>
        /// Both ints default to zero and are then omitted, so a request with roleid 0 and
        /// operatetype 0 encodes to zero bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"operatetype", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int operatetype {
            get { return _operatetype; }
            set { _operatetype = value; }
        }

        private IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
