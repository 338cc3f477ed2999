/*
 * Drives the altar window. When shown, it reads three box prices and a discount from config, asks
 * the server for box state, and re-labels each box slot from that state on a timer. Clicking a box
 * sets focustype; the purchase buttons then check the player's item counts against the full or
 * discounted price and send a buy request built from focusotype and focustype. getItemWindow lays
 * the returned heroes and items out in pooled slots and queues heroes to show. showCurHero and
 * backClick then step through that queue, with init_model playing each hero's model.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using hero;
using itempackage;
using group;
using task;

using Object = UnityEngine.Object;

public class UIAltar : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so the static always refers to the most recently awakened UIAltar.
	/// </summary>
	public static UIAltar instance;
	public List<UIcommSlot> slotList = new List<UIcommSlot>();
	public GameObject window0;
	public GameObject window1;
	public GameObject herowindow;
	public List<UILabel> windowLabels = new List<UILabel>();
	public List<UISprite> windowSprites = new List<UISprite>();
	public List<UIcommSlot> objList = new List<UIcommSlot>();
	public UIMixButton rebuybutton;
	public UIMixButton confirmbutton;
	public UILabel rebuylabel;
	public UISprite rebuysp;
	public GameObject mainwindow;
	public GameObject showindow;
	public List<UIMixButton> buttonList = new List<UIMixButton>();
	
	private Transform altarHero;
	public Transform altarHeroEffect;
	private Transform callheroAudio;
	/// <summary>
	/// Hero types waiting to be shown, filled by getItemWindow or onGotFirstHero and consumed from
	/// the front by showCurHero.
	/// </summary>
	private List<int> newheros = new List<int>();
	/// <summary>
	/// Hero ids mapped from soul items received in a count of 7 or more; they are shown only after
	/// newheros is empty.
	/// </summary>
	private List<int> herospics = new List<int>();
	public UILabel tip_label;
	[HideInInspector]
	public bool summon_flg = false;
	/// <summary>
	/// Stays true until the first backClick that returns to the main window, and selects which
	/// guide position that return uses.
	/// </summary>
	private bool frist = true;
	[HideInInspector]
	public GameObject obj;
	private int box1cost;
	private int box0cost;
	private int box2cost;
	/// <summary>
	/// Applied as price*discount/10 with integer division, so a price of 15 with discount 7 gives
	/// 105/10 = 10.
	/// </summary>
	private int discount = 1;
	/// <summary>
	/// Price text per box index, filled in setActive(true) and shown by updateStr whenever a box is
	/// not in the stringList[35] state.
	/// </summary>
	private List<string> costStrs = new List<string>{string.Empty, string.Empty, string.Empty};
	/// <summary>
	/// Server box state stored by setBoxInfo; indices 0 and 1 are read directly by the price
	/// checks, and updateStr decrements cdtime on these same objects.
	/// </summary>
	private List<box.pbox> boxinfo = new List<box.pbox>();
	
	/// <summary>
	/// 0 for the full-price purchase and 1 for the discounted one; it is recorded after each
	/// window0 purchase and reused by hero_button1Click and setHeroInfo.
	/// </summary>
	private int focusotype = 0;
	/// <summary>
	/// Index of the box picked by button0Click, button1Click or button2Click.
	/// </summary>
	private int focustype = 0;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		herowindow.SetActive(false);
		window0.SetActive(false);
		window1.SetActive(false);
		showindow.SetActive(false);
		
		// Goes through setActive rather than SetActive so the close is reported to ui_info_manager
		// and the altar guide end check runs.
		setActive(false);
	}
	
	/// <summary>
	/// Type 1 disables buttons 1 to 3, type 2 enables only button 1, and any other type enables 2
	/// and 3 while leaving button 1 as it was.
	/// </summary>
	public void guideshow(int type)
	{
		if (type == 1)//未开放
		{
			buttonList[1].isEnabled = false;
			buttonList[2].isEnabled = false;
			buttonList[3].isEnabled = false;
		}
		else if (type == 2)
		{
			buttonList[1].isEnabled = true;
			buttonList[2].isEnabled = false;
			buttonList[3].isEnabled = false;
		}
		else
		{
			buttonList[2].isEnabled = true;
			buttonList[3].isEnabled = true;
		}
	}
	
	public void button0Click()
	{
		focustype = 0;
		// Runs after focustype is set so that showWindowInfo fills window0 with this box's prices
		// before the window opens.
		updateStr();
		window0.SetActive(true);
		
		UIGuide.instance.setTouchPos(sys_type.altar,1,new Vector3(-80,-90));
	}
	
	public void button1Click()
	{
		focustype = 1;
		updateStr();
		window0.SetActive(true);
		
		UIGuide.instance.setTouchPos(sys_type.altar,2,new Vector3(-80,-90));
	}
	
	public void button2Click()
	{
		focustype = 2;
		updateStr();
		window0.SetActive(true);
	}
	
	/// <summary>
	/// Only boxes 0 and 1 are handled. Label 0 shows the stringList[35] text when the box has
	/// buycount left and no cooldown, otherwise the full price. Label 1 shows the discounted price.
	/// Label 2 is visible only for box 1.
	/// </summary>
	void showWindowInfo()
	{
		windowLabels[2].enabled = focustype == 1;
		if (focustype == 0)
		{
			windowSprites[0].spriteName = "goldicon";
			windowSprites[1].spriteName = "goldicon";
			bool n0_flg = boxinfo[0].buycount>0 && boxinfo[0].cdtime<=0;
			windowLabels[0].text = n0_flg?ui_info_manager.instance.stringList[35]:box0cost.ToString();
			windowLabels[1].text = (box0cost*discount/10).ToString();
		}
		else if (focustype == 1)
		{
			windowSprites[0].spriteName = "shop_token_icon";
			windowSprites[1].spriteName = "shop_token_icon";
			bool n1_flg = boxinfo[1].buycount>0 && boxinfo[1].cdtime<=0;
			windowLabels[0].text = n1_flg?ui_info_manager.instance.stringList[35]:box1cost.ToString();
			windowLabels[1].text = (box1cost*discount/10).ToString();
		}
		
	}
	
	/// <summary>
	/// Re-requests box state, clears both show queues and sets the rebuy button for the purchase
	/// just made. Heroes, then items, are placed in a five-column grid 140 units apart with rows
	/// 130 units apart. With more than one result the grid starts at (-280,-70). For example, with
	/// 3 heroes and 4 items, item 2 uses slot 5, which is column 0, row 1, at (-280, 60).
	/// </summary>
	public void getItemWindow(List<heroinfo> herolist, List<giteminfo> itemlist, int type)
	{
		box.getboxinforeq info = new box.getboxinforeq();
		info.roleid = GameInfo.id;
		Net.SendRequest(4135,GameInfo.id,info,GameInfo.serverid);
		newheros.Clear();
		herospics.Clear();
		setHeroInfo(focusotype, focustype);
		herowindow.SetActive(true);
		int herocount = herolist.Count;
		int itemcount = itemlist.Count;
		int offX = 0;
		int offY = 0;
		if (herocount+itemcount > 1)
		{
			offX = -280;
			offY = -70;
		}
		for (int i=0;i<herocount;i++)
		{
			newheros.Add(herolist[i].herotype);
			UIcommSlot tmpObject = notifyObj(i,true,herolist[i].herotype);
			if (ConfigManager.hero_dict.ContainsKey(herolist[i].herotype))
			{
				veldarex.HERO hero = ConfigManager.hero_dict[herolist[i].herotype];
				tmpObject.setHeroSprite(hero.tid);
				tmpObject.setHeroCol(1);
				tmpObject.label.text = hero.name;
			}
			else
			{
				tmpObject.label.text = herolist[i].herotype.ToString();
			}
			tmpObject.GetComponent<UITweener>().ResetToBeginning();
			tmpObject.GetComponent<UITweener>().PlayForward();
			tmpObject.setNumText(1);
			// Slots are reused, so a hero slot has any slotClick handler from an earlier item
			// removed; item slots assign the handler outright.
			tmpObject.onPress -= slotClick;
			tmpObject.transform.localPosition = new Vector3(offX+(i%5)*140,(i/5)*130+offY);
		}
		for (int i=0;i<itemcount;i++)
		{
			UIcommSlot tmpObject = notifyObj(herocount+i,true,itemlist[i].itemid);
			if (ConfigManager.item_dict.ContainsKey(itemlist[i].itemid))
			{
				veldarex.ITEM item = ConfigManager.item_dict[itemlist[i].itemid];
				tmpObject.setItemSprite(itemlist[i].itemid,true);
				tmpObject.label.text = item.name;
				// A type-2 item in a count of at least 7 is mapped to a hero through
				// getHeroBySoul, and a result of 0 means there is no hero to queue.
				if (item.type == 2 && itemlist[i].itemcount >= 7)
				{
					int heroid = ui_info_manager.instance.getHeroBySoul(itemlist[i].itemid);
					if (heroid != 0)
					{
						herospics.Add(heroid);
					}
				}
			}
			else
			{
				tmpObject.label.text = itemlist[i].itemid.ToString();
			}
			tmpObject.GetComponent<UITweener>().ResetToBeginning();
			tmpObject.GetComponent<UITweener>().PlayForward();
			tmpObject.setNumText(itemlist[i].itemcount);
			tmpObject.onPress = slotClick;
			tmpObject.transform.localPosition = new Vector3(offX+((herocount+i)%5)*140,((herocount+i)/5)*130+offY);
		}
		// Hides every pooled slot from the first unused index onward, clearing leftovers from a
		// larger earlier result.
		notifyObj(herocount+itemcount,false,0);
		
		UIGuide.instance.endTouch();
		
		// The show window opens only when at least one hero is queued; otherwise the result grid
		// stays on screen.
		if (newheros.Count>0||herospics.Count>0)
		{
			showindow.SetActive(true);
			mainwindow.SetActive(false);
			showCurHero();
		}
	}
	
	/// <summary>
	/// A press (flg true) shows the tip for the slot's dataID 50 units below the slot; a release
	/// hides it.
	/// </summary>
	public void slotClick(int slotid, bool flg)
	{
		int data = (int)objList[slotid].dataID;
		if (flg)
		{
			Vector3 pos = objList[slotid].transform.localPosition;
			pos.y -= 50;
			UITip.instance.setItemInfo(data,pos);
		}
		else
		{
			UITip.instance.setActive(false);
		}
	}
	
	/// <summary>
	/// Takes newheros first and herospics only after that, showing tip_label just for the latter.
	/// Callers must make sure one queue is non-empty, and the hero type must exist in hero_dict
	/// because the indexer is used. The confirm button stays hidden until init_model finishes.
	/// </summary>
	public void showCurHero()
	{
		int type = 0;
		if (newheros.Count>0)
		{
			tip_label.enabled = false;
			type = newheros[0];
			newheros.RemoveAt(0);
		}
		else
		{
			tip_label.enabled = true;
			type = herospics[0];
			herospics.RemoveAt(0);
		}
		
		confirmbutton.setActive(false);
		veldarex.HERO hero = ConfigManager.hero_dict[type];
		StartCoroutine(init_model(hero.modelname, type));
	}
	
	/// <summary>
	/// Despawns the shown model first. If heroes remain, it shows the next one. Otherwise it leaves
	/// through either the summon_flg path or the main-window path.
	/// </summary>
	public void backClick()
	{
		if (altarHero != null)
		{
			mud.utility.ResourceUtility.Despawn(altarHero);
			altarHero = null;
		}
		
		if (newheros.Count!=0||herospics.Count!=0)
		{
			showCurHero();
		}
		else
		{
			if(summon_flg)
			{
				UIHall.instance.button2Click();
				// Scales the screen to a 640-unit height. On 1280x720, scale is 1.125, so the x
				// position is -(1137.8*0.5-70) ≈ -498.9.
				float scale = (float)Screen.height/640f;
				UIGuide.instance.finishSub(sys_type.summon, 1);
				UIGuide.instance.finishSub(sys_type.summon1, 1);
				UIGuide.instance.setTouchPos(sys_type.summon, 2,  new Vector3(-(Screen.width / scale * 0.5f - 70), 256));
				UIGuide.instance.setTouchPos(sys_type.summon1, 2,  new Vector3(-(Screen.width / scale * 0.5f - 70), 256));
				summon_flg = false;
				return;
			}
			showindow.SetActive(false);
			mainwindow.SetActive(true);
			HomeManager.cleanTmpHero();
			UIGuide.instance.finishSub(sys_type.altar,0);
			// The first return to the main window uses a different guide position from later
			// returns.
			if (frist)
			{
				UIGuide.instance.setTouchPos(sys_type.altar, 1,new Vector3(-150,-214));
			}
			else
			{
				UIGuide.instance.setTouchPos(sys_type.altar, 1,new Vector3(16,-304));
			}
			frist = false;
		}
	}
	
	/// <summary>
	/// Shows a single hero directly, without going through getItemWindow's result grid.
	/// </summary>
	public void onGotFirstHero(int uid)
	{
		setActive(true);
		UImain.instance.setHead(false);
		newheros.Clear();
		newheros.Add(uid);
		showindow.SetActive(true);
		mainwindow.SetActive(false);
		showCurHero();
	}
	
	/// <summary>
	/// Yields once per frame until the home's y rotation is within 0.1 degrees of HomeManager.qua,
	/// so the model appears only after the home stops turning.
	/// </summary>
	public IEnumerator WaitHomeRotate()
	{
		while (true)
		{
			Vector3 rote = HomeManager.home.eulerAngles;
			if (Mathf.Abs(rote.y-HomeManager.qua.eulerAngles.y)<0.1f)
			{
				break;
			}
			else
			{
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// The earlier audio instance is despawned first, so this holds at most one spawned instance.
	/// </summary>
	public void CallHeroAudio()
    {
        if (callheroAudio != null)
        {
            mud.utility.ResourceUtility.Despawn(callheroAudio);
            callheroAudio = null;
        }

        callheroAudio = mud.utility.ResourceUtility.Spawn(GameDefine.callheroaudio);
    }
	
	/// <summary>
	/// Waits for the home rotation, plays the spawn effect for one second, then swaps in the
	/// preloaded model. It plays "da" or "da_z" for that clip's length before switching to "idle".
	/// Last, it removes the effect and audio, shows the confirm button and moves the guide.
	/// </summary>
	public IEnumerator init_model(string filename, int heroType)
	{
		yield return StartCoroutine(WaitHomeRotate());
		Vector3 vp = new Vector3 (0, -66 , -300);
		if(altarHeroEffect != null)
		{
			mud.utility.ResourceUtility.Despawn(altarHeroEffect);
			altarHeroEffect = null;
		}

        CallHeroAudio();


        altarHeroEffect = mud.utility.ResourceUtility.Spawn (GameDefine.zhaohuanyingxiong);
		if(altarHeroEffect != null) 
		{
			altarHeroEffect.parent = showindow.transform;
			altarHeroEffect.localPosition = new Vector3 (-116, 0, 0);
			altarHeroEffect.localScale = Vector3.one;
			NGUITools.SetLayer(altarHeroEffect.gameObject,showindow.layer);
			
			var psList = altarHeroEffect.GetComponentsInChildren<ParticleSystem>(true);
			foreach(var ps in psList)
			{
				// Puts each particle material one queue above the panel's starting render queue.
				ps.renderer.material.renderQueue =  showindow.GetComponent<UIPanel>().startingRenderQueue + 1;
			}
			
			yield return new WaitForSeconds (1.0f);
		}
		if(altarHero!=null)
		{
			mud.utility.ResourceUtility.Despawn(altarHero);
			altarHero = null;
		}
		
		// Waits until the preload coroutine finishes, then spawns the model on the next line.
		yield return StartCoroutine(mud.utility.ResourceUtility.Preload(filename));
		
		
		altarHero = mud.utility.ResourceUtility.Spawn(filename);
		if (altarHero != null) 
		{
			altarHero.parent = showindow.transform;
			NGUITools.SetLayer(altarHero.gameObject,showindow.layer);
			altarHero.localPosition = vp;
			altarHero.localScale = new Vector3 (30, 30, 30);
			// Aims the model along its own offset with y zeroed; for (0,-66,-300) that is
			// (0,0,-300), facing -z.
			Vector3 direction = vp;
			direction.y = 0f;
			Quaternion qua = Quaternion.LookRotation(direction);
			altarHero.localRotation = qua;
			if (altarHero.animation["da"]!=null)
			{
				altarHero.animation.CrossFade("da");
				float t = altarHero.animation["da"].length;
				yield return new WaitForSeconds (t);
			}
			else if (altarHero.animation["da_z"]!=null)
			{
				altarHero.animation.CrossFade("da_z");
				float t = altarHero.animation["da_z"].length;
				yield return new WaitForSeconds (t);
			}
			
			// altarHero is checked again because backClick can despawn it and set it to null
			// during the animation wait.
			if (altarHero != null && altarHero.animation["idle"] != null) 
			{
				altarHero.animation.CrossFade("idle");
			}
		}
		if(altarHeroEffect!=null)
        {
            mud.utility.ResourceUtility.Despawn(altarHeroEffect);
			altarHeroEffect = null;
        }
		
		if (callheroAudio != null)
        {
            mud.utility.ResourceUtility.Despawn(callheroAudio);
            callheroAudio = null;
        }

		confirmbutton.setActive(true);
		UIGuide.instance.setTouchPos(sys_type.altar, 0,new Vector3(16,-314));
		UIGuide.instance.setTouchPos(sys_type.altar, 1,new Vector3(16,-314));
		UIGuide.instance.setTouchPos(sys_type.altar, 2,new Vector3(16,-314));
		
	}
	
	/// <summary>
	/// Showing requests box state, reads each price from the first element of its common_dict entry
	/// and registers updateStr with the time listener. Hiding resets to the main window. If
	/// endGuide returns true, the camera is moved to a building and the guide is focused on it.
	/// </summary>
	public void setActive(bool flg)
	{
		gameObject.SetActive(flg);
		ui_info_manager.instance.windowNotify(gameObject, flg);
		if (flg)
		{
			box.getboxinforeq info = new box.getboxinforeq();
			info.roleid = GameInfo.id;
			Net.SendRequest(4135,GameInfo.id,info,GameInfo.serverid);
			
			box0cost = ConfigManager.common_dict["box0_cost"][0];
			box1cost = ConfigManager.common_dict["box1_cost"][0];
			box2cost = ConfigManager.common_dict["box2_cost"][0];
			discount = ConfigManager.common_dict["box_discount"][0];
			costStrs[0] = box0cost.ToString();
			costStrs[1] = box1cost.ToString();
			costStrs[2] = box2cost.ToString();
			ui_info_manager.instance.addTimeListen(updateStr,1,true,true,null);
		}
		else
		{
			showindow.SetActive(false);
			mainwindow.SetActive(true);
			bool flag = UIGuide.instance.endGuide(sys_type.altar);
			if (flag)
			{
				GameObject movego =HomeManager.MoveCameraToBuild("Home_CuanSongMen_001a", true);
				UIGuide.instance.setFocusGo(movego);
			}
		}
	}
	
	/// <summary>
	/// Stores the list itself, so updateStr's cdtime decrements act on these same objects.
	/// </summary>
	public void setBoxInfo(List<box.pbox> list)
	{
		boxinfo = list;
	}
	
	/// <summary>
	/// Each call decrements every active cooldown by one before formatting it, so cdtime 3725
	/// becomes 3724 and shows 3724/3600=1, 124/60=2, 3724%60=4, giving "01:02:04". The warning
	/// point is raised when any box has buycount left and no cooldown.
	/// </summary>
	void updateStr()
	{
		bool n2_flg = false;
		for (int i=0; i<slotList.Count;i++)
		{
			// Only slots that have matching box info are updated; the rest keep their text.
			if (i<boxinfo.Count)
			{
				if (boxinfo[i].cdtime>0)
				{
					boxinfo[i].cdtime --;
					string str = (boxinfo[i].cdtime / 3600).ToString("#00")+":"+(boxinfo[i].cdtime % 3600 / 60).ToString("#00")+":"+(boxinfo[i].cdtime % 60).ToString("#00");
					slotList[i].num.text = str + ui_info_manager.instance.stringList[30];
					slotList[i].label.text = costStrs[i];
				}
				else if (boxinfo[i].buycount>0)
				{
					slotList[i].num.text = ui_info_manager.instance.stringList[31];
					slotList[i].label.text = ui_info_manager.instance.stringList[35];
					n2_flg = true;
				}
				else
				{
					slotList[i].num.text = string.Empty;
					slotList[i].label.text = costStrs[i];
				}
				// Refreshes window0 while it is open, so its labels track each change.
				showWindowInfo();
			}
		}
		UIHud.instance.setWarningPoint(20003, n2_flg);
	}
	
	/// <summary>
	/// Closes through setActive(false), so the window reset and guide end check run.
	/// </summary>
	public void activeOff()
	{
		setActive(false);
	}
	
	/// <summary>
	/// Closing the price window moves the guide back to the positions it uses on the main window.
	/// </summary>
	public void window0_closeClick()
	{
		window0.SetActive(false);
		UIGuide.instance.setTouchPos(sys_type.altar, 1,new Vector3(-150,-214));
		UIGuide.instance.setTouchPos(sys_type.altar, 2,new Vector3(187,-214));
	}
	
	public void window1_closeClick()
	{
		window1.SetActive(false);
	}
	
	/// <summary>
	/// Closes the result window and advances the guide step for the box just used; only focustype 0
	/// and 1 do anything here.
	/// </summary>
	public void hero_button0Click()
	{
		herowindow.SetActive(false);
		if (focustype == 0)
		{
			UIGuide.instance.finishSub(sys_type.altar,1);
			UIGuide.instance.setTouchPos(sys_type.altar, 2,new Vector3(187,-214));
		}
		else if (focustype == 1)
		{
			UIGuide.instance.finishSub(sys_type.altar,2);
			
			float scale = (float)Screen.height/640f;
			UIGuide.instance.setTouchPos(sys_type.altar, 3, new Vector3(-(Screen.width / scale * 0.5f - 70), 256));
		}
	}
	
	/// <summary>
	/// Buys again with the last focusotype and focustype. At full price, a box with buycount left
	/// and no cooldown skips the funds check; the discounted path has no such skip. A shortfall in
	/// item 2 shows message 118, and a shortfall in item 1 opens the pay dialog.
	/// </summary>
	public void hero_button1Click()
	{
		if (focusotype == 0)
		{
			if (focustype == 0)
			{
				int cost = ui_info_manager.instance.getItemNum(2);
				bool n0_flg = boxinfo[0].buycount>0 && boxinfo[0].cdtime<=0;
				if (cost<box0cost && !n0_flg)
				{
					UIMessage.instance.setText(118); return;
				}
			}
			else if (focustype == 1)
			{
				int cost = ui_info_manager.instance.getItemNum(1);
				bool n1_flg = boxinfo[1].buycount>0 && boxinfo[1].cdtime<=0;
				if (cost<box1cost && !n1_flg)
				{
					UIClickBox.instance.onOKClick = ui_info_manager.instance.clickToPay;
          			UIClickBox.instance.setText (ui_info_manager.instance.stringList[190]);
					return;
				}
			}
		}
		else if (focusotype == 1)
		{
			if (focustype == 0)
			{
				int cost = ui_info_manager.instance.getItemNum(2);
				if (cost<box0cost*discount/10)
				{
					UIMessage.instance.setText(118); return;
				}
			}
			else if (focustype == 1)
			{
				int cost = ui_info_manager.instance.getItemNum(1);
				if (cost<box1cost*discount/10)
				{
					UIClickBox.instance.onOKClick = ui_info_manager.instance.clickToPay;
          			UIClickBox.instance.setText (ui_info_manager.instance.stringList[190]);
					return;
				}
			}
		}
		box.buyboxinforeq info = new box.buyboxinforeq();
		info.roleid = GameInfo.id;
		info.oType = focusotype;
		info.type = focustype;
		Net.SendRequest(4136,GameInfo.id,info,GameInfo.serverid);
	}
	
	/// <summary>
	/// Any type above 0 uses item 1 with box1cost, and type 0 uses item 2 with box0cost. The rebuy
	/// button is enabled only when the held count is at least the price.
	/// </summary>
	void setHeroInfo(int otype, int type)
	{
		int splevel = 0;
		if (type>0)
		{
			splevel = ui_info_manager.instance.getItemNum(1);
			rebuysp.spriteName = "shop_token_icon";
			if (otype == 0)
			{
				rebuylabel.text = box1cost.ToString();
				rebuybutton.isEnabled = splevel>=box1cost;
			}
			else
			{
				rebuylabel.text = (box1cost*discount/10).ToString();
				rebuybutton.isEnabled = splevel>=box1cost*discount/10;
			}
		}
		else
		{
			splevel = ui_info_manager.instance.getItemNum(2);
			rebuysp.spriteName = "goldicon";
			if (otype == 0)
			{
				rebuylabel.text = box0cost.ToString();
				rebuybutton.isEnabled = splevel>=box0cost;
			}
			else
			{
				rebuylabel.text = (box0cost*discount/10).ToString();
				rebuybutton.isEnabled = splevel>=box0cost*discount/10;
			}
		}
		if (otype == 0)
		{
			rebuybutton.mlabel.text = ui_info_manager.instance.stringList[136];
		}
		else
		{
			rebuybutton.mlabel.text = ui_info_manager.instance.stringList[137];
		}
	}
	
	/// <summary>
	/// Full-price purchase. focusotype is set to 0 here so the later getItemWindow shows the
	/// matching rebuy price.
	/// </summary>
	public void window0_button0Click()
	{
		if (focustype == 0)
		{
			int cost = ui_info_manager.instance.getItemNum(2);
			bool n0_flg = boxinfo[0].buycount>0 && boxinfo[0].cdtime<=0;
			if (cost<box0cost && !n0_flg)
			{
				UIMessage.instance.setText(118); return;
			}
		}
		else if (focustype == 1)
		{
			int cost = ui_info_manager.instance.getItemNum(1);
			bool n1_flg = boxinfo[1].buycount>0 && boxinfo[1].cdtime<=0;
			if (cost<box1cost && !n1_flg)
			{
				UIClickBox.instance.onOKClick = ui_info_manager.instance.clickToPay;
          		UIClickBox.instance.setText (ui_info_manager.instance.stringList[190]);
				return;
			}
		}
		window0.SetActive(false);
		box.buyboxinforeq info = new box.buyboxinforeq();
		info.roleid = GameInfo.id;
		info.oType = 0;
		info.type = focustype;
		Net.SendRequest(4136,GameInfo.id,info,GameInfo.serverid);
		focusotype = 0;
	}
	
	/// <summary>
	/// Discounted purchase using price*discount/10; every discounted purchase checks funds, with no
	/// skip. focusotype is set to 1 for the rebuy button.
	/// </summary>
	public void window0_button1Click()
	{
		if (focustype == 0)
		{
			int cost = ui_info_manager.instance.getItemNum(2);
			if (cost<box0cost*discount/10)
			{
				UIMessage.instance.setText(118); return;
			}
		}
		else if (focustype == 1)
		{
			int cost = ui_info_manager.instance.getItemNum(1);
			if (cost<box1cost*discount/10)
			{
				UIClickBox.instance.onOKClick = ui_info_manager.instance.clickToPay;
          		UIClickBox.instance.setText (ui_info_manager.instance.stringList[190]);
				return;
			}
		}
		window0.SetActive(false);
		box.buyboxinforeq info = new box.buyboxinforeq();
		info.roleid = GameInfo.id;
		info.oType = 1;
		info.type = focustype;
		Net.SendRequest(4136,GameInfo.id,info,GameInfo.serverid);
		focusotype = 1;
	}
	
	/// <summary>
	/// Pools result slots by cloning objList[0], so the list must hold that template. Each call
	/// adds at most one slot, so active indices must arrive in order from 0, as getItemWindow does.
	/// With isactive false, every slot from i onward is hidden, and the call returns objList[i], or
	/// null when i is past the pool.
	/// </summary>
	public UIcommSlot notifyObj(int i, bool isactive, int stypeid)
	{
		if (isactive)
		{
			if (i>=objList.Count)
			{
				UIcommSlot obj = UnityEngine.Object.Instantiate(objList[0]) as UIcommSlot;
				obj.name = "slot"+objList.Count.ToString();
				obj.gameObject.transform.parent = objList[0].transform.parent;
				obj.gameObject.transform.localPosition = Vector3.zero;
				obj.gameObject.transform.localScale = Vector3.one;
				obj.slotid = i;
				objList.Add(obj);
			}
			if (!objList[i].gameObject.activeSelf)
			{
				objList[i].gameObject.SetActive(true);
			}
			objList[i].dataID = stypeid;
			return objList[i];
		}
		else
		{
			if (i<objList.Count)
			{
				for (int j=i;j<objList.Count;j++)
				{
					if (objList[j].gameObject.activeSelf)
					{
						objList[j].gameObject.SetActive(false);
					}
				}
			}
			else
			{
				return null;
			}
			return objList[i];
		}
	}
}
