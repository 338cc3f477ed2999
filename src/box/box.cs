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
		/// Marked required, unlike the other messages here: it is always written, even when 0, and
		/// decoding fails if it is missing.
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
	/// One box entry. Every field is optional and reads as 0 when absent.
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
		
		/// <summary>
		/// 0 when not sent; the unit is not given here.
		/// </summary>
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
}
