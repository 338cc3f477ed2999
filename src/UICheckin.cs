/*
 * Runs a daily check-in panel. It asks the server for sign-up data, fills a pooled grid of day
 * slots and a row of cumulative reward chests, and sends a claim request when a slot or chest is
 * clicked. setInfo stores the response and then calls refreshDays, refreshAlldays and checkPoint
 * in that order. The order matters because refreshDays recounts claimed days into totalcount, and
 * the other two read that count. getPrize marks a claim locally and repeats the same refresh
 * sequence. notifyObj reuses slot objects by cloning the first entry of a list when needed and
 * hiding any extra entries.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using signup;

public class UICheckin : MonoBehaviour {
	public static UICheckin instance;
	public List<UIcommSlot> slotList = new List<UIcommSlot>();
	public List<UIcommSlot> bottomList = new List<UIcommSlot>();
	public List<UIcommSlot> buttonList = new List<UIcommSlot>();
	public List<UIScrollView> scrollList = new List<UIScrollView>();
	public List<UIGrid> gridList = new List<UIGrid>();
	public UILabel textlabel;
	private List<gsignupprize> bottomPrizes = new List<gsignupprize>();
	private bool hasfree = false;
	private int today = 1;
	private int totalcount;
	private int endcount;
	private int type;
	private List<gsignupprize> signups = new List<gsignupprize>();	
	private int focusday = 1;
	private Color alpha = new Color(0.5f,0.5f,0.5f,1);
	public GameObject slot_sp;
	public GameObject tip_window;
	public UISprite tip_bk;
	public UIProgressBar progress_bar;
	/// <summary>
	/// Pre-creates 31 day slots from the template at index 0 and wires each one to slotClick, then
	/// asks the grid to lay them out on its next update.
	/// </summary>
	void Awake () {
		instance = this;
		for(var i = 0; i < 31; i++){
			UIcommSlot slot = notifyObj(i,true,i,slotList);
			slot.onClick = slotClick;
		}
		gridList[0].repositionNow = true;
		tip_window.SetActive(false);
	}
	
	public void reqInfo(){
		signupinforeq res = new signupinforeq();
		res.roleid = GameInfo.id;
		Net.SendRequest(4183,GameInfo.id,res,GameInfo.serverid);
	}
	
	/// <summary>
	/// today is 1-based, and later code indexes signups[today-1], so the response must hold at
	/// least today sign-up entries. The view scrolls only on the first response, because moveToSlot
	/// sets ismove.
	/// </summary>
	public void setInfo(signupinforesp data){
		bottomPrizes = data.cumulativeprizes;
		signups = data.signups;
		hasfree = data.hasfree;
		today = data.days;
		UImain.instance.setDays(today);
		refreshDays();
		refreshAlldays();
		checkPoint();
		if(!ismove){
			moveToSlot(today-1);
		}
	}
	
	/// <summary>
	/// slotid is zero-based, so slot 0 is day 1. A day other than today needs a confirmation box.
	/// If no free make-up is left and the diamonds (item 1) are below the cost, the box offers
	/// payment instead. For example, with a cost of 10, 5 diamonds and hasfree false, the pay
	/// prompt appears.
	/// </summary>
	public void slotClick(int slotid,object dataid){
		focusday = slotid + 1;
		if(focusday != today){
			int gettingCost = ConfigManager.common_dict["signup_cost"][0];
			string diatext = hasfree?ui_info_manager.instance.stringList[186]:ui_info_manager.instance.stringList[187].Replace("x",gettingCost.ToString());
			int dianum = ui_info_manager.instance.getItemNum(1);
			
			// remain day require diamond
			if(!hasfree && dianum < gettingCost){
				UIClickBox.instance.onOKClick = ui_info_manager.instance.clickToPay;
				UIClickBox.instance.setText(ui_info_manager.instance.stringList[190]);
				return;
			}
			UIClickBox.instance.onOKClick = signClick;
			UIClickBox.instance.setText(diatext);
			return;
		}
		//today
		signClick();
	}
	
	private bool ismove = false;
	public void moveToSlot(int slotid){
		ismove = true;
		// Moves the panel by the slot's offset so the slot reaches the panel origin. The x value
		// is restored, so only the vertical position changes.
		Vector3 vv = scrollList[0].panel.cachedTransform.localPosition - slotList[slotid].transform.localPosition;
		vv.x = scrollList[0].panel.cachedTransform.localPosition.x;
		SpringPanel.Begin(scrollList[0].panel.cachedGameObject,vv,10);
	}
	
	public void slotPress(int slotid,bool flg){
		tip_window.SetActive(flg);
		if(flg){
			changePrize(slotid);
		}
	}
	
	public void signClick(){
		getsignupprizereq res = new getsignupprizereq();
		res.roleid = GameInfo.id;
		res.type = 1;
		res.days = focusday;
		Net.SendRequest(4184,GameInfo.id,res,GameInfo.serverid);
	}
	
	/// <summary>
	/// Returns without sending when the chest is already claimed (status 1) or its day threshold
	/// exceeds totalcount. Type 2 marks a cumulative claim, where signClick sends type 1.
	/// </summary>
	public void totalClick(int slotid,object dataid){
		bool getted = bottomPrizes[slotid].status==1;
		bool can = bottomPrizes[slotid].days <= totalcount;
		if(getted || !can){
			return;
		}
		getsignupprizereq res = new getsignupprizereq();
		res.roleid = GameInfo.id;
		res.type = 2;
		res.days = bottomPrizes[slotid].days;
		Net.SendRequest(4184,GameInfo.id,res,GameInfo.serverid);
	}
	
	public void getPrize(int type, int days){
		// Claiming any day other than today uses up the free make-up.
		if(today != days && type==1){
			hasfree = false;
		}
		if(type == 1){
			if(days <=  signups.Count){
				signups[days-1].status = 1;
				refreshDays();
			}
			UIItemShow.instance.showItems(signups[days-1].prizes);
		}else if(type == 2){
			foreach(gsignupprize pz in bottomPrizes){
				if(pz.days == days){
					pz.status = 1;
					UIItemShow.instance.showItems(pz.prizes);
					break;
				}
			}
		}
		refreshAlldays();
		checkPoint();
	}
	
	/// <summary>
	/// Shows warning point 5 when today is unclaimed, or when any chest has been reached but not
	/// claimed.
	/// </summary>
	private void checkPoint(){
		bool flg = signups[today-1].status == 0;
		if(!flg){
			foreach(gsignupprize pz in bottomPrizes){
				if(totalcount >= pz.days && pz.status == 0){
					flg = true;
					break;
				}
			}
		}
		UIHall.instance.addWarningPoint(5,flg);
	}
	
	private void refreshDays(){
		int i = 0;
		totalcount = 0;
		foreach(gsignupprize sgfz in signups){
			bool cool = sgfz.status==0 && sgfz.days < today;
			UIcommSlot slot = notifyObj(i,true,sgfz.prizes[0].itemid,slotList);
			slot.setItemSprite(sgfz.prizes[0].itemid,true);
			slot.setNumText(sgfz.prizes[0].itemcount);
			// Only unclaimed days up to today can be clicked, so future days stay disabled.
			slot.setSlotEnable(sgfz.status==0 && sgfz.days <= today);
			slot.icon.color = sgfz.status==0?Color.white:alpha;
			slot.bk.color = sgfz.status==0?Color.white:alpha;
			slot.highLight.enabled = sgfz.status==1;
			slot.label.text = ui_info_manager.instance.stringList[33].Replace("x",sgfz.days.ToString());
			bool status = sgfz.status==0 && sgfz.days < today;
			slot.coolDown.enabled = status;
			slot.bindsp.enabled = sgfz.vipdouble;
			if(sgfz.status == 1){
				totalcount ++;
			}
			i++;
		}
		
		// The marker is moved under today's slot only while today is unclaimed. Its scale and
		// position are reset so it sits exactly on that slot.
		if(signups[today-1].status == 0){
			slot_sp.transform.parent = slotList[today-1].transform;
			slot_sp.transform.localScale = Vector3.one;
			slot_sp.transform.localPosition = Vector3.zero;
			NGUITools.MarkParentAsChanged(slot_sp);
		}
		slot_sp.SetActive(signups[today-1].status == 0);
		// Hides any pooled slots beyond the number of sign-up entries.
		notifyObj(i,false,0,slotList);
		textlabel.text = ui_info_manager.instance.stringList[99].Replace("x",totalcount.ToString()).Replace("y",hasfree?"1":"0");
	}
	
	/// <summary>
	/// Each chest reached adds an equal share to the progress bar, and the gap to the next chest
	/// adds a partial share. For example, with chests at 7, 14 and 21 days and totalcount 10, the
	/// bar is 1/3 + 1/3*(10-7)/(14-7) ≈ 0.476. With totalcount 3 it is 1/3*3/7 ≈ 0.143. Each entry
	/// after the last chest reached is read as the next threshold.
	/// </summary>
	private void refreshAlldays(){
		float value = 0;
		int totalday = -1;
		for(var i = 0; i < bottomPrizes.Count; i++){
			UIcommSlot slot = notifyObj(i,true,bottomPrizes[i].days,buttonList);
			slot.transform.localPosition = new Vector3(-140+i*120,-168f);
			slot.onPress = slotPress;
			slot.onClick = totalClick;
			slot.num.text = ui_info_manager.instance.stringList[32].Replace("x",bottomPrizes[i].days.ToString());
			bool flg = bottomPrizes[i].status == 1;
			slot.icon.spriteName = flg?"xiangzi2":"xiangzi";
			if(totalcount >= bottomPrizes[i].days){
				value += 1.0f/(float)bottomPrizes.Count;
				totalday = i;
			}
		}
		if(totalday == -1){
			value += 1.0f/(float)bottomPrizes.Count*(((float)totalcount)/((float)bottomPrizes[0].days));
		}else if(totalday != bottomPrizes.Count-1){
			int totalcc = bottomPrizes[totalday+1].days-bottomPrizes[totalday].days;
			value += 1.0f/(float)bottomPrizes.Count*(((float)totalcount - (float)bottomPrizes[totalday].days)/(float)totalcc);
		}
		notifyObj(bottomPrizes.Count,false,0,buttonList);
		progress_bar.value = value;
	}
	
	/// <summary>
	/// The type argument is the chest index. Prize slots are laid out right to left, 100 units
	/// apart. The background is 100 units wide per item plus 20, and the window follows the chest
	/// spacing of 120.
	/// </summary>
	public void changePrize(int type){
		int i = 0;
		foreach(itempackage.giteminfo gi in bottomPrizes[type].prizes){
			UIcommSlot slot = notifyObj(i,true,gi.itemid,bottomList);
			slot.transform.localPosition = new Vector3(164-i*100,2);
			slot.setItemSprite(gi.itemid,true);
			slot.setNumText(gi.itemcount);
			i++;
		}
		notifyObj(i,false,0,bottomList);
		tip_bk.width = i*100+20;
		tip_window.transform.localPosition = new Vector3(-320 + type*120,-78);
	}
	
	/// <summary>
	/// When isactive is true, it makes sure entry i exists by cloning infolist[0] under the same
	/// parent, activates it and stamps dataID. Callers go upward from 0, so each call adds at most
	/// one clone. When isactive is false, it hides entries from i onward and returns entry i, or
	/// null if i is past the end.
	/// </summary>
	public UIcommSlot notifyObj(int i,bool isactive,int stypeid,List<UIcommSlot> infolist){
		if(isactive){
			if(i >= infolist.Count){
				UIcommSlot obj = GameObject.Instantiate(infolist[0]) as UIcommSlot;
				obj.name = "slot"+infolist.Count.ToString("D2");
				obj.gameObject.transform.parent = infolist[0].transform.parent;
				obj.gameObject.transform.localPosition = Vector3.zero;
				obj.gameObject.transform.localScale = Vector3.one;
				obj.slotid = i;
				infolist.Add(obj);
			}
			
			if(!infolist[i].gameObject.activeSelf){
				infolist[i].gameObject.SetActive(true);
			}	
			infolist[i].dataID = stypeid;
			return infolist[i];
		}
		if(i < infolist.Count){
			for(var j = i;j < infolist.Count;j++){
				if(infolist[j].gameObject.activeSelf){
					infolist[j].gameObject.SetActive(false);
				}
			}
		}else{
			return null;
		}
		return infolist[i];
	}
	
}
