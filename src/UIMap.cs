/*
 * Runs the chapter map screen. It fills stage slots from chapter config and the player's stage
 * records, and it cycles map pages set 1136 units apart as the scroll view centers on them. It
 * then sends a battle start once a team is picked. updateMap and the prev and next buttons move
 * focuschapter within 0..maxchapter. initFubenInfo then rebuilds the slots, and showCurPage places
 * the pages and loads their images through set_sp. Normal and elite mode share all slots and
 * pages, switched by eliteFlg.
 */
using mud;
using mud.utility;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Time = UnityEngine.Time;

public class UIMap : MonoBehaviour
{
	public static UIMap instance;

	public List<UIcommSlot> objList = new List<UIcommSlot>();
	public UIScrollView sysscroll;
	public List<UIToggle> buttonList = new List<UIToggle>();
	public UILabel chapter_name;

	public UICenterOnChild mapcontent;
	public UIPanel main_panel;
	/// <summary>
	/// X of the page last centered. updateMap compares new centers against it, and showCurPage
	/// places the other pages around it.
	/// </summary>
	private Vector3 lastpos = Vector3.zero;
	/// <summary>
	/// Atlas objects spawned by set_sp, keyed by file name, so each image is spawned once while the
	/// map is open. They are despawned and the cache is cleared on hide.
	/// </summary>
	private Dictionary<string, GameObject> atlasList = new Dictionary<string, GameObject>();

	private int focus_fubenid;

	[HideInInspector]
	public bool eliteFlg;

	private bool initflg;

	public List<UIcommSlot> mapList = new List<UIcommSlot>();

	public UIMixButton prebutton;
	public UIMixButton nextbutton;

	public UIMixButton hiddenbutton;
	public List<UIcommSlot> hiddenList = new List<UIcommSlot>();

	public GameObject hiddenWindow;

	public UISprite focus_sp;

	[HideInInspector]
	public int back_flg = 0;
	[HideInInspector]
	public int focuschapter;

	bool init;

	private int hidden_time;
	private int maxchapter;
	/// <summary>
	/// Alpha change per unscaled second, so a full fade takes 0.2 s.
	/// </summary>
	private float scaletime = 5;

	/// <summary>
	/// The four hidden slots are placed 93 units apart, at x -144, -51, 42 and 135. Only the first
	/// keeps its collider off, and the other three start in the disabled look.
	/// </summary>
	private void Awake()
	{
		instance = this;
		objList[0].addStar(5, 2, false);
		mapcontent.onCenter = updateMap;
		mapcontent.onFinished = dragFins;
		sysscroll.onDragStarted = dragStart;
		for (int i = 0; i < 4; i++)
		{
			var obj = notifyObj(i, true, i, hiddenList);
			obj.onClick = hidden_slotClick;
			obj.transform.localPosition = new Vector3(i * (72 + 21) - (4 * 36), -16, 0);
			if (i == 0)
			{
				obj.col.enabled = false;
			}
			else
			{
				obj.setSlotEnable(false);
				obj.col.enabled = true;
			}
		}

		hiddenbutton.setActive(false);
		hidden_closeClick();
	}

	private void Start()
	{
		setActive(false);
	}

	/// <summary>
	/// Showing picks the mode from the elite toggle, starts at that mode's furthest chapter and
	/// builds it. Hiding ends the map's guides and frees every cached atlas.
	/// </summary>
	public void setActive(bool sflg)
	{
		// Home heroes are created when the map closes during the home mission. The flag is set
		// only on success, so a failed attempt runs again on the next close.
		if (MissionManager.Mission != null && MissionManager.Mission.missionType == MissionType.HOME && !sflg)
		{
			if (HomeManager.hasgetHeroInfo == false)
			{
				bool buildFinish = HomeManager.CreateHomeHero();
				if (buildFinish)
				{
					HomeManager.hasgetHeroInfo = true;
				}

			}

		}
		this.gameObject.SetActive(sflg);
		ui_info_manager.instance.windowNotify(this.gameObject, sflg);
		if (sflg)
		{
			bool openset = ui_info_manager.instance.getSysOpen(sys_type.elitefuben, false);
			buttonList[0].gameObject.SetActive(openset);
			buttonList[1].gameObject.SetActive(openset);

			if (buttonList[1].value)
			{
				eliteFlg = true;
				focuschapter = ui_info_manager.instance.focuselitechapter;
				maxchapter = ui_info_manager.instance.focuselitechapter;
				// With only chapter 0 there is nothing to page to, so dragging and page colliders
				// are turned off.
				setSlotCllider(focuschapter != 0);
				initFubenInfo(focuschapter);
				buttonList[1].setShow(true);
				showCurPage();
			}
			else
			{
				eliteFlg = false;
				focuschapter = ui_info_manager.instance.focuschapter;
				maxchapter = ui_info_manager.instance.focuschapter;
				setSlotCllider(focuschapter != 0);
				initFubenInfo(focuschapter);
				showCurPage();
				buttonList[0].setShow(true);
			}

			if (ui_info_manager.instance.hiddenfubenFlg)
			{
				sendfunc();
			}
		}
		else
		{
			UIGuide.instance.endGuide(sys_type.fuben);
			UIGuide.instance.endGuide(sys_type.elitefuben);
			UIGuide.instance.endGuide(sys_type.noobs2_start);
			UIGuide.instance.endGuide(sys_type.noobs3_start);
			UIGuide.instance.endGuide(sys_type.noobs4_start);
			var enums = atlasList.Values.GetEnumerator();
			while (enums.MoveNext())
			{
				var tempiter = enums.Current;
				if (tempiter == null)
					continue;
				mud.utility.ResourceUtility.Despawn(tempiter.transform);
			}
			atlasList.Clear();

			back_flg = 0;
		}
	}

	public void sendfunc()
	{
		var info = new fuben.hiddenfubeninforeq();
		info.roleid = GameInfo.id;
		//发送请求
		Net.SendRequest(4171, GameInfo.id, info, GameInfo.serverid);
	}

	/// <summary>
	/// Fills the four hidden slots and starts the countdown. Entries past four are ignored. A slot
	/// past the list end keeps the previous slot's id, or -1 when the list is empty. A slot looks
	/// enabled only when it has an entry with passcount 0.
	/// </summary>
	public void setHiddenInfo(List<fuben.ghiddenfubeninfo> hiddenlist, int resttime)
	{

		hidden_time = resttime;

		int findid = -1;
		for (int i = 0; i < 4; i++)
		{
			if (i < hiddenlist.Count)
			{
				findid = hiddenlist[i].fubenid;
				hiddenList[i].icon.spriteName = ConfigManager.fuben_dict[findid].info.icon;
			}
			Debuger.LogError("fubenid:" + findid + " hiddenlist:" + hiddenlist.Count);
			hiddenList[i].dataID = findid;
			hiddenList[i].setSlotEnable(i < hiddenlist.Count && hiddenlist[i].passcount == 0);
			hiddenList[i].col.enabled = i >= hiddenlist.Count;
		}
		// The 1 s listener is added on every call with positive time. A countdown already running
		// is only restarted (needrev), so repeated calls keep a single tick.
		if (hidden_time > 0)
		{
			ui_info_manager.instance.addTimeListen(updateTime, 1f, true, true, null);
		}
		hiddenbutton.setActive(hidden_time > 0);
		ui_info_manager.instance.hiddenfubenFlg = hidden_time > 0;
	}

	/// <summary>
	/// Decrements the remaining seconds and shows them through string 93 with its x replaced. At
	/// zero it removes its own listener and closes the hidden button and window.
	/// </summary>
	public void updateTime()
	{
		hidden_time--;
		var strinfo = ui_info_manager.instance.getTimeStr(hidden_time);
		hiddenbutton.mlabel.text = ui_info_manager.instance.stringList[93].Replace("x", strinfo);
		if (hidden_time <= 0)
		{
			ui_info_manager.instance.removeTimeListen(updateTime);
			hiddenbutton.setActive(false);
			hidden_closeClick();
		}
	}

	public void hiddenClick()
	{
		hiddenWindow.SetActive(true);
	}

	/// <summary>
	/// Opens the team panel for a hidden stage, with its OK routed to startHiddenClick instead of
	/// the normal start.
	/// </summary>
	public void hidden_slotClick(int slotid, object dataid)
	{
		hidden_closeClick();
		int fubenid = (int)dataid;
		Debuger.LogError("hidden_slotClick:" + fubenid);
		focus_fubenid = fubenid;
		UITeam.instance.onOKClick = startHiddenClick;
		UITeam.instance.setInfo(fubenid, false, focuschapter, true);
	}

	public void startHiddenClick(List<int> heros)
	{
		var startinfo = new fuben.starthiddenfubenreq();
		startinfo.roleid = GameInfo.id;
		startinfo.fubenid = focus_fubenid;
		startinfo.heros.AddRange(heros);
		Net.SendRequest(4172, GameInfo.id, startinfo, GameInfo.serverid);
		ui_info_manager.instance.setFocusHeros(heros);
	}

	public void hidden_closeClick()
	{
		hiddenWindow.SetActive(false);
	}

	public void setSlotCllider(bool flg)
	{
		foreach (var temp in mapList)
		{
			temp.GetComponent<BoxCollider>().enabled = flg;
		}

		foreach (var temp in objList)
		{
			temp.GetComponent<UIDragScrollView>().enabled = flg;
		}
	}

	/// <summary>
	/// Called when a page is centered. A page to the right of lastpos means the next chapter, a
	/// page to the left the previous one, and the same x means no change. For example, lastpos.x 0
	/// and a page at 1136 move chapter 2 to 3.
	/// </summary>
	public void updateMap(GameObject item)
	{
		if (gameObject.activeSelf == false)
			return;
		var old = item.transform.localPosition;
		if (lastpos.x < old.x)
		{
			focuschapter++;
		}
		else if (lastpos.x == old.x)
		{
			return;
		}
		else
		{
			focuschapter--;
		}

		// Clamped before initFubenInfo looks the chapter up in config.
		if (focuschapter < 0)
		{
			focuschapter = 0;
		}
		else if (focuschapter > maxchapter)
		{
			focuschapter = maxchapter;
		}
		initFubenInfo(focuschapter);
		lastpos = old;
		showCurPage();
	}

	/// <summary>
	/// Puts the atlas's first sprite on sp and fades it in over 0.2 s. The key is checked again
	/// after the preload because another call may have cached the same name meanwhile. In that case
	/// the new spawn is despawned.
	/// </summary>
	public IEnumerator set_sp(string filename, UISprite sp)
	{
		if (atlasList.ContainsKey(filename))
		{
			sp.atlas = atlasList[filename].GetComponent<UIAtlas>();
			var ssp = sp.atlas.GetListOfSprites()[0];
			sp.spriteName = ssp;
			sp.alpha = 0;
			TweenAlpha.Begin(sp.gameObject, 0.2f, 1);
		}
		else
		{
			yield return StartCoroutine(ResourceUtility.Preload(filename));
			var tf = ResourceUtility.Spawn(filename);
			if (tf != null)
			{
				if (!atlasList.ContainsKey(filename))
				{
					atlasList.Add(filename, tf.gameObject);
				}
				else
				{
					ResourceUtility.Despawn(tf);
					tf = atlasList[filename].transform;
				}

				sp.atlas = tf.GetComponent<UIAtlas>();
				var ssp = sp.atlas.GetListOfSprites()[0];
				sp.spriteName = ssp;

				sp.alpha = 0;
				TweenAlpha.Begin(sp.gameObject, 0.2f, 1);
			}
		}
		// The guide points at slot 1, 2 or 3 when the focused stage is one of three specific ids.
		// The fuben guide then moves to slot 0.
		var fid = ui_info_manager.instance.focusfubenid;
		//新手引导处理
		if (fid == 10005)
		{
			UIGuide.instance.setGuide(sys_type.noobs2_start);
			UIGuide.instance.setTouchPos(sys_type.noobs2_start, 0, objList[1].transform.localPosition);
		}
		else if (fid == 10006)
		{
			UIGuide.instance.setGuide(sys_type.noobs3_start);
			UIGuide.instance.setTouchPos(sys_type.noobs3_start, 0, objList[2].transform.localPosition);
		}
		else if (fid == 10007)
		{
			UIGuide.instance.setGuide(sys_type.noobs4_start);
			UIGuide.instance.setTouchPos(sys_type.noobs4_start, 0, objList[3].transform.localPosition);
		}

		UIGuide.instance.finishSub(sys_type.fuben, 0);
		UIGuide.instance.setTouchPos(sys_type.fuben, 1, objList[0].transform.localPosition);
	}

	/// <summary>
	/// Images are UI_TB_Map_ plus the chapter plus 1 in two digits, plus one more in elite mode.
	/// Chapter 0 gives UI_TB_Map_01 in normal mode and UI_TB_Map_02 in elite mode.
	/// </summary>
	private void showCurPage()
	{
		string mapname = "UI_TB_Map_";
		int changeflg = eliteFlg ? 1 : 0;

		// First chapter: the other pages go right, at 1136 and 2272, with the following chapters'
		// images.
		if (focuschapter == 0)
		{
			int testnum = 1;
			foreach (var temp in mapList)
			{
				var pos2 = temp.transform.localPosition;
				if (pos2.x == lastpos.x)
				{
					StartCoroutine(set_sp(mapname + (focuschapter + 1 + changeflg).ToString("#00"), temp.bk));
				}
				else
				{
					StartCoroutine(set_sp(mapname + (focuschapter + testnum + 1 + changeflg).ToString("#00"), temp.bk));
					temp.transform.localPosition = new Vector3(lastpos.x + testnum * 1136, 0, 0);
					testnum++;
				}
			}
		}
		else if (focuschapter == maxchapter)
		{
			// Last chapter: the other pages go left. A page whose chapter would be below 0 moves
			// but keeps its old image.
			int testnum = 1;
			foreach (var temp in mapList)
			{
				var pos2 = temp.transform.localPosition;
				if (pos2.x == lastpos.x)
				{
					StartCoroutine(set_sp(mapname + (focuschapter + 1 + changeflg).ToString("#00"), temp.bk));
				}
				else
				{
					if (focuschapter - testnum + 1 > 0)
					{
						StartCoroutine(set_sp(mapname + (focuschapter - testnum + 1 + changeflg).ToString("#00"), temp.bk));
					}
					temp.transform.localPosition = new Vector3(lastpos.x - testnum * 1136, 0, 0);
					testnum++;
				}
			}
		}
		else
		{
			// Middle chapter: testnum goes 1, then -1, so the previous chapter goes left and the
			// next goes right. For example, chapter 3 at x 0 gives 04 in the center, 03 at -1136
			// and 05 at 1136.
			int testnum = 1;
			foreach (var temp in mapList)
			{
				if (temp.transform.localPosition.x == lastpos.x)
				{
					StartCoroutine(set_sp(mapname + (focuschapter + 1 + changeflg).ToString("#00"), temp.bk));
				}
				else
				{
					if (focuschapter - testnum + 1 > 0)
					{
						StartCoroutine(set_sp(mapname + (focuschapter - testnum + 1 + changeflg).ToString("#00"), temp.bk));
					}
					temp.transform.localPosition = new Vector3(lastpos.x - testnum * 1136, 0, 0);
					testnum -= 2;
				}
			}
		}
		prebutton.setActive(focuschapter != 0);
		nextbutton.setActive(focuschapter != maxchapter);
	}

	/// <summary>
	/// While set, Update fades the panel out. It is cleared when a drag finishes or a mode switch
	/// rebuilds.
	/// </summary>
	private bool dragStartFlg;

	public void dragFins()
	{
		dragStartFlg = false;
	}

	public void dragStart()
	{
		dragStartFlg = true;
	}

	private void Update()
	{
		if (dragStartFlg)
		{
			if (main_panel.alpha > 0)
			{
				main_panel.alpha -= Time.unscaledDeltaTime * scaletime;
			}
		}
		else if (main_panel.alpha < 1)
		{
			main_panel.alpha += Time.unscaledDeltaTime * scaletime;
		}
	}

	public void activeOff()
	{
		if (back_flg == 1)
		{
			UIHeroOp.instance.backHero();
			UImain.instance.setHead(false);
		}
		else if (back_flg == 2)
		{
			UIHeros.instance.backHero();
			UImain.instance.setHead(false);
		}
		else
		{
			setActive(false);
		}
	}

	/// <summary>
	/// In a guide battle, a stage with no record that isn't the focused one shows message 42.
	/// Otherwise the battle starts at once with fixed hero ids 4, 10 and 12 and skips team
	/// selection. Other stages open the team panel, and the guide step depends on whether a team is
	/// already chosen.
	/// </summary>
	public void OnSlotClick(int slotid, object dataid)
	{
		int fubenid = (int)dataid;
		focus_fubenid = fubenid;
		var flg = ui_info_manager.instance.checkGuideBattle(fubenid);
		if (flg)
		{
			var twinfo = ui_info_manager.instance.getFubenInfo(fubenid);
			if (fubenid != ui_info_manager.instance.focusfubenid && twinfo == null)
			{
				UIMessage.instance.setText(42);
				return;
			}
			List<int> empty_heros = new List<int> { 4, 10, 12 };
			startClick(empty_heros);
			UITeam.instance.focuschapter = focuschapter;
			UITeam.instance.fubenid = fubenid;
			UITeam.instance.eliteFlg = eliteFlg;
		}
		else
		{
			UITeam.instance.onOKClick = startClick;
			UITeam.instance.onCancelClick = cancelClick;
			UITeam.instance.setInfo(fubenid, eliteFlg, focuschapter, false);
			if (UITeam.instance.focusHeros.Count == 0)
			{
				UIGuide.instance.finishSub(sys_type.fuben, 1);
				UIGuide.instance.setTouchPos(sys_type.fuben, 2, new Vector3(-330, -294, 0));
			}
			else
			{
				UIGuide.instance.finishSub(sys_type.fuben, 2);
				UIGuide.instance.setTouchPos(sys_type.fuben, 3, new Vector3(320, -152, 0));
			}
		}
	}

	public void cancelClick(List<int> heros)
	{
		if (UIGuide.instance.sub_type == 2)
		{
			UIGuide.instance.endTouch();
		}
	}

	/// <summary>
	/// fubentype is 1 in elite mode and 0 otherwise. The team is recorded and the fuben guide ends.
	/// </summary>
	public void startClick(List<int> heros)
	{
		var startinfo = new fuben.startbattlereq();
		startinfo.roleid = GameInfo.id;
		startinfo.chaperid = focuschapter;
		startinfo.fubentype = eliteFlg ? 1 : 0;
		startinfo.fubenid = focus_fubenid;
		startinfo.heros.AddRange(heros);
		Net.SendRequest(4132, GameInfo.id, startinfo, GameInfo.serverid);
		ui_info_manager.instance.setFocusHeros(heros);
		UIGuide.instance.finishSub(sys_type.fuben, 3);
		UIGuide.instance.endGuide(sys_type.fuben);
	}


	//设置目标切换地图与副本信息，eliteflg非精英就传false
	public void setTargetInfo(int fubenid, int chapterid, bool eliteflg)
	{
		Debuger.LogError("setTargetInfo:" + fubenid + " chapterid:" + chapterid + " eliteflg:" + eliteflg);
		// Jumps to the chapter and opens the team panel directly. maxchapter is left unchanged.
		eliteFlg = eliteflg;
		buttonList[eliteflg ? 1 : 0].setShow(true);
		focuschapter = chapterid;
		focus_fubenid = fubenid;
		initFubenInfo(focuschapter);
		showCurPage();
		UITeam.instance.onOKClick = startClick;
		UITeam.instance.setInfo(fubenid, eliteFlg, focuschapter, false);
	}

	/// <summary>
	/// A toggle also fires when it turns off, so only the toggle turning on acts. The rebuild is
	/// left to callback on a 0.5 s timer, by which point the 0.2 s fade has hidden the panel.
	/// </summary>
	public void page0Click()
	{
		if (!buttonList[0].value)
			return;
		eliteFlg = false;
		focuschapter = ui_info_manager.instance.focuschapter;
		maxchapter = ui_info_manager.instance.focuschapter;
		setSlotCllider(focuschapter != 0);
		dragStartFlg = true;
		ui_info_manager.instance.addTimeListen(callback, 0.5f, true, false, null);
	}

	public void page1Click()
	{
		if (!buttonList[1].value)
			return;
		eliteFlg = true;
		focuschapter = ui_info_manager.instance.focuselitechapter;
		maxchapter = ui_info_manager.instance.focuselitechapter;
		setSlotCllider(focuschapter != 0);
		dragStartFlg = true;
		ui_info_manager.instance.addTimeListen(callback, 0.5f, true, false, null);
		UIGuide.instance.finishSub(sys_type.elitefuben, 1);
		UIGuide.instance.endTouch();
	}

	public void refreshInfo()
	{
		initFubenInfo(focuschapter);
	}

	/// <summary>
	/// Centers the page one width (1136, rounded) right of the current one. updateMap then changes
	/// the chapter. preClick mirrors this to the left.
	/// </summary>
	public void nextClick()
	{
		foreach (var temp in mapList)
		{
			var matx = temp.transform.localPosition.x - lastpos.x;
			int round = Mathf.RoundToInt(matx);
			if (round == 1136)
			{
				mapcontent.CenterOn(temp.transform);
				break;
			}
		}
		dragStartFlg = true;
	}

	public void preClick()
	{
		foreach (var temp in mapList)
		{
			var matx = lastpos.x - temp.transform.localPosition.x;
			int round = Mathf.RoundToInt(matx);
			if (round == 1136)
			{
				mapcontent.CenterOn(temp.transform);
				break;
			}
		}
		dragStartFlg = true;
	}

	public void callback()
	{
		dragStartFlg = false;
		initFubenInfo(focuschapter);
		showCurPage();
	}

	/// <summary>
	/// Stars come from the player's record, or 0 without one. Icon and highlight show only when a
	/// record exists, and the position comes from the stage's xy config. The focus marker stays
	/// hidden unless the mode's focused stage is in this chapter. Leftover slots are hidden.
	/// </summary>
	public void initFubenInfo(int chapter)
	{
		focus_sp.enabled = false;
		if (!eliteFlg)
		{
			List<int> _list = ConfigManager.chapter_dict[chapter].fubenList;
			//副本控件循环
			for (int i = 0; i < _list.Count; i++)
			{
				var obj = notifyObj(i, true, _list[i], objList);
				obj.onClick = OnSlotClick;
				obj.label.text = ConfigManager.fuben_dict[_list[i]].info.name;

				var twinfo = ui_info_manager.instance.getFubenInfo(_list[i]);
				if (twinfo != null)
				{
					obj.setStarNum(twinfo.result);
				}
				else
				{
					obj.setStarNum(0);
				}
				obj.icon.enabled = twinfo != null;
				obj.highLight.enabled = twinfo != null;

				var xycoord = ConfigManager.fuben_dict[_list[i]].info.xy;
				obj.transform.localPosition = new Vector3(xycoord[0], xycoord[1], 0);
				if (_list[i] == ui_info_manager.instance.focusfubenid)
				{
					focus_sp.transform.localPosition = obj.transform.localPosition;
					focus_sp.enabled = true;
				}
			}
			notifyObj(_list.Count, false, 0, objList);
			chapter_name.text = ConfigManager.chapter_dict[chapter].name;
		}
		else
		{
			List<int> _list = ConfigManager.chapter_elite_dict[chapter].fubenList;
			//副本控件循环
			for (int i = 0; i < _list.Count; i++)
			{
				var obj = notifyObj(i, true, _list[i], objList);
				obj.onClick = OnSlotClick;
				obj.label.text = ConfigManager.fuben_dict[_list[i]].info.name;

				var twinfo = ui_info_manager.instance.getFubenInfo(_list[i]);
				if (twinfo != null)
				{
					obj.setStarNum(twinfo.result);
				}
				else
				{
					obj.setStarNum(0);
				}
				obj.icon.enabled = twinfo != null;
				obj.highLight.enabled = twinfo != null;

				var xycoord = ConfigManager.fuben_dict[_list[i]].info.xy;
				obj.transform.localPosition = new Vector3(xycoord[0], xycoord[1], 0);
				if (_list[i] == ui_info_manager.instance.focuselitefubenid)
				{
					focus_sp.transform.localPosition = obj.transform.localPosition;
					focus_sp.enabled = true;
				}
			}
			notifyObj(_list.Count, false, 0, objList);
			chapter_name.text = ConfigManager.chapter_elite_dict[chapter].name;
		}
	}

	/// <summary>
	/// Clones slot 0 under the same parent when the list is short, one clone per call, so callers
	/// fill indices in order. With isactive false it hides slot i and every later slot and returns
	/// slot i, or null past the end. For example, five slots and a three-stage chapter hide slots 3
	/// and 4.
	/// </summary>
	public UIcommSlot notifyObj(int i, bool isactive, int stypeid, List<UIcommSlot> infolist)
	{
		if (isactive == true)
		{
			if (i >= infolist.Count)
			{
				var temp = Instantiate(infolist[0]) as UIcommSlot;
				temp.name = "slot" + infolist.Count;
				temp.gameObject.transform.parent = infolist[0].transform.parent;
				temp.gameObject.transform.localPosition = Vector3.zero;
				temp.gameObject.transform.localScale = Vector3.one;
				temp.slotid = i;
				infolist.Add(temp);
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
				for (int temp = i; temp < infolist.Count; temp++)
				{
					if (infolist[temp].gameObject.activeSelf)
					{
						infolist[temp].gameObject.SetActive(false);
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
