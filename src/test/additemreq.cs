/*
 * Defines protobuf-net message contracts for adding an item. The request carries the role id, item
 * id and item count as fields 1 to 3, and the response carries an error code as field 1.
 */
using System;
using ProtoBuf;

namespace test
{
    [Serializable, ProtoContract(Name=@"additemreq")]
    public class additemreq : IExtensible
    {
        
        private int _roleid;
        /// <summary>
        /// TwosComplement writes a plain varint, so a negative value takes ten bytes. The default
        /// of 0 lets protobuf-net leave the field out when it is unset.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleid
        {
            get { return _roleid; }
            set { _roleid = value; }
        }
        
        private int _itemid;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name=@"itemid", DataFormat = DataFormat.TwosComplement)]
        public int itemid
        {
            get { return _itemid; }
            set { _itemid = value; }
        }
        
        private int _itemcount;
        [ProtoMember(3, IsRequired = false, Name=@"itemcount", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int itemcount
        {
            get { return _itemcount; }
            set { _itemcount = value; }
        }
        
        private IExtension extensionObject;
        /// <summary>
        /// The extension object is created on demand. It keeps fields read from the wire that have
        /// no matching member, so they survive re-serialization.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    
    [Serializable, ProtoContract(Name=@"additemresp")]
    public class additemresp : IExtensible
    {
        
        private int _errorcode;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = DataFormat.TwosComplement)]
        public int errorcode
        {
            get { return _errorcode; }
            set { _errorcode = value; }
        }
        
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
