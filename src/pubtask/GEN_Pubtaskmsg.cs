/*
 * Declares the protobuf-net message types for pub tasks: one task record plus request and response
 * pairs for listing, starting and ending tasks. gpubtaskinfo is the shared unit: the list reply
 * holds a list of them, and the start and end replies each carry one. The later classes spell
 * every type with global:: and use DefaultValue in place of DefaultValueAttribute, with the same
 * meaning, since both resolve to one attribute class. Serialization follows the same tag rules as
 * the other message files: defaults are not written, lists are filled in place, and unknown fields
 * go to the extension object.
 */
namespace pubtask{
	using System;
	using System.Collections.Generic;
	using time = System.DateTime;
	using state = System.Int32;
	using ProtoBuf;
	
	/// <summary>
	/// State of one task: its id, an end time, assigned hero ids, a finish count and a success
	/// chance, all optional ints.
	/// </summary>
	[ProtoContract(Name=@"gpubtaskinfo")]
	[System.Serializable]
	public class gpubtaskinfo : IExtensible{
		private     int _taskid;
		[ProtoMember(1, IsRequired = false, Name=@"taskid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int taskid{
			get { return _taskid; }
			set { _taskid = value; }
		}
		/// <summary>
		/// Kept as an int even though the file aliases DateTime as time, so its meaning rests on
		/// the sender; 0 is not written and reads back as 0.
		/// </summary>
		private     int _taskendtime;
		[ProtoMember(2, IsRequired = false, Name=@"taskendtime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int taskendtime{
			get { return _taskendtime; }
			set { _taskendtime = value; }
		}
		/// <summary>
		/// Get-only and never null; decoded hero ids are added to this instance, and none are
		/// written when it is empty.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _heros = new System.Collections.Generic.List<int>();
		[ProtoMember(3, Name=@"heros", DataFormat = DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> heros {
			get { return _heros; }
		}
		private     int _finishcount;
		[ProtoMember(4, IsRequired = false, Name=@"finishcount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int finishcount{
			get { return _finishcount; }
			set { _finishcount = value; }
		}
		/// <summary>
		/// Any int is accepted; nothing here limits it to a range.
		/// </summary>
		private     int _successprob;
		[ProtoMember(5, IsRequired = false, Name=@"successprob", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int successprob{
			get { return _successprob; }
			set { _successprob = value; }
		}
		private     IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing){
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Asks for a role's tasks, and carries nothing but the role id.
	/// </summary>
	[ProtoContract(Name=@"pubtaskinforeq")]
	[System.Serializable]
	public class pubtaskinforeq : IExtensible{
		private     int _roleid;
		[ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private     IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing){
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// The global:: prefixes make each type name resolve from the root namespace, so a local type
	/// called System or ProtoBuf could not capture them.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pubtaskinforesp")]
	public class pubtaskinforesp : global::ProtoBuf.IExtensible
	{
		private int _errorcode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int errorcode
		{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		/// <summary>
		/// Each entry is written as an embedded gpubtaskinfo at tag 2; an empty reply has an empty
		/// list, not null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<gpubtaskinfo> _tasks = new global::System.Collections.Generic.List<gpubtaskinfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"tasks", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<gpubtaskinfo> tasks
		{
			get { return _tasks; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Starts task taskid with the listed heroes; hero ids are repeated ints in non-packed form.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"startpubtaskreq")]
	public class startpubtaskreq : global::ProtoBuf.IExtensible
	{
		private int _roleid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private int _taskid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"taskid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int taskid
		{
			get { return _taskid; }
			set { _taskid = value; }
		}
		private readonly global::System.Collections.Generic.List<int> _heros = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(3, Name=@"heros", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> heros
		{
			get { return _heros; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Reply to the start request: a status, the task id and the task's state after starting.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"startpubtaskresp")]
	public class startpubtaskresp : global::ProtoBuf.IExtensible
	{
		private int _errorcode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int errorcode
		{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		private int _taskid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"taskid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int taskid
		{
			get { return _taskid; }
			set { _taskid = value; }
		}
		/// <summary>
		/// Starts as null, and DefaultValue(null) means a null record is not written, so readers
		/// must handle a reply without taskinfo.
		/// </summary>
		private gpubtaskinfo _taskinfo = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"taskinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public gpubtaskinfo taskinfo
		{
			get { return _taskinfo; }
			set { _taskinfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Ends one task by id for a role; there is no hero list, unlike the start request.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"endpubtaskreq")]
	public class endpubtaskreq : global::ProtoBuf.IExtensible
	{
		private int _roleid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private int _taskid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"taskid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int taskid
		{
			get { return _taskid; }
			set { _taskid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The tag order differs from the start reply: prizes take tag 2 and taskid moves to 3, so the
	/// two replies cannot share a decoder.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"endpubtaskresp")]
	public class endpubtaskresp : global::ProtoBuf.IExtensible
	{
		private int _errorcode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int errorcode
		{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		/// <summary>
		/// Rewards are giteminfo records from the itempackage namespace, added in place as they are
		/// read.
		/// </summary>
		private readonly global::System.Collections.Generic.List<itempackage.giteminfo> _prizes = new global::System.Collections.Generic.List<itempackage.giteminfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"prizes", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<itempackage.giteminfo> prizes
		{
			get { return _prizes; }
		}
		private int _taskid;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"taskid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int taskid
		{
			get { return _taskid; }
			set { _taskid = value; }
		}
		/// <summary>
		/// May be null, as in the start reply; a reader gets null whenever tag 4 is absent.
		/// </summary>
		private gpubtaskinfo _taskinfo = null;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"taskinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public gpubtaskinfo taskinfo
		{
			get { return _taskinfo; }
			set { _taskinfo = value; }
		}
		/// <summary>
		/// Each instance keeps its own store of unknown fields, created lazily when the serializer
		/// asks for it.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
