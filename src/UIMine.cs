/*
 * Drives a three-page mine window: page 0 shows the player's own mines, page 1 the main panel and
 * page 2 the opponent mines found by a search. Server replies come in through the public setters
 * (setInfo, addMineInfo, delMineInfo, addOpp, noOpp, setPoint, setHistory), which update mineList
 * (keyed by mine id) and refresh slots, tab titles and page buttons. Page changes go through
 * changeWindow, which sets a per-panel fade flag that Update turns into an alpha fade. Starting a
 * mine and starting a robbery both pass through UITeamShort, whose onOKClick is switched between
 * chooseClick and enemy_toRob before the picker opens.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIMine : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake so other objects can reach this window.
	/// </summary>
	public static UIMine instance;



	public GameObject my_window;
	public GameObject enemy_window;
	public GameObject main_window;
	
	public UIMixButton prebutton;
	public UIMixButton nextbutton;

	/// <summary>
	/// Slot pool for own mines; slot i always shows the mine whose id is i (see showMy). Element 0
	/// is the template that notifyObj clones.
	/// </summary>
	public List<UIcommSlot> my_mineList=new List<UIcommSlot>();
	/// <summary>
	/// Pool for searched mines; a slot's position matches its index in searchList, which
	/// enemy_robClick relies on.
	/// </summary>
	public List<UIcommSlot> enemy_mineList=new List<UIcommSlot>();

	public GameObject mineChoose;
	public UIMixButton minebutton;

	public GameObject timewindow;
	public GameObject historywindow;
	public UIScrollView historyscroll;
	public UIGrid historygrid;

	public List<UIToggle> title_List=new List<UIToggle>();

	public List<UIMixButton> timeButtons=new List<UIMixButton>();

	/// <summary>
	/// History slot i matches historyList[i]; the same index is stored as the fetch button's data.
	/// </summary>
	public List<UIcommSlot> history_slotList=new List<UIcommSlot>();

	/// <summary>
	/// Index 0 shows points as "num/max"; indexes 1 and 2 show the search cost.
	/// </summary>
	public List<UILabel> labelList=new List<UILabel>();
	
	/// <summary>
	/// Mine ids double as positions 0..3: chooseClick picks a free id and showMy maps slot i to id
	/// i.
	/// </summary>
	private Dictionary<int, mine.gmineinfo> mineList=new Dictionary<int, mine.gmineinfo>();
	
	private List<mine.grobberymineinfo> searchList=new List<mine.grobberymineinfo>();
	
	private login.rolebaseinfo player_info;
	
	/// <summary>
	/// Heroes passed to the team picker in enemy_robClick, taken from the last addOpp.
	/// </summary>
	private List<int> usedHeros=new List<int>();

	/// <summary>
	/// Current page, kept in 0..2 by preClick and nextClick; page 1 is the starting page.
	/// </summary>
	private int curpage=1;

	/// <summary>
	/// 1 or 2, set by goldClick or expClick and sent by chooseClick.
	/// </summary>
	private int minetype=1;

	private List<int> useheros=new List<int>();
	private List<int> focusHeros=new List<int>();

	/// <summary>
	/// Index into searchList, not a mine id; fightOpp and endRob read the opponent entry through
	/// it.
	/// </summary>
	private int focus_enemyid;

	/// <summary>
	/// 1, 2 or 3, set by the time buttons and sent by chooseClick.
	/// </summary>
	private int timetype=1;

	/// <summary>
	/// True while the last search returned results; it decides whether page 1 shows the next
	/// button.
	/// </summary>
	private bool isSearchFlg=false;

	public UIcommSlot noticewindow;

	/// <summary>
	/// Set by button1Click so that the next addOpp moves to page 2 by itself; cleared by addOpp and
	/// noOpp.
	/// </summary>
	private bool search_button_flg=false;

	/// <summary>
	/// Upper bound on owned mines; changeButton disables minebutton once mineList reaches it.
	/// </summary>
	private int mineCount=4;

	private UIPanel mypanel;
	private UIPanel enemypanel;
	private UIPanel mainpanel;

	/// <summary>
	/// Fade state per page: 1 fades in, -1 fades out, 0 idle. Update clears it when alpha reaches
	/// its end.
	/// </summary>
	private int window0flg;
	private int window1flg;
	private int window2flg;

	private List<mine.gminehistory> historyList=new List<mine.gminehistory>();

	private int focusmineid;


	void Awake()
	{
		instance=this;
		
		// Own and enemy pages start transparent; the main panel's alpha is left as is, so page 1
		// is the one shown first.
		mypanel=my_window.GetComponent<UIPanel>();
		mypanel.alpha=0;
		
		enemypanel=enemy_window.GetComponent<UIPanel>();
		enemypanel.alpha=0;
		
		mainpanel=main_window.GetComponent<UIPanel>();
		
		historywindow.SetActive(false);
		
		// Creates the four own-mine slots in a zigzag: x = -200, -50, 100, 250 and y = 0, -100, 0,
		// -100.
		for(int i=0;i<4;i++)
		{
			UIcommSlot slot=notifyObj(i,true,0,my_mineList);
			slot.onClick=my_changeClick;
			slot.transform.localPosition=new Vector3(-200+150*i,0-100*(i%2),0);
		}
		
		// Hides all four again; showMy reactivates only those with a mine.
		notifyObj(0,false,0,my_mineList);

		// Resets the history scroll each time the grid lays out its rows.
		historygrid.onReposition=historyscroll.ResetPosition;
	}
	
	// Use this for initialization
	void Start () {
	
		setActive(false);
	
	}
	
	public void setActive(bool flg)
	{
		this.gameObject.SetActive(flg);
		ui_info_manager.instance.windowNotify( gameObject,  flg);
		// Every opening sends three requests (battle info with operatetype 0, mine info, history);
		// the replies arrive through the setters below.
		if(flg)
		{
			mine.minebattleinforeq req=new mine.minebattleinforeq();
			req.roleid=GameInfo.id;
			req.operatetype=0;
			req.index=0;
			Net.SendRequest(4129, GameInfo.id, req,GameInfo.serverid);
			
			
			mine.mineinforeq req2=new mine.mineinforeq();
			req2.roleid=GameInfo.id;
			Net.SendRequest(4124, GameInfo.id, req2,GameInfo.serverid);
			
			mine.minehistoryreq req3=new mine.minehistoryreq();
			req3.roleid=GameInfo.id;
			Net.SendRequest(4127, GameInfo.id, req3,GameInfo.serverid);
			
			noticewindow.gameObject.SetActive(false);
		}
		else
		{
			// Closing also hides the sub-windows so they do not reappear on the next opening.
			mineChoose.SetActive(false);
			timewindow.SetActive(false);
		}
	}
	
	
	public void activeOff()
	{
		setActive(false);
	}
	
	/// <summary>
	/// Replaces the whole map and then returns to page 1, fading out whichever page was shown. Tab
	/// 0 is visible only while at least one mine exists.
	/// </summary>
	public void setInfo(List<mine.gmineinfo> minelist)
	{
		mineList.Clear();
		foreach(mine.gmineinfo info in minelist)
		{
			mineList.Add(info.mineid, info);
		}
		
		changeButton();
		changeTitle(0, mineList.Count>0);
		if(curpage!=1)
		{
			changeWindow(curpage,false);
		}
		curpage=1;
		showCurPage();
		changeWindow(curpage,true);
	}
	
	public void addMineInfo(mine.gmineinfo info)
	{
		// Dictionary.Add throws if this mine id is already in the map.
		mineList.Add(info.mineid,info);
		changeButton();
		showCurPage();
		
		changeTitle(0, mineList.Count>0);
		// Steps from page 1 down to page 0 so the new mine is visible.
		preClick();
	}
	
	public void delMineInfo(int mineid)
	{
		mineList.Remove(mineid);
		changeButton();
		// With no mines left, the per-tick refresh of page 0 is stopped and the view returns to
		// page 1 with tab 0 hidden.
		if(mineList.Count<=0)
		{
			ui_info_manager.instance.removeTimeListen(showMy);
			
			if(curpage!=1)
			{
				changeWindow(curpage,false);
			}
			curpage=1;
			showCurPage();
			changeWindow(curpage,true);
			
			changeTitle(0, mineList.Count>0);
		}
		else
		{
			ui_info_manager.instance.addTimeListen(showMy,1f,true,true,null);
			showMy();
		}
	}
	
	public void addOpp(login.rolebaseinfo info,List<mine.grobberymineinfo> list, int scount, List<int> uheros)
	{
		Debuger.LogError("addOpp:"+list.Count);
		isSearchFlg=true;
		searchList=list;
		player_info=info;
		usedHeros=uheros;
		
		// cost = base + scount × per-search cost, e.g. base 10, per-search 5, scount 2 gives 20.
		int cost=ConfigManager.common_dict["mine_searchbasecost"][0]+scount*ConfigManager.common_dict["mine_searchcost"][0];
		labelList[1].text=cost.ToString();
		labelList[2].text=cost.ToString();
		for(int i=0;i<list.Count;i++)
		{
			// Each slot stores the mine id as dataID, but clicks use the slot index to find the
			// entry in searchList.
			UIcommSlot slot=notifyObj(i,true,list[i].mineid,enemy_mineList);
			slot.onClick=enemy_robClick;
			slot.transform.localPosition=new Vector3(-200+150*i,0-100*(i%2),0);
			slot.label.text=ui_info_manager.instance.stringList[82]+list[i].minecount.ToString();
			slot.col.spriteName=(list[i].minetype==1)?"icon_35":"s000";
		}
		
		// Hides slots left over from a longer earlier search.
		notifyObj(list.Count,false,0,enemy_mineList);
		changeTitle(2,true);
		if(search_button_flg)
		{
			nextClick();
		}
		search_button_flg=false;
	}
	
	public void enemy_robClick(int slotid, object dataid)
	{
		focus_enemyid=slotid;
		// Shows the picker with the chosen opponent's heroes and hp, then routes OK to
		// enemy_toRob.
		UITeamShort.instance.setPvpInfo(4,5,usedHeros,new List<common.gherohp>(),searchList[slotid].heros, searchList[slotid].herohps,player_info,true);
		UITeamShort.instance.onOKClick=enemy_toRob;
	}
	
	public void enemy_toRob(List<int> heros)
	{
		mine.startrobberyreq req=new mine.startrobberyreq();
		req.roleid=GameInfo.id;
		req.broleid=player_info.roleid;
		req.heros.AddRange(heros);
		// Mine id comes from the opponent entry picked in enemy_robClick.
		req.mineid=searchList[focus_enemyid].mineid;
		Debuger.LogError("mineid:"+req.mineid);
		Net.SendRequest(4130, GameInfo.id,req,GameInfo.serverid);
		ui_info_manager.instance.setFocusHeros(heros);
	}
	
	public void fightOpp()
	{
		List<hero.heroinfo> heroInfoList = ui_info_manager.instance.getMyHerosInfo();
		// Builds the fight from the entry at focus_enemyid, so searchList must not have been
		// replaced by a newer addOpp since the robbery began.
		mud.MissionManager.CreateMine(10003, 0 , heroInfoList, searchList[focus_enemyid].heros, new List<common.gherohp>(), searchList[focus_enemyid].herohps,searchList[focus_enemyid].minecarinfo) ; 
		ui_info_manager.instance.joinFubenSucc(10003);
		
		UIFight.instance.ClearPrize();
		UIFight.instance.setMineMoney(searchList[focus_enemyid].minecount, searchList[focus_enemyid].minetype);
	}
	
	public void endRob()
	{
		List<common.gherohp> herocurstat = new List<common.gherohp>();
		// Collects hp and energy of every agent in the mission; an agent without attributes
		// reports 0, and negative values are clamped to 0.
		foreach(mud.combat.agent.IAgent agent in mud.MissionManager.Mission.Scourges.Agents)
		{
			common.gherohp info = new common.gherohp () ; 
			info.herotype = agent.ID;  
			if(agent.Attributes == null )
			{
				info.hp = 0 ; 
				info.energy = 0 ; 
			}
			else
			{
				info.hp = Mathf.Max(0,(int)agent.Attributes.HP);
				info.energy = Mathf.Max(0,(int)agent.Attributes.EP); 
			}
			herocurstat.Add ( info );
		}
		
		mine.endrobberyreq req=new mine.endrobberyreq();
		req.roleid=GameInfo.id;
		req.broleid=player_info.roleid;
		req.mineid=searchList[focus_enemyid].mineid;
		int tmp = 0 ;
		bool found = false ;
		// The entry with herotype 241 goes out as minecarinfo rather than in herohps. tmp counts
		// the index up to the match, e.g. for [A, 241, B] tmp is 1 and herohps becomes [A, B].
		foreach( common.gherohp info in  herocurstat )
		{
			if(info.herotype == 241 )
			{
				req.minecarinfo = new mine.gminecar();
				req.minecarinfo.herotype = 241;
				req.minecarinfo.curhp = info.hp ; 
				found = true ; 
				break ; 
			}
			tmp++;
		}
		if ( found )
			herocurstat.RemoveAt( tmp ) ; 
		else
		{
			// With no such agent, minecarinfo is still sent, with curhp 0.
			req.minecarinfo = new mine.gminecar();
			req.minecarinfo.herotype = 241;
			req.minecarinfo.curhp = 0 ; 
		}
		
		req.herohps.AddRange(herocurstat);
		Net.SendRequest(4131,GameInfo.id, req, GameInfo.serverid);
	}
	
	public void noOpp(int scount)
	{
		isSearchFlg=false;
		// Same cost formula as addOpp, but only label 1 is updated here.
		int cost=ConfigManager.common_dict["mine_searchbasecost"][0]+scount*ConfigManager.common_dict["mine_searchcost"][0];
		labelList[1].text=cost.ToString();
		showCurPage();
		changeTitle(2,false);
		search_button_flg=false;
	}
	
	public void setPoint(int num, int maxnum, int vit_time)
	{
		labelList[0].text=num.ToString()+"/"+maxnum.ToString();
		// Removing first keeps only one pending refresh; the new one fires after vit_time + 5.
		ui_info_manager.instance.removeTimeListen(toGetVit);
		if(vit_time>0)
		{
			ui_info_manager.instance.addTimeListen(toGetVit,vit_time+5f,true,false,null);
		}
	}
	
	public void toGetVit()
	{
		energy.energyinforeq req=new energy.energyinforeq();
		req.roleid=GameInfo.id;
		// Asks for energy type 2 only, not every type.
		req.energytype=2;
		req.isalltype=false;
		Net.SendRequest(4138, GameInfo.id,req, GameInfo.serverid);
	}
	
	private void showCurPage()
	{
		// Page 0 offers only next and page 2 only previous. Page 1 shows next if a search has
		// results and previous if own mines exist.
		if(curpage==0)
		{
			nextbutton.gameObject.SetActive(true);
			prebutton.gameObject.SetActive(false);
		}
		else if(curpage==1)
		{
			nextbutton.gameObject.SetActive(isSearchFlg);
			prebutton.gameObject.SetActive(mineList.Count>0);
		}
		else
		{
			nextbutton.gameObject.SetActive(false);
			prebutton.gameObject.SetActive(true);
		}
	}
	
	public void goldClick()
	{
		minetype=1;
		closeChoose(0,null);
		setTimeButton();
		timewindow.SetActive(true);
	}
	
	public void expClick()
	{
		minetype=2;
		closeChoose(0,null);
		setTimeButton();
		timewindow.SetActive(true);
	}
	
	private void setTimeButton()
	{
	}
	
	public void chooseClick(List<int> heros)
	{
		// Lowest free position becomes the new mine id, e.g. keys {0, 2} leave {1, 3} and id 1 is
		// requested. With all four taken, nothing is sent.
		List<int> remainPos=new List<int>(){0,1,2,3} ;
		foreach(int key in mineList.Keys)
		{
			
			remainPos.Remove(key);
		}
		if(remainPos.Count==0)
			return;
		
		mine.mineoperatereq req=new mine.mineoperatereq();
		req.roleid=GameInfo.id;
		req.operatetype=0;
		req.heros.AddRange(heros);
		req.mineid=remainPos[0];
		req.timetype=timetype;
		req.minetype=minetype;
		Net.SendRequest(4125,GameInfo.id,  req, GameInfo.serverid);
	}
	
	public void time0Click()
	{
		timetype=1;
		timewindow.SetActive(false);
		showTeam();
		
	}
	
	private void showTeam()
	{
		
		// The callback is set before the picker opens. useheros gathers the heroes already placed
		// on every current mine.
		UITeamShort.instance.onOKClick=chooseClick;
		useheros.Clear();
		foreach(mine.gmineinfo info in mineList.Values)
		{
			useheros.AddRange(info.heros);
		}
		UITeamShort.instance.setInfo(0,5,useheros);
	}
	
	public void time1Click()
	{
		timetype=2;
		timewindow.SetActive(false);
		showTeam();
	}
	
	public void time2Click()
	{
		timetype=3;
		timewindow.SetActive(false);
		showTeam();
	}
	
	public void closeTime(int slotid, object dataid)
	{
		timewindow.SetActive(false);
	}
	
	public void closeChoose(int slotid, object dataid)
	{
		mineChoose.SetActive(false);
	}
	
	public void button0Click()
	{
		mineChoose.SetActive(true);
	}
	
	public void button1Click()
	{
		// Same request as button4Click, but the flag makes addOpp switch to page 2 when results
		// arrive.
		search_button_flg=true;
		
		mine.minebattleinforeq req=new mine.minebattleinforeq();
		req.roleid=GameInfo.id;
		req.operatetype=1;
		req.index=0;
		
		Net.SendRequest(4129, GameInfo.id, req,GameInfo.serverid);
	}
	
	public void button2Click()
	{
		noticewindow.gameObject.SetActive(true);
	}
	
	public void button3Click()
	{
		historywindow.SetActive(true);
		
		// Forces a layout so rows added while the window was closed are positioned.
		historygrid.repositionNow=true;
	}
	
	public void button4Click()
	{
		mine.minebattleinforeq req=new mine.minebattleinforeq();
		req.roleid=GameInfo.id;
		req.operatetype=1;
		req.index=0;
		Net.SendRequest(4129, GameInfo.id, req,GameInfo.serverid);
	}
	
	public void preClick()
	{
		// Fades the current page out and the neighbouring page in. At page 0 the clamp keeps the
		// page, so it fades out and back in.
		changeWindow(curpage,false);
		curpage--;
		if(curpage<0)
		{
			curpage=0;
		}
		
		showCurPage();
		changeWindow(curpage,true);
		
	}
	
	public void nextClick()
	{
		changeWindow(curpage,false);
		curpage++;
		if(curpage>2)
		{
			curpage=2;
		}
		
		showCurPage();
		changeWindow(curpage,true);
	}
	
	public void changeButton()
	{
		minebutton.setEnabled(mineList.Count<mineCount,true);
	}
	
	public void changeTitle(int type, bool flg)
	{
		title_List[type].gameObject.SetActive(flg);
	}
	
	public void changeWindow(int type, bool flg)
	{
		// The tab is selected even on fade-out; the following fade-in call leaves the final tab
		// selected.
		title_List[type].value=true;
		// The timer is removed on every page change and re-added only when page 0 is shown, so
		// showMy ticks only while own mines are visible.
		ui_info_manager.instance.removeTimeListen(showMy);
		if(type==0)
		{
			if(flg)
			{
				ui_info_manager.instance.addTimeListen(showMy,1f,true,true,null);
				showMy();
			}
			window0flg=flg?1:-1;
		}
		else if(type==1)
		{
			window1flg=flg?1:-1;
		}
		else if(type==2)
		{
			window2flg=flg?1:-1;
		}
	}
	
	void Update()
	{
		if(window0flg!=0)
		{
			if(window0flg==1)
			{
				// Alpha moves 6 units per second of unscaled time, so a full fade takes about 1/6
				// second even when timeScale is 0.
				mypanel.alpha+=Time.unscaledDeltaTime*6;
				if(mypanel.alpha>=1)
				{
					window0flg=0;
				}
			}
			else
			{
				mypanel.alpha-=Time.unscaledDeltaTime*6;
				if(mypanel.alpha<=0)
				{
					window0flg=0;
				}
			}
		}
		
		if(window1flg!=0)
		{
			if(window1flg==1)
			{
				mainpanel.alpha+=Time.unscaledDeltaTime*6;
				if(mainpanel.alpha>=1)
				{
					window1flg=0;
				}
			}
			else
			{
				mainpanel.alpha-=Time.unscaledDeltaTime*6;
				if(mainpanel.alpha<=0)
				{
					window1flg=0;
				}
			}
		}
		
		if(window2flg!=0)
		{
			if(window2flg==1)
			{
				enemypanel.alpha+=Time.unscaledDeltaTime*6;
				if(enemypanel.alpha>=1)
				{
					window2flg=0;
				}
			}
			else
			{
				enemypanel.alpha-=Time.unscaledDeltaTime*6;
				if(enemypanel.alpha<=0)
				{
					window2flg=0;
				}
			}
		}
	}
	
	private void showMy()
	{
		for(int i=0;i<my_mineList.Count;i++)
		{
			UIcommSlot slot=my_mineList[i];
			if(!mineList.ContainsKey(i))
			{
				if(slot.gameObject.activeSelf)
				{
					slot.gameObject.SetActive(false);
				}
			}
			else
			{
				// A slot that just became visible replays its icon slide and its background fade,
				// the latter after a 0.3 delay.
				if(!slot.gameObject.activeSelf)
				{
					slot.gameObject.SetActive(true);
					slot.icon.GetComponent<TweenPosition>().ResetToBeginning();
					slot.icon.GetComponent<TweenPosition>().PlayForward();
					
					slot.bk.GetComponent<TweenAlpha>().ResetToBeginning();
					slot.bk.GetComponent<TweenAlpha>().delay=0.3f;
					slot.bk.GetComponent<TweenAlpha>().PlayForward();
				}
				
				slot.dataID=mineList[i].mineid;
				
				slot.col.spriteName=(mineList[i].minetype==1)?"icon_35":"s000";
				int number=mineList[i].mineeffect;
				slot.label.text=ui_info_manager.instance.stringList[83].Replace("x",number.ToString());
				// Remaining = endtime − current time + 3, e.g. endtime 1000 at time 990 gives 13.
				// Zero or less shows the finished text.
				int time=mineList[i].endtime-ui_info_manager.instance.getRealStartTime()+3;
				if(time<=0)
				{
					slot.num.text=ui_info_manager.instance.stringList[85];
				}
				else
				{
					string timestr=ui_info_manager.instance.getTimeStr(time);
					slot.num.text=ui_info_manager.instance.stringList[84].Replace("x",timestr);
				}
			}
		}
	}
	
	public void my_changeClick(int slotid, object dataid)
	{
		Debuger.LogError("my_changeClick");
		// slotid is used as the mine id, which holds because slot i displays mine i.
		focusmineid=slotid;
		// Collection (operatetype 2) is sent only once endtime is strictly before the current
		// time; otherwise message 144 is shown.
		bool canget=mineList[focusmineid].endtime<ui_info_manager.instance.getRealStartTime();
		
		if(canget)
		{
			Debuger.LogError("canget:"+canget);
			mine.mineoperatereq req=new mine.mineoperatereq();
			req.roleid=GameInfo.id;
			req.operatetype=2;
			req.mineid=focusmineid;
			req.timetype=mineList[focusmineid].timetype;
			req.minetype=mineList[focusmineid].minetype;
			
			Net.SendRequest(4125,GameInfo.id,req, GameInfo.serverid);
		}
		else
		{
			UIMessage.instance.setText(144);
		}
	}
	
	public void closehistoryClick()
	{
		historywindow.SetActive(false);
	}
	
	public void setHistory(List<mine.gminehistory> hlist)
	{
		historyList=hlist;
		for(int i=0;i<hlist.Count;i++)
		{
			UIcommSlot slot=notifyObj(i,true,i,history_slotList);
			slot.label.text=hlist[i].brolename;
			int gold=hlist[i].gold;
			int expmeterial=hlist[i].expmetrial;
			
			// With both rewards zero the empty text is shown. Gold takes precedence whenever it is
			// non-zero, even if experience material is also set.
			if(gold==0&&expmeterial==0)
			{
				slot.num.text=ui_info_manager.instance.stringList[22];
			}
			else if(gold!=0)
			{
				slot.num.text=ui_info_manager.instance.stringList[23].Replace("x",gold.ToString());
			}
			else
			{
				slot.num.text=ui_info_manager.instance.stringList[24].Replace("x",expmeterial.ToString());
			}
			
			int realtime=ui_info_manager.instance.getRealStartTime();
			int endtime=hlist[i].battletime;   
			// Elapsed time since the battle, followed by a suffix string.
			int time=realtime-endtime;

			string timeStr=ui_info_manager.instance.getTimeStr(time)+ui_info_manager.instance.stringList[81];

			slot.bindlabel.text=timeStr;

			// The fetch button shows only for unfetched entries; its data holds the history index
			// read by breadClick.
			slot.buttonList[0].setActive(!hlist[i].bhasfetch);
			slot.buttonList[0].data=i;
		}
		
		notifyObj(hlist.Count,false,0,history_slotList);
		historygrid.repositionNow=true;
		
	}

	public void breadClick(UIMixButton button)
	{
		int idx=(int)button.data;
		mine.minefetchbreadreq req=new mine.minefetchbreadreq();
		req.roleid=GameInfo.id;
		req.index=idx;
		Net.SendRequest(4128, GameInfo.id, req, GameInfo.serverid);

		// The button is hidden at once, without waiting for the reply.
		button.setActive(false);
	}


	public void setBreadOff(int idx)
	{
		// Out-of-range indexes are ignored. Only the stored entry changes; the slot is not
		// redrawn.
		if(idx<historyList.Count)
		{
			historyList[idx].bhasfetch=false;
		}
	}
	
	/// <summary>
	/// Slot pooling shared by every list here; element 0 must exist as the template. When showing,
	/// i may exceed the list by at most one, because only one clone is added per call. When hiding,
	/// every slot from i onward is deactivated and the first of them is returned, or null if i is
	/// past the end.
	/// </summary>
	public UIcommSlot notifyObj(int i, bool isactive,int stypeid,List<UIcommSlot> infolist)
	{
		if(isactive)
		{
			if(i>=infolist.Count)
			{
				// The clone goes under the template's parent so it lays out beside it; position
				// and scale are reset for the caller to set.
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
