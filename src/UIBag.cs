/*
 * Drives the inventory window: opening it sends a package request, and setItemInfo rebuilds the
 * grid from ui_info_manager.instance.item_InfoList, filtered by the tab held in item_type. Grid
 * slots are pooled in objList by notifyObj, and each slot carries its item id as dataID so that
 * OnSlotClick can set focusitemid. showDetailInfo then fills the info and sell panels for that
 * focus and resets the sell counter. The sell_ buttons move that counter between 1 and sellmax,
 * and sell_okClick sends the chosen amount.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBag: MonoBehaviour{
	
	public static UIBag instance;
	public List<UIcommSlot> objList= new List<UIcommSlot>();
	public UIGrid ugrid;
	public GameObject infoWindow;
	public UIMixButton usebutton;
	public UIMixButton sellbutton;
	public GameObject sellwindow;
	public UIcommSlot info_slot;
	public UIcommSlot sell_slot;
	public List<UIToggle> buttonList = new List<UIToggle>();
	public UIScrollView sysscroll;
	
	/// <summary>
	/// Tab filter: 0 shows every item, and any other value shows only items whose config type
	/// equals it.
	/// </summary>
	private int item_type;
	/// <summary>
	/// Item id of the selected slot, or -1 when none is selected; use and sell do nothing at -1.
	/// </summary>
	private int focusitemid = -1;
	void Awake(){
		instance=this;
		init();
	}
	
	// Use this for initialization
	void Start () {
		setActive(false);
	}
	
	void init(){
		sellwindow.SetActive(false);
		infoWindow.SetActive(false);
	}
	
	public void setActive(bool flg){
		gameObject.SetActive(flg);
		ui_info_manager.instance.windowNotify(gameObject,flg);
		if(flg){
			itempackage.packageinforeq res = new itempackage.packageinforeq();
			res.roleid = GameInfo.id;
			Net.SendRequest(4113,GameInfo.id,res,GameInfo.serverid);
		}
	}
	
	/// <summary>
	/// Item ids in this list are passed to UIHeroOp instead of going out as a use request, and they
	/// also set the use button state in showDetailInfo.
	/// </summary>
	private List<int> expitems  = new List<int>{101,102,103,104,105,106};
	
	public void setItemInfo(bool force = false){
		// While the window is hidden the grid is left unchanged.
		if(!gameObject.activeSelf){
			return;
		}
		int i = 0;
		foreach(itempackage.giteminfo item in ui_info_manager.instance.item_InfoList.Values){
			// Ids below 50 are never listed in the bag.
			if(item.itemid < 50){
				continue;
			}
			if(!ConfigManager.item_dict.ContainsKey(item.itemid)){
				Debuger.LogError("error item!!:"+item.itemid);
				continue;
			}
			int ct = ConfigManager.item_dict[item.itemid].type;
			// With item_type 0 every item passes; otherwise only an exact type match remains, e.g.
			// tab 2 keeps a type-2 item and skips a type-7 one.
			if((item_type != ct || (ct == 7 && item_type == 1)
			|| (ct == 8 && item_type == 4)) && item_type != 0){
				continue;
			}
			// i counts shown items only, so skipped entries leave no gaps in the slot order.
			UIcommSlot ss = notifyObj(i,true,item.itemid);
			ss.setItemSprite(item.itemid,true);
			if(item.itemcount > 1){
				ss.num.text = item.itemcount.ToString();
			}else{
				ss.num.text = string.Empty;
			}
			i++;
		}
		
		// A forced rebuild (tab change) replaces the grid's reposition handler with smooth, so the
		// scroll view snaps back after layout; otherwise smooth is detached and the scroll
		// position is kept.
		if(force){
			ugrid.onReposition = smooth;
		}else{
			ugrid.onReposition -= smooth;
		}
		ugrid.repositionNow = true;
		// Hides every pooled slot from index i on, e.g. with 10 slots and 4 items it hides slots 4
		// to 9.
		notifyObj(i,false,0);
		// Refreshes the detail panel, which closes itself if the focused item is gone.
		showDetailInfo();
	}
	
	//为了不让滚动条弹起来
	void smooth(){
		sysscroll.ResetPosition();
	}
	
	public void activeOff(){
		setActive(false);
	}
	
	public void useClick(){
		if(focusitemid == -1){
			return;
		}
		if(expitems.Contains(focusitemid)){
			UIHeroOp.instance.setActive(true);
			UIHeroOp.instance.initHeroEnable(true);
			UIHeroOp.instance.setPage(1);
			UIHeroOp.instance.setSlotOneClick();
			return;
		}
		itempackage.useitemreq res = new itempackage.useitemreq();
		res.roleid = GameInfo.id;
		res.item = new itempackage.giteminfo();
		// Each use request consumes a single unit with target 0.
		res.item.itemcount = 1;
		res.item.itemid = focusitemid;
		res.target = 0;
		Net.SendRequest(4143,GameInfo.id,res,GameInfo.serverid);
	}
	
	public void sellClick(){
		if(focusitemid == -1){
			return;
		}
		sellwindow.SetActive(true);
	}
	
	private void OnSlotClick(int slotid,object dataid){
		// dataID holds the item id that notifyObj stored, boxed as an int.
		focusitemid = (int)dataid;
		showDetailInfo();
	}
	
	private void showDetailInfo(){
		// A focus whose count has dropped to 0, e.g. after the last unit is sold, closes the
		// panel.
		if(focusitemid == -1 || ui_info_manager.instance.getItemNum(focusitemid) == 0){
			infoWindow.SetActive(false);
			return;
		}else{
			if(!infoWindow.activeSelf){
				infoWindow.SetActive(true);
			}
		}
		if(ConfigManager.item_dict.ContainsKey(focusitemid)){
			veldarex.ITEM item = ConfigManager.item_dict[focusitemid];
			itempackage.giteminfo info = ui_info_manager.instance.item_InfoList[focusitemid];
			info_slot.setItemSprite(focusitemid,true);
			info_slot.label.text = item.name;
			int total = info.itemcount;
			// stringList[38] is a template whose x is replaced by the held count.
			info_slot.num.text = ui_info_manager.instance.stringList[38].Replace("x",total.ToString());
			info_slot.bindlabel.text = item.info + "\n" +  ui_info_manager.instance.getEquipInfo(focusitemid);
			info_slot.uplabel.text = item.price.ToString();
			//出售的信息
			sell_slot.setItemSprite(focusitemid,true);
			sell_slot.label.text = item.name;
			sell_slot.num.text = info_slot.num.text;
			sell_slot.coollabel.text = item.price.ToString();
			usebutton.setEnabled(expitems.Contains(focusitemid),false);

			// One sale is capped at 99 units: holding 250 gives sellmax 99, and holding 3 gives 3.
			// The counter restarts at 1 on every refresh.
			sellmax = Mathf.Min(total,99);
			sellcount = 1;
			sellprice = item.price;
			showCount();
			// The sell button state follows whether the unit price is nonzero.
			sellbutton.setEnabled(item.price != 0,false);
		}
	}
	/// <summary>
	/// Sell counter state: the arrow handlers keep sellcount within 1..sellmax, and sellprice is
	/// the unit price.
	/// </summary>
	private int sellcount;
	private int sellmax;
	private int sellprice;
	public void sell_closeClick(){
		sellwindow.SetActive(false);
	}
	public void sell_okClick(){
		itempackage.sellitemreq res = new itempackage.sellitemreq();
		res.roleid = GameInfo.id;
		res.item = new itempackage.giteminfo();
		// Sends the counted amount, not the whole stack.
		res.item.itemcount = sellcount;
		res.item.itemid = focusitemid;
		Net.SendRequest(4141,GameInfo.id,res,GameInfo.serverid);
		sellwindow.SetActive(false);
		
		
	}
	
	public void showCount(){
		// Shows count over max and the total price, e.g. 4 of 12 units at price 15 show 4/12 and
		// 60.
		sell_slot.bindlabel.text = sellcount.ToString()+"/"+sellmax.ToString();
		sell_slot.uplabel.text = (sellprice*sellcount).ToString();
	}
	
	public void sell_leftClick(){
		if(sellcount <= 1){
			return;
		}
		sellcount--;
		showCount();
	}
	
	public void sell_rightClick(){
		if(sellcount >= sellmax){
			return;
		}
		sellcount++;
		showCount();
	}
	
	public void sell_maxClick(){
		sellcount = sellmax;
		showCount();
	}
	
	public void button0Click(){
		// Acts only when this toggle reads on, so a toggle being switched off does not overwrite
		// item_type.
		if(!buttonList[0].value){
			return;
		}
		item_type = 0;
		setItemInfo(true);
	}
	
	public void button1Click(){
		if(!buttonList[1].value){
			return;
		}
		item_type = 1;
		setItemInfo(true);
	}
	public void button2Click(){
		if(!buttonList[2].value){
			return;
		}
		item_type = 2;
		setItemInfo(true);
	}
	public void button3Click(){
		if(!buttonList[3].value){
			return;
		}
		item_type = 3;
		setItemInfo(true);
	}
	public void button4Click(){
		if(!buttonList[4].value){
			return;
		}
		item_type = 4;
		setItemInfo(true);
	}
	public UIcommSlot notifyObj(int i,bool isactive,int stypeid){
		if(isactive){
			if(i >= objList.Count){
				// objList[0] is the template; because callers ask for i in order, i equals Count
				// here and the clone lands at index i.
				UIcommSlot obj = GameObject.Instantiate(objList[0]) as UIcommSlot;
				obj.name = "slot"+objList.Count.ToString();
				obj.gameObject.transform.parent = ugrid.transform;
				obj.gameObject.transform.localPosition = Vector3.zero;
				obj.gameObject.transform.localScale = Vector3.one;
				obj.slotid = i;
				objList.Add(obj);
			}
			
			if(!objList[i].gameObject.activeSelf){
				objList[i].gameObject.SetActive(true);
			}	
			// The click handler and item id are rebound on every reuse, because a pooled slot may
			// have shown another item.
			objList[i].onClick = OnSlotClick;
			objList[i].dataID = stypeid;
			return objList[i];
		}
		// The hide branch returns the first hidden slot, or null when i is past the pool.
		if(i < objList.Count){
			for(var j = i;j < objList.Count;j++){
				if(objList[j].gameObject.activeSelf){
					objList[j].gameObject.SetActive(false);
				}
			}
		}else{
			return null;
		}
		return objList[i];
	}
}
