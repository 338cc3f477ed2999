/*
 * Carries five integer counters as a protobuf-net message, tagged 1 to 5 in declaration order.
 * Each member is optional with a zero default, and protobuf-net skips writing a member equal to
 * its default, so a counter holding zero is left off the wire and reads back as zero. Unknown
 * fields met while reading are held in the extension object, so a round trip through this type
 * keeps them.
 */
using System;
using ProtoBuf;

namespace commondefine{
    [Serializable, ProtoContract(Name=@"CompetitionMode")]
    public partial class CompetitionMode : IExtensible
    {
        private int _CompMode;
        /// <summary>
        /// TwosComplement writes a plain varint rather than a zigzag one, so a negative value such
        /// as -1 takes ten bytes while small positive values take one.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"CompMode", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int CompMode
        {
            get { return _CompMode; }
            set { _CompMode = value; }
        }

        private int _Score;
        [ProtoMember(2, IsRequired = false, Name=@"Score", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Score
        {
            get { return _Score; }
            set { _Score = value; }
        }

        private int _SuccessTimes;
        [ProtoMember(3, IsRequired = false, Name=@"SuccessTimes", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int SuccessTimes
        {
            get { return _SuccessTimes; }
            set { _SuccessTimes = value; }
        }

        private int _DrownTimes;
        [ProtoMember(4, IsRequired = false, Name=@"DrownTimes", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int DrownTimes
        {
            get { return _DrownTimes; }
            set { _DrownTimes = value; }
        }

        private int _FailedTimes;
        [ProtoMember(5, IsRequired = false, Name=@"FailedTimes", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int FailedTimes
        {
            get { return _FailedTimes; }
            set { _FailedTimes = value; }
        }

        /// <summary>
        /// Filled lazily through Extensible.GetExtensionObject; it stays null until an unknown
        /// field is read or a caller passes createIfMissing as true.
        /// </summary>
        private IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
