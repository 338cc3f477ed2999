/*
 * Carries a slot id, crystal id and crystal level as a protobuf-net message of three optional ints
 * on tags 1 to 3. Zero values are not written, so a slot with crystalid 0 and crystallevel 0 sends
 * only its slotid, and nothing at all for slot 0.
 */
using System;
using ProtoBuf;

namespace commondefine{
    [Serializable, ProtoContract(Name=@"GEnergyCrystalSlotInfo")]
    public partial class GEnergyCrystalSlotInfo : IExtensible
    {
        private int _slotid;
        [ProtoMember(1, IsRequired = false, Name=@"slotid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int slotid
        {
            get { return _slotid; }
            set { _slotid = value; }
        }

        private int _crystalid;
        [ProtoMember(2, IsRequired = false, Name=@"crystalid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int crystalid
        {
            get { return _crystalid; }
            set { _crystalid = value; }
        }

        private int _crystallevel;
        [ProtoMember(3, IsRequired = false, Name=@"crystallevel", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int crystallevel
        {
            get { return _crystallevel; }
            set { _crystallevel = value; }
        }

        /// <summary>
        /// Holds unknown tags kept from deserialization, so relaying this message does not drop
        /// them.
        /// </summary>
        private IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
