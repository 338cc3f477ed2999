/*
 * Drives the login screen: it restores saved credentials, builds a paged server picker, validates
 * the account name and password, and hands the chosen server and gate address to the login call.
 * Awake clones the server slots and activates the object, which runs init once. initServerInfo
 * must run after the server, zone and auth tables are loaded, because it builds the group tabs,
 * picks a default server and chooses an auth address. Each login path then calls chooseServer,
 * which resolves curserver to a gate address and saves it, before the connection is closed and
 * login starts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;
using veldarex;

public class UILogin : MonoBehaviour
{
	public static UILogin instance;

	public UILabel chooseLabel;

	public UIInput UIInputUserName;
	public UIInput UIInputPassword;

	/// <summary>
	/// 注册界面信息
	/// </summary>
	public GameObject signWindow;
	public UIInput d_name;
	public UIInput d_pass;
	public UIInput d_dpass;

	/// <summary>
	/// 登录界面便面
	/// </summary>
	public GameObject loginWindow;

	public GameObject noticeWindow;

	public UILabel noticeLabel;

	public UIGrid grid;

	public UIGrid server_grid;

	public UIScrollView server_scroll;

	public GameObject serverwindow;

	bool initFlg = false;

	public UIMixButton signbutton;

	/// <summary>
	/// Servers per group page. It is both the slot count built in Awake and the page size used by
	/// initServerInfo and groupChoose.
	/// </summary>
	int ser_num = 8;

	public List<UIcommSlot> server_groupList = new List<UIcommSlot>();
	public List<UIcommSlot> server_srList = new List<UIcommSlot>();
	public List<UIcommSlot> server_myList = new List<UIcommSlot>();

	/// <summary>
	/// Group tab that is currently highlighted, so groupChoose can turn off its background before
	/// highlighting the next one.
	/// </summary>
	UIcommSlot last_group;

	List<SERVER> slist = new List<SERVER>();
	/// <summary>
	/// Id of the server picked in the UI. chooseServer reads it, and it must be a key of
	/// server_dict.
	/// </summary>
	int curserver;

	void Awake(){
		instance = this;
		// Lays the slots out in two columns at x -40 and 260. Each row of two steps down 80, so
		// slots 0 to 7 fill four rows starting at y 108. notifyObj clones server_srList[0], so the
		// template slot must already be in the list.
		for (int i = 0; i < ser_num; i++) {
			UIcommSlot go = notifyObj(i,true,0,server_srList);
			go.transform.localPosition = new Vector3(-40+(i%2)*300,108+(i/2)*-80);
			go.onClick = serverChoose;
		}

		serverwindow.SetActive (false);
		signbutton.gameObject.SetActive (false);
		setActive (true);
	}

	public void notice_closeClick(){
		setNoticeWindow (false);
	}

	private void setNoticeWindow(bool flg) {
		noticeWindow.SetActive(flg);
	}

	public void setAnnounceMent() {
		noticeLabel.text = ConfigManager.announcement;
	}

	private void setLoginWindow(bool flg) {
		loginWindow.SetActive(flg);
	}

	void init(){
		setNoticeWindow(true);
		setSignWindow(false);
		if (PlayerPrefs.HasKey ("account")) {
			UIInputUserName.value = PlayerPrefs.GetString ("account");
			UIInputPassword.value = PlayerPrefs.GetString ("password");
		}
	}

	public void setActive(bool flg) {
		gameObject.SetActive(flg);
		// init runs only on the first activation. Later calls only toggle visibility, so saved
		// credentials are not reloaded over text the user has typed.
		if (true == flg && false == initFlg) {
			init();
			initFlg = true;
		}
	}

	public void initServerInfo(){
		// This is the ceiling of the server count divided by ser_num. For example, 19 servers give
		// 2 + 1 = 3 groups, labelled 1-8, 9-16 and 17-24; the label of the last group shows the
		// full page range.
		int num = ConfigManager.server_dict.Count / ser_num + (ConfigManager.server_dict.Count % ser_num == 0 ? 0 : 1);
		for (int i = 0; i < num; i++) {
			UIcommSlot go = notifyObj(i,true,i,server_groupList);
			go.label.text = ui_info_manager.instance.stringList[17].Replace("x",((i*ser_num+1).ToString() + "-" + ((i*ser_num+ser_num).ToString())));
			go.onClick = groupChoose;
			// Group i is placed at y (num-i-1)*50, so group 0 sits highest and the last group sits
			// at y 0.
			go.transform.localPosition = new Vector3(0,(num-i-1) * 50);
		}

		// Opens the last group by default. This assumes server_dict is not empty.
		groupChoose (num-1 ,0);

		// A saved server id replaces GameInfo.serverid. If the id is unknown, the shortcut slot is
		// hidden and the server keyed by server_end is selected instead.
		if (PlayerPrefs.HasKey ("serverid")) {
			GameInfo.serverid = PlayerPrefs.GetInt ("serverid");
		}

		if(ConfigManager.server_dict.ContainsKey(GameInfo.serverid)) {
			chooseLabel.text = ConfigManager.server_dict[GameInfo.serverid].name;
			curserver = GameInfo.serverid;
			server_myList [0].label.text = ConfigManager.server_dict[GameInfo.serverid].name;
			server_myList [0].dataID = ConfigManager.server_dict[GameInfo.serverid];
			server_myList [0].onClick = serverChoose;
		} else {
			server_myList [0].gameObject.SetActive (false);
			SERVER temp_ser = ConfigManager.server_dict[ConfigManager.server_end];
			serverChoose (0 ,temp_ser);
		}
			
		List<AUTH> authList = new List<AUTH>();
		authList.AddRange(ConfigManager.auth_dict.Values);
		int num1 = authList.Count;
		// Picks one auth entry at random and stores its trimmed address and port for the login
		// that follows.
		int r = NGUITools.RandomRange(0, num1 - 1);
		var auth = authList[r];
		GameInfo.auth_server_ip = auth.ip.Trim();
		GameInfo.auth_server_port = auth.port;
	}

	public void groupChoose(int slotid ,object dataid ){
		if (last_group != null) {
			last_group.bk.enabled = false;
		}

		last_group = server_groupList [slotid];
		last_group.bk.enabled = true;
		int idx = 0;
		// Walks the dictionary in enumeration order and skips the first slotid*ser_num entries.
		// For slotid 1 this fills servers 9 to 16 into slots 0 to 7. The trailing notifyObj call
		// hides every slot from the first unused index onward.
		foreach (var o in ConfigManager.server_dict.Values) {
			if (idx < slotid*ser_num) {
				idx++;
				continue;
			}
			if (idx >= (slotid + 1) * ser_num) {
				break;
			}
			UIcommSlot go = notifyObj(idx - slotid*ser_num,true,o.id,server_srList);
			go.label.text = o.name;
			go.dataID = o;
			idx++;
		}
		notifyObj(idx - slotid*ser_num,false,0,server_srList);
	}

	public void serverChoose(int idx , object dataid) {
		SERVER temp_s = (SERVER)dataid;
		curserver = temp_s.id;
		serverwindow.SetActive (false);
		chooseLabel.text = temp_s.name;
	}
		
	public void guestBtnOnClick() {
		chooseServer();
		Net.Close();
		UCGameSdk.login(false,string.Empty);
	}

	private void chooseServer(){
		// Throws if curserver is not in server_dict. If the server's zone is not in zone_dict, the
		// gate is taken from the first zone that the dictionary enumerates.
		SERVER server = ConfigManager.server_dict[curserver];
		GameInfo.serverid = curserver;
		GameInfo.zoneid = server.zoneid;

		if(ConfigManager.zone_dict.ContainsKey(server.zoneid)) {
			var zgate = ConfigManager.zone_dict[server.zoneid].gate_table;
			int r = NGUITools.RandomRange(0, zgate.Count - 1);
			GameInfo.gate_server_ip = zgate[r].ip.Trim();
			GameInfo.gate_server_port = zgate[r].port;
		} else {
		foreach (var z_s in ConfigManager.zone_dict.Values) {
				var zgate = z_s.gate_table;
				int r = NGUITools.RandomRange(0, zgate.Count - 1);
				GameInfo.gate_server_ip = zgate[r].ip.Trim();
				GameInfo.gate_server_port = zgate[r].port;
				break;
			}

		}

		PlayerPrefs.SetInt ("serverid", GameInfo.serverid);
	}

	public void loginBtnOnClick() {
		string username = UIInputUserName.value;
		string password = UIInputPassword.value;
		// The password is checked before the account name, so an input with both wrong shows only
		// message 1. IsChinese is true only when every character is a CJK ideograph, so mixed text
		// passes that test.
		if (string.IsNullOrEmpty (password) || password.Length < 6 || IsChinese (password)) {
			UIMessage.instance.setText(1);
			return;
		}

		// spcode already requires 6 to 32 allowed characters. The explicit limit of 16 narrows the
		// name to 6 to 16 characters.
		if (string.IsNullOrEmpty (username) || username.Length < 6 || username.Length > 16 || IsChinese (username) || !spcode(username)) {
			UIMessage.instance.setText(2);
			return;
		}
			
		GameInfo.account = username;
		GameInfo.password = password;
		chooseServer();
		Net.Close();
		UCGameSdk.login(false,string.Empty);
	}

	public void onSelectAreaClick() {
		serverwindow.SetActive (true);
		server_scroll.ResetPosition ();
		// Opening the server picker drops any existing connection, so the next login reconnects to
		// whichever server is then chosen.
		if (NetManager.Connected) {
			NetManager.Close ();
		}
	}

	public void signBtnOnClick() {
		setLoginWindow(false);
		setSignWindow(true);
	}


	public void signCloseClick(){
		setSignWindow(false);
		setLoginWindow(true);
	}
	public bool IsChinese(string CString) 
	{ 
		bool result; result = Regex.IsMatch(CString, @"^[\u4e00-\u9fa5]+$"); 
		return result;
	} 
	public bool spcode(string cstr) {
		bool result; result = Regex.IsMatch(cstr, @"^[0-9a-zA-Z@._-]{6,32}$"); 
		return result;
	}
	public void s_OkBtnOnClick(){
		bool bl = spcode (d_name.value);
		// The registration form shows message 0 when the two passwords differ. It then applies the
		// same password and name rules, in the same order, as loginBtnOnClick.
		if(d_dpass.value != d_pass.value) {
			UIMessage.instance.setText(0);
			return;
		}

		if (string.IsNullOrEmpty (d_pass.value) || d_pass.value.Length < 6 || IsChinese (d_pass.value)) {
			UIMessage.instance.setText(1);
			return;
		}

		if (string.IsNullOrEmpty (d_name.value) || d_name.value.Length < 6 || d_name.value.Length > 16 || IsChinese (d_name.value) || !spcode(d_name.value)) {
			UIMessage.instance.setText(2);
			return;
		}
		GameInfo.account = d_name.value;
		GameInfo.password = d_pass.value;
		chooseServer();
		NetManager.Close();
		UCGameSdk.login(false,string.Empty);
	}

	public void setSignWindow(bool flg) {
		signWindow.SetActive(flg);
	}


	public void showWarning(string stext) {
	}

	public void loginwBtnOnClick() {
		setLoginWindow(true);
	}

	public void closeBtnOnClick() {
		setLoginWindow(false);
		serverwindow.SetActive(false);
	}


	/// <summary>
	/// Shared slot pool. If isactive is true, it returns slot i, first cloning infolist[0] under
	/// the same parent when i is past the end. The clone goes to the end of the list, so callers
	/// must request indices in ascending order without gaps. If isactive is false, it hides slots i
	/// through the end and returns slot i, or null when i is out of range.
	/// </summary>
	public UIcommSlot notifyObj(int i, bool isactive, int stypeid,List<UIcommSlot> infolist)
	{
		if (isactive)
		{
			if (i >= infolist.Count)
			{
				UIcommSlot go = UnityEngine.Object.Instantiate(infolist[0]) as UIcommSlot;
				go.name = "slot" + infolist.Count.ToString("D2");
				go.gameObject.transform.parent = infolist[0].transform.parent;
				go.gameObject.transform.localPosition = Vector3.zero;
				go.gameObject.transform.localScale = Vector3.one;
				go.slotid = i;
				infolist.Add(go);
			}
			if (!infolist[i].gameObject.activeSelf)
			{
				infolist[i].gameObject.SetActive(true);
			}
			infolist[i].dataID = stypeid;
			return infolist[i];
		}
		else
		{
			if (i < infolist.Count)
			{
				for (int k = i; k < infolist.Count; k++)
				{
					if (infolist[k].gameObject.activeSelf)
					{
						infolist[k].gameObject.SetActive(false);
					}
				}
			}
			else
			{
				return null;
			}
		}

		return infolist[i];
	}
}
