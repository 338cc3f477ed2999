/*
 * Declares the protobuf-net message contracts for the arena feature: request and reply pairs for
 * reading arena state, refreshing opponents, attacking, resetting and reading battle history, plus
 * the three records those replies carry (garenainfo, garenaopponent, garenahistory). Every request
 * puts a role id at tag 1, and every reply puts an error code at tag 1 and the role id at tag 2.
 * The classes hold no logic; protobuf-net reads and writes them by the ProtoMember tag numbers, so
 * those tags, not declaration order or property names, must match the peer's schema. Each class
 * keeps fields it does not recognise in an extension object, so they survive a read followed by a
 * rewrite.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace arena
{
	/// <summary>
	/// One challenge candidate, combining the opponent's base role info, their rank and the heroes
	/// they field; refreshopponentresp returns a list of these.
	/// </summary>
	[Serializable, ProtoContract(Name="garenaopponent")]
	public class garenaopponent : IExtensible
	{
		/// <summary>
		/// Repeated field at tag 2. The list is created once and exposed without a setter, so
		/// protobuf-net appends decoded heroes into this same instance; it is never null, only
		/// empty when no heroes arrived.
		/// </summary>
		private readonly List<global::hero.heroinfo> _heros = new List<global::hero.heroinfo>();
		[ProtoMember(2, Name="heros", DataFormat=DataFormat.Default)]
		public List<global::hero.heroinfo> heros
		{
			get
			{
				return this._heros;
			}
		}
		
		/// <summary>
		/// Optional sub-message that stays null when tag 1 is absent from the wire, so readers must
		/// null-check it before reading fields.
		/// </summary>
		private login.rolebaseinfo _baseinfo = default(login.rolebaseinfo);
		[ProtoMember(1, IsRequired=false, Name="baseinfo", DataFormat=DataFormat.Default), DefaultValue(null)]
		public login.rolebaseinfo baseinfo
		{
			get
			{
				return this._baseinfo;
			}
			set
			{
				this._baseinfo = value;
			}
		}
		
		/// <summary>
		/// With DefaultValue(0) and IsRequired=false, a rank of zero is not written and a missing
		/// rank reads back as zero, so an explicit 0 cannot be told apart from an unset field.
		/// </summary>
		private int _rank = default(int);
		/// <summary>
		/// TwosComplement is plain varint encoding: a rank such as 5 takes one byte and 300 takes
		/// two, but any negative value is sign-extended and takes ten bytes.
		/// </summary>
		[ProtoMember(3, IsRequired=false, Name="rank", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int rank
		{
			get
			{
				return this._rank;
			}
			set
			{
				this._rank = value;
			}
		}
		/// <summary>
		/// Stores unknown fields met while decoding; Extensible.GetExtensionObject creates it on
		/// first use only when createIfMissing is true, otherwise it can stay null.
		/// </summary>
		private IExtension extensionObject;
		/// <summary>
		/// Explicit interface implementation, reached through IExtensible by protobuf-net rather
		/// than by normal property access.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// The player's own arena state, shared by arenainforesp (tag 4), arenaattackresp (tag 6) and
	/// arenaresetresp (tag 4), so all three replies deliver it in the same shape.
	/// </summary>
	[Serializable, ProtoContract(Name="garenainfo")]
	public class garenainfo : IExtensible
	{
		
		/// <summary>
		/// All five counters here are optional ints defaulting to zero; a zero value is left off
		/// the wire and a missing field decodes as zero.
		/// </summary>
		private int _resetcount = default(int);
		[ProtoMember(1, IsRequired=false, Name="resetcount", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int resetcount
		{
			get
			{
				return this._resetcount;
			}
			set
			{
				this._resetcount = value;
			}
		}
		
		private int _attackcount = default(int);
		[ProtoMember(2, IsRequired=false, Name="attackcount", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int attackcount
		{
			get
			{
				return this._attackcount;
			}
			set
			{
				this._attackcount = value;
			}
		}
		
		private int _restseconds = default(int);
		[ProtoMember(3, IsRequired=false, Name="restseconds", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int restseconds
		{
			get
			{
				return this._restseconds;
			}
			set
			{
				this._restseconds = value;
			}
		}
		
		/// <summary>
		/// Tag 4 holds rank and tag 5 holds historyrank; they are independent fields, so a message
		/// can carry one without the other.
		/// </summary>
		private int _rank = default(int);
		[ProtoMember(4, IsRequired=false, Name="rank", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int rank
		{
			get
			{
				return this._rank;
			}
			set
			{
				this._rank = value;
			}
		}
		
		private int _historyrank = default(int);
		[ProtoMember(5, IsRequired=false, Name="historyrank", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int historyrank
		{
			get
			{
				return this._historyrank;
			}
			set
			{
				this._historyrank = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// One past battle entry as listed by arenahistoryresp, holding both sides' ranks, the
	/// opponent's base info, two flags and a time value.
	/// </summary>
	[Serializable, ProtoContract(Name="garenahistory")]
	public class garenahistory : IExtensible
	{
		
		private int _rolerank = default(int);
		[ProtoMember(1, IsRequired=false, Name="rolerank", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int rolerank
		{
			get
			{
				return this._rolerank;
			}
			set
			{
				this._rolerank = value;
			}
		}
		
		/// <summary>
		/// Null unless tag 2 is present, same as baseinfo in garenaopponent.
		/// </summary>
		private login.rolebaseinfo _opponentinfo = default(login.rolebaseinfo);
		[ProtoMember(2, IsRequired=false, Name="opponentinfo", DataFormat=DataFormat.Default), DefaultValue(null)]
		public login.rolebaseinfo opponentinfo
		{
			get
			{
				return this._opponentinfo;
			}
			set
			{
				this._opponentinfo = value;
			}
		}
		
		private int _opponentrank = default(int);
		[ProtoMember(3, IsRequired=false, Name="opponentrank", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int opponentrank
		{
			get
			{
				return this._opponentrank;
			}
			set
			{
				this._opponentrank = value;
			}
		}
		
		/// <summary>
		/// Bools with DefaultValue(false) are written only when true; an absent flag decodes as
		/// false, so false and missing look the same.
		/// </summary>
		private bool _bSuccess = false;
		[ProtoMember(4, IsRequired=false, Name="bSuccess", DataFormat=DataFormat.Default), DefaultValue(false)]
		public bool bSuccess
		{
			get
			{
				return this._bSuccess;
			}
			set
			{
				this._bSuccess = value;
			}
		}
		
		private bool _bAttacker = false;
		[ProtoMember(5, IsRequired=false, Name="bAttacker", DataFormat=DataFormat.Default), DefaultValue(false)]
		public bool bAttacker
		{
			get
			{
				return this._bAttacker;
			}
			set
			{
				this._bAttacker = value;
			}
		}
		
		private int _battletime = default(int);
		[ProtoMember(6, IsRequired=false, Name="battletime", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int battletime
		{
			get
			{
				return this._battletime;
			}
			set
			{
				this._battletime = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// 获取竞技场信息
	/// </summary>
	[Serializable, ProtoContract(Name="arenainforeq")]
	public class arenainforeq : IExtensible
	{
		
		/// <summary>
		/// The role whose arena state is requested; because of DefaultValue(0), a roleid of 0 is
		/// omitted entirely rather than sent as zero.
		/// </summary>
		private int _roleid = default(int);
		[ProtoMember(1, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int roleid
		{
			get
			{
				return this._roleid;
			}
			set
			{
				this._roleid = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// 获取竞技场信息回复
	/// </summary>
	[Serializable, ProtoContract(Name="arenainforesp")]
	public class arenainforesp : IExtensible
	{
		/// <summary>
		/// Repeated int at tag 3 with no IsPacked setting, so each value goes out as its own tagged
		/// varint rather than one packed block; the read-only list is never null.
		/// </summary>
		private readonly List<int> _herotypes = new List<int>();
		[ProtoMember(3, Name="herotypes", DataFormat=DataFormat.TwosComplement)]
		public List<int> herotypes
		{
			get
			{
				return this._herotypes;
			}
		}
		
		/// <summary>
		/// Tag 1 even though it is declared after herotypes at tag 3; declaration order has no
		/// effect on the wire, only the tag number does.
		/// </summary>
		private int _errorcode = default(int);
		[ProtoMember(1, IsRequired=false, Name="errorcode", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int errorcode
		{
			get
			{
				return this._errorcode;
			}
			set
			{
				this._errorcode = value;
			}
		}
		
		private int _roleid = default(int);
		[ProtoMember(2, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int roleid
		{
			get
			{
				return this._roleid;
			}
			set
			{
				this._roleid = value;
			}
		}
		
		/// <summary>
		/// Null unless the reply carries tag 4, so callers must check it before touching rank or
		/// counters.
		/// </summary>
		private garenainfo _arenainfo = default(garenainfo);
		[ProtoMember(4, IsRequired=false, Name="arenainfo", DataFormat=DataFormat.Default), DefaultValue(null)]
		public garenainfo arenainfo
		{
			get
			{
				return this._arenainfo;
			}
			set
			{
				this._arenainfo = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// 刷新挑战对手
	/// </summary>
	[Serializable, ProtoContract(Name="refreshopponentreq")]
	public class refreshopponentreq : IExtensible
	{
		
		/// <summary>
		/// Only field of the refresh request; the opponents come back in
		/// refreshopponentresp.opponents.
		/// </summary>
		private int _roleid = default(int);
		[ProtoMember(1, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int roleid
		{
			get
			{
				return this._roleid;
			}
			set
			{
				this._roleid = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// 刷新挑战对手回复
	/// </summary>
	[Serializable, ProtoContract(Name="refreshopponentresp")]
	public class refreshopponentresp : IExtensible
	{
		/// <summary>
		/// Repeated garenaopponent at tag 3; protobuf-net keeps the wire order of repeated
		/// elements, and the list is empty, not null, when none arrive.
		/// </summary>
		private readonly List<garenaopponent> _opponents = new List<garenaopponent>();
		[ProtoMember(3, Name="opponents", DataFormat=DataFormat.Default)]
		public List<garenaopponent> opponents
		{
			get
			{
				return this._opponents;
			}
		}
		
		private int _errorcode = default(int);
		[ProtoMember(1, IsRequired=false, Name="errorcode", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int errorcode
		{
			get
			{
				return this._errorcode;
			}
			set
			{
				this._errorcode = value;
			}
		}
		
		private int _roleid = default(int);
		[ProtoMember(2, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int roleid
		{
			get
			{
				return this._roleid;
			}
			set
			{
				this._roleid = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// 攻击
	/// </summary>
	[Serializable, ProtoContract(Name="arenaattackreq")]
	public class arenaattackreq : IExtensible
	{
		
		/// <summary>
		/// Identifies the attacking role; opponentroleid and opponentrank at tags 2 and 3 name the
		/// target.
		/// </summary>
		private int _roleid = default(int);
		[ProtoMember(1, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int roleid
		{
			get
			{
				return this._roleid;
			}
			set
			{
				this._roleid = value;
			}
		}
		
		private int _opponentroleid = default(int);
		[ProtoMember(2, IsRequired=false, Name="opponentroleid", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int opponentroleid
		{
			get
			{
				return this._opponentroleid;
			}
			set
			{
				this._opponentroleid = value;
			}
		}
		
		private int _opponentrank = default(int);
		[ProtoMember(3, IsRequired=false, Name="opponentrank", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int opponentrank
		{
			get
			{
				return this._opponentrank;
			}
			set
			{
				this._opponentrank = value;
			}
		}
		
		/// <summary>
		/// Integer code with no named values here; like the other optional ints, a zero operatetype
		/// is not sent, so the receiver sees 0 for both an explicit 0 and an unset field.
		/// </summary>
		private int _operatetype = default(int);
		[ProtoMember(4, IsRequired=false, Name="operatetype", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int operatetype
		{
			get
			{
				return this._operatetype;
			}
			set
			{
				this._operatetype = value;
			}
		}
		
		/// <summary>
		/// The request itself carries a result flag at tag 5; false is omitted on the wire.
		/// </summary>
		private bool _result = default(bool);
		[ProtoMember(5, IsRequired=false, Name="result", DataFormat=DataFormat.Default), DefaultValue(false)]
		public bool result
		{
			get
			{
				return this._result;
			}
			set
			{
				this._result = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// 攻击回复
	/// </summary>
	[Serializable, ProtoContract(Name="arenaattackresp")]
	public class arenaattackresp : IExtensible
	{
		
		/// <summary>
		/// The reply repeats the request's fields one tag higher because errorcode takes tag 1
		/// (roleid 1 to 2, opponentroleid 2 to 3, opponentrank 3 to 4, operatetype 4 to 5), and
		/// result moves from 5 to 7 after arenainfo at 6; code copying between the two types must
		/// match by name, not by tag.
		/// </summary>
		private int _errorcode = default(int);
		[ProtoMember(1, IsRequired=false, Name="errorcode", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int errorcode
		{
			get
			{
				return this._errorcode;
			}
			set
			{
				this._errorcode = value;
			}
		}
		
		private int _roleid = default(int);
		[ProtoMember(2, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int roleid
		{
			get
			{
				return this._roleid;
			}
			set
			{
				this._roleid = value;
			}
		}
		
		private int _opponentroleid = default(int);
		[ProtoMember(3, IsRequired=false, Name="opponentroleid", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int opponentroleid
		{
			get
			{
				return this._opponentroleid;
			}
			set
			{
				this._opponentroleid = value;
			}
		}
		
		private int _opponentrank = default(int);
		[ProtoMember(4, IsRequired=false, Name="opponentrank", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int opponentrank
		{
			get
			{
				return this._opponentrank;
			}
			set
			{
				this._opponentrank = value;
			}
		}
		
		private int _operatetype = default(int);
		[ProtoMember(5, IsRequired=false, Name="operatetype", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int operatetype
		{
			get
			{
				return this._operatetype;
			}
			set
			{
				this._operatetype = value;
			}
		}
		
		/// <summary>
		/// Null unless tag 6 is present on the wire.
		/// </summary>
		private garenainfo _arenainfo = default(garenainfo);
		[ProtoMember(6, IsRequired=false, Name="arenainfo", DataFormat=DataFormat.Default), DefaultValue(null)]
		public garenainfo arenainfo
		{
			get
			{
				return this._arenainfo;
			}
			set
			{
				this._arenainfo = value;
			}
		}
		
		private bool _result = default(bool);
		[ProtoMember(7, IsRequired=false, Name="result", DataFormat=DataFormat.Default), DefaultValue(false)]
		public bool result
		{
			get
			{
				return this._result;
			}
			set
			{
				this._result = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// 重置
	/// </summary>
	[Serializable, ProtoContract(Name="arenaresetreq")]
	public class arenaresetreq : IExtensible
	{
		
		/// <summary>
		/// Reset request: role id at tag 1 and an operatetype code at tag 2, which arenaresetresp
		/// carries back at tag 3 alongside the updated garenainfo at tag 4.
		/// </summary>
		private int _roleid = default(int);
		[ProtoMember(1, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int roleid
		{
			get
			{
				return this._roleid;
			}
			set
			{
				this._roleid = value;
			}
		}
		
		private int _operatetype = default(int);
		[ProtoMember(2, IsRequired=false, Name="operatetype", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int operatetype
		{
			get
			{
				return this._operatetype;
			}
			set
			{
				this._operatetype = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// 重置回复
	/// </summary>
	[Serializable, ProtoContract(Name="arenaresetresp")]
	public class arenaresetresp : IExtensible
	{
		
		private int _errorcode = default(int);
		[ProtoMember(1, IsRequired=false, Name="errorcode", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int errorcode
		{
			get
			{
				return this._errorcode;
			}
			set
			{
				this._errorcode = value;
			}
		}
		
		private int _roleid = default(int);
		[ProtoMember(2, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int roleid
		{
			get
			{
				return this._roleid;
			}
			set
			{
				this._roleid = value;
			}
		}
		
		private int _operatetype = default(int);
		[ProtoMember(3, IsRequired=false, Name="operatetype", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int operatetype
		{
			get
			{
				return this._operatetype;
			}
			set
			{
				this._operatetype = value;
			}
		}
		
		/// <summary>
		/// Null unless tag 4 is present; callers must check before use.
		/// </summary>
		private garenainfo _arenainfo = default(garenainfo);
		[ProtoMember(4, IsRequired=false, Name="arenainfo", DataFormat=DataFormat.Default), DefaultValue(null)]
		public garenainfo arenainfo
		{
			get
			{
				return this._arenainfo;
			}
			set
			{
				this._arenainfo = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// 获取历史记录
	/// </summary>
	[Serializable, ProtoContract(Name="arenahistoryreq")]
	public class arenahistoryreq : IExtensible
	{
		
		/// <summary>
		/// Only field of the history request; the entries come back in arenahistoryresp.historys.
		/// </summary>
		private int _roleid = default(int);
		[ProtoMember(1, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int roleid
		{
			get
			{
				return this._roleid;
			}
			set
			{
				this._roleid = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// 获取历史记录回复
	/// </summary>
	[Serializable, ProtoContract(Name="arenahistoryresp")]
	public class arenahistoryresp : IExtensible
	{
		/// <summary>
		/// Repeated garenahistory at tag 3, kept in wire order; read-only, so decoding appends to
		/// this instance and it is never null.
		/// </summary>
		private readonly List<garenahistory> _historys = new List<garenahistory>();
		[ProtoMember(3, Name="historys", DataFormat=DataFormat.Default)]
		public List<garenahistory> historys
		{
			get
			{
				return this._historys;
			}
		}
		
		private int _errorcode = default(int);
		[ProtoMember(1, IsRequired=false, Name="errorcode", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int errorcode
		{
			get
			{
				return this._errorcode;
			}
			set
			{
				this._errorcode = value;
			}
		}
		
		private int _roleid = default(int);
		[ProtoMember(2, IsRequired=false, Name="roleid", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int roleid
		{
			get
			{
				return this._roleid;
			}
			set
			{
				this._roleid = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
