/*
 * Declares protobuf-net contracts for boxes: getboxinforeq asks for a role's boxes and
 * getboxinforesp returns an error code plus a list of pbox records, while buyboxinforeq and
 * buyboxinforesp carry a purchase and its outcome as heroes, items and a type. The classes hold
 * data only; the ProtoMember tag numbers are the wire contract and must match the peer.
 * getboxinforeq differs from the rest by marking roleid as required.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace box
{
	/// <summary>
	/// 获取箱子信息
	/// </summary>
	[Serializable, ProtoContract(Name="getboxinforeq")]
	public class getboxinforeq : IExtensible
	{
		
		/// <summary>
		/// IsRequired=true with no DefaultValue, so protobuf-net writes roleid on every serialize,
		/// including 0, unlike the optional ints elsewhere that are dropped at zero.
		/// </summary>
		private int _roleid = default(int);
		[ProtoMember(1, IsRequired=true, Name="roleid", DataFormat=DataFormat.TwosComplement)]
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
	/// One box entry inside getboxinforesp.info; its three ints are optional, default to zero and
	/// are left off the wire when zero.
	/// </summary>
	[Serializable, ProtoContract(Name="pbox")]
	public class pbox : IExtensible
	{
		
		private int _type = default(int);
		[ProtoMember(1, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int type
		{
			get
			{
				return this._type;
			}
			set
			{
				this._type = value;
			}
		}
		
		private int _buycount = default(int);
		[ProtoMember(2, IsRequired=false, Name="buycount", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int buycount
		{
			get
			{
				return this._buycount;
			}
			set
			{
				this._buycount = value;
			}
		}
		
		private int _cdtime = default(int);
		[ProtoMember(3, IsRequired=false, Name="cdtime", DataFormat=DataFormat.TwosComplement), DefaultValue(default(int))]
		public int cdtime
		{
			get
			{
				return this._cdtime;
			}
			set
			{
				this._cdtime = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"getboxinforesp")]
	public class getboxinforesp : global::ProtoBuf.IExtensible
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
		/// Repeated pbox at tag 2, created once with no setter, so decoding appends into it and it
		/// is never null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<pbox> _info = new global::System.Collections.Generic.List<pbox>();
		[global::ProtoBuf.ProtoMember(2, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<pbox> info
		{
			get { return _info; }
		}
		/// <summary>
		/// Holds unrecognised fields; created on demand by Extensible.GetExtensionObject only when
		/// createIfMissing is true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"buyboxinforeq")]
	public class buyboxinforeq : global::ProtoBuf.IExtensible
	{
		private int _roleid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private int _type;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// A separate field at tag 3 from type at tag 2; both are omitted at zero, so an unset
		/// oType and an oType of 0 look the same to the receiver.
		/// </summary>
		private int _oType;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"oType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int oType
		{
			get { return _oType; }
			set { _oType = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"buyboxinforesp")]
	public class buyboxinforesp : global::ProtoBuf.IExtensible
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
		/// Heroes (tag 2) and items (tag 3) are independent repeated fields; either may be empty in
		/// a reply, and neither list is ever null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<hero.heroinfo> _hinfo = new global::System.Collections.Generic.List<hero.heroinfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"hinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<hero.heroinfo> hinfo
		{
			get { return _hinfo; }
		}
		private readonly global::System.Collections.Generic.List<itempackage.giteminfo> _iteminfo = new global::System.Collections.Generic.List<itempackage.giteminfo>();
		[global::ProtoBuf.ProtoMember(3, Name=@"iteminfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<itempackage.giteminfo> iteminfo
		{
			get { return _iteminfo; }
		}
		/// <summary>
		/// Tag 4, declared after the two lists; declaration order does not affect encoding.
		/// </summary>
		private int _type;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
