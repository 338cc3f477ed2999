/*
 * Handles server replies and notifications in the game client: RegisterMessage clears MessageMap
 * and binds each eMsgOperate code, cast to int, to one handler object derived from Message<T>.
 * Each handler's OnMessage casts the incoming ProtoBuf message to its own type. Responses with an
 * error code check it against EC_Success; on failure they log the code in hexadecimal, show the
 * text from ConfigFunction.getErrorCode if that text is non-empty, and stop. Otherwise they push
 * the data into GameInfo, ui_info_manager or a UI singleton. The account check and register
 * handlers store uin and key and then send a login request; the login handler sets up session
 * state, starts the heartbeat and reports the role to UCGameSdk.
 */
using System.Collections.Generic;
using LitJson;


public static class MessageRegister 
{
	/// <summary>
	/// Clearing first means a second call rebuilds the table from scratch rather than adding to
	/// what an earlier call left. Each line creates one handler instance per code, so a handler's
	/// fields and callbacks are shared by every message with that code.
	/// </summary>
	public static void RegisterMessage()
	{
		MessageMap.Clear();
		MessageMap.RegisterMessage((int)eMsgOperate.OP_CheckAccount_EQU, new oncheckaccountresp());
		MessageMap.RegisterMessage((int)eMsgOperate.OP_Register_EQU, new onregisterresp());
		MessageMap.RegisterMessage((int)eMsgOperate.OP_Login_EQU, new onloginresp());
		MessageMap.RegisterMessage((int)eMsgOperate.OP_Logout_EQU, new onlogoutresp());
		MessageMap.RegisterMessage((int)eMsgOperate.OP_ReconnectGame_EQU, new onreconnectgameresp());
		MessageMap.RegisterMessage((int)eMsgOperate.OP_CreateRole_EQU, new oncreateroleresp());
		MessageMap.RegisterMessage((int)eMsgOperate.OP_ServerOfflineNoti_EQU, new onserverofflinenoti());
		MessageMap.RegisterMessage((int)eMsgOperate.OP_MultiLoginNoti_EQU, new onmultiloginnoti());
		MessageMap.RegisterMessage((int)eMsgOperate.OP_HeroInfoResp_EQU, new onheroinforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_PackageInfoResp_EQU, new onpackageinforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_ActiveHeroItemResp_EQU, new onactiveheroitemresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_UpHeroStageResp_EQU, new onupherostageresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_UpHeroStarResp_EQU, new onupherostarresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_UpHeroSkillResp_EQU, new onupheroskillresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_ShopInfoResp_EQU, new onshopinforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_ShopBuyItemResp_EQU, new onshopbuyitemresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_MysteryShopNoti_EQU, new onmysteryshopnoti());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_RefineHeroResp_EQU, new onrefineheroresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_SaveRefineResp_EQU, new onsaverefineresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_FubenInfoResp_EQU, new onfubeninforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_GetBoxInfoResp_EQU, new ongetboxinforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_BuyBoxInfoResp_EQU, new onbuyboxinforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_StartBattleResp_EQU, new onstartbattleresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_EndBattleResp_EQU, new onendbattleresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_EnergyInfoResp_EQU, new onenergyinforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_EnergyInfoNoti_EQU, new onenergyinfonoti());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_ItemInfoNoti_EQU, new oniteminfonoti());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_CompositionResp_EQU, new oncompositionresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_HeroExpChangeNoti_EQU, new onheroexpchangenoti());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_PlayerExpChangeNoti_EQU, new onplayerexpchangenoti());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_MailInfoResp_EQU, new onmailinforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_MailOperateResp_EQU, new onmailoperateresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_MailInfoNoti_EQU, new onmailinfonoti());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_RuneOperateResp_EQU, new onruneoperateresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_ArenaInfoResp_EQU, new onarenainforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_RefreshOpponentResp_EQU, new onrefreshopponentresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_ArenaResetResp_EQU, new onarenaresetresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_ArenaAttackResp_EQU, new onarenaattackresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_ArenaHistoryResp_EQU, new onarenahistoryresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_PubTaskInfoResp_EQU, new onpubtaskinforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_StartPubTaskResp_EQU, new onstartpubtaskresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_EndPubTaskResp_EQU, new onendpubtaskresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_MineInfoResp_EQU, new onmineinforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_MineBattleInfoResp_EQU, new onminebattleinforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_MineFetchBreadResp_EQU, new onminefetchbreadresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_MineHistoryResp_EQU, new onminehistoryresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_MineOperateResp_EQU, new onmineoperateresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_StartRobberyResp_EQU, new onstartrobberyresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_EventFactorNoti_EQU, new oneventfactornoti());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_TaskInfoResp_EQU, new ontaskinforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_TaskPrizeResp_EQU, new ontaskprizeresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_ExpeditionResp_EQU, new onexpeditionresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_StartExpeditionResp_EQU, new onstartexpeditionresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_EndExpeditionResp_EQU, new onendexpeditionresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_SwapFubenResp_EQU, new onswapfubenresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_SellItemResp_EQU, new onsellitemresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_UseItemResp_EQU, new onuseitemresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_EndRobberyResp_EQU, new onendrobberyresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_ResetFubenResp_EQU, new onresetfubenresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_BuyEnergyResp_EQU, new onbuyenergyresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_HiddenFubenInfoResp_EQU, new onhiddenfubeninforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_StartHiddenFubenResp_EQU, new onstarthiddenfubenresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_EndHiddenFubenResp_EQU, new onendhiddenfubenresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_HeroChangeResp_EQU, new onherochangeresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_AddItemResp_EQU, new onadditemresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_ChatNoti_EQU, new onchatnoti());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_ChatResp_EQU, new onchatresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_WorldChatResp_EQU, new onworldchatresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_RankResp_EQU, new onrankresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_SignupInfoResp_EQU, new onsignupinforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_GetSignupPrizeResp_EQU, new ongetsignupprizeresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_GuideInfoResp_EQU, new onguideinforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_HandlerGuideResp_EQU, new onhandlerguideresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_BuySpecialItemResp_EQU, new onbuyspecialitemresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_HeartBeatResp_EQU, new onheartbeatresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_SettingHerosResp_EQU, new onsettingherosresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_TdInfoResp_EQU, new ontdinforesp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_StartTdResp_EQU, new onstarttdresp());
        MessageMap.RegisterMessage((int)eMsgOperate.OP_EndTdResp_EQU, new onendtdresp());
	}
}


/// <summary>
/// Handles the reply to account registration, then signs the new account straight into the game
/// server.
/// </summary>
public class onregisterresp : Message<checkaccountinfo._registeraccountresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		checkaccountinfo._registeraccountresp resp = message as checkaccountinfo._registeraccountresp;
		Debuger.Log("recv _registeraccountresp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError("recv _registeraccountresp error" + resp.errorcode.ToString ("X"));
			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if(!string.IsNullOrEmpty(str))
				UIMessage.instance.setText(str);
			return;
		}

        // The server's createtime is kept as the private key; the login request below sends it
        // back as privateKey, so these two assignments must come before that request is built.
        GameInfo.privatekey = resp.createtime;
		GameInfo.uin = resp.uin;
		
		// In the editor all PlayerPrefs are wiped before saveAccount runs, so whatever saveAccount
		// writes is left with no older stored values beside it.
		if(UnityEngine.Application.isEditor)
		{
			UnityEngine.PlayerPrefs.DeleteAll();
		}

		ui_info_manager.instance.saveAccount();

        // The current connection is closed before the login request is sent on the following
        // lines.
        NetManager.Close();

		login.loginreq loginreq = new login.loginreq ();
		loginreq.uin = (uint)GameInfo.uin;
        // uin is narrowed to uint and the key to ulong to match the login request's fields.
        loginreq.privateKey = (ulong)GameInfo.privatekey;

		// Sends the login request under the raw code 4097 with the current GameInfo.id and
		// serverid; the reply is expected through the handler registered for OP_Login_EQU.
		Net.SendRequest(4097,GameInfo.id,loginreq,GameInfo.serverid);
	}
}



/// <summary>
/// Handles the reply to an account check; on success it does the same store-and-login sequence as
/// onregisterresp, without the editor PlayerPrefs wipe.
/// </summary>
public class oncheckaccountresp : Message<checkaccountinfo._checkaccountinforesp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		checkaccountinfo._checkaccountinforesp resp = message as checkaccountinfo._checkaccountinforesp;
		Debuger.Log("recv _checkaccountinforesp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError("recv _checkaccountinforesp error" + resp.errorcode.ToString ("X"));
			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if(!string.IsNullOrEmpty(str))
				UIMessage.instance.setText(str);

            // Unlike the other error paths, a failed check also hides the connect screen, so the
            // player is not left waiting on it.
            UIConnect.instance.setActive(false, false);
			return;
		}

        // Here the connection is closed before uin and key are stored, the reverse of the order in
        // onregisterresp; both finish closing before the login request is sent.
        NetManager.Close();

        GameInfo.privatekey = resp.createtime;
		GameInfo.uin = resp.uin;

		ui_info_manager.instance.saveAccount();

		login.loginreq loginreq = new login.loginreq ();
		loginreq.uin = (uint)GameInfo.uin;
        loginreq.privateKey = (ulong)GameInfo.privatekey;

		Net.SendRequest(4097,GameInfo.id,loginreq,GameInfo.serverid);
	}
}



/// <summary>
/// Handles the login reply: one specific error code is turned into a local showcase battle, other
/// errors stop with a message, and success or that code both go on to set up session state and the
/// heartbeat.
/// </summary>
public class onloginresp : Message<login.loginresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		login.loginresp resp = message as login.loginresp;


		Debuger.Log("recv onloginresp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError("recv onloginresp error:" + resp.errorcode.ToString ("X"));

            // ToString("X") gives the error code as uppercase hexadecimal digits, so the case
            // label is matched against that text rather than a number.
            switch (resp.errorcode.ToString("X"))
            {
                // This case ends with break, not return, so control falls out of the switch and
                // still runs the session setup below, including the heartbeat registration; only
                // the UCGameSdk report at the end is skipped for this code.
                case "8300001D":
                    {
                        // Builds five hero records with exp 1000, four true item flags, skill
                        // levels 11, 11, 11, 11 and 1, stage 12 and star 5, one for each type in
                        // heroType.
                        List<hero.heroinfo> heroInfo = new List<hero.heroinfo>();

                        List<int> heroType = new List<int>() { 50021, 50020, 50019, 50022, 50023 };

                        for (int i = 0; i < heroType.Count; ++i)
                        {
                            hero.heroinfo info = new hero.heroinfo();
                            info.herotype = heroType[i];
                            info.heroexp = 1000;
                            info.heroitemstatus.AddRange(new bool[] { true, true, true, true });
                            info.heroskilllevel.AddRange(new int[] { 11, 11, 11, 11, 1 });
                            info.herostage = 12;
                            info.herostar = 5;

                            heroInfo.Add(info);
                        }

                        // setFocusHeros gets the first list of five type values, since heroType is
                        // rebound to a new list before CreateBattleShow.
                        ui_info_manager.instance.setFocusHeros(heroType);

                        int fubentype = 0;
                        int fubenid = 0;
                        int index = 2;

                        // This new list, not the one above, is what CreateBattleShow receives;
                        // fubentype 0, fubenid 0 and index 2 are passed with it.
                        heroType = new List<int>() { 21, 20, 19, 22, 23 };

                        mud.MissionManager.CreateBattleShow(fubentype, fubenid, index, heroType);

                        // joinFubenSucc(0) matches the fubenid 0 used for the showcase battle, and
                        // the login screen is hidden after the battle is created.
                        ui_info_manager.instance.joinFubenSucc(0);
                        UILogin.instance.setActive(false);
                    } break;
                default:
                    {
                        string str = ConfigFunction.getErrorCode(resp.errorcode);
                        if (!string.IsNullOrEmpty(str))
                            UIMessage.instance.setText(str);

                        return;
                    }
            }
		}

		// rolename is reset first so that a reply without baseinfo leaves it empty rather than
		// holding the previous session's name.
		GameInfo.rolename = string.Empty;
		if(resp.baseinfo != null)
		{
			GameInfo.id = resp.baseinfo.roleid;
			ui_info_manager.instance.base_info = resp.baseinfo;
			ui_info_manager.instance.setPlayerExp(resp.baseinfo.exp);
			GameInfo.rolename = resp.baseinfo.name;
			GameInfo.rolelevel = resp.baseinfo.level;
		}

		// Logged through LogError, the server time in both scaled and raw form together with the
		// local startup clock.
		Debuger.LogError("server.tome:" + resp.servertime / 1000 + 
		                 " dd:" + resp.servertime + 
		                 " starttime:" + UnityEngine.Time.realtimeSinceStartup);

		// The scaled server time and Unity's realtimeSinceStartup are captured at the same moment,
		// so the two values form one matching pair of server and local clocks.
		ui_info_manager.instance.server_time = resp.servertime / 1000;
		ui_info_manager.instance.realtimeSinceStartup = UnityEngine.Time.realtimeSinceStartup;

		if(resp.baseinfo != null)
		{
			// loginC runs only when baseinfo is present, after base_info and player exp have been
			// stored above.
			ui_info_manager.instance.loginC();

		}


		// Runs on every path that reaches here, including the showcase error code, registering
		// SendHeartBeatRequest with the time listener using 15f and two true flags. The meaning of
		// these arguments is defined in addTimeListen.
		ui_info_manager.instance.addTimeListen(new TimeListen.coolDelegate(SendHeartBeatRequest),15f,true,true,null);
		// The same hex text check as the switch above: the SDK zone notice and role data are sent
		// only when the reply was not that showcase code.
		if(resp.errorcode.ToString("X").Equals("8300001D") == false)
		{
            UCGameSdk.notifyZone(GameInfo.servername, GameInfo.uin.ToString(), GameInfo.rolename);

            // Builds the role record for the SDK's "loginGameRole" event; roleId carries the uin,
            // not the role id, and zoneName is the zone name and server name joined by "-".
            JsonData roleinfo = new JsonData();
            roleinfo["roleId"] = GameInfo.uin.ToString();
            roleinfo["roleName"] = GameInfo.rolename;
            roleinfo["roleLevel"] = GameInfo.rolelevel.ToString();
            roleinfo["zoneId"] = GameInfo.zoneid;
            roleinfo["zoneName"] = (System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes(ConfigManager.GetZoneName(GameInfo.zoneid))) + System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes("-")) + 
                                    System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes(ConfigManager.GetServerName(GameInfo.serverid))));

            string jsonroleinfo = roleinfo.ToJson();
            Debuger.Log("Submit Extend Data: " + jsonroleinfo);
            UCGameSdk.submitExtendData("loginGameRole", jsonroleinfo);
		}
	}
	/// <summary>
	/// Sends a heartbeat request carrying the current role id; it takes no part in replies, which
	/// go to onheartbeatresp.
	/// </summary>
	public void SendHeartBeatRequest()
	{
		login.heartbeatreq heartbeatreq = new login.heartbeatreq ();
		heartbeatreq.roleid = GameInfo.id;

		Net.SendRequest((int)eMsgOperate.OP_HeartBeat_EQU,GameInfo.id,heartbeatreq,GameInfo.serverid);
	}
}


public class onlogoutresp : Message<login.logoutresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		Debuger.Log("recv onlogoutresp");
	}
}


/// <summary>
/// Treats only a negative error code as a failed reconnect, so zero and any positive code both
/// count as success.
/// </summary>
public class onreconnectgameresp : Message<reconnect.reconnectgameresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
        reconnect.reconnectgameresp resp = message as reconnect.reconnectgameresp;
		Debuger.Log ("recv onreconnectgameresp");

        if (resp.errorcode < 0)
        {
            // On failure the reconnect-failed hook runs before the network is closed, and the SDK
            // login is then started again with false and an empty string.
            Net.OnReconnectFailed();
            Net.Close();
            UCGameSdk.login(false,string.Empty);
        }
        else
            Net.OnReconnectSuccess();
	}
}



/// <summary>
/// Only logs receipt; the heartbeat reply carries nothing that this handler reads.
/// </summary>
public class onheartbeatresp : Message<login.heartbeatresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		Debuger.Log("recv onheartbeatresp");
	}
}


/// <summary>
/// Handles the role creation reply by filling base_info for a new role and then reporting it to the
/// SDK. It needs ui_info_manager.base_info to already hold an object, since its fields are written
/// in place.
/// </summary>
public class oncreateroleresp : Message<login.createroleresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		login.createroleresp resp = message as login.createroleresp;
		Debuger.Log("recv oncreateroleresp:" + resp.errorcode.ToString("X"));
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError("recv oncreateroleresp error:" + resp.errorcode.ToString ("X"));
			
			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if(!string.IsNullOrEmpty(str))
				UIMessage.instance.setText(str);
			return;
		}
		// A new role always starts at level 1 with 0 exp; the name and role id come from the
		// reply.
		ui_info_manager.instance.base_info.name = resp.name;
		ui_info_manager.instance.base_info.level = 1;
		ui_info_manager.instance.base_info.exp = 0;
		ui_info_manager.instance.base_info.roleid = resp.roleid;
		
		// GameInfo is mirrored from base_info after it is updated, so both hold the same name and
		// level.
		GameInfo.id = resp.roleid;
		GameInfo.rolename = ui_info_manager.instance.base_info.name;
		GameInfo.rolelevel = ui_info_manager.instance.base_info.level;
		
		UIHall.instance.createNameSucc ();
		UImain.instance.setName (ui_info_manager.instance.base_info.name,
		                         ui_info_manager.instance.base_info.level, 0);

		// sendFunc runs after the hall and main UI have been given the new name, and before the
		// SDK report.
		ui_info_manager.instance.sendFunc ();

        UCGameSdk.notifyZone(GameInfo.servername, GameInfo.uin.ToString(), GameInfo.rolename);

        JsonData roleinfo = new JsonData();
        roleinfo["roleId"] = GameInfo.uin.ToString();
        roleinfo["roleName"] = GameInfo.rolename;
        roleinfo["roleLevel"] = GameInfo.rolelevel.ToString();
        roleinfo["zoneId"] = GameInfo.zoneid;
        roleinfo["zoneName"] = (System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes(ConfigManager.GetZoneName(GameInfo.zoneid))) + System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes("-")) +
                                    System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes(ConfigManager.GetServerName(GameInfo.serverid))));

        string jsonroleinfo = roleinfo.ToJson();
        Debuger.Log("Submit Extend Data: " + jsonroleinfo);
        // The same role record as on login, but sent under the "createGameRole" event.
        UCGameSdk.submitExtendData("createGameRole", jsonroleinfo);
    }
}



/// <summary>
/// On a server-offline notice, closes the network and asks the player to either return to login or
/// quit.
/// </summary>
public class onserverofflinenoti : Message<login.serverofflinenoti>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		login.serverofflinenoti noti = message as login.serverofflinenoti;
		Debuger.Log("recv onserverofflinenoti");

        Net.Close();

		// Both callbacks are set before setText, so the buttons are already wired when the dialog
		// text is shown; they replace any callbacks left on the shared UIClickBox.
		UIClickBox.instance.onCancelClick = CancelClick;
		UIClickBox.instance.onOKClick = OkClick;
		// The dialog text is entry 20 of stringList; the multi-login handler below uses entry 19.
		UIClickBox.instance.setText (ui_info_manager.instance.stringList [20]);
	}
	public void OkClick()
	{
		ui_info_manager.instance.backToLogin ();
	}
	public void CancelClick()
	{
		UnityEngine.Application.Quit ();
	}
}



/// <summary>
/// On a multi-login notice, behaves like onserverofflinenoti: the network is closed and the same OK
/// and cancel choices are offered, with different text.
/// </summary>
public class onmultiloginnoti : Message<login.multiloginnoti>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		login.multiloginnoti noti = message as login.multiloginnoti;
		Debuger.Log("recv onmultiloginnoti");


        Net.Close();

        UIClickBox.instance.onCancelClick = CancelClick;
		UIClickBox.instance.onOKClick = OkClick;
		UIClickBox.instance.setText (ui_info_manager.instance.stringList [19]);
	}
	public void OkClick()
	{
		ui_info_manager.instance.backToLogin ();
	}
	public void CancelClick()
	{
		UnityEngine.Application.Quit ();
	}
}


/// <summary>
/// Not bound in RegisterMessage; callers invoke the static OnMessage directly, and it only pauses
/// NetManager without closing the connection.
/// </summary>
public class OnLogout 
{
    public static void OnMessage()
    {
        Debuger.Log("fade logout!!!");
        NetManager.Pause = true;
    }
}

/// <summary>
/// Passes the arena info and hero types from a successful reply to the arena screen.
/// </summary>
public class onarenainforesp : Message<arena.arenainforesp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		arena.arenainforesp resp = message as arena.arenainforesp;
		Debuger.Log("recv onarenainforesp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError("recv onarenainforesp error" + resp.errorcode.ToString ("X"));
			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if(!string.IsNullOrEmpty(str))
				UIMessage.instance.setText(str);
			return;
		}
		// setInfo gets the hero types here, while the reset and attack handlers pass null in that
		// place.
		UIArena.instance.setInfo (resp.arenainfo,resp.herotypes);

	}
}

public class onrefreshopponentresp : Message<arena.refreshopponentresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		arena.refreshopponentresp resp = message as arena.refreshopponentresp;
		Debuger.Log("recv onrefreshopponentresp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError("recv onrefreshopponentresp error" + resp.errorcode.ToString ("X"));
			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if(!string.IsNullOrEmpty(str))
				UIMessage.instance.setText(str);
			return;
		}
		UIArena.instance.setOpponent (resp.opponents);
	}
}

/// <summary>
/// Handles an arena attack reply; operatetype 0 is the start of a fight, and any other value is the
/// end of one.
/// </summary>
public class onarenaattackresp : Message<arena.arenaattackresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		arena.arenaattackresp resp = message as arena.arenaattackresp;
		Debuger.Log("recv onarenaattackresp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError("recv onarenaattackresp error" + resp.errorcode.ToString ("X"));

			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if(!string.IsNullOrEmpty(str))
				UIMessage.instance.setText(str);

			// An error that arrives at the end of a fight cannot be left in the battle scene, so
			// the battle is stopped, the home scene is rebuilt and the hall's arena view is
			// reopened; an error at the start only shows the message.
			if(resp.operatetype != 0)
			{
				mud.CombatController.GameEnd = true;
				mud.MissionManager.ClearAllFireData();
				mud.MissionManager.CreateHome();
				ui_info_manager.instance.joinSceneSucc();
				UIHall.instance.button11Click();
			}

			return;
		}

		// The arena info is refreshed on success before either branch.
		UIArena.instance.setInfo (resp.arenainfo,null);

		if(resp.operatetype == 0)
		{
			UIArena.instance.fightOpp();
		}
		else
		{
			// GameEnd is set and fire data cleared before the result screen opens; the result is 1
			// for a win and 0 for a loss, with zeros and an empty item list for the other values.
			mud.CombatController.GameEnd = true;
			mud.MissionManager.ClearAllFireData();
			bool ret = resp.result;
			UIGameResult.instance.setArenaInfo(ret == false ? 0 : 1,
			                                   0, 0, new List<itempackage.giteminfo>());
		}
	}
}



public class onarenaresetresp : Message<arena.arenaresetresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		arena.arenaresetresp resp = message as arena.arenaresetresp;
		Debuger.Log("recv onarenaresetresp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError("recv onarenaresetresp error" + resp.errorcode.ToString ("X"));
			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if(!string.IsNullOrEmpty(str))
				UIMessage.instance.setText(str);
			return;
		}
		UIArena.instance.setInfo (resp.arenainfo,null);

	}
}

/// <summary>
/// Passes the history list of a successful reply to the arena screen.
/// </summary>
public class onarenahistoryresp : Message<arena.arenahistoryresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		arena.arenahistoryresp resp = message as arena.arenahistoryresp;
		Debuger.Log("recv onarenahistoryresp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError("recv onarenaresetresp error" + resp.errorcode.ToString ("X"));
			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if(!string.IsNullOrEmpty(str))
				UIMessage.instance.setText(str);
			return;
		}
		
		UIArena.instance.setHistory (resp.historys);
	}
}

/// <summary>
/// Passes the box info of a successful reply to the altar screen.
/// </summary>
public class ongetboxinforesp : Message<box.getboxinforesp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		box.getboxinforesp resp = message as box.getboxinforesp;
		Debuger.Log("recv ongetboxinforesp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError("recv ongetboxinforesp error" + resp.errorcode.ToString ("X"));
			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if(!string.IsNullOrEmpty(str))
				UIMessage.instance.setText(str);
			return;
		}
		UIAltar.instance.setBoxInfo (
				resp.info
				);
	}
}

/// <summary>
/// Handles a box purchase: heroes are stored first, then the item window is shown, then the new
/// heroes are created in the home scene.
/// </summary>
public class onbuyboxinforesp : Message<box.buyboxinforesp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		box.buyboxinforesp resp = message as box.buyboxinforesp;
		Debuger.Log("recv onbuyboxinforesp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError("recv onbuyboxinforesp error" + resp.errorcode.ToString ("X"));
			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if(!string.IsNullOrEmpty(str))
				UIMessage.instance.setText(str);
			return;
		}
		// setHeroInfo runs before getItemWindow, so the hero data is already stored when the
		// window opens.
		ui_info_manager.instance.setHeroInfo (resp.hinfo,false);
		UIAltar.instance.getItemWindow (resp.hinfo, resp.iteminfo, resp.type);
		// Collects the hero types in the order of resp.hinfo; an empty hinfo gives an empty list,
		// which is still passed to CreateBoxHero.
		List<int> lst = new List<int> ();
        for (int i = 0; i < resp.hinfo.Count; ++i)
            lst.Add(resp.hinfo[i].herotype);
		// CreateBoxHero is run as a coroutine on the CoroutineUtility instance.
		mud.utility.CoroutineUtility.Instance.StartCoroutine(HomeManager.CreateBoxHero (lst));
	}
}

/// <summary>
/// Only reports errors; a successful chat reply changes nothing here, as incoming chat comes
/// through onchatnoti and onworldchatresp.
/// </summary>
public class onchatresp : Message<chat.chatresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		chat.chatresp resp = message as chat.chatresp;
		Debuger.Log("recv onchatresp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError("recv onchatresp error" + resp.errorcode.ToString ("X"));
			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if(!string.IsNullOrEmpty(str))
				UIMessage.instance.setText(str);
			return;
		}
	}
}

public class onchatnoti : Message<chat.chatnoti>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		chat.chatnoti info = message as chat.chatnoti;
		Debuger.Log("recv onchatnoti");

		// The chat type and message go to the team message handler; no error code is checked for
		// notifications.
		UIChat.instance.onGotTeamMessage (info.chattype, info.chat);
	}
}


public class onworldchatresp : Message<chat.worldchatresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		chat.worldchatresp resp = message as chat.worldchatresp;
		Debuger.Log ("recv onworldchatresp");

		// Passes the new chat number and the chat list to the world chat view, without an error
		// code check.
		UIChat.instance.onGotWorldMessage (resp.newchatno, resp.chats);
	}
}

/// <summary>
/// Maps an event factor value to a hall warning marker: 2 sets marker 3, 3 sets marker 4 and also
/// passes opt to the achievement screen. Value 1 and all other values do nothing.
/// </summary>
public class oneventfactornoti : Message<common.eventfactornoti>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		common.eventfactornoti resp = message as common.eventfactornoti;
		Debuger.Log("recv oneventfactornoti");


		switch (resp.eventfactor) 
		{
		case 1 :
		{

		}break;
		case 2 :
		{
			UIHall.instance.addWarningPoint(3,true);
		}break;
		case 3 :
		{
			UIHall.instance.addWarningPoint(4,true);
			UIAchieve.instance.setTaskFins(resp.opt);
		}break;
		}
	}
}

/// <summary>
/// Sends each energy entry in the reply to the screen for its type: skill points to the hero
/// screen, vitality to the main screen, and hard bread to the mine screen. Entries of any other
/// type are skipped.
/// </summary>
public class onenergyinforesp : Message<energy.energyinforesp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		energy.energyinforesp resp = message as energy.energyinforesp;
		Debuger.Log("recv onenergyinforesp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError("recv onenergyinforesp error:" + resp.errorcode.ToString ("X"));
			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if(!string.IsNullOrEmpty(str))
				UIMessage.instance.setText(str);
			return;
		}
        
		foreach(var energy in resp.energys)
		{
            if (energy.energytype == (int)eENERGY_TYPE.SkillPoint)
            {
				UIHeroOp.instance.setSkillPoint(energy.energycount,energy.energymaxcount,
				                                             energy.resttime,energy.buytimes);
			}
            else if (energy.energytype == (int)eENERGY_TYPE.Vitality)
            {
				UImain.instance.setVit(energy.energycount,energy.energymaxcount,energy.resttime,
				                       energy.buytimes);
			}
            else if (energy.energytype == (int)eENERGY_TYPE.HardBreadNum)
            {
				// The mine screen gets no buy count, unlike the other two types.
				UIMine.instance.setPoint(energy.energycount,energy.energymaxcount,energy.resttime
				                         );
			}
		}
	}
}


/// <summary>
/// The same dispatch as onenergyinforesp, but for the single energy record carried by a
/// notification, with no error code check.
/// </summary>
public class onenergyinfonoti : Message<energy.energyinfonoti>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		energy.energyinfonoti resp = message as energy.energyinfonoti;
		Debuger.Log("recv onenergyinfonoti");
        if (resp.energy.energytype == (int)eENERGY_TYPE.SkillPoint)
        {
			UIHeroOp.instance.setSkillPoint(resp.energy.energycount,resp.energy.energymaxcount,
			                                             resp.energy.resttime,resp.energy.buytimes);
		}
        else if (resp.energy.energytype == (int)eENERGY_TYPE.Vitality)
        {
			UImain.instance.setVit(resp.energy.energycount,resp.energy.energymaxcount,resp.energy.resttime,
			                       resp.energy.buytimes);
		}
        else if (resp.energy.energytype == (int)eENERGY_TYPE.HardBreadNum)
        {
			UIMine.instance.setPoint(resp.energy.energycount,resp.energy.energymaxcount,resp.energy.resttime
			                         );
		}
	}
}
/// <summary>
/// Only reports errors; a successful purchase changes nothing here.
/// </summary>
public class onbuyenergyresp : Message<energy.buyenergyresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		energy.buyenergyresp resp = message as energy.buyenergyresp;
		Debuger.Log("recv onbuyenergyresp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError("recv onbuyenergyresp error:" + resp.errorcode.ToString ("X"));
			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if(!string.IsNullOrEmpty(str))
				UIMessage.instance.setText(str);
			return;
		}
	}	
}


/// <summary>
/// Hands the whole successful reply to the expedition screen.
/// </summary>
public class onexpeditionresp : Message<expedition.expeditionresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		expedition.expeditionresp resp = message as expedition.expeditionresp;
		Debuger.Log ("recv onexpeditionresp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError ("recv onexpeditionresp error" + resp.errorcode.ToString ("X"));
			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if (!string.IsNullOrEmpty (str))
				UIMessage.instance.setText (str);
			return;
		}
		UIExpedition.instance.setInfo (resp);
	}
}

public class onstartexpeditionresp : Message<expedition.startexpeditionresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		expedition.startexpeditionresp resp = message as expedition.startexpeditionresp;
		Debuger.Log ("recv onstartexpeditionresp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError ("recv onstartexpeditionresp error" + resp.errorcode.ToString ("X"));
			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if (!string.IsNullOrEmpty (str))
				UIMessage.instance.setText (str);
			return;
		}
		// Starts the expedition fight with the key from the reply.
		UIExpedition.instance.fightOpp (resp.key);
	}
}

/// <summary>
/// Ends an expedition battle and shows its result, or returns home on error.
/// </summary>
public class onendexpeditionresp : Message<expedition.endexpeditionresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		expedition.endexpeditionresp resp = message as expedition.endexpeditionresp;
		Debuger.Log ("recv onendexpeditionresp");
		
		// The battle is stopped before the error check, so it ends whether the reply succeeded or
		// failed.
		mud.CombatController.GameEnd = true;
		mud.MissionManager.ClearAllFireData();
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			
			Debuger.LogError ("recv onendexpeditionresp error" + resp.errorcode.ToString ("X"));
			string str = ConfigFunction.getErrorCode (resp.errorcode);
			if (!string.IsNullOrEmpty (str))
				UIMessage.instance.setText (str);

			// On error the home scene is rebuilt and the hall's expedition view is reopened, so
			// the player is not left in the ended battle.
			mud.MissionManager.CreateHome();
			ui_info_manager.instance.joinSceneSucc();
			UIHall.instance.button14Click();

			return;
		}
		// Result code: 1 for success and 0 for failure, with 2 overriding either when the run was
		// interrupted. For example, bSuccess true with isinterrupted true gives 2.
		int ret = (resp.bSuccess ? 1 : 0);

		if (resp.isinterrupted == true)
						ret = 2;

		UIGameResult.instance.setArenaInfo (ret,
		                                    0, 0, resp.prizes);
	}
}

/// <summary>
/// Starts a dungeon battle: guide battles are built as the scripted tutorial, all others with the
/// player's own heroes, and both then join the dungeon and open the fight screen.
/// </summary>
public class onstartbattleresp : Message<fuben.startbattleresp>{
	public override void OnMessage(ProtoBuf.IExtensible message)
	{
		fuben.startbattleresp resp = message as fuben.startbattleresp;
		Debuger.Log("recv onstartbattleresp");
		if (resp.errorcode != (int)common.errorcode.EC_Success) 
		{
			Debuger.LogError("recv onstartbattleresp error" + resp.errorcode.ToString ("X"));
			string str = ConfigFunction.getErrorCode (resp.errorcode);

			if(!string.IsNullOrEmpty(str))
				UIMessage.instance.setText(str);

			return;
		}

        bool isGuide = ui_info_manager.instance.checkGuideBattle(resp.fubenid);
        if (isGuide)
        {
            int fubenid = resp.fubenid;
            int fubentype = resp.fubentype;
            // The tutorial step index is the dungeon id offset by 10004; for example, fubenid
            // 10006 gives index 2.
            int index = resp.fubenid - 10004;
            // Guide battles always use the fixed hero indices 2, 4 and 3, in that order, rather
            // than the player's heroes.
            List<int> lstHeroIndex = new List<int>(new int[] { 2, 4, 3 });

            mud.MissionManager.CreateNoobsGuide(fubenid, fubentype, index, lstHeroIndex);
        }
        else
        {
            mud.MissionManager.CreateBattle(resp.fubenid, resp.fubentype, ui_info_manager.instance.getMyHerosInfo());
        }

        // Runs on both paths after the battle scene is created, then passes the prizes and battle
        // key from the reply to the fight screen.
        ui_info_manager.instance.joinFubenSucc(resp.fubenid);
		UIFight.instance.fight_battle(resp.prizes, resp.key);
	}
}
