/*
 * Defines protobuf-net message contracts in four namespaces: signup prizes, tasks, the td start
 * and end exchange, and a test group with the hero change messages. Each class maps properties to
 * wire tags through ProtoMember, and only the tag numbers and data formats reach the bytes, so
 * renaming a property or its Name text leaves the encoding intact while renumbering a tag breaks
 * peers built from the old numbers. Messages nest: signupinforesp holds gsignupprize entries that
 * hold itempackage.giteminfo items, taskinforesp and taskprizeresp hold gtaskinfo, and b_tests
 * holds b_test. No class has logic beyond field storage, and each keeps an extension slot so that
 * fields unknown to this build survive a decode and re-encode.
 */
using System;
using System.Collections.Generic;
using itempackage;

namespace signup
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"signupinforesp")]
    public partial class signupinforesp : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds four int scalars, a flag and two gsignupprize lists. The scalars carry
        /// DefaultValue attributes, so a message whose scalars are all zero or false and whose
        /// lists are empty encodes to zero bytes, and decoding an empty payload gives back exactly
        /// that state.
        /// </summary>
        public signupinforesp() {
}
		
		private int _errorcode;
		/// <summary>
		/// TwosComplement writes a plain varint. A zero is skipped because it equals the
		/// DefaultValue, 3 takes one byte after the tag byte, and a negative value such as -1 is
		/// sign-extended to 64 bits and takes ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int errorcode
		{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		private int _roleid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private int _month;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"month", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int month
		{
			get { return _month; }
			set { _month = value; }
		}
		private int _days;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int days
		{
			get { return _days; }
			set { _days = value; }
		}
		/// <summary>
		/// The list has no setter, so protobuf-net appends decoded entries to this existing
		/// instance. Deserializing into an object that already holds entries adds to them instead
		/// of replacing them. Each element is written as its own length-prefixed tag 6 record.
		/// </summary>
		private readonly global::System.Collections.Generic.List<gsignupprize> _signups = new global::System.Collections.Generic.List<gsignupprize>();
		[global::ProtoBuf.ProtoMember(6, Name=@"signups", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<gsignupprize> signups
		{
			get { return _signups; }
		}
		
		private bool _hasfree;
		/// <summary>
		/// Declared after tag 6 but numbered 5. protobuf-net writes members in ascending tag order,
		/// so hasfree precedes signups on the wire and the declaration order has no effect on the
		/// bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"hasfree", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(bool))]
		public bool hasfree
		{
			get { return _hasfree; }
			set { _hasfree = value; }
		}
		/// <summary>
		/// A second gsignupprize list that differs from signups only by tag 7. Moving an element
		/// between the two lists changes the tag it is written under, not the bytes of the element
		/// itself.
		/// </summary>
		private readonly global::System.Collections.Generic.List<gsignupprize> _cumulativeprizes = new global::System.Collections.Generic.List<gsignupprize>();
		[global::ProtoBuf.ProtoMember(7, Name=@"cumulativeprizes", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<gsignupprize> cumulativeprizes
		{
			get { return _cumulativeprizes; }
		}
		
		/// <summary>
		/// Stores tags that match no member here. Extensible.GetExtensionObject creates the storage
		/// only when createIfMissing is true, so an instance that never met an unknown tag keeps
		/// this field null.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Implemented explicitly, so it is reachable only through an IExtensible reference.
		/// protobuf-net calls it while reading to keep unknown tags and while writing to emit them
		/// again.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"getsignupprizereq")]
    public partial class getsignupprizereq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Three int fields at tags 1 to 3. A request with roleid, type and days all zero encodes
        /// to an empty payload, and the receiver decodes that to the same zeros, so a zero value
        /// cannot be told apart from an absent one.
        /// </summary>
        public getsignupprizereq() {
}
		
		private int _roleid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private int _type;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _days;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int days
		{
			get { return _days; }
			set { _days = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"getsignupprizeresp")]
    public partial class getsignupprizeresp : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Has the same roleid, type and days properties as getsignupprizereq, but at tags 2 to 4,
        /// one higher than in the request, because errorcode takes tag 1. Raw bytes of one message
        /// therefore do not line up with the fields of the other.
        /// </summary>
        public getsignupprizeresp() {
}
		
		private int _errorcode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int errorcode
		{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		private int _roleid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private int _type;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _days;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int days
		{
			get { return _days; }
			set { _days = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
    
    /// <summary>
    /// Not partial and has no explicit constructor, unlike the classes above, so it has no other
    /// parts. Its DefaultValue sits on a separate attribute line but has the same effect: roleid is
    /// left off the wire when it is zero.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"signupinforeq")]
    public class signupinforeq : global::ProtoBuf.IExtensible
    {
        private int _roleid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleid
        {
            get { return _roleid; }
            set { _roleid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Element type of both signupinforesp lists. Its prizes hold itempackage.giteminfo values,
    /// whose own encoding is defined in that namespace.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"gsignupprize")]
    public class gsignupprize : global::ProtoBuf.IExtensible
    {
        private int _days;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int days
        {
            get { return _days; }
            set { _days = value; }
        }
        private int _status;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Nested repeated message. Each giteminfo is written as a tag 3 length-prefixed record
        /// inside this element's own length-prefixed record, so the outer length grows with every
        /// item added. Decoding appends to this readonly list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<itempackage.giteminfo> _prizes = new global::System.Collections.Generic.List<itempackage.giteminfo>();
        [global::ProtoBuf.ProtoMember(3, Name=@"prizes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<itempackage.giteminfo> prizes
        {
            get { return _prizes; }
        }
        private bool _vipdouble;
        /// <summary>
        /// A true value is written as varint 1 after the tag. A false value matches the default and
        /// is omitted, so a decoded gsignupprize without tag 4 reads as false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"vipdouble", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool vipdouble
        {
            get { return _vipdouble; }
            set { _vipdouble = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

namespace task
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"gtaskinfo")]
    public partial class gtaskinfo : global::ProtoBuf.IExtensible
  { 
		/// <summary>
		/// State of one task, carried as list entries in taskinforesp.tasks and as the single task
		/// in taskprizeresp. After decoding, a taskid of 0 cannot be told apart from a missing
		/// taskid.
		/// </summary>
		public gtaskinfo() {
}
		
		private int _taskid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"taskid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int taskid
		{
			get { return _taskid; }
			set { _taskid = value; }
		}
		private int _finishcount;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"finishcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int finishcount
		{
			get { return _finishcount; }
			set { _finishcount = value; }
		}
		private int _taskstatus;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"taskstatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int taskstatus
		{
			get { return _taskstatus; }
			set { _taskstatus = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"taskinforeq")]
    public partial class taskinforeq : global::ProtoBuf.IExtensible
  { 
		/// <summary>
		/// The two bool flags use tags 2 and 3. When both flags are false, only roleid is written,
		/// and nothing at all is written when roleid is also zero.
		/// </summary>
		public taskinforeq() {
}
		
		private int _roleid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private bool _bachievement;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"bachievement", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(bool))]
		public bool bachievement
		{
			get { return _bachievement; }
			set { _bachievement = value; }
		}
		private bool _ball;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ball", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(bool))]
		public bool ball
		{
			get { return _ball; }
			set { _ball = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"taskinforesp")]
    public partial class taskinforesp : global::ProtoBuf.IExtensible
  { 
		/// <summary>
		/// Carries the two taskinforeq flags at tags 3 and 4, after errorcode and roleid. The Name
		/// text of the first flag differs in letter case from the request; Name affects only
		/// generated schemas, not the bytes.
		/// </summary>
		public taskinforesp() {
}
		
		private int _errorcode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int errorcode
		{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		private int _roleid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private bool _bAchievement;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bAchievement", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(bool))]
		public bool bAchievement
		{
			get { return _bAchievement; }
			set { _bAchievement = value; }
		}
		private bool _ball;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ball", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(bool))]
		public bool ball
		{
			get { return _ball; }
			set { _ball = value; }
		}
		/// <summary>
		/// Repeated gtaskinfo at tag 5. An empty list writes nothing. Because the field is
		/// initialised here, a decoded response without tag 5 leaves the list empty rather than
		/// null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<gtaskinfo> _tasks = new global::System.Collections.Generic.List<gtaskinfo>();
		[global::ProtoBuf.ProtoMember(5, Name=@"tasks", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<gtaskinfo> tasks
		{
			get { return _tasks; }
		}
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"taskprizereq")]
    public partial class taskprizereq : global::ProtoBuf.IExtensible
  { 
		/// <summary>
		/// Names a role and a task with two int tags. Both default to zero and are omitted when
		/// zero.
		/// </summary>
		public taskprizereq() {
}
		
		private int _roleid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private int _taskid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"taskid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int taskid
		{
			get { return _taskid; }
			set { _taskid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"taskprizeresp")]
    public partial class taskprizeresp : global::ProtoBuf.IExtensible
  { 
		public taskprizeresp() {
}
		
		private int _errorcode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int errorcode
		{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		private int _roleid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private int _taskid;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"taskid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int taskid
		{
			get { return _taskid; }
			set { _taskid = value; }
		}
		/// <summary>
		/// Starts null, and DefaultValue(null) lets protobuf-net skip it while it is null. A
		/// response decoded without tag 4 leaves task null, so readers must check it before use.
		/// When present, the gtaskinfo fields are nested inside a tag 4 length-prefixed record.
		/// </summary>
		private gtaskinfo _task = null;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"task", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(null)]
		public gtaskinfo task
		{
			get { return _task; }
			set { _task = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
    
}

namespace td
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"tdinforeq")]
    public partial class tdinforeq : global::ProtoBuf.IExtensible
  { 
		/// <summary>
		/// Carries only roleid. With roleid at zero it serialises to zero bytes.
		/// </summary>
		public tdinforeq() {
}
		
		private int _roleid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"tdinforesp")]
    public partial class tdinforesp : global::ProtoBuf.IExtensible
  { 
		public tdinforesp() {
}
		
		private int _errorcode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int errorcode
		{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		private int _roleid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private int _resttimes;
		/// <summary>
		/// Small non-negative counts cost one byte after the tag, and zero costs nothing. A
		/// negative count would take ten bytes because TwosComplement sign-extends it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"resttimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int resttimes
		{
			get { return _resttimes; }
			set { _resttimes = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"starttdreq")]
    public partial class starttdreq : global::ProtoBuf.IExtensible
  { 
		public starttdreq() {
}
		
		private int _roleid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private int _fubenid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fubenid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int fubenid
		{
			get { return _fubenid; }
			set { _fubenid = value; }
		}
		/// <summary>
		/// A List&lt;int&gt; with TwosComplement and no packing option, so each id is written as
		/// its own tag 3 varint. For example, ids 1, 2 and 3 cost six bytes: one tag byte and one
		/// value byte each. Decoding appends to this readonly list.
		/// </summary>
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
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"starttdresp")]
    public partial class starttdresp : global::ProtoBuf.IExtensible
  { 
		public starttdresp() {
}
		
		private int _errorcode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int errorcode
		{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		private int _roleid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private int _fubenid;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fubenid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int fubenid
		{
			get { return _fubenid; }
			set { _fubenid = value; }
		}
		private readonly global::System.Collections.Generic.List<global::itempackage.giteminfo> _prizes = new global::System.Collections.Generic.List<global::itempackage.giteminfo>();
		[global::ProtoBuf.ProtoMember(4, Name=@"prizes", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::itempackage.giteminfo> prizes
		{
			get { return _prizes; }
		}
		
		/// <summary>
		/// endtdreq also has a key, at tag 4 instead of 5. Tags are local to each message, so the
		/// two fields correspond only by property, not by wire position.
		/// </summary>
		private int _key;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int key
		{
			get { return _key; }
			set { _key = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"endtdreq")]
    public partial class endtdreq : global::ProtoBuf.IExtensible
  { 
		public endtdreq() {
}
		
		private int _roleid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private int _fubenid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fubenid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int fubenid
		{
			get { return _fubenid; }
			set { _fubenid = value; }
		}
		private bool _result;
		/// <summary>
		/// A false result is the default and is not written, so a decoded endtdreq with no tag 3
		/// reads as false.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(bool))]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		private int _key;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int key
		{
			get { return _key; }
			set { _key = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"endtdresp")]
    public partial class endtdresp : global::ProtoBuf.IExtensible
  { 
		public endtdresp() {
}
		
		private int _errorcode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int errorcode
		{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		private int _roleid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private int _fubenid;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fubenid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int fubenid
		{
			get { return _fubenid; }
			set { _fubenid = value; }
		}
		private bool _result;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(bool))]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// Same giteminfo list shape as in starttdresp, but at tag 5 instead of 4.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::itempackage.giteminfo> _prizes = new global::System.Collections.Generic.List<global::itempackage.giteminfo>();
		[global::ProtoBuf.ProtoMember(5, Name=@"prizes", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::itempackage.giteminfo> prizes
		{
			get { return _prizes; }
		}
		
		private int _exp;
		/// <summary>
		/// The int exp at tag 6 comes after the prize list, both in the declaration and on the
		/// wire, because its tag is higher.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
    
}

namespace test
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"table_test")]
    public partial class table_test : global::ProtoBuf.IExtensible
  { 
		/// <summary>
		/// Field a is IsRequired and has no DefaultValue, so protobuf-net writes it even when it is
		/// zero. With a = 0, b = 0 and c = "", the payload is the two bytes 08 00: the tag 1 varint
		/// key followed by the value 0.
		/// </summary>
		public table_test() {}
		
		private int _a;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"a", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int a
		{
			get { return _a; }
			set { _a = value; }
		}
		private long _b;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"b", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(long))]
		public long b
		{
			get { return _b; }
			set { _b = value; }
		}
		/// <summary>
		/// Initialised to the same empty string that DefaultValue names. A new instance and one
		/// decoded without tag 3 therefore agree, and an empty string is not written.
		/// </summary>
		private string _c = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"c", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute("")]
		public string c
		{
			get { return _c; }
			set { _c = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"b_test")]
    public partial class b_test : global::ProtoBuf.IExtensible
  { 
		/// <summary>
		/// The two required ints, a at tag 1 and d at tag 4, are written on every encode, and the
		/// other fields drop out at their defaults. With a = 5, d = 0 and the rest at defaults, the
		/// bytes are 08 05 20 00.
		/// </summary>
		public b_test() {}
		
		private int _a;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"a", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int a
		{
			get { return _a; }
			set { _a = value; }
		}
		private long _b;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"b", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(long))]
		public long b
		{
			get { return _b; }
			set { _b = value; }
		}
		private int _c;
		/// <summary>
		/// Unlike table_test, c here is an int, so tag 3 carries a varint in this message and a
		/// length-prefixed string in table_test.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"c", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int c
		{
			get { return _c; }
			set { _c = value; }
		}
		private int _d;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"d", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int d
		{
			get { return _d; }
			set { _d = value; }
		}
		private long _e;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"e", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(long))]
		public long e
		{
			get { return _e; }
			set { _e = value; }
		}
		private string _f = "";
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"f", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute("")]
		public string f
		{
			get { return _f; }
			set { _f = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"b_tests")]
    public partial class b_tests : global::ProtoBuf.IExtensible
  { 
		/// <summary>
		/// Wraps a repeated b_test at tag 1. Each element is length-prefixed, and its bytes include
		/// its a and d fields even when they are zero.
		/// </summary>
		public b_tests() {}
		
		private readonly global::System.Collections.Generic.List<b_test> _ts = new global::System.Collections.Generic.List<b_test>();
		[global::ProtoBuf.ProtoMember(1, Name=@"ts", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<b_test> ts
		{
			get { return _ts; }
		}
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"herochangereq")]
    public partial class herochangereq : global::ProtoBuf.IExtensible
  { 
		/// <summary>
		/// Four int fields at tags 2 to 5 follow roleid. Each one is skipped when it is zero, so
		/// only non-zero values cost bytes.
		/// </summary>
		public herochangereq() {
}
		
		private int _roleid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private int _herotype;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"herotype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int herotype
		{
			get { return _herotype; }
			set { _herotype = value; }
		}
		private int _heroexp;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"heroexp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int heroexp
		{
			get { return _heroexp; }
			set { _heroexp = value; }
		}
		private int _herostar;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"herostar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int herostar
		{
			get { return _herostar; }
			set { _herostar = value; }
		}
		private int _herostage;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"herostage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int herostage
		{
			get { return _herostage; }
			set { _herostage = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"herochangeresp")]
    public partial class herochangeresp : global::ProtoBuf.IExtensible
  { 
		/// <summary>
		/// Holds only errorcode. A zero errorcode encodes to an empty message, which still decodes
		/// to a herochangeresp with errorcode 0.
		/// </summary>
		public herochangeresp() {
}
		
		private int _errorcode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int errorcode
		{
			get { return _errorcode; }
			set { _errorcode = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
    
}
