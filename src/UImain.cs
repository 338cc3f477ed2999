/*
 * Runs the main HUD: player name, level and experience, vitality with a server refresh timer, gold
 * and coin plus one mode-dependent third currency, a scrolling notice, a settings window with two
 * graphics-quality toggles, and a text command box that sends hero and item requests. setVit
 * stores vit, maxvit and vit_buytimes, which showVit, vitClick, noVitToBuy and buyvitclick then
 * read. showMoneyType sets money_type, and that value decides whether setRongyu or setZhengfu
 * writes moneylabel2. Awake sets the static instance and closes the windows, then Start applies
 * the saved quality and hides the HUD until setActive(true) is called.
 */
using UnityEngine;
using System.Collections.Generic;
using test;
using ConfigData;

public class UImain : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake so other code can reach this HUD through UImain.instance.
	/// </summary>
	public static UImain instance = null;

	/// <summary>
	/// setName writes index 0 (name), 1 (level text) and 2 (exp fraction), so this list needs at
	/// least three labels.
	/// </summary>
	public List<UILabel> sys_labelList = new List<UILabel>();
	/// <summary>
	/// setDays writes the label of the button at index 1.
	/// </summary>
	public List<UIMixButton> topbuttonList = new List<UIMixButton>();
	/// <summary>
	/// Index 0 means low quality and index 1 means highest; the index matches the saved "quality"
	/// preference.
	/// </summary>
	public List<UIToggle> q_setList = new List<UIToggle>();
	
	public GameObject noticeWindow;
	public UILabel noticeLabel;
	public UISprite headsp;
	public UILabel vitlabel;
	public UILabel namelabel;
	public UILabel moneylabel0;
	public UILabel moneylabel1;
	public UILabel moneylabel2;
	public UISprite money2_sp;
	public GameObject money2_obj;
	public GameObject head_obj;
	
	public GameObject sys_window;
	public UISlider sys_expbar;
	
	public UIcommSlot head_bk;
	public UIInput testInput;
	public int vit;
	/// <summary>
	/// vit, maxvit, vit_time and vit_buytimes are filled only by setVit; vit_buytimes is also the
	/// index of the next price in buy_vit_cost.
	/// </summary>
	private int maxvit;
	private int vit_time = 0;
	private int vit_buytimes = 0;

	/// <summary>
	/// 0 hides the third currency; 2 and 1 select which item count setRongyu or setZhengfu shows in
	/// moneylabel2.
	/// </summary>
	private int money_type = 0;
	/// <summary>
	/// Reused as the notice tween target; only its x is changed.
	/// </summary>
	private Vector3 vp = Vector3.zero;
	
	public UILabel mylevel;
	private int buyvit_count = 0;
	
	void Awake () {
		instance = this;
		head_bk.onClick = head_click;
		// Both windows start closed; the notice opens through setNoticeText and the info window
		// through a head click.
		setNoticeWindowOff ();
		sys_window.SetActive (false);
	}
	
	void Start () {
		// Defaults to 0 when no preference has been saved yet.
		int quality = PlayerPrefs.GetInt ("quality",0);
		// The bounds check keeps a stored value outside the list from indexing past it; such a
		// value still takes the Highest branch below.
		if(quality < q_setList.Count)
			{
				q_setList[quality].value = true;
			}
		if(quality == 0)
			{
				AmplifyColorController.QualitySettings = Quality.Low;
				HighLightingController.QualitySettings = Quality.Low;
			}
		else
			{
				AmplifyColorController.QualitySettings = Quality.Highest;
				HighLightingController.QualitySettings = Quality.Highest;
			}

		// The HUD and head stay hidden until setActive(true).
		setActive (false);
	}
	
	public void setDays(int day) {
		topbuttonList [1].mlabel.text = day.ToString ();
	}
	
// ---------------测试窗口----------------

	public void sys_subClick() {
		// Accepts "hero/type/level/stage/star" or "item/id/count"; problems are written back into
		// the input as error0 (empty), error1 (wrong field count) or error2 (zero, negative or
		// unparsable field), and an unknown first word does nothing.
		string text = testInput.value;
		if (string.IsNullOrEmpty (text)) {
			testInput.value = "error0";
			return;
		}
	
		string[] txtlist = text.Split ('/');
		// 英雄
		if (txtlist [0].Equals ("hero")) {
			if (txtlist.Length != 5) {
				testInput.value = "error1";
				return;
			}
			int level=1, type=1, stage=1, star=1;
			// TryParse sets its out value to 0 on failure, so the defaults of 1 never survive a
			// bad field and the check below rejects it.
			System.Int32.TryParse(txtlist[1], out type);
			System.Int32.TryParse(txtlist[2], out level);
			System.Int32.TryParse(txtlist[3], out stage);
			System.Int32.TryParse(txtlist[4], out star);
			if (type<=0 || level<=0 || stage<=0 || star<=0) {
				testInput.value = "error2";
				return;
			}
			// The request carries total experience, not a level, so the level is converted first.
			int exp = ui_info_manager.instance.getHeroTotalExp (level);
			herochangereq req = new herochangereq();
			req.roleid = GameInfo.id;
			req.herotype=type;
			req.heroexp=exp;
			req.herostage=stage;
			req.herostar=star;
			Net.SendRequest (7937, GameInfo.id, req, GameInfo.serverid);
		}
		// 道具
		else if (txtlist [0].Equals ("item")) {
			if (txtlist.Length != 3) {
				testInput.value = "error1";
				return;
			}
			int num=1, id=1;
			System.Int32.TryParse(txtlist[1], out id);
			System.Int32.TryParse(txtlist[2], out num);
			if (id <= 0 || num <= 0) {
				testInput.value = "error2";
				return;
			}
			// Example: "item/1001/5" sends itemid 1001 with itemcount 5.
			additemreq req = new additemreq();
			req.itemid=id;
			req.itemcount=num;
			req.roleid=GameInfo.id;
			Net.SendRequest (7938, GameInfo.id, req, GameInfo.serverid);
		}
	}
	
	
// ----------点击信息-------------------
	public void head_click(int slotid, object dataid) {
		sys_window.SetActive (true);
	}

	public void setHead(bool flg) {
		head_obj.SetActive (flg);
	}

	public void setName(string sname, int level, int curexp) {
		namelabel.text = sname;
		mylevel.text = level.ToString ();
		sys_labelList [0].text = sname;
		sys_labelList [1].text = ui_info_manager.instance.stringList [(int)TEXTID.LEVEL] + level.ToString ();
		// The level's required experience is the bar's denominator, e.g. curexp 30 of 120 shows
		// "30/120" and a bar value of 0.25.
		int levelexp = ConfigManager.player_level_dict [level].exp;
		sys_labelList [2].text = curexp.ToString () + "/" + levelexp.ToString ();
		sys_expbar.value = ((float)(curexp)) / ((float)(levelexp));
	}
	
	public void setVit(int num, int maxnum, int time, int buytimes) {
		vit = num;
		maxvit = maxnum;
		vit_time = time;
		vit_buytimes = buytimes;
		showVit ();
		
		// Any pending listen is removed before a new one is added, so at most one toGetVit timer
		// from here is waiting; a time of 0 or less leaves none.
		ui_info_manager.instance.removeTimeListen (toGetVit);
		if (vit_time > 0) {
			// Five is added to the reported time before the refresh request fires.
			ui_info_manager.instance.addTimeListen(toGetVit, vit_time+5, true);
		}
	}
	
	public void toGetVit() {
		// Asks only for the VIT energy type, since isalltype is false.
		energy.energyinforeq req = new energy.energyinforeq ();
		req.roleid = GameInfo.id;
		req.energytype = (int)ENERGY.VIT;
		req.isalltype=false;
		Net.SendRequest (4138, GameInfo.id, req, GameInfo.serverid);
	}
	
	// 更新显示
	public void showVit() {
		string showvit = string.Empty;
		// At or above the cap, the number is wrapped in an NGUI color tag, e.g. 60 of 60 shows a
		// green 60 followed by "/60".
		if (vit >= maxvit)
			showvit = "[00ff00]" + vit.ToString () + "[-]";
		else
			showvit = vit.ToString ();
		vitlabel.text = showvit + "/" + maxvit.ToString ();
	}
	
// -------------MONEY--------------
	public void setMoney() {
		string gold_string, coin_string;
		int money0 = ui_info_manager.instance.getItemNum ((int)ITEM.GOLD);
		gold_string = money0.ToString();
		coin_string = ui_info_manager.instance.getItemNum ((int)ITEM.COIN).ToString();
		
		moneylabel0.text = gold_string;
		moneylabel1.text = coin_string;

		// Both calls return early unless money_type matches, so only the currency picked by
		// showMoneyType is redrawn.
		setRongyu ();
		setZhengfu ();
	}
	
	public void showMoneyType(int type) {
		money_type = type;
	
		// Any nonzero type shows the third currency, but only 2 and 1 change its sprite and value.
		money2_obj.SetActive(type != 0);
		
		// 竞 技 场
		if (type == 2) {
			money2_sp.spriteName = "money_arenatoken_big.pvr";
			setRongyu();
		}
		// 霸 业 战
		else if (type == 1) {
			money2_sp.spriteName = "money_dragonscale_big.pvr";
			setZhengfu();
		}
	}

	public void setRongyu() {
		if (money_type != 2)
			return;
		string rongyu_string = ui_info_manager.instance.getItemNum (3).ToString ();
		moneylabel2.text = rongyu_string;
	}

	public void setZhengfu() {
		if (money_type != 1)
			return;
		string zhengfu_string = ui_info_manager.instance.getItemNum (4).ToString ();
		moneylabel2.text = zhengfu_string;
	}
	
// --------------聊天等级按钮---------------
	public void chatClick() {
	}
// ------------- 显 示--------------
	public void setActive(bool flg) {
		// The HUD object and head_obj are always shown or hidden together.
		gameObject.SetActive (flg);
		setHead (flg);
	}

// ------------ 滚动公告----------

	public void setNoticeText(string stext) {
		noticeWindow.SetActive (true);
		noticeLabel.text = stext;
		// The target x is the label width plus 250 to the left, so the text scrolls fully past its
		// start.
		vp.x = -noticeLabel.width-250;
		
		TweenPosition tw = noticeLabel.GetComponent<TweenPosition> ();
		// Rewinding before setting new ends restarts the scroll even if a previous notice is still
		// moving.
		tw.ResetToBeginning ();
		
		tw.from = Vector3.zero;
		tw.to = vp;
		tw.delay = 2;
		// Duration grows with text length: a width of 1000 gives 30 seconds after the 2 second
		// delay.
		tw.duration = noticeLabel.width * 0.03f;
		tw.PlayForward ();
	}

	public void setNoticeWindowOff() {
		noticeLabel.text = string.Empty;
		noticeWindow.SetActive (false);
	}
	
	// 购买体力
	public void vitClick() {
		// Once vit_buytimes reaches the number of configured prices, purchases stop; otherwise the
		// template has x replaced by the next price, y by the first buy_vit_evenpoint value, w by
		// purchases made and z by the price count, e.g. prices [10,20,50] with vit_buytimes 1 give
		// x=20, w=1, z=3.
		List<int> costlist = ConfigManager.common_dict ["buy_vit_cost"];
		int coin = ConfigManager.common_dict ["buy_vit_evenpoint"] [0];
		if (vit_buytimes >= costlist.Count) {
			UIMessage.instance.setText((int)TEXTID.BUYVIT4);
			return;
		}
		string str = ui_info_manager.instance.stringList [(int)TEXTID.BUYVIT1].Replace ("x", costlist[vit_buytimes].ToString()).Replace("y", coin.ToString());
		str = str.Replace ("w", vit_buytimes.ToString ()).Replace ("z", costlist.Count.ToString ());
		UIClickBox.instance.setText (str);
		UIClickBox.instance.onOKClick = buyvitclick;
	}

	public void noVitToBuy() {
		// Same flow as vitClick, but using the GETVIT text ids.
		List<int> costlist = ConfigManager.common_dict ["buy_vit_cost"];
		int coin = ConfigManager.common_dict ["buy_vit_evenpoint"] [0];
		if (vit_buytimes >= costlist.Count) {
			UIMessage.instance.setText((int)TEXTID.GETVIT1);
			return;
		}
		string str = ui_info_manager.instance.stringList [(int)TEXTID.GETVIT4].Replace ("x", costlist[vit_buytimes].ToString()).Replace("y", coin.ToString());
		str = str.Replace ("w", vit_buytimes.ToString ()).Replace ("z", costlist.Count.ToString ());
		UIClickBox.instance.setText (str);
		UIClickBox.instance.onOKClick = buyvitclick;
	}

	public void buyvitclick() {
		int money = ui_info_manager.instance.getItemNum ((int)ITEM.GOLD);
		List<int> costlist = ConfigManager.common_dict ["buy_vit_cost"];
		// Indexes the next price without its own bounds check, relying on vitClick or noVitToBuy
		// having already stopped when vit_buytimes reached the price count.
		if (money < costlist[vit_buytimes]) {
			// When gold is short, the same click box is reused and its OK action now leads to
			// clickToPay instead of buying.
			UIClickBox.instance.onOKClick = ui_info_manager.instance.clickToPay;
			UIClickBox.instance.setText (ui_info_manager.instance.stringList [(int)TEXTID.BUYVIT3]);
			return;
		}
		
		energy.buyenergyreq req = new energy.buyenergyreq ();
		req.roleid = GameInfo.id;
		req.operatetype = (int)ENERGYTYPE.VIT;
		Net.SendRequest (4167, GameInfo.id, req, GameInfo.serverid);
	}
	
	public void sys_closeClick() {
		sys_window.SetActive (false);
	}

	public void q_button0Click() {
		// The handler runs on both selection and deselection, so it acts only for the toggle that
		// became selected; the saved value is read again by Start.
		if (!q_setList [0].value)
			return;
		Debuger.LogError ("q_button0Click");

		PlayerPrefs.SetInt ("quality",0);
		AmplifyColorController.QualitySettings = Quality.Low;
		HighLightingController.QualitySettings = Quality.Low;
	}

	public void q_button1Click() {
		if (!q_setList [1].value)
			return;
		Debuger.LogError ("q_button1Click");

		PlayerPrefs.SetInt ("quality", 1);
		AmplifyColorController.QualitySettings = Quality.Highest;
		HighLightingController.QualitySettings = Quality.Highest;
	}
}
