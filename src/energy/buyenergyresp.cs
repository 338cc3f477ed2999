/*
 * Response message pairing an errorcode on tag 1 with the roleid and operatetype of buyenergyreq,
 * moved to tags 2 and 3. Because the tag numbers differ between the two types, bytes of one do not
 * parse as the other with matching fields.
 */
using System;
using ProtoBuf;
using commondefine;

namespace energy
{
    [Serializable, ProtoContract(Name = @"buyenergyresp")]
    public partial class buyenergyresp : IExtensible
    {
        /// <summary>
        /// An errorcode of 0 is the default and is not written, so a response whose fields are all
        /// zero serializes to nothing.
        /// </summary>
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

        private int _operatetype;
        [ProtoMember(3, IsRequired = false, Name = @"operatetype", DataFormat = DataFormat.TwosComplement)]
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
