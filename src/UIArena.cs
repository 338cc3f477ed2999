/*
 * Runs the arena screen. Showing it sends info, history and opponent requests to the server;
 * setInfo, setOpponent and setHistory then fill in the rank digits, the attempt counter, the
 * cooldown and buy button, the opponent cards and the history rows. focusHeros holds the team.
 * button0Click opens and closes team editing, onTeam_Click moves hero slots between teamgrid[0]
 * and teamgrid[1], and the team is sent to the server when editing closes. A fight runs
 * fightButtonClick, then UITeamShort, then startFight (operatetype 0), then fightOpp, then
 * endArena (operatetype 1). All of these pick the opponent through focus_slotid. notifyObj is the
 * shared pooling helper behind every slot list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using arena;
using hero;
using mud;
using mud.network;
using veldarex;


public class UIArena : MonoBehaviour {

	/// <summary>
	/// Singleton reference, assigned in Awake.
	/// </summary>
	public static UIArena instance;
	public TweenPosition team_tp;
	public List<UIGrid>teamgrid;
	public UIScrollView sysscroll;
	public UIcommSlot moneyboard;
	public UIcommSlot rulewindow;
	public UIScrollView rulescroll;
	public GameObject team_tip;
	public GameObject historywindow;
	public UIScrollView historyscroll;

	/// <summary>
	/// The three opponent cards, built in Awake from the template at index 0.
	/// </summary>
	public List<UIcommSlot>fightList=new List<UIcommSlot>();

	/// <summary>
	/// Digit sprites for the current rank. Awake clones element 0 three times, so there are four
	/// digits in all.
	/// </summary>
	public List<UISprite> numList=new List<UISprite>();

	/// <summary>
	/// Pool of hero slots shared by both team grids. Which grid a slot sits in depends on whether
	/// its hero is in focusHeros.
	/// </summary>
	public List<UIcommSlot>total_teamList=new List<UIcommSlot>();

	/// <summary>
	/// Hero tids on the arena team, at most five. A 0 marks an emptied position, kept so the other
	/// members keep their x positions (96 units per index).
	/// </summary>
	[HideInInspector]
	public List<int>focusHeros=new List<int>();

	public List<UILabel>labelList=new List<UILabel>();
	public List<UIMixButton>buttonList=new List<UIMixButton>();

	public List<UIcommSlot>tip_slotList=new List<UIcommSlot>();

	public List<UIcommSlot>rule_slotList=new List<UIcommSlot>();
	public List<UIcommSlot>rule_iconList=new List<UIcommSlot>();

	/// <summary>
	/// Four digit sprites for the best rank shown in the rule window, built the same way as
	/// numList.
	/// </summary>
	public List<UISprite> maxnumList=new List<UISprite>();

	public List<UIcommSlot>history_slotList=new List<UIcommSlot>();

	List<int> my_heros=new List<int>();

	/// <summary>
	/// Index into opponentList for the current fight. startFight, fightOpp and endArena all read
	/// it, so opponentList must keep that entry until the fight ends.
	/// </summary>
	int focus_slotid=0;

	/// <summary>
	/// Attempts left: arena_info[0] from config minus the server's attackcount.
	/// </summary>
	int lefttimes=0;

	List<arena.garenaopponent>opponentList=new List<arena.garenaopponent>();

	/// <summary>
	/// Chooses the branch taken by setButtonLabel and button4Click. setInfo stores 0, 1 or 2 here,
	/// and setButtonLabel changes it when the countdown runs out.
	/// </summary>
	int button_type=0;

	/// <summary>
	/// Cooldown seconds. Each call to setButtonLabel in its countdown branch subtracts one.
	/// </summary>
	int restsenconds;

	/// <summary>
	/// The server's reset count. It offsets the price index into arena_info, starting from 4.
	/// </summary>
	int buytime=0;

	int myrank=0;
	int maxrank=0;

	/// <summary>
	/// True while the team editing panel is open.
	/// </summary>
	bool button0Flg=false;

	void Awake()
	{
		// Assigned first, since other screens reach this window through instance.
		instance=this;
		rulewindow.gameObject.SetActive(false);
		historywindow.SetActive(false);
		total_teamList[0].addStar(5,-4);
		tip_slotList[0].addStar(5,-4);
		// Builds three opponent cards at x = -116 + 186i (-116, 70, 256). Each card's button data
		// holds its index, so fightButtonClick knows which opponent was picked.
		for(int i=0;i<3;i++)
		{
			UIcommSlot target = notifyObj(i,true,0,fightList);
			target.onPress=fightOnTip;
			target.buttonList[0].functionName0="fightButtonClick";
			target.buttonList[0].data=i;
			target.transform.localPosition=new Vector3(-116+i*186,-63,0);
		}


		// Clones the first digit sprite for i = 1 to 3 at x = -206, -172 and -138, next to the
		// original.
		for(int i=1;i<4;i++)
		{
			UISprite temp = Instantiate(numList[0]) as UISprite;
			temp.transform.parent=numList[0].transform.parent;
			temp.transform.localPosition=new Vector3(-240+i*34,98,0);
			temp.transform.localScale=Vector3.one;
			numList.Add(temp);
		}

		// Same cloning for the best-rank digits, at x = -116, -82 and -48.
		for(int i=1;i<4;i++)
		{
			UISprite temp = Instantiate(maxnumList[0]) as UISprite;
			temp.transform.parent=maxnumList[0].transform.parent;
			temp.transform.localPosition=new Vector3(-150+i*34,20,0);
			temp.transform.localScale=Vector3.one;
			maxnumList.Add(temp);
		}
	}

	void Start()
	{
		// Starts hidden. This also runs the hide branch of setActive (guide end, tooltip off).
		setActive(false);
	}

	public void setActive(bool flg)
	{
		gameObject.SetActive(flg);
		ui_info_manager.instance.windowNotify(gameObject,flg);
		// Showing the window requests arena info, battle history and a fresh opponent list. The
		// replies fill the screen.
		if(flg){
			arenainforeq req = new arenainforeq();
			req.roleid=GameInfo.id;
			Net.SendRequest((int)ProtoIndex.GARENAINFOREQ,GameInfo.id,req,GameInfo.serverid);

			arenahistoryreq req2 = new arenahistoryreq();
			req2.roleid=GameInfo.id;
			Net.SendRequest((int)ProtoIndex.ARENAHISTORYREQ,GameInfo.id,req2,GameInfo.serverid);


			refreshOpponent();
		}
		else{
			UIGuide.instance.endGuide(sys_type.arena);
			team_tip.SetActive(false);
			// Closes team editing on hide, which sends the team. If the team is empty,
			// button0Click shows a message and returns, and the flag stays true.
			if(button0Flg==true)
			{
				button0Click();
			}
		}
	}

	public void refreshOpponent()
	{
		refreshopponentreq req = new refreshopponentreq();
		req.roleid=GameInfo.id;
		Net.SendRequest((int)ProtoIndex.REFRESHOPPONENTREQ,GameInfo.id,req,GameInfo.serverid);
	}

	public void activeOff()
	{
		setActive(false);
	}

	public void fightOnTip(int slotid,bool flg)
	{
		// A press on a card with no opponent does nothing.
		if(slotid>=opponentList.Count)
		{
			return;
		}
		team_tip.SetActive(flg);
		if(flg==true)
		{
			Vector3 pos = fightList[slotid].transform.localPosition;
			// The third card's tip is moved 50 units left.
			if(slotid>1){pos.x=pos.x-50;}
			team_tip.transform.localPosition=new Vector3(pos.x,114,0.0f);

			int i=0;
			// One tip slot per hero at x = -176 + 88i. Entries with herotype 0 are hidden but
			// still use up a position.
			foreach(hero.heroinfo h in opponentList[slotid].heros)
			{
				UIcommSlot target = notifyObj(i,true,h.herotype,tip_slotList);
				target.transform.localPosition=new Vector3(-176+i*88,4,0.0f);
				if(h.herotype!=0)
				{
					target.setHeroSprite(h.herotype);
					target.setStarNum(h.herostar);
					target.setHeroCol(h.herostage);
					target.num.text=ui_info_manager.instance.getHeroLevel(h.heroexp).ToString();
				}else
				{
					target.gameObject.SetActive(false);
				}
				i++;
			}
			
			// Hides tip slots left over from an opponent that had more heroes.
			notifyObj(i,false,0,tip_slotList);
		}
	}

	public void fightButtonClick(UIMixButton button)
	{
		// Attempts are checked before cooldown, so message 142 wins when both apply.
		if(lefttimes<=0)
		{
			UIMessage.instance.setText(142);
			return;
		}
		if(restsenconds>0)
		{
			UIMessage.instance.setText(143);
			return;
		}
		int i = (int)button.data;
		focus_slotid=i;
		// UITeamShort calls startFight with the chosen heroes when its OK is pressed.
		UITeamShort.instance.onOKClick=startFight;
		UITeamShort.instance.setInfo(1,5,new List<int>());
		UIGuide.instance.finishSub(sys_type.arena,3);
		UIGuide.instance.endTouch();
	}

	public void startFight(List<int>herolist)
	{
		my_heros=herolist;

		// operatetype 0 starts the attack. endArena sends the same request with operatetype 1 and
		// the result.
		arenaattackreq req = new arenaattackreq();
		req.roleid=GameInfo.id;
		req.operatetype=0;
		req.opponentrank=opponentList[focus_slotid].rank;
		req.opponentroleid=opponentList[focus_slotid].baseinfo.roleid;
		Net.SendRequest((int)ProtoIndex.ARENAATTACKREQ,GameInfo.id,req,GameInfo.serverid);

		ui_info_manager.instance.setFocusHeros(herolist);
	}

	public void fightOpp()
	{
		List<hero.heroinfo>myheros=ui_info_manager.instance.getMyHerosInfo();
		// Builds the local battle from the player's heroes against the stored opponent's heroes,
		// using the same id passed to joinFubenSucc.
		MissionManager.CreateArena(10001,0,myheros,opponentList[focus_slotid].heros);
		
		ui_info_manager.instance.joinFubenSucc(10001);
		UIFight.instance.ClearPrize();
	}

	public void endArena(bool result)
	{
		Debuger.LogError("endArena:"+result);
		// Copies UIFight's AutoFight setting into its toggle before reporting.
		UIFight.instance.autoAttack.value=UIFight.instance.AutoFight;
		arenaattackreq req = new arenaattackreq();
		req.roleid=GameInfo.id;
		req.operatetype=1;
		req.opponentrank=opponentList[focus_slotid].rank;
		req.opponentroleid=opponentList[focus_slotid].baseinfo.roleid;
		req.result=result;
		Net.SendRequest((int)ProtoIndex.ARENAATTACKREQ,GameInfo.id,req,GameInfo.serverid);
	}

	public void setHistory(List<arena.garenahistory>hlist)
	{
		for(int i=0;i<hlist.Count;i++)
		{
			// Each history row gets its index as dataID. Rows past hlist.Count are hidden after
			// the loop.
			UIcommSlot target = notifyObj(i,true,i,history_slotList);
			target.label.text=hlist[i].opponentinfo.name;
			target.num.text=hlist[i].opponentinfo.level.ToString();
			target.bindsp.spriteName=hlist[i].bSuccess==false?"pvp_lose.pvr":"pvp_win.pvr";

			int aRank=hlist[i].rolerank;
			bool aMe=hlist[i].bAttacker;
			// A rolerank of 0 is treated as 10000 before taking the difference. For example, 0
			// against opponentrank 35 gives jj = 9965.
			if(aRank==0){
				aRank=10000;
			}

			int jj=aRank-hlist[i].opponentrank;

			// No arrow when the ranks are equal or when the player attacked and lost. Otherwise a
			// loss shows a down arrow and a win an up arrow, both labelled |jj|. For example,
			// rolerank 50 winning against rank 20 shows an up arrow with 30.
			if (jj==0||(aMe==true&&hlist[i].bSuccess==false)) {
				target.highLight.enabled = false;
				target.uplabel.text=string.Empty;
			} 
			else if(hlist[i].bSuccess==false){
				target.highLight.enabled = true;
				target.highLight.spriteName="pvp_down.pvr";

				target.uplabel.text=Mathf.Abs(jj).ToString();
			}
			else 
			{
				target.highLight.enabled = true;
				target.highLight.spriteName="pvp_up.pvr";

				target.uplabel.text=Mathf.Abs(jj).ToString();
			}



			// Elapsed seconds since the battle, from getRealStartTime minus battletime, formatted
			// by getTimeStr and followed by stringList[81].
			int xx=ui_info_manager.instance.getRealStartTime()-hlist[i].battletime;
			string timeStr = ui_info_manager.instance.getTimeStr (xx) + ui_info_manager.instance.stringList[81];

			target.bindlabel.text=timeStr;
		}
		notifyObj(hlist.Count,false,0,history_slotList);
		// Repositions the history grid so the new rows line up.
		teamgrid[2].repositionNow=true;
	}

	public void closehistoryClick()
	{
		historywindow.SetActive(false);
	}

	public void showHeroGs()
	{
		int cbzl=0;
		foreach(int tid in focusHeros)
		{
			// Emptied positions (0) are skipped. The label shows the sum of getHeroGs over each
			// member's server info.
			if(tid == 0)
			{
				continue;
			}
			hero_info info=ui_info_manager.instance.hero_InfoList[tid];
			cbzl+=ui_info_manager.instance.getHeroGs(info.server);
		}
		labelList[0].text=ui_info_manager.instance.stringList[15]+cbzl.ToString();


	}

	public void setInfo(arena.garenainfo info,List<int>herotypes)
	{
		// A null herotypes keeps the current focusHeros.
		if(herotypes!=null)
		{
			focusHeros=herotypes;
		}

		if(focusHeros.Count == 0)//给默认战队
		{
			List<hero_info>hlist=ui_info_manager.instance.getSortHeroInfo();
			// The first hero from getSortHeroInfo becomes the team, and it is also sent to the
			// server. With no heroes the team stays empty.
			if(hlist.Count>0)
			{
				this.focusHeros.Add(hlist[0].info.tid);
				settingherosreq req = new settingherosreq();
				req.roleid=GameInfo.id;
				req.heros.Add(hlist[0].info.tid);
				req.operatetype=0;
				Net.SendRequest((int)ProtoIndex.SETTINGHEROSREQ,GameInfo.id,req,GameInfo.serverid);
			}
		}


		// For example, arena_info[0] = 5 and attackcount 2 give lefttimes 3, shown as "3/5".
		int max = ConfigManager.common_dict["arena_info"][0];
		lefttimes=max-info.attackcount;

		showHeroGs();


		labelList[1].text=ui_info_manager.instance.stringList[59]+"\n[ffc834]"+lefttimes.ToString()+"/"+max.ToString()+"[-]";

		restsenconds=info.restseconds;
		buytime=info.resetcount;


		// Clears any earlier timer first so repeated setInfo calls do not stack listeners. It is
		// added back only in the cooldown branch.
		ui_info_manager.instance.removeTimeListen(setButtonLabel);


		// No attempts takes priority over a running cooldown.
		if(lefttimes==0)
		{
			labelList[2].text=string.Empty;
			button_type=2;
		}else if(info.restseconds>0)
		{
			string timestr="[cc0000]"+ui_info_manager.instance.getLeftTimeStr(info.restseconds)+"[-]";

			labelList[2].text=timestr+ui_info_manager.instance.stringList[60];
			button_type=1;
			ui_info_manager.instance.addTimeListen(setButtonLabel,1f,true,true);
		}else
		{
			labelList[2].text=string.Empty;
			button_type=0;
		}

		myrank=info.rank;
		maxrank=info.historyrank;

		setNum(info.rank);

		setTeamInfo ();
		setButtonLabel();


		// The arena warning dot shows only when attempts remain and there is no cooldown.
		UIHud.instance.setWarningPoint ((int)SystemType.ARENA, lefttimes!=0&&info.restseconds==0);
	}

	public void setButtonLabel()
	{
		// The price board is hidden only in the NORMAL state.
		moneyboard.gameObject.SetActive (button_type != (int)button_stype.NORMAL);

		// NORMAL clears the countdown text, shows the button and stops the timer.
		if (button_type == (int)button_stype.NORMAL) {
			labelList[2].text=string.Empty;
			buttonList[2].mlabel.text=ui_info_manager.instance.stringList[64];
			if(buttonList[2].gameObject.activeSelf==false)
			{
				buttonList[2].gameObject.SetActive(true);
			}
			ui_info_manager.instance.removeTimeListen(setButtonLabel);

			UIHud.instance.setWarningPoint ((int)SystemType.ARENA, lefttimes!=0);
		}else if(button_type == (int)button_stype.COUNTEND)
		{
			// The buy price is arena_info[4 + buytime], so buytime 0 reads index 4. Once the
			// config has no entry for that index, both the button and the price board are hidden.
			if(4+buytime<ConfigManager.common_dict["arena_info"].Count)
			{
				int needmoney = ConfigManager.common_dict["arena_info"][4+buytime];

				moneyboard.num.text=needmoney.ToString();

				buttonList[2].mlabel.text=ui_info_manager.instance.stringList[66];
			}else
			{
				moneyboard.gameObject.SetActive(false);
				buttonList[2].gameObject.SetActive(false);
			}
			labelList[2].text=string.Empty;
			ui_info_manager.instance.removeTimeListen(setButtonLabel);
		}else
		{
			if(buttonList[2].gameObject.activeSelf==false)
			{
				buttonList[2].gameObject.SetActive(true);
			}
			restsenconds--;
			if(restsenconds<=0)
			{
				if(lefttimes==0)
				{
					button_type=(int)button_stype.COUNTEND;
				}else
				{
					button_type=(int)button_stype.NORMAL;
				}
			}
			string timestr="[cc0000]"+ui_info_manager.instance.getLeftTimeStr(restsenconds)+"[-]";
			labelList[2].text=timestr+ui_info_manager.instance.stringList[60];


			buttonList[2].mlabel.text=ui_info_manager.instance.stringList[65];

			// The cooldown reset price is arena_info[2], the same index button4Click charges.
			int paynum = ConfigManager.common_dict["arena_info"][2];
			moneyboard.num.text=paynum.ToString();

		}
	}

	public void setOpponent(List<arena.garenaopponent>list)
	{
		// Kept by reference so focus_slotid can look up an opponent's rank, role id and heroes
		// later.
		opponentList=list;
		for(int i=0;i<fightList.Count;i++)
		{
			UIcommSlot target=fightList[i];
			// Cards beyond the list are hidden. The others are reactivated if a shorter list hid
			// them before.
			if(i>=list.Count)
			{
				target.gameObject.SetActive(false);
				continue;
			}
			else if(!target.gameObject.activeSelf)
			{
				target.gameObject.SetActive(true);
			}
			target.label.text=list[i].baseinfo.name;
			target.num.text=list[i].baseinfo.level.ToString();

			int gs=0;
			// The card's power sums getHeroGs over the opponent's heroes, skipping herotype 0.
			foreach(hero.heroinfo sinfo in list[i].heros)
			{
				if(sinfo.herotype==0) continue;
				gs+=ui_info_manager.instance.getHeroGs(sinfo);
			}
			string str0=ui_info_manager.instance.stringList[61]+"    [ffcc00]"+
				list[i].rank.ToString()+"[-]\n";
			string str1=ui_info_manager.instance.stringList[15]+"[ffcc00]"+gs.ToString()+"[-]";

			target.bindlabel.text=str0+str1;


		}
	}

	public void setNum(int snum)
	{
		// One sprite per decimal digit, named "num_" plus the digit. For example, 123 gives num_1,
		// num_2 and num_3, and the fourth sprite is hidden. Digits beyond the sprite count are not
		// shown.
		char[]chrs=snum.ToString().ToCharArray();
		// A rank of 0 hides every digit.
		if(snum==0)
		{
			for(int i=0;i<numList.Count;i++)
			{
				numList[i].enabled=false;
			}
		}else{
			for(int i=0;i<numList.Count;i++)
			{
				if(i<chrs.Length)
				{
					numList[i].spriteName="num_"+chrs[i];
					numList[i].enabled=true;
				}else
				{
					numList[i].enabled=false;
				}
			}
		}
	}

	public void setMaxNum(int snum)
	{
		// Same digit scheme as setNum, applied to maxnumList for the best rank.
		char[]chrs=snum.ToString().ToCharArray();
		if(snum==0)
		{
			for(int i=0;i<numList.Count;i++)
			{
				maxnumList[i].enabled=false;
			}
		}else{
			for(int i=0;i<maxnumList.Count;i++)
			{
				if(i<chrs.Length)
				{
					maxnumList[i].spriteName="num_"+chrs[i];
					maxnumList[i].enabled=true;
				}else
				{
					maxnumList[i].enabled=false;
				}
			}
		}
	}

	public void setTeamInfo()
	{
		int jj=0;
		// Smooth animation is off while the grids are rebuilt. anmiateSmooth turns it back on
		// after the reposition.
		teamgrid[1].animateSmoothly=false;
		List<hero_info>herolist = ui_info_manager.instance.getSortHeroInfo();
		int kk=0;
		// kk counts every team position, zeros included, so gaps stay in place. For example,
		// [0,7,9] puts hero 7 at x 96 and hero 9 at 192. jj counts the pool slots used across both
		// loops.
		foreach(int tid in focusHeros)
		{
			if(tid==0){
				kk++;
				continue;
			}
			UIcommSlot target = notifyObj(jj,true,tid,total_teamList);
			if(target.transform.parent!=teamgrid[0].transform){
				target.transform.parent=teamgrid[0].transform;
				NGUITools.MarkParentAsChanged(target.gameObject);
			}
			UIDragScrollView dd=target.GetComponent<UIDragScrollView>();
			if(dd!=null)
			{
				// Team slots are detached from the scroll view. onTeam_Click reattaches sysscroll
				// when a hero leaves the team.
				dd.scrollView=null;
			}
			target.transform.localPosition=new Vector3(kk*96,0,0);
			target.onClick=onTeam_Click;
			hero_info someone=ui_info_manager.instance.hero_InfoList[tid];
			target.setStarNum(someone.server.herostar);
			int herolevel=someone.level;
			target.num.text=herolevel.ToString();
			target.setHeroSprite(tid);
			target.setHeroCol(someone.server.herostage);
			jj++;
			kk++;

			target.transform.localScale=Vector3.one;
		}
		// Every sorted hero not on the team goes into teamgrid[1] and is placed by the grid's
		// reposition.
		foreach(hero_info si in herolist)
		{
			if(focusHeros.Contains(si.info.tid))
			{
				continue;
			}
			UIcommSlot target = notifyObj(jj,true,si.server.herotype,total_teamList);
			if(target.transform.parent!=teamgrid[1].transform){
				target.transform.parent=teamgrid[1].transform;
				NGUITools.MarkParentAsChanged(target.gameObject);
			}

			target.onClick=onTeam_Click;
			target.setStarNum(si.server.herostar);
			int herolevel = si.level;
			target.num.text=herolevel.ToString();
			target.setHeroSprite(si.info.tid);
			target.setHeroCol(si.server.herostage);
			jj++;

			target.transform.localScale=Vector3.one;
		}
		// Hides the pool slots this rebuild did not use.
		notifyObj(jj,false,0,total_teamList);
		teamgrid[1].repositionNow=true;

		teamgrid[1].onReposition=anmiateSmooth;

	}

	void anmiateSmooth()
	{
		teamgrid[1].animateSmoothly=true;
		sysscroll.ResetPosition();
	}

	public void button0Click()
	{
		// The empty-team check runs only when closing editing.
		if(button0Flg==true)
		{
			bool teamempty=true;
			foreach(int tid in focusHeros)
			{
				if(tid!=0)
				{
					teamempty=false;
					break;
				}
			}
			if(teamempty==true)
			{
				UIMessage.instance.setText(91);
				return;
			}
		}


		button0Flg=!button0Flg;
		if(button0Flg==true)
		{
			// Opening plays the panel tween forward and moves the guide pointer. Closing reverses
			// it and advances the guide.
			team_tp.PlayForward();
			UIGuide.instance.setTouchPos(sys_type.arena,1,new Vector3(-315,-277,0));
		}
		else
		{
			team_tp.PlayReverse();

			UIGuide.instance.finishSub(sys_type.arena,2);
			UIGuide.instance.setTouchPos(sys_type.arena,3,new Vector3(290,-178,0));
		}
		teamgrid[1].repositionNow=true;
		teamgrid[1].onReposition=anmiateSmooth;
		buttonList[0].mlabel.text=button0Flg==false?ui_info_manager.instance.stringList[62]:ui_info_manager.instance.stringList[63];


		// Closing sends the whole team, zero positions included.
		if(button0Flg==false)
		{
			settingherosreq req = new settingherosreq();
			req.roleid=GameInfo.id;
			req.heros.AddRange(focusHeros);
			req.operatetype=0;
			Net.SendRequest((int)ProtoIndex.SETTINGHEROSREQ,GameInfo.id,req,GameInfo.serverid);
		}
	}

	public void button1Click()
	{
		historywindow.SetActive(true);

		// The history grid is repositioned, then historySmooth resets its scroll.
		teamgrid[2].repositionNow=true;
		teamgrid[2].onReposition=historySmooth;
	}

	void historySmooth()
	{
		historyscroll.ResetPosition();
	}

	public void button2Click()
	{
		UIShop.instance.setPage(2);
	}

	public void button3Click()
	{
		string strtext = string.Empty;
		// With no best rank, stringList[71] is used. Otherwise stringList[67] has its "x" replaced
		// by maxrank.
		if(maxrank==0)
		{
			strtext+=ui_info_manager.instance.stringList[71]+"\n\n\n\n";
		}else
		{
			strtext+=(ui_info_manager.instance.stringList[67]).Replace("x",maxrank.ToString());
			strtext+="\n\n\n\n";

			strtext+=ui_info_manager.instance.stringList[68];
		}

		strtext+="\n\n";
		strtext+=ui_info_manager.instance.stringList[69];
		strtext+="\n"+ui_info_manager.instance.stringList[70];

		strtext+="\n\n\n\n\n\n\n\n\n\n..........";

		setMaxNum(maxrank);

		rulewindow.gameObject.SetActive(true);
		int jj=0;
		int ll=0;
		List<ARENA_PRIZE.iteminfo>list0 = new List<ARENA_PRIZE.iteminfo>();
		Vector3 pos;
		int pos0;
		// Slot 0 is the row for the player's own tier. It is shown only once a best rank exists.
		rule_slotList[0].gameObject.SetActive(maxrank!=0);
		foreach(ARENA_PRIZE sinfo in ConfigManager.arena_prize_dict)
		{
			int gold=0;
			int silver=0;
			int cbzl=0;
			list0.Clear();
			// Item ids 1, 2 and 3 fill the gold, silver and cbzl labels. Any other item goes to
			// list0 and gets its own icon.
			foreach(ARENA_PRIZE.iteminfo iinfo in sinfo.items)
			{
				if(iinfo.itemid==1)
				{
					gold=iinfo.itemcount;
				}else if(iinfo.itemid==2)
				{
					silver=iinfo.itemcount;
				}else if(iinfo.itemid==3)
				{
					cbzl=iinfo.itemcount;
				}else
				{
					list0.Add(iinfo);
				}
			}

			// The tier whose start-end range contains myrank fills slot 0.
			if(sinfo.arena_startrank<=myrank
			   &&myrank<=sinfo.arena_endrank)
			{
				UIcommSlot target = rule_slotList[0];
				target.uplabel.text=string.Empty;
				target.label.text=gold.ToString();
				target.num.text=silver.ToString();
				target.bindlabel.text=cbzl.ToString();
				pos = target.transform.localPosition;
				// Icons start after the label widths minus 150 and are spaced 90 apart on the
				// row's y.
				pos0 = target.bindlabel.width
					+target.label.width
					+target.num.width-150;
				int kk=0;
				foreach(ARENA_PRIZE.iteminfo iinfo in list0)
				{
					UIcommSlot target2 = notifyObj(ll,true,0,rule_iconList);
					target2.transform.localPosition=new Vector3(pos0+kk*90,pos.y,0);
					target2.setItemSprite(iinfo.itemid);
					target2.label.text="X"+iinfo.itemcount.ToString();
					kk++;
					ll++;
				}


			}

			// Only the first five tiers get rows, at pool index jj + 1 and y = -320 - 40jj (jj = 2
			// gives -400). ll runs across all rows, so each icon gets its own pooled slot.
			if(jj<5)
			{
				UIcommSlot target = notifyObj(jj+1,true,0,rule_slotList);
				target.transform.localPosition=new Vector3(77,-320-jj*40,0);
				target.uplabel.text=(ui_info_manager.instance.stringList[80]).Replace("x",sinfo.arena_startrank.ToString());
				target.label.text=gold.ToString();
				target.num.text=silver.ToString();
				target.bindlabel.text=cbzl.ToString();
				pos = target.transform.localPosition;
				pos0 = target.bindlabel.width
					+target.label.width
					+target.num.width+target.uplabel.width-160;
				int kk=0;
				foreach(ARENA_PRIZE.iteminfo iinfo in list0)
				{
					UIcommSlot target2 = notifyObj(ll,true,0,rule_iconList);
					target2.transform.localPosition=new Vector3(pos0+kk*90,pos.y,0);
					target2.setItemSprite(iinfo.itemid);
					target2.label.text="X"+iinfo.itemcount.ToString();
					kk++;
					ll++;
				}
			}
			jj++;
		}
		// Hides icons left over from an earlier open.
		notifyObj(ll,false,0,rule_iconList);

		rulewindow.label.text=strtext;
		rulescroll.ResetPosition();
	}

	public void button4Click()
	{
		// NORMAL refreshes the opponents. The other two states charge the ZUANSHI item count and
		// open the pay prompt when it is short.
		if(button_type==(int)button_stype.NORMAL)
		{
			refreshOpponent();
		}else if(button_type==(int)button_stype.CD)
		{
			int payarg1 = ConfigManager.common_dict["arena_info"][2];
			int haveZuanShi = ui_info_manager.instance.getItemNum(itemid_type.ZUANSHI);
			if(haveZuanShi<payarg1)
			{
				UIClickBox.instance.onOKClick=ui_info_manager.instance.clickToPay;
				UIClickBox.instance.setText(ui_info_manager.instance.stringList[190]);
				return;
			}
			arenaresetreq req = new arenaresetreq();
			req.roleid=GameInfo.id;
			// operatetype 0 resets the cooldown. The attempt purchase below sends 1 and is priced
			// at arena_info[4 + buytime].
			req.operatetype=0;
			Net.SendRequest((int)ProtoIndex.ARENARESETREQ,GameInfo.id,req,GameInfo.serverid);
		}else if(button_type==(int)button_stype.COUNTEND)
		{
			int paynum = ConfigManager.common_dict["arena_info"][4+buytime];
			int haveZuanShi = ui_info_manager.instance.getItemNum(itemid_type.ZUANSHI);
			if(haveZuanShi<paynum)
			{
				UIClickBox.instance.onOKClick=ui_info_manager.instance.clickToPay;
				UIClickBox.instance.setText(ui_info_manager.instance.stringList[190]);
				return;
			}
			arenaresetreq req = new arenaresetreq();
			req.roleid=GameInfo.id;
			req.operatetype=1;
			Net.SendRequest((int)ProtoIndex.ARENARESETREQ,GameInfo.id,req,GameInfo.serverid);
		}

	}

	public void closeruleClick()
	{
		rulewindow.gameObject.SetActive(false);
	}

	public void onTeam_Click(int slotid,object dataid)
	{
		// A click while not editing only opens editing.
		if(button0Flg==false)
		{
			button0Click();
			return;
		}

		UIcommSlot target = total_teamList[slotid];
		int tid=(int)dataid;

		int tempIndex = focusHeros.IndexOf(tid);
		int temp;
		SpringPosition sp;
		UIDragScrollView dd;

		// Removing a hero writes 0 instead of shrinking the list, so the other members keep their
		// positions. The slot goes back to teamgrid[1] and is reattached to sysscroll.
		if(tempIndex!=-1){
			focusHeros[tempIndex]=0;
			target.transform.parent=teamgrid[1].transform;
			NGUITools.MarkParentAsChanged(target.gameObject);
			target.GetComponent<UIDragScrollView>().scrollView=sysscroll;
		}else{
			// Adding fills the first 0 hole, or else appends while the team has fewer than five.
			// For example, [4,0,6] plus hero 8 puts 8 at index 1, x 96.
			temp = focusHeros.IndexOf(0);
			if(temp!=-1){
				focusHeros[temp]=tid;
			}else{
				if(focusHeros.Count>=5){
					return;
				}else{
					focusHeros.Add(tid);
					temp = focusHeros.Count-1;
				}
			}
			target.transform.parent=teamgrid[0].transform;
			// Any SpringPosition on the slot is turned off before it is placed by hand at 96 times
			// its index.
			sp = target.GetComponent<SpringPosition>();
			if(sp!=null)
				sp.enabled=false;
			NGUITools.MarkParentAsChanged(target.gameObject);

			dd=target.GetComponent<UIDragScrollView>();
			if(dd!=null)
			{
				dd.scrollView=null;
			}
			target.transform.localPosition=new Vector3(96*temp,0,0);
		}

		// Unsubscribed so this reposition does not reset the scroll view.
		teamgrid[1].onReposition-=anmiateSmooth;
		teamgrid[1].repositionNow=true;


		// The guide advances once the team is full or every owned hero is on it.
		int jj=0;
		foreach(int xx in focusHeros)
		{
			if(xx!=0)
			{
				jj++;
			}
		}
		int kk=ui_info_manager.instance.hero_InfoList.Count;
		if(jj==5
			||kk-jj==0)
		{
			UIGuide.instance.finishSub(sys_type.arena,1);
			UIGuide.instance.setTouchPos(sys_type.arena,2,new Vector3(338,140,0));
		}



		showHeroGs();
	}


	/// <summary>
	/// Pooling helper. With isactive true it returns the slot at i, cloning infolist[0] under the
	/// same parent when i equals Count, activating it and setting its dataID. With isactive false
	/// it hides every slot from i onward and returns the slot at i, or null when i is past the end.
	/// infolist must hold its template at index 0, and active requests must reach new indexes one
	/// at a time.
	/// </summary>
	public UIcommSlot notifyObj(int i,bool isactive,int stypeid,List<UIcommSlot>infolist)
	{
		UIcommSlot slot;

		if(isactive==true)
		{
			if(i>=infolist.Count)
			{
				slot = Instantiate(infolist[0]) as UIcommSlot;
				// The clone's name uses the count before it is added. For example, with three
				// slots the new one is "slot03".
				slot.name="slot"+infolist.Count.ToString("D2");
				
				slot.gameObject.transform.parent=infolist[0].transform.parent;
				slot.gameObject.transform.localPosition=Vector3.zero;
				slot.gameObject.transform.localScale=Vector3.one;

				slot.slotid=i;
				infolist.Add(slot);
			}
			if(infolist[i].gameObject.activeSelf==false)
			{
				infolist[i].gameObject.SetActive(true);
			}

			infolist[i].dataID=stypeid;
			return infolist[i];

		}else
		{
			if(i<infolist.Count)
			{
				for(int j=i;j<infolist.Count;j++)
				{
					if(infolist[j].gameObject.activeSelf==true)
					{
						infolist[j].gameObject.SetActive(false);
					}
				}
			}else 
			{
				return null;
			}
			return infolist[i];
		}
	}
}
