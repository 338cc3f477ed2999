namespace mud.network
{
	/// <summary>
	/// Request ids sent by the arena screen.
	/// </summary>
	public enum ProtoIndex
	{
		GARENAINFOREQ = msg_define.MSGID_ARENAINFOREQ,
		REFRESHOPPONENTREQ = msg_define.MSGID_REFRESHOPPONENTREQ,
		ARENAATTACKREQ = msg_define.MSGID_ARENAATTACKREQ,
		ARENARESETREQ = msg_define.MSGID_ARENARESETREQ,
		SETTINGHEROSREQ = msg_define.MSGID_SETTINGHEROSREQ,
		ARENAHISTORYREQ = msg_define.MSGID_ARENAHISTORYREQ,
	}
}
