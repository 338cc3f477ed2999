/*
 * Drives the expedition screen. Opening it sends an expedition request, and setInfo renders the
 * reply as a row of barrier slots plus an info panel of opponents, each with five hero slots.
 * Choosing an opponent opens the team picker, and its confirmation calls startFight to request the
 * battle. fightOpp builds the local mission from the stored choice, and endExpedition reports the
 * result with the stored fight key. Resets go through a confirmation dialog to resetClick.
 * notifyObj grows or hides the slot lists that each display step reuses.
 */
using UnityEngine;
using System.Collections.Generic;
using mud.combat;
using veldarex;
using mud.client;
using net.service;
using Client;
using net.server;
using System.Xml.Serialization;
using net.core;

public class UIExpedition : MonoBehaviour {

	public static UIExpedition instance;
	
	public UIMixButton resetbutton;
	public UILabel resetlabel;
	public GameObject infowindow;
	public UIcommSlot fuwen_tip;
	public UIScrollView sysscroll;
	public UIcommSlot noticewindow;

	public List<UIcommSlot> slotList = new List<UIcommSlot>();
	public List<UIcommSlot> info_headList = new List<UIcommSlot>();
	public List<UIcommSlot> info_slotList = new List<UIcommSlot>();
	public List<UIGrid> info_gridList = new List<UIGrid>();

	/// <summary>
	/// resetCount holds the resets left as sent by the server. focus_opid selects the opp_list
	/// entry used by startFight, fightOpp and endExpedition. fight_key is set by fightOpp and sent
	/// back in endExpedition.
	/// </summary>
	private int resetCount = 0, focus_opid = 0, fight_key = -1;
	private List<expedition.gexpeditionopponent> opp_list = new List<expedition.gexpeditionopponent>();
	private List<common.gherohp> myhero_hps = new List<common.gherohp>();
	
	/// <summary>
	/// Hero types from the last startFight; replay reuses them, and fightOpp uses them to pick
	/// which hp records it passes on.
	/// </summary>
	private List<int> my_heros = new List<int>();

	void Awake(){
		instance = this;

		sysscroll.onDragStarted = dragStart;

		// Stars are added to slot 0 before cloning, so notifyObj's copies carry them. Slots 1 to
		// 14 then give 15 slots, parented five per grid by i/5 into grids 0 to 2.
		info_slotList[0].addStar(5, -4, false);
		for(int i = 1;i < 15;i++){
			UIcommSlot tmp = notifyObj(i, true, i, info_slotList);
			tmp.transform.parent = info_gridList[i/5].transform;
		}
		info_gridList[0].repositionNow = true;
		info_gridList[1].repositionNow = true;
		info_gridList[2].repositionNow = true;
		// Each opponent header's buff sprite reports presses to fuwen_slotClick with its header
		// index as slotid.
		for(int i = 0;i < info_headList.Count;i++){
			UIcommSlot tmp = info_headList[i].bindsp.GetComponent<UIcommSlot>();
			tmp.onPress = fuwen_slotClick;
			tmp.slotid = i;
		}
		// Each time grid 3 (repositioned by setInfo) finishes its layout, the scroll view resets
		// its position.
		info_gridList[3].onReposition = sysscroll.ResetPosition;
	}

	void dragStart(){
		if(UIGuide.instance.sub_type == 1){
			UIGuide.instance.endTouch();
		}
	}

	void Start () {
		this.setActive(false);
	}

	public void setActive(bool flg){
		this.gameObject.SetActive(flg);
		ui_info_manager.instance.windowNotify(this.gameObject, flg);
        if (flg)
        {
			infowindow.SetActive(false);
			fuwen_tip.gameObject.SetActive(false);
			// operatetype 0 asks for the current state; resetClick sends the same request with 1.
			expedition.expeditionreq mt = new expedition.expeditionreq();
			mt.roleid = GameInfo.id;
            mt.operatetype = 0;
            Net.SendRequest((int)CS2GMessageType.CS2G_EXPEDITIONREQ, GameInfo.id, mt, GameInfo.serverid);
			noticewindow.gameObject.SetActive(false);
        }
		else{
			UIGuide.instance.endGuide(sys_type.expedition);
		}
	}

	private void fuwen_slotClick(int slotid, bool flg){
		if(flg){
			// The tip sits beside the pressed header: y is 190 for slot 0, 30 for slot 1 and -130
			// for slot 2. Its text is the buff desc that setInfo stored in dataID.
			fuwen_tip.transform.localPosition = new Vector3(0, 190-slotid*160, 0);
			fuwen_tip.label.text = info_headList[slotid].dataID.ToString();
		}
		fuwen_tip.gameObject.SetActive(flg);
	}

	public void setInfo(expedition.expeditionresp resp){
		opp_list = resp.opponents;
		resetCount = resp.expeditioncount;
		UIHud.instance.setWarningPoint(20008, resetCount!=0);
		resetlabel.text = ui_info_manager.instance.stringList[153]+resetCount.ToString();
		// barrier is 1-based. Slot barrier-1 is the current one, enabled and showing the gold
		// amount; earlier slots are highlighted with no text; later ones show "?".
		for(int i = 0;i < resp.maxbarrier;i++){
			UIcommSlot tmp = notifyObj(i, true, i, slotList);
			tmp.setSlotGray(i==resp.barrier-1);
			tmp.setSlotEnable(i == resp.barrier-1);
			tmp.onClick = slotOnClick;
			if(i==resp.barrier-1){
				tmp.label.text = resp.gold.ToString();
				tmp.highLight.enabled = false;
			}
			else if(i<resp.barrier-1){
				tmp.label.text = string.Empty;
				tmp.highLight.enabled = true;
			}
			else{
				tmp.label.text = "?";
				tmp.highLight.enabled = false;
			}
		}
		info_gridList[3].repositionNow = true;
		// Slots past maxbarrier that are left over from an earlier reply are hidden.
		this.notifyObj(resp.maxbarrier, false, 0, this.slotList);
		myhero_hps = resp.herohps;
		// With no barrier reached and resets remaining, a reset request is sent at once, without
		// the confirmation dialog.
		if(resp.barrier == 0 && resetCount > 0 ){
			resetClick();
		}
		
		for(int i = 0;i < opp_list.Count;i++){
			// The opponent's score sums getHeroGs over its heroes, skipping entries with herotype
			// 0.
			int gs = 0;
			foreach(hero.heroinfo hero in opp_list[i].heros){
                if(hero.herotype == 0){ continue; }
                gs += ui_info_manager.instance.getHeroGs(hero);
			}
			info_headList[i].label.text = opp_list[i].roleinfo.name+"\n"+ui_info_manager.instance.stringList[15]+gs.ToString();
			info_headList[i].num.text = opp_list[i].roleinfo.level.ToString();
			info_headList[i].bindsp.spriteName = ConfigManager.buff_dict[opp_list[i].bufid].icon;
			info_headList[i].dataID = ConfigManager.buff_dict[opp_list[i].bufid].desc;
			for(int j = 0;j < 5;j++){
				UIcommSlot tmp = info_slotList[i*5+j];
				// Slot i*5+j holds opponent i's hero j. A missing or type-0 hero gets an empty,
				// starless slot with a zero bar.
				if(j < opp_list[i].heros.Count && opp_list[i].heros[j].herotype != 0){
					tmp.icon.enabled = true;
					tmp.setHeroSprite(opp_list[i].heros[j].herotype);
					tmp.setHeroCol(opp_list[i].heros[j].herostage);
					tmp.setStarNum(opp_list[i].heros[j].herostar);
					tmp.num.text = ui_info_manager.instance.getHeroLevel(opp_list[i].heros[j].heroexp).ToString();
					UISlider aa = tmp.GetComponentsInChildren<UISlider>(true)[0];
					float maxhp = ui_info_manager.instance.geroHeroMaxHp(opp_list[i].heros[j]);
					// hp -1 shows a full bar; hp 0 shows an empty bar with setSlotGray(false). Any
					// other value shows its ratio to max hp, capped at 1, so 300 of 600 gives 0.5.
					if(opp_list[i].herohps[j].hp == -1){
						aa.value = 1f;
						tmp.setSlotGray(true);
					}
					else if(opp_list[i].herohps[j].hp == 0){
						aa.value = 0f;
						tmp.setSlotGray(false);
					}
					else{
						tmp.setSlotGray(true);
						aa.value = Mathf.Min(opp_list[i].herohps[j].hp/maxhp, 1f);
					}
				}
				else{
					UISlider aa = tmp.GetComponentsInChildren<UISlider>(true)[0];
					aa.value = 0;
					tmp.icon.enabled = false;
					tmp.num.text = string.Empty;
					tmp.setStarNum(0);
				}
			}
		}
	}

	public void slotOnClick(int slotid, object dataid){
		infowindow.SetActive(true);
		UIGuide.instance.finishSub(sys_type.expedition, 1);
		UIGuide.instance.setTouchPos(sys_type.expedition, 2, new Vector3(270, 120, 0));
	}

	public void startFight(List<int> heros){
		my_heros = heros;
		expedition.startexpeditionreq mt = new expedition.startexpeditionreq();
		mt.roleid = GameInfo.id;
		mt.heros.AddRange(heros);
		// The target is the opponent picked by the last info_button click.
		mt.opponentroleid = opp_list[focus_opid].roleinfo.roleid;
        Net.SendRequest((int)CS2GMessageType.CS2G_STARTEXPEDITIONREQ, GameInfo.id, mt, GameInfo.serverid);
		ui_info_manager.instance.setFocusHeros(heros);
		UIGuide.instance.endGuide(sys_type.expedition);
	}

	public void replay(){
		startFight(my_heros);
	}

	public void fightOpp(int key){
		fight_key = key;
		List<hero.heroinfo> myhero = ui_info_manager.instance.getMyHerosInfo();
		List<common.gherohp> mygh = new List<common.gherohp>();
		foreach(common.gherohp gg in myhero_hps){
			// Only the hp records of heroes in the chosen team are passed to the mission.
			if(!my_heros.Contains(gg.herotype)){ continue; }
			mygh.Add(gg);
		}
		mud.MissionManager.CreateExpedition(10002, 0, myhero, opp_list[focus_opid].heros, mygh, opp_list[focus_opid].herohps);
		ui_info_manager.instance.joinFubenSucc(10002);
		UIFight.instance.ClearPrize();
	}

	public void endExpedition(bool istimeout, bool isinterrupted, List<common.gherohp> myheros, List<common.gherohp> oppheros){
		expedition.endexpeditionreq mt = new expedition.endexpeditionreq();
		mt.roleid = GameInfo.id;
		mt.istimeout = istimeout;
		mt.isinterrupted = isinterrupted;
		mt.opponentroleid = opp_list[focus_opid].roleinfo.roleid;
		mt.opponentherohps.AddRange(oppheros);
		mt.key = fight_key;
		mt.herohps.AddRange(myheros);
        Net.SendRequest((int)CS2GMessageType.CS2G_ENDEXPEDITIONREQ, GameInfo.id, mt, GameInfo.serverid);
	}

	public void button1Click(){
		// With no resets left a message is shown; otherwise the reset waits for the dialog's
		// confirmation.
		if(resetCount<=0){
			UIMessage.instance.setText(154);
			return;
		}
		UIClickBox.instance.onOKClick = new UIClickBox.onClick(resetClick);
		UIClickBox.instance.setText(ui_info_manager.instance.stringList[152]);
	}

	public void button2Click(){
		noticewindow.gameObject.SetActive(true);
	}

	public void button3Click(){
		UIShop.instance.setPage(1);
	}

	public void resetClick(){
		expedition.expeditionreq mt = new expedition.expeditionreq();
		mt.roleid = GameInfo.id;
		mt.operatetype = 1;
		Net.SendRequest((int)CS2GMessageType.CS2G_EXPEDITIONREQ, GameInfo.id, mt, GameInfo.serverid);
	}

	public void activeOff(){
		this.setActive(false);
	}

	public void info_closeClick(){
		this.infowindow.SetActive(false);
		fuwen_tip.gameObject.SetActive(false);
		UIGuide.instance.endTouch();
	}

	public void info_button0Click(){
		UIGuide.instance.endTouch();
		focus_opid = 0;
		UITeamShort.instance.onOKClick = startFight;
		List<int> tmp = new List<int>();
		// Heroes with hp 0 are collected and passed to the team picker along with every hp record
		// and opponent 0's lineup; confirming runs startFight.
		foreach(common.gherohp i in myhero_hps){
			if(i.hp == 0){
				tmp.Add(i.herotype);
			}
		}
		UITeamShort.instance.setPvpInfo(5, 5, tmp, myhero_hps, opp_list[0].heros, opp_list[0].herohps, opp_list[0].roleinfo, false);
	}

	public void info_button1Click(){
		UIGuide.instance.endTouch();
		focus_opid = 1;
		UITeamShort.instance.onOKClick = startFight;
		List<int> tmp = new List<int>();
		// Same as info_button0Click, but for opponent 1.
		foreach(common.gherohp i in myhero_hps){
			if(i.hp == 0){
				tmp.Add(i.herotype);
			}
		}
		UITeamShort.instance.setPvpInfo(5, 5, tmp, myhero_hps, opp_list[1].heros, opp_list[1].herohps, opp_list[1].roleinfo, false);
	}

	public void info_button2Click(){
		UIGuide.instance.endTouch();
		focus_opid = 2;
		UITeamShort.instance.onOKClick = startFight;
		List<int> tmp = new List<int>();
		// Same as info_button0Click, but for opponent 2.
		foreach(common.gherohp i in myhero_hps){
			if(i.hp == 0){
				tmp.Add(i.herotype);
			}
		}
		UITeamShort.instance.setPvpInfo(5, 5, tmp, myhero_hps, opp_list[2].heros, opp_list[2].herohps, opp_list[2].roleinfo, false);
	}

	/// <summary>
	/// Returns the slot at index i of infolist. When isactive, a missing slot is cloned from
	/// infolist[0] under the same parent, named from the list count in two digits, and appended.
	/// Only one slot is added per call, so i must be at most Count. The slot is then activated and
	/// its dataID set to stypeid. Otherwise every slot from i on is hidden and infolist[i] is
	/// returned, or null when i is past the end.
	/// </summary>
	public UIcommSlot notifyObj(int i, bool isactive, int stypeid, List<UIcommSlot> infolist){
		UIcommSlot sobj;
		if(isactive){
			if(i >= infolist.Count){
				sobj = Instantiate(infolist[0]) as UIcommSlot;
				sobj.name = "slot"+infolist.Count.ToString("D2");
				sobj.gameObject.transform.parent = infolist[0].transform.parent;
				sobj.gameObject.transform.localPosition = Vector3.zero;
				sobj.gameObject.transform.localScale = Vector3.one;

				sobj.slotid = i;
				infolist.Add(sobj);
			}
			if(!infolist[i].gameObject.activeSelf){
				infolist[i].gameObject.SetActive(true);
			}
			infolist[i].dataID = stypeid;
			return infolist[i];
		}
		else{
			if(i < infolist.Count){
				for(int j = i;j < infolist.Count;j++){
					if(infolist[j].gameObject.activeSelf){
						infolist[j].gameObject.SetActive(false);
					}
				}
				return infolist[i];
			}
		}
		return null;
	}
}
