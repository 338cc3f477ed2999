/*
 * Shows a hero panel: a horizontal row of pooled slots, one per hero in ui_info_manager's sorted
 * order, and a focus area naming the clicked hero. Start sets up three info entries from
 * infoList[0], binds their buttons to buttonClick0..2 by method name, then hides the window. Each
 * setActive(true) rebuilds the row; only the first opening also selects the first hero.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPolish : MonoBehaviour {
	
	public static UIPolish instance;
	
	
	
	public UIScrollView sysScroll;
	
	public UIcommSlot focusInfo;

	private bool initFlg;
	
	public List<UIcommSlot> slotList=new List<UIcommSlot>();
	
	public List<UIcommSlot> infoList=new List<UIcommSlot>();
	
	void Awake()
	{
		instance=this;
	}
	
	// Use this for initialization
	void Start () {
		
		init();

		setActive(false);
	}
	
	private void init()
	{
		// Stars are set on the template before any clone is made, so slots cloned later by
		// notifyObj copy them.
		slotList[0].addStar(5, 2, false);


		for(int i=0;i<3;i++)
		{
			if(i>0)
			{
				UIcommSlot info=Instantiate(infoList[0]) as UIcommSlot;
				info.gameObject.transform.parent=infoList[0].transform.parent;
				// Clones sit at y 166 and x = -54 + 200·i, i.e. 146 and 346.
				info.gameObject.transform.localPosition=new Vector3(-54+i*200,166,0);
				info.gameObject.transform.localScale=Vector3.one;
				info.slotid=i;
				info.buttonList[0].eventReceiver=gameObject;
				// The name must match a public method on this object, giving buttonClick0, 1 and
				// 2.
				info.buttonList[0].functionName0="buttonClick"+i.ToString();
				infoList.Add(info);

			}
			else
			{
				infoList[0].buttonList[0].eventReceiver=gameObject;
				infoList[0].buttonList[0].functionName0="buttonClick"+i.ToString();
			}
		}
	}
	
	public void buttonClick0()
	{
	}
	
	public void buttonClick1()
	{

	}
	
	public void buttonClick2()
	{

	}
	
	public void setActive(bool flg)
	{

		this.gameObject.SetActive(flg);
		ui_info_manager.instance.windowNotify( gameObject,  flg);
		if(flg)
		{
			UIHall.instance.activeTopButtons(false);
			initHeroEnable();
			
			if(!initFlg)
			{
				// slotList[0].dataID was set just above by initHeroEnable, so this selects the
				// first hero in sorted order.
				onSlotClick(0, slotList[0].dataID);
				
				initFlg=true;
			}
		}
	}
	
	public void activeOff()
	{
		setActive(false);
	}
	
	public void initHeroEnable()
	{
		int i=0;
		List<hero_info> infolist=ui_info_manager.instance.getSortHeroInfo();
		
		foreach(hero_info info in infolist)
		{
			
			// dataID holds the herotype, which onSlotClick later uses as the hero key.
			UIcommSlot slot=notifyObj(i,true,info.server.herotype,slotList);
			slot.transform.localPosition=new Vector3(0+100*i,0,0);
			slot.onClick=onSlotClick;
			slot.setStarNum(info.server.herostar);
			
			int level=info.level;
			
			slot.num.text="LV."+level.ToString();
			
			i++;
		}
		
		// Hides slots beyond the current hero count.
		notifyObj(i,false,0,slotList);
		sysScroll.ResetPosition();
	}
	
	private void onSlotClick(int slotid, object dataid)
	{
		init_heroinfo((int)dataid);
	}
	
	public void init_heroinfo( int tid)
	{
		// The herotype key must exist in hero_InfoList, or the lookup throws.
		hero_info info = ui_info_manager.instance.hero_InfoList[tid];
		focusInfo.num.text=ui_info_manager.instance.getHeroName(info.info.name,info.server.herostage);
	}


	/// <summary>
	/// Same pooling as UIMine: clones the template at index 0 when i equals the count, activates it
	/// and stores stypeid. When hiding, it deactivates from i onward and returns null if i is past
	/// the end.
	/// </summary>
	public UIcommSlot notifyObj(int i, bool isactive,int stypeid,List<UIcommSlot> infolist)
	{
	
		if(isactive)
		{
			if(i>=infolist.Count)
			{
				UIcommSlot info=Instantiate(infolist[0]) as UIcommSlot;

				info.name="slot"+infolist.Count.ToString();
				info.gameObject.transform.parent=infolist[0].transform.parent;
				info.gameObject.transform.localPosition=Vector3.zero;
				info.gameObject.transform.localScale=Vector3.one;
				info.slotid=i;
				infolist.Add(info);
			}
			if(!infolist[i].gameObject.activeSelf)
			{
				infolist[i].gameObject.SetActive(true);
			}
			infolist[i].dataID=stypeid;
			return infolist[i];
			
		}
		else
		{
			if(i<infolist.Count)
			{
				for(int j=i;j<infolist.Count;j++)
				{
					if(infolist[j].gameObject.activeSelf)
						infolist[j].gameObject.SetActive(false);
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
