/*
 * Lists the integer message ids as constants on one class, one name per request, response or
 * notification. For each name pair ending REQ and RESP, the RESP value is the REQ value plus 4096:
 * LOGINREQ 4097 + 4096 gives LOGINRESP 8193, and REGISTERACCOUNTREQ 12290 + 4096 gives 16386.
 * Names ending NOTI stand alone and follow no such offset.
 */
using ProtoBuf;

/// <summary>
/// All members are public const ints, so the compiler copies each value into every place that uses
/// it, and changing a value needs all of those users rebuilt to take effect.
/// </summary>
public class msg_define{
	/// <summary>
	/// The account pair lies in a higher band, 12289 to 12290 and 16385 to 16386, but keeps the
	/// same 4096 step.
	/// </summary>
	public const int MSGID_CHECKACCOUNTINFOREQ = 12289;
	public const int MSGID_CHECKACCOUNTINFORESP = 16385;
	public const int MSGID_REGISTERACCOUNTREQ = 12290;
	public const int MSGID_REGISTERACCOUNTRESP = 16386;
	/// <summary>
	/// The main band starts here: requests from 4097 upward and responses from 8193 upward, each
	/// response 4096 above its request.
	/// </summary>
	public const int MSGID_LOGINREQ = 4097;
	public const int MSGID_LOGINRESP = 8193;
	public const int MSGID_LOGOUTREQ = 4098;
	public const int MSGID_LOGOUTRESP = 8194;
	public const int MSGID_RECONNECTGAMEREQ = 4099;
	public const int MSGID_RECONNECTGAMERESP = 8195;
	public const int MSGID_HEARTBEATREQ = 4100;
	public const int MSGID_HEARTBEATRESP = 8196;
	public const int MSGID_CREATEROLEREQ = 4101;
	public const int MSGID_CREATEROLERESP = 8197;
	/// <summary>
	/// Notifications have no partner constant; the online and offline ones, 8198 and 8199, fall in
	/// the response band.
	/// </summary>
	public const int MSGID_SERVERONLINENOTI = 8198;
	public const int MSGID_SERVEROFFLINENOTI = 8199;
	/// <summary>
	/// This notification's value 4104 lies in the request band, unlike the other notifications.
	/// </summary>
	public const int MSGID_FORCELOGOUTNOTI = 4104;
	public const int MSGID_MULTILOGINNOTI = 8201;
	public const int MSGID_HEROINFOREQ = 4112;
	public const int MSGID_HEROINFORESP = 8208;
	public const int MSGID_PACKAGEINFOREQ = 4113;
	public const int MSGID_PACKAGEINFORESP = 8209;
	public const int MSGID_ACTIVEHEROITEMREQ = 4114;
	public const int MSGID_ACTIVEHEROITEMRESP = 8210;
	public const int MSGID_UPHEROSTAGEREQ = 4115;
	public const int MSGID_UPHEROSTAGERESP = 8211;
	public const int MSGID_UPHEROSTARREQ = 4116;
	public const int MSGID_UPHEROSTARRESP = 8212;
	public const int MSGID_UPHEROSKILLREQ = 4117;
	public const int MSGID_UPHEROSKILLRESP = 8213;
	/// <summary>
	/// RUNEINFORESP has no request constant; 8251 - 4096 gives 4155, and no constant here uses that
	/// value.
	/// </summary>
	public const int MSGID_RUNEINFORESP = 8251;
	public const int MSGID_RUNEOPERATEREQ = 4118;
	public const int MSGID_RUNEOPERATERESP = 8214;
	public const int MSGID_HEROEXPCHANGENOTI = 8240;
	public const int MSGID_PLAYEREXPCHANGENOTI = 8241;
	/// <summary>
	/// Entries are not in numeric order (4154 and 8250 follow 8241), so checking whether a new
	/// value is free means scanning the whole list.
	/// </summary>
	public const int MSGID_SETTINGHEROSREQ = 4154;
	public const int MSGID_SETTINGHEROSRESP = 8250;
	public const int MSGID_SHOPINFOREQ = 4119;
	public const int MSGID_SHOPINFORESP = 8215;
	public const int MSGID_SHOPBUYITEMREQ = 4120;
	public const int MSGID_SHOPBUYITEMRESP = 8216;
	public const int MSGID_MYSTERYSHOPNOTI = 8217;
	public const int MSGID_REFINEHEROREQ = 4122;
	public const int MSGID_REFINEHERORESP = 8218;
	public const int MSGID_SAVEREFINEREQ = 4123;
	public const int MSGID_SAVEREFINERESP = 8219;
	public const int MSGID_COMPOSITIONREQ = 4146;
	public const int MSGID_COMPOSITIONRESP = 8242;
	/// <summary>
	/// The mine ids run from 4124 to 4131 with 4126 unused, and their names match the message
	/// classes in the mine namespace, such as MINEHISTORYRESP and minehistoryresp.
	/// </summary>
	public const int MSGID_MINEINFOREQ = 4124;
	public const int MSGID_MINEINFORESP = 8220;
	public const int MSGID_MINEOPERATEREQ = 4125;
	public const int MSGID_MINEOPERATERESP = 8221;
	public const int MSGID_MINEHISTORYREQ = 4127;
	public const int MSGID_MINEHISTORYRESP = 8223;
	public const int MSGID_MINEFETCHBREADREQ = 4128;
	public const int MSGID_MINEFETCHBREADRESP = 8224;
	public const int MSGID_MINEBATTLEINFOREQ = 4129;
	public const int MSGID_MINEBATTLEINFORESP = 8225;
	public const int MSGID_STARTROBBERYREQ = 4130;
	public const int MSGID_STARTROBBERYRESP = 8226;
	public const int MSGID_ENDROBBERYREQ = 4131;
	public const int MSGID_ENDROBBERYRESP = 8227;
	public const int MSGID_STARTBATTLEREQ = 4132;
	public const int MSGID_STARTBATTLERESP = 8228;
	public const int MSGID_ENDBATTLEREQ = 4133;
	public const int MSGID_ENDBATTLERESP = 8229;
	public const int MSGID_FUBENINFOREQ = 4134;
	public const int MSGID_FUBENINFORESP = 8230;
	public const int MSGID_GETBOXINFOREQ = 4135;
	public const int MSGID_GETBOXINFORESP = 8231;
	public const int MSGID_BUYBOXINFOREQ = 4136;
	public const int MSGID_BUYBOXINFORESP = 8232;
	public const int MSGID_ITEMINFONOTI = 8233;
	public const int MSGID_ENERGYINFOREQ = 4138;
	public const int MSGID_ENERGYINFORESP = 8234;
	/// <summary>
	/// Pairs added out of order still follow the rule: BUYENERGYREQ 4167 + 4096 = 8263.
	/// </summary>
	public const int MSGID_BUYENERGYREQ = 4167;
	public const int MSGID_BUYENERGYRESP = 8263;
	public const int MSGID_ENERGYINFONOTI = 8235;
	public const int MSGID_RESETFUBENREQ = 4140;
	public const int MSGID_RESETFUBENRESP = 8236;
	public const int MSGID_SWAPFUBENREQ = 4166;
	public const int MSGID_SWAPFUBENRESP = 8262;
	public const int MSGID_SELLITEMREQ = 4141;
	public const int MSGID_SELLITEMRESP = 8237;
	public const int MSGID_USEITEMREQ = 4143;
	public const int MSGID_USEITEMRESP = 8239;
	public const int MSGID_MAILINFOREQ = 4147;
	public const int MSGID_MAILINFORESP = 8243;
	public const int MSGID_MAILINFONOTI = 8244;
	public const int MSGID_MAILOPERATEREQ = 4149;
	public const int MSGID_MAILOPERATERESP = 8245;
	public const int MSGID_ARENAINFOREQ = 4150;
	public const int MSGID_ARENAINFORESP = 8246;
	public const int MSGID_REFRESHOPPONENTREQ = 4151;
	public const int MSGID_REFRESHOPPONENTRESP = 8247;
	public const int MSGID_ARENAATTACKREQ = 4152;
	public const int MSGID_ARENAATTACKRESP = 8248;
	public const int MSGID_ARENARESETREQ = 4153;
	public const int MSGID_ARENARESETRESP = 8249;
	public const int MSGID_ARENAHISTORYREQ = 4159;
	public const int MSGID_ARENAHISTORYRESP = 8255;
	/// <summary>
	/// The three pub task pairs, 4156 to 4158 and 8252 to 8254, carry the same names as the request
	/// and response classes in the pubtask namespace.
	/// </summary>
	public const int MSGID_PUBTASKINFOREQ = 4156;
	public const int MSGID_PUBTASKINFORESP = 8252;
	public const int MSGID_STARTPUBTASKREQ = 4157;
	public const int MSGID_STARTPUBTASKRESP = 8253;
	public const int MSGID_ENDPUBTASKREQ = 4158;
	public const int MSGID_ENDPUBTASKRESP = 8254;
	public const int MSGID_EVENTFACTORNOTI = 8256;
	public const int MSGID_EXPEDITIONREQ = 4161;
	public const int MSGID_EXPEDITIONRESP = 8257;
	public const int MSGID_STARTEXPEDITIONREQ = 4162;
	public const int MSGID_STARTEXPEDITIONRESP = 8258;
	public const int MSGID_ENDEXPEDITIONREQ = 4163;
	public const int MSGID_ENDEXPEDITIONRESP = 8259;
	public const int MSGID_TASKINFOREQ = 4164;
	public const int MSGID_TASKINFORESP = 8260;
	public const int MSGID_TASKPRIZEREQ = 4165;
	public const int MSGID_TASKPRIZERESP = 8261;
	public const int MSGID_HIDDENFUBENINFOREQ = 4171;
	public const int MSGID_HIDDENFUBENINFORESP = 8267;
	public const int MSGID_STARTHIDDENFUBENREQ = 4172;
	public const int MSGID_STARTHIDDENFUBENRESP = 8268;
	public const int MSGID_ENDHIDDENFUBENREQ = 4173;
	public const int MSGID_ENDHIDDENFUBENRESP = 8269;
	/// <summary>
	/// These two requests, 4405 and 4406, share one notification at 8512; 8512 - 4096 = 4416, so
	/// the offset rule does not link them.
	/// </summary>
	public const int MSGID_CSCHECKCERTIFICATEREQ = 4405;
	public const int MSGID_SSCHECKCERTIFICATEREQ = 4406;
	public const int MSGID_SSCHECKCERTIFICATENOTI = 8512;
	/// <summary>
	/// The two pairs here sit in their own band, 7937 to 7938 and 12033 to 12034, again 4096 apart.
	/// </summary>
	public const int MSGID_HEROCHANGEREQ = 7937;
	public const int MSGID_HEROCHANGERESP = 12033;
	public const int MSGID_ADDITEMREQ = 7938;
	public const int MSGID_ADDITEMRESP = 12034;
	public const int MSGID_CHATREQ = 4175;
	public const int MSGID_CHATRESP = 8271;
	public const int MSGID_CHATNOTI = 8272;
	public const int MSGID_WORLDCHATREQ = 4177;
	public const int MSGID_WORLDCHATRESP = 8273;
	public const int MSGID_RANKREQ = 4178;
	public const int MSGID_RANKRESP = 8274;
	public const int MSGID_GUILDDETAILREQ = 4179;
	public const int MSGID_GUILDDETAILRESP = 8275;
	public const int MSGID_GUILDAPPLYINFOREQ = 4180;
	public const int MSGID_GUILDAPPLYINFORESP = 8276;
	public const int MSGID_GUILDPLAYERAPPLYREQ = 4181;
	public const int MSGID_GUILDPLAYERAPPLYRESP = 8277;
	public const int MSGID_GUILDOPERATEREQ = 4182;
	public const int MSGID_GUILDOPERATERESP = 8278;
	public const int MSGID_SIGNUPINFOREQ = 4183;
	public const int MSGID_SIGNUPINFORESP = 8279;
	public const int MSGID_GETSIGNUPPRIZEREQ = 4184;
	public const int MSGID_GETSIGNUPPRIZERESP = 8280;
	public const int MSGID_TDINFOREQ = 4185;
	public const int MSGID_TDINFORESP = 8281;
	public const int MSGID_STARTTDREQ = 4186;
	public const int MSGID_STARTTDRESP = 8282;
	public const int MSGID_ENDTDREQ = 4187;
	public const int MSGID_ENDTDRESP = 8283;
	public const int MSGID_GUIDEINFOREQ = 4188;
	public const int MSGID_GUIDEINFORESP = 8284;
	public const int MSGID_HANDLERGUIDEREQ = 4189;
	public const int MSGID_HANDLERGUIDERESP = 8285;
	public const int MSGID_BUYSPECIALITEMREQ = 4190;
	public const int MSGID_BUYSPECIALITEMRESP = 8286;
}
