namespace net.server
{
	/// <summary>
	/// Request ids sent by the expedition screen.
	/// </summary>
	public enum CS2GMessageType
	{
		CS2G_EXPEDITIONREQ = msg_define.MSGID_EXPEDITIONREQ,
		CS2G_STARTEXPEDITIONREQ = msg_define.MSGID_STARTEXPEDITIONREQ,
		CS2G_ENDEXPEDITIONREQ = msg_define.MSGID_ENDEXPEDITIONREQ,
	}
}
