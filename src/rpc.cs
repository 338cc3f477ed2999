namespace rpc
{
	/// <summary>
	/// Request ids sent by the team screen.
	/// </summary>
	public enum rpcfuben
	{
		rpc_csresetfuben = msg_define.MSGID_RESETFUBENREQ,
		rpc_csfubenswap = msg_define.MSGID_SWAPFUBENREQ,
	}

	public enum rpcitempack
	{
		rpc_buyspecialitem = msg_define.MSGID_BUYSPECIALITEMREQ,
	}
}
