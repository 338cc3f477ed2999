/*
 * Shows the achievement list and handles claiming rewards. Opening the panel sends request 4164;
 * setInfo then builds one row per listed task from pooled slots. Each row gets a reward strip of
 * pooled icon slots and, for status 2, a claim button. Clicking the button sends request 4165 and
 * slides the row away. onGetPrize then updates infoList, rebuilds the rows and shows the prize.
 * The end flag set in onFinsClick is read when the panel closes to move the guide on to the next
 * step.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAchieve : MonoBehaviour {
	
	public static UIAchieve instance;
	
	public UIGrid ugrid;
	
	public UIScrollView sysscroll;
	
	public UIcommSlot copyobj; 
	
	public List<UIcommSlot> objList = new List<UIcommSlot>();
	
	public List<UIcommSlot> itemList = new List<UIcommSlot>();
	
	private bool end;
	
	List<task.gtaskinfo> infoList =new List<task.gtaskinfo>();
	
	
	
	void Awake()
	{
		instance = this;
	}

	void Start () {
		
		setActive(false);
		// The grid's reposition callback resets the scroll view, so each rebuild that sets
		// repositionNow also scrolls back to the start.
		ugrid.onReposition = sysscroll.ResetPosition;
	}
	
	void init()
	{
		for(int i = 0;i<20;i++)
		{
			notifyObj(i,true,0,objList);
		}
		notifyObj(0,false,0,objList);
	}
	
	/// <summary>
	/// Opening sends the list request; closing ends the chengjiu guide steps. If step 3 was
	/// focused, or a claim ended an earlier step, the camera moves to a building and the guide
	/// focuses it.
	/// </summary>
	public void setActive(bool flg)
	{
		gameObject.SetActive(flg);
		ui_info_manager.instance. windowNotify(gameObject,flg);
		if(flg)
		{
			task.taskinforeq req = new task.taskinforeq();
			req.roleid = GameInfo.id;
			req.bachievement = true;
			req.ball = false;
			Net.SendRequest (4164,GameInfo.id,req, GameInfo.serverid);
			

		}else{
			
			UIGuide.instance.endGuide(sys_type.chengjiu);
			UIGuide.instance.endGuide(sys_type.chengjiu2);
			if(UIGuide.instance.focus_type == sys_type.chengjiu3){
				UIGuide.instance.endGuide(sys_type.chengjiu3);
				UIGuide.instance.setGuide(sys_type.fuben);
				end = true;
			}
			if(end){
				GameObject midButton = HomeManager.MoveCameraToBuild("Home_CuanSongMen_001a",true);
				UIGuide.instance.setFocusGo(midButton);
				end = false;
			}
			
			
			
		}
	}
	
	public void activeOff()
	{

		setActive(false);
	}
	

	/// <summary>
	/// Compares y against x, so sorting puts higher taskstatus values first, e.g. status 2 rows
	/// above status 1.
	/// </summary>
	int compareNum(task.gtaskinfo x,task.gtaskinfo y) 
	{ 
   		return  y.taskstatus.CompareTo( x.taskstatus); 
	}
	
	/// <summary>
	/// Rows and reward icons come from two separate pools. j counts rows and k counts icons across
	/// all rows, so every row's icons share one itemList pool. Slots past the last used index are
	/// hidden at the end.
	/// </summary>
	public void setInfo(List<task.gtaskinfo> infos)
	{
		bool hide = false;
		infoList =infos;
		int j = 0;
		
		// infoList refers to the list passed in, so this sort reorders the caller's list too.
		infoList.Sort(compareNum);
		
		int k = 0;
		foreach(task.gtaskinfo gtask in infoList)
		{
			if(!ConfigManager.task_dict.ContainsKey(gtask.taskid))
			{
				continue;
			}

            // Tasks without a config entry and status 3 tasks get no row and do not advance j.
            if (gtask.taskstatus == 3) continue;

			UIcommSlot slot = notifyObj(j,true,gtask.taskid,objList,copyobj);

			veldarex.TASK_PRIZE prize  = ConfigManager.task_dict[gtask.taskid];

			if(gtask.taskstatus == 2)
			{
				hide = true;
				slot.buttonList[0].setActive(true);
				slot.buttonList[0].mlabel.text = ui_info_manager.instance.stringList[150];
				slot.buttonList[0].functionName0 = "onFinsClick";
			}else  {
				slot.buttonList[0].setActive(false);
			}

			
			// Icons run left to right from x=128, each step adding 48 plus the label width. An exp
			// icon with a 30-wide label puts the next icon at 206.
			int pos = 128;
			Vector3 otpos = slot.transform.localPosition;
			
			if(prize.exp >0)
			{
				UIcommSlot uslot = notifyObj(k,true,0, itemList);
				uslot.transform.parent = slot.transform;
				uslot.transform.localPosition = new Vector3(pos,-28,0);
				NGUITools.MarkParentAsChanged(uslot.gameObject);
				uslot.icon.spriteName="s000";
				uslot.icon.atlas= ui_info_manager.instance.item_atlas;
				uslot.pics_sp.enabled = false;
				uslot.setItemCol(1);
				uslot.label.text = "x" + prize.exp.ToString();
				pos +=48+uslot.label.width;
				k++;	
			}
			foreach(veldarex.TASK_PRIZE.iteminfo iteminfo in prize.items)
			{
				UIcommSlot uislot = notifyObj(k,true,iteminfo.itemid, itemList);
				uislot.transform.parent = slot.transform;
				uislot.transform.localPosition = new Vector3(pos,-28,0);
				NGUITools.MarkParentAsChanged(uislot.gameObject);
				uislot.setItemSprite(iteminfo.itemid, true);
				uislot.label.text = "x" + iteminfo.itemcount.ToString();
				pos +=48+uislot.label.width;
				k++;
			}

			slot.buttonList[0].data= gtask.taskid;
			
			slot.icon.spriteName =  prize.icon;
			slot.label.text = prize.name;
			slot.num.text = prize.info;
			slot.bindlabel.text = gtask.finishcount.ToString()+"/"+prize.step.ToString();
			j++;
		}
		notifyObj(k,false,0, itemList);
		notifyObj(j,false,0,objList);
		// hide ends up true if any row has status 2, and that is passed on as the warning-point
		// flag.
		UIHall.instance.addWarningPoint(4,hide);
		ugrid.repositionNow = true;
	}
	/// <summary>
	/// Locates taskid's index before anything is appended, so RemoveAt(i) still hits it after Add
	/// puts newinfo at the end. An unknown taskid with newinfo only appends and rebuilds; with no
	/// newinfo it does nothing.
	/// </summary>
	public void onGetPrize(int taskid,task.gtaskinfo newinfo)
	{
		Debuger.LogError("onGetPrize:"+taskid);
		bool find = false;
		int i = 0;
		foreach(task.gtaskinfo gtask in infoList)
		{
			if(gtask.taskid == taskid)
			{
				find = true;
				break;
			}
			
			i++;
		}
		
		if(newinfo!=null){
			Debuger.LogError("newinfo:"+newinfo.taskid);
			infoList.Add(newinfo);
			if(!find){
				setInfo(infoList);
			}
		}
		
		if(find){
			infoList.RemoveAt(i);
			setInfo(infoList);

            // Tasks 1001 and 1002 get no item popup, but their row is still removed.
            if (taskid == 1001 || taskid == 1002) return;
            veldarex.TASK_PRIZE p = ConfigManager.task_dict[taskid];
            
            UIItemShow.instance.showItems(p.items, p.exp);
		}
	}
	public void refresh()
	{
		setInfo(infoList);
	}

	/// <summary>
	/// The row is only slid off to x=-700 over 0.1 s here; it leaves infoList once onGetPrize
	/// rebuilds the list.
	/// </summary>
	public void onFinsClick(UIMixButton button)
	{
		Debuger.LogError("onFinsClick:"+(int)button.data);
		task.taskprizereq req = new task.taskprizereq();
		req.roleid = GameInfo.id;
		req.taskid = (int)button.data;
		Net.SendRequest (4165,GameInfo.id,req, GameInfo.serverid);

		// end becomes true if either guide step was actually ended, so closing the panel advances
		// the guide.
		end = UIGuide.instance.endGuide(sys_type.chengjiu);
		if(!end)
			end =UIGuide.instance.endGuide(sys_type.chengjiu2);
		UIGuide.instance.endTouch();

		
		GameObject slot = button.transform.parent.gameObject;
		TweenPosition tp = TweenPosition.Begin(slot,.1f,new Vector3(-700,slot.transform.localPosition.y,0));
		
		
	}

	/// <summary>
	/// Looks at the first entry with this id: true only for status 2, false if it is absent.
	/// </summary>
	public bool checkTaskFins(int id)
	{

		foreach(task.gtaskinfo gtask in infoList)
		{
			if(gtask.taskid == id)
			{
				return gtask.taskstatus == 2;
			}
			
		}
		return false;
	}

	public void setTaskFins(int tid)
	{
		foreach(task.gtaskinfo gtask in infoList)
		{
			if(gtask.taskid == tid)
			{
				gtask.taskstatus = 2;
				break;
			}
			
		}
	}
	
	/// <summary>
	/// Reuses or grows a pool of slots by index. When isactive is set, a missing index is filled by
	/// cloning copy, or infolist[0] if copy is null. The clone is named from the count, e.g.
	/// "slot03". Only one slot is added per call, so indices must come in order. When isactive is
	/// false, every slot from i on is hidden; null is returned if i is past the end.
	/// </summary>
	public UIcommSlot notifyObj(int i,bool isactive,int stypeid,List<UIcommSlot> infolist,UIcommSlot copy = null)
	{
		UIcommSlot slot;
		if(isactive){
			if(i>= infolist.Count){
				if(copy != null){
					slot = Instantiate(copy) as UIcommSlot; 
					slot.gameObject.transform.parent =  copy.transform.parent;
				}
				else{
					slot = Instantiate(infolist[0]) as UIcommSlot; 
					slot.gameObject.transform.parent =  infolist[0].transform.parent;
				}
				slot.name="slot"+infolist.Count.ToString("D2");
				slot.gameObject.transform.localPosition= Vector3.zero;
				slot.gameObject.transform.localScale = Vector3.one;
				slot.slotid=i;
				infolist.Add(slot);
			}
			if(!infolist[i].gameObject.activeSelf){
				infolist[i].gameObject.SetActive(true);
			}
			
			
			infolist[i].dataID =stypeid;
			return infolist[i];
		}else {
			if(i< infolist.Count){
				for(int j = i;j<infolist.Count;j++){
					if(infolist[j].gameObject.activeSelf)
						infolist[j].gameObject.SetActive(false);
				}
			}
			else{
				return null;
			}
			
		}
		return infolist[i];
	}
	
}
