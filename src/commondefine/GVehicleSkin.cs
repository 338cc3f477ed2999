/*
 * Pairs a slotid with a vehicleid as a protobuf-net message on tags 1 and 2, both optional and
 * omitted when zero.
 */
using System;
using ProtoBuf;

namespace commondefine{
    [Serializable, ProtoContract(Name=@"GVehicleSkin")]
    public partial class GVehicleSkin : IExtensible
    {
        private int _slotid;
        [ProtoMember(1, IsRequired = false, Name=@"slotid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int slotid
        {
            get { return _slotid; }
            set { _slotid = value; }
        }

        /// <summary>
        /// A 64-bit id encoded as a varint, so small ids still take few bytes while values beyond
        /// the int range survive the round trip.
        /// </summary>
        private long _vehicleid;
        [ProtoMember(2, IsRequired = false, Name=@"vehicleid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long vehicleid
        {
            get { return _vehicleid; }
            set { _vehicleid = value; }
        }

        private IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
