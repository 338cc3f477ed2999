/*
 * Groups a nested login.rolebaseinfo, a repeated list of hero.heroinfo, a repeated list of
 * common.gherohp and a bufid as a protobuf-net message on tags 1 to 4. Unknown fields are kept in
 * the extension object across a round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using hero;
using login;
using common;

namespace expedition{
    [Serializable, ProtoContract(Name=@"gexpeditionopponent")]
    public partial class gexpeditionopponent : IExtensible
    {
        /// <summary>
        /// Null by default and not written when null; a message without tag 1 leaves it null on
        /// read.
        /// </summary>
        private login.rolebaseinfo _roleinfo = null;
        [ProtoMember(1, IsRequired = false, Name=@"roleinfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(login.rolebaseinfo))]
        public login.rolebaseinfo roleinfo
        {
            get { return _roleinfo; }
            set { _roleinfo = value; }
        }

        /// <summary>
        /// Both lists are readonly and filled by appending during deserialization; nothing in this
        /// type requires heros and herohps to have the same length or order.
        /// </summary>
        private readonly System.Collections.Generic.List<hero.heroinfo> _heros = new System.Collections.Generic.List<hero.heroinfo>();
        [ProtoMember(2, Name=@"heros", DataFormat = DataFormat.Default)]
        public System.Collections.Generic.List<hero.heroinfo> heros
        {
            get { return _heros; }
        }

        private readonly System.Collections.Generic.List<common.gherohp> _herohps = new System.Collections.Generic.List<common.gherohp>();
        [ProtoMember(3, Name=@"herohps", DataFormat = DataFormat.Default)]
        public System.Collections.Generic.List<common.gherohp> herohps
        {
            get { return _herohps; }
        }

        /// <summary>
        /// A bufid of 0 is not written and reads back as 0.
        /// </summary>
        private int _bufid;
        [ProtoMember(4, IsRequired = false, Name=@"bufid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bufid
        {
            get { return _bufid; }
            set { _bufid = value; }
        }

        private IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
