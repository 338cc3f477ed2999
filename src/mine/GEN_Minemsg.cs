/*
 * Declares the protobuf-net message types for the mine feature: a history response, and request
 * and response pairs for fetching bread, reading battle info, and starting and ending a robbery.
 * None of them has logic. The serializer reads and writes each property by its ProtoMember tag,
 * fills the get-only lists in place, and keeps fields with unknown tags in the extension object.
 * In each response shown, errorcode sits at tag 1, and any request fields it repeats move one tag
 * higher. So a request and its response do not share a wire layout.
 */
namespace mine{
	using System;
	using System.Collections.Generic;
	using time = System.DateTime;
	using state = System.Int32;
	using ProtoBuf;
	
	/// <summary>
	/// Reply carrying a status code, the role id and any number of gminehistory entries; it has no
	/// request type in this namespace.
	/// </summary>
	[ProtoContract(Name=@"minehistoryresp")]
	[System.Serializable]
	public class minehistoryresp : IExtensible{
		/// <summary>
		/// Starts at 0, and DefaultValue is also 0. protobuf-net leaves out a field whose value
		/// equals its DefaultValue, so a zero errorcode is never sent, and the reader still gets 0
		/// from the field's initial value.
		/// </summary>
		private     int _errorcode;
		/// <summary>
		/// TwosComplement writes a plain varint: small positive values take one or two bytes, but
		/// any negative int takes ten bytes on the wire.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int errorcode{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		private     int _roleid;
		[ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid{
			get { return _roleid; }
			set { _roleid = value; }
		}
		/// <summary>
		/// The list is readonly and has no setter, so it is never null and the serializer adds
		/// decoded entries into this same instance; an empty list writes nothing, and merging into
		/// an existing object appends to what is already there.
		/// </summary>
		private readonly System.Collections.Generic.List<gminehistory> _minehistory = new System.Collections.Generic.List<gminehistory>();
		[ProtoMember(3, Name=@"minehistory", DataFormat = DataFormat.Default)]
        public System.Collections.Generic.List<gminehistory> minehistory {
			get { return _minehistory; }
		}
		/// <summary>
		/// Holds fields whose tags this class does not declare, so reading and then writing a
		/// message does not drop them.
		/// </summary>
		private     IExtension extensionObject;
		/// <summary>
		/// Explicit interface member used by protobuf-net: the helper creates the extension store
		/// only when createIfMissing is true and otherwise may hand back null.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing){
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Request naming a role and an index; both are optional ints, so an index of 0 is not written
	/// and reads back as 0.
	/// </summary>
	[ProtoContract(Name=@"minefetchbreadreq")]
	[System.Serializable]
	public class minefetchbreadreq : IExtensible{
		private     int _roleid;
		[ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private     int _index;
		[ProtoMember(2, IsRequired = false, Name=@"index", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int index{
			get { return _index; }
			set { _index = value; }
		}
		private     IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing){
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Reply to the fetch request, with roleid and index at tags 2 and 3 rather than 1 and 2
	/// because errorcode takes tag 1.
	/// </summary>
	[ProtoContract(Name=@"minefetchbreadresp")]
	[System.Serializable]
	public class minefetchbreadresp : IExtensible{
		private     int _errorcode;
		[ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int errorcode{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		private     int _roleid;
		[ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private     int _index;
		[ProtoMember(3, IsRequired = false, Name=@"index", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int index{
			get { return _index; }
			set { _index = value; }
		}
		private     IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing){
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Request for battle info; operatetype and index are plain ints, and no value range is checked
	/// here.
	/// </summary>
	[ProtoContract(Name=@"minebattleinforeq")]
	[System.Serializable]
	public class minebattleinforeq : IExtensible{
		private     int _roleid;
		[ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private     int _operatetype;
		[ProtoMember(2, IsRequired = false, Name=@"operatetype", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int operatetype{
			get { return _operatetype; }
			set { _operatetype = value; }
		}
		private     int _index;
		[ProtoMember(3, IsRequired = false, Name=@"index", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int index{
			get { return _index; }
			set { _index = value; }
		}
		private     IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing){
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// The widest reply in this namespace: it repeats the request fields at tags 2 to 4 and adds a
	/// nested role record, a list of grobberymineinfo, a search count and a list of hero ids at
	/// tags 5 to 8.
	/// </summary>
	[ProtoContract(Name=@"minebattleinforesp")]
	[System.Serializable]
	public class minebattleinforesp : IExtensible{
		private     int _errorcode;
		[ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int errorcode{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		private     int _roleid;
		[ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private     int _operatetype;
		[ProtoMember(3, IsRequired = false, Name=@"operatetype", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int operatetype{
			get { return _operatetype; }
			set { _operatetype = value; }
		}
		private     int _index;
		[ProtoMember(4, IsRequired = false, Name=@"index", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int index{
			get { return _index; }
			set { _index = value; }
		}
		/// <summary>
		/// A nested message from the login namespace, written as an embedded length-delimited
		/// record; a value equal to its type's default is not written.
		/// </summary>
		private     login.rolebaseinfo _broleinfo;
		[ProtoMember(5, IsRequired = false, Name=@"broleinfo", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValueAttribute(default(login.rolebaseinfo))]
		public login.rolebaseinfo broleinfo{
			get { return _broleinfo; }
			set { _broleinfo = value; }
		}
		/// <summary>
		/// Filled in place on read like every list here; the reader gets an empty list, not null,
		/// when tag 6 is absent.
		/// </summary>
		private readonly System.Collections.Generic.List<grobberymineinfo> _mineinfos = new System.Collections.Generic.List<grobberymineinfo>();
		[ProtoMember(6, Name=@"mineinfos", DataFormat = DataFormat.Default)]
        public System.Collections.Generic.List<grobberymineinfo> mineinfos {
			get { return _mineinfos; }
		}
		private     int _searchcount;
		[ProtoMember(7, IsRequired = false, Name=@"searchcount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int searchcount{
			get { return _searchcount; }
			set { _searchcount = value; }
		}
		/// <summary>
		/// Not marked IsPacked, so each id is written as its own tag and varint; for example, three
		/// ids produce three separate tag 8 entries.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _participateinheros = new System.Collections.Generic.List<int>();
		[ProtoMember(8, Name=@"participateinheros", DataFormat = DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> participateinheros {
			get { return _participateinheros; }
		}
		private     IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing){
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Starts a robbery: roleid and broleid are two role ids, mineid picks the mine, and heros
	/// lists hero ids.
	/// </summary>
	[ProtoContract(Name=@"startrobberyreq")]
	[System.Serializable]
	public class startrobberyreq : IExtensible{
		private     int _roleid;
		[ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private     int _broleid;
		[ProtoMember(2, IsRequired = false, Name=@"broleid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int broleid{
			get { return _broleid; }
			set { _broleid = value; }
		}
		private     int _mineid;
		[ProtoMember(3, IsRequired = false, Name=@"mineid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int mineid{
			get { return _mineid; }
			set { _mineid = value; }
		}
		/// <summary>
		/// Repeated ints in non-packed form, as in the battle info reply.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _heros = new System.Collections.Generic.List<int>();
		[ProtoMember(4, Name=@"heros", DataFormat = DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> heros {
			get { return _heros; }
		}
		private     IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing){
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Echoes every field of the start request one tag higher, after errorcode at tag 1.
	/// </summary>
	[ProtoContract(Name=@"startrobberyresp")]
	[System.Serializable]
	public class startrobberyresp : IExtensible{
		private     int _errorcode;
		[ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int errorcode{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		private     int _roleid;
		[ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private     int _broleid;
		[ProtoMember(3, IsRequired = false, Name=@"broleid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int broleid{
			get { return _broleid; }
			set { _broleid = value; }
		}
		private     int _mineid;
		[ProtoMember(4, IsRequired = false, Name=@"mineid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int mineid{
			get { return _mineid; }
			set { _mineid = value; }
		}
		private readonly System.Collections.Generic.List<int> _heros = new System.Collections.Generic.List<int>();
		[ProtoMember(5, Name=@"heros", DataFormat = DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> heros {
			get { return _heros; }
		}
		private     IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing){
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Ends a robbery, reporting per-hero gherohp records from the common namespace and a gminecar
	/// record.
	/// </summary>
	[ProtoContract(Name=@"endrobberyreq")]
	[System.Serializable]
	public class endrobberyreq : IExtensible{
		private     int _roleid;
		[ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private     int _broleid;
		[ProtoMember(2, IsRequired = false, Name=@"broleid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int broleid{
			get { return _broleid; }
			set { _broleid = value; }
		}
		private     int _mineid;
		[ProtoMember(3, IsRequired = false, Name=@"mineid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int mineid{
			get { return _mineid; }
			set { _mineid = value; }
		}
		/// <summary>
		/// The element type comes from the common namespace; the serializer writes each element as
		/// an embedded message at tag 4.
		/// </summary>
		private readonly System.Collections.Generic.List<common.gherohp> _herohps = new System.Collections.Generic.List<common.gherohp>();
		[ProtoMember(4, Name=@"herohps", DataFormat = DataFormat.Default)]
        public System.Collections.Generic.List<common.gherohp> herohps {
			get { return _herohps; }
		}
		/// <summary>
		/// Written only when it differs from its type's default; on read it keeps that default when
		/// tag 5 is absent.
		/// </summary>
		private     gminecar _minecarinfo;
		[ProtoMember(5, IsRequired = false, Name=@"minecarinfo", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValueAttribute(default(gminecar))]
		public gminecar minecarinfo{
			get { return _minecarinfo; }
			set { _minecarinfo = value; }
		}
		private     IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing){
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Reply to the end request, carrying the ids at tags 2 to 4 plus result, minecount and the car
	/// record at tags 5 to 7.
	/// </summary>
	[ProtoContract(Name=@"endrobberyresp")]
	[System.Serializable]
	public class endrobberyresp : IExtensible{
		private     int _errorcode;
		[ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int errorcode{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		private     int _roleid;
		[ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private     int _broleid;
		[ProtoMember(3, IsRequired = false, Name=@"broleid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int broleid{
			get { return _broleid; }
			set { _broleid = value; }
		}
		private     int _mineid;
		[ProtoMember(4, IsRequired = false, Name=@"mineid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int mineid{
			get { return _mineid; }
			set { _mineid = value; }
		}
		/// <summary>
		/// Because 0 is the DefaultValue, a result of 0 and a missing result look the same to the
		/// reader.
		/// </summary>
		private     int _result;
		[ProtoMember(5, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int result{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// Any int goes through unchecked; a negative count would still cost ten bytes, as with
		/// every TwosComplement field.
		/// </summary>
		private     int _minecount;
		[ProtoMember(6, IsRequired = false, Name=@"minecount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int minecount{
			get { return _minecount; }
			set { _minecount = value; }
		}
		/// <summary>
		/// The car record sits at tag 7 here but at tag 5 in the request, so code that copies it
		/// must not assume the tag numbers match.
		/// </summary>
		private     gminecar _minecarinfo;
		[ProtoMember(7, IsRequired = false, Name=@"minecarinfo", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValueAttribute(default(gminecar))]
		public gminecar minecarinfo{
			get { return _minecarinfo; }
			set { _minecarinfo = value; }
		}
		private     IExtension extensionObject;
		/// <summary>
		/// Same extension hook as in the other classes; each instance owns its own store.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing){
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
}
