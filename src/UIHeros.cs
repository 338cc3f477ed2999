/*
 * Drives a hero roster window. On the first refresh it clones one template slot for each
 * configured hero. Each refresh then fills the slots with owned or unowned state, soul progress
 * and highlight flags, and sets the hall warning point when any hero needs attention. Opening the
 * window sends a hero info request, and closing it ends several guide steps. Clicking an owned
 * hero hands control to UIHeroOp. Clicking an unowned hero opens a detail panel listing the
 * dungeons that drop its soul item, and each entry can jump to the map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIHeros : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; other windows reach this component through it.
	/// </summary>
	public static UIHeros instance;

	private GameObject obj;

	public List<UIcommSlot> slotList = new List<UIcommSlot>();

	public List<UIScrollView> scrollList;

	public UIcommSlot detailslot;

	public List<UIcommSlot> info_slotList = new List<UIcommSlot>();

	public GameObject detailwindow;

	private bool initFlg = true;

	/// <summary>
	/// Hero tid last shown in the detail panel, kept so backHero can rebuild that panel after
	/// returning from the map; -1 until setDetailInfo first runs.
	/// </summary>
	private int olduid = -1;

	private void Awake()
	{
		// Dragging the roster list routes to dragStart, which ends the summon guide's touch
		// prompt.
		scrollList[0].onDragStarted = new UIScrollView.OnDragNotification(dragStart);

		instance = this;
		// Runs on slot 0, the template slot that initSlots later clones for the other heroes.
		slotList[0].addStar(5, -2, false);
	}


	private void Start()
	{
		// The window starts hidden; going through setActive(false) also ends the guide steps and
		// hides the detail panel.
		setActive(false);
	}


	private void dragStart()
	{
		if (UIGuide.instance.focus_type == sys_type.summon)
		{
			UIGuide.instance.endTouch();
		}
		if (UIGuide.instance.focus_type == sys_type.summon1)
		{
			UIGuide.instance.endTouch();
		}
				
	}

	/// <summary>
	/// dataid is a hero tid. A hero absent from hero_InfoList (not owned) opens the detail panel.
	/// An owned hero closes this window and opens UIHeroOp on that hero, then finishes the first
	/// fuwen and lvlskill guide steps and places the touch prompt for their second step.
	/// </summary>
	private void onSlotClick(int slotid, object dataid)
	{
		if (!ui_info_manager.instance.hero_InfoList.ContainsKey((int)dataid))
		{
			detailwindow.SetActive(true);
			setDetailInfo((int)dataid);
			return;
		}
		setActive(false);
		UIHeroOp.instance.setActive(true);
		UIHeroOp.instance.initHeroEnable(true);
		UIHeroOp.instance.equipClick(0, 0);
		UIHeroOp.instance.init_heroinfo((int)dataid);
		UIGuide.instance.finishSub(sys_type.fuwen, 1);
		UIGuide.instance.setTouchPos(sys_type.fuwen, 2, new Vector3(340f, -180f, 0f));
		UIGuide.instance.finishSub(sys_type.lvlskill, 1);
		UIGuide.instance.setTouchPos(sys_type.lvlskill, 2, new Vector3(230f, -180f, 0f));
	}

	/// <summary>
	/// Showing registers the window with ui_info_manager and sends request 4112 for the player's
	/// heroes. Hiding ends the equip, summon, summon1, lvlskill and fuwen guides. If endGuide
	/// returns true for either summon guide, the camera moves to a named home building and the
	/// guide focuses on it.
	/// </summary>
	public void setActive(bool flg)
	{
		gameObject.SetActive(flg);
		ui_info_manager.instance.windowNotify(gameObject, flg);
		if (flg)
		{
			hero.heroinforeq heroinforeq = new hero.heroinforeq();
			heroinforeq.roleid = GameInfo.id;
			Net.SendRequest(4112, GameInfo.id, heroinforeq, GameInfo.serverid);
		}
		else
		{
			UIGuide.instance.endGuide(sys_type.equip);
			bool flag = UIGuide.instance.endGuide(sys_type.summon);
			bool flag2 = UIGuide.instance.endGuide(sys_type.summon1);
			if (flag || flag2)
			{
				GameObject target = HomeManager.MoveCameraToBuild("Home_CuanSongMen_001a", true);
				UIGuide.instance.setFocusGo(target);
			}
			UIGuide.instance.endGuide(sys_type.lvlskill);
			UIGuide.instance.endGuide(sys_type.fuwen);
			detailwindow.SetActive(false);
		}
	}

	public void moveToSlot(int slotid)
	{
		// The spring target is the panel's local position minus the slot's local position, so the
		// chosen slot lands at the panel origin. For example, with the panel at 0 and slot 3 at
		// x=528, the panel springs to x=-528 with strength 10.
		SpringPanel.Begin(scrollList[0].panel.cachedGameObject, scrollList[0].panel.cachedTransform.localPosition - slotList[slotid].transform.localPosition, 10f).onFinished = new SpringPanel.OnFinished(onFinished);
	}
	public void onFinished()
	{
		Debuger.LogError("onFinished");
	}

	/// <summary>
	/// Hero order is fixed in three passes: first unowned heroes whose soul count meets the summon
	/// cost, then owned heroes in getSortHeroInfo order, then all other unowned heroes. Each slot
	/// is then filled in that order.
	/// </summary>
	public void setHerosInfo()
	{
		// Slots are cloned only on the first call; later calls refill the same slots.
		if (initFlg)
		{
			initSlots();
			initFlg = false;
		}
		// Becomes true when any unowned hero can be summoned or any owned hero has an action
		// available; it drives the hall warning point at the end.
		bool hasWarning = false;
		List<int> heroIds = new List<int>();
		foreach (veldarex.HERO current in ConfigManager.hero_dict.Values)
		{
			if (ui_info_manager.instance.hero_InfoList.ContainsKey(current.tid))
			{
				continue;
			}
			int itemNum = ui_info_manager.instance.getItemNum(current.soul);
			// The summon cost for an unowned hero is looked up at its configured star minus one.
			int heroSoul = ui_info_manager.instance.getHeroSoul(current.star - 1);
			bool canSummon = itemNum >= heroSoul;
			if (canSummon)
			{
				heroIds.Add(current.tid);
				hasWarning = true;
				// System ids 11 and 30 in sys_openList gate the two summon guide steps. The first
				// step not yet opened is started now when the player is in the home state;
				// otherwise summonFlg is set instead.
				bool summonOpen = ui_info_manager.instance.sys_openList.Contains(11);
				bool summon1Open = ui_info_manager.instance.sys_openList.Contains(30);
				if (!summonOpen)
				{
					if (ui_info_manager.instance.inHomeState())
					{
						UIGuide.instance.setGuide(sys_type.summon);
						UIGuide.instance.onEndClick = new UIGuide.onClick(ui_info_manager.instance.moveToHeroWindow);
					}
					else
					{
						ui_info_manager.instance.summonFlg = true;
					}
				}
				else if (!summon1Open)
				{
					if (ui_info_manager.instance.inHomeState())
					{
						UIGuide.instance.setGuide(sys_type.summon1);
						UIGuide.instance.onEndClick = new UIGuide.onClick(ui_info_manager.instance.moveToHeroWindow);
					}
					else
					{
						ui_info_manager.instance.summonFlg = true;
					}
				}
			}
		}
		List<hero_info> sortHeroInfo = ui_info_manager.instance.getSortHeroInfo();
		foreach (hero_info current2 in sortHeroInfo)
		{
			heroIds.Add(current2.info.tid);
		}
		// The Contains check keeps summonable heroes, already added in the first pass, from
		// appearing twice.
		foreach (veldarex.HERO current3 in ConfigManager.hero_dict.Values)
		{
			if (!ui_info_manager.instance.hero_InfoList.ContainsKey(current3.tid))
			{
				if (!heroIds.Contains(current3.tid))
				{
					heroIds.Add(current3.tid);
				}
			}
		}
		for (int i = 0; i < heroIds.Count; i++)
		{
			// Ids beyond the number of slots are dropped.
			if (i >= slotList.Count)
			{
				break;
			}
			UIcommSlot slot = slotList[i];
			veldarex.HERO heroCfg = ConfigManager.hero_dict[heroIds[i]];
			// These defaults describe an unowned hero: stage 0, configured stars, level 1, the
			// stringList[36] label and empty power text. Owned heroes overwrite them from server
			// data.
			int heroStage = 0;
			int starNum = heroCfg.star;
			int level = 1;
			string labelText = ui_info_manager.instance.stringList[36];
			string value = string.Empty;
			bool owned = false;
			bool canDo = false;
			if (ui_info_manager.instance.hero_InfoList.ContainsKey(heroIds[i]))
			{
				hero_info hero_info = ui_info_manager.instance.hero_InfoList[heroIds[i]];
				heroStage = hero_info.server.herostage;
				starNum = hero_info.server.herostar;
				level = hero_info.level;
				labelText = string.Empty;
				int heroGs = ui_info_manager.instance.getHeroGs(hero_info.server);
				// Owned heroes show stringList[15] followed by the power value from getHeroGs.
				value = ui_info_manager.instance.stringList[15] + heroGs;
				owned = true;
				canDo = this.checkHeroCanDo(hero_info);
				if (canDo)
				{
					hasWarning = true;
				}
			}
			slot.dataID = heroCfg.tid;
			slot.label.text = ui_info_manager.instance.getHeroName(heroCfg.name, heroStage);
			slot.bindlabel.text = labelText;
			slot.setHeroSprite(heroCfg.tid);
			slot.setHeroCol(heroStage);
			slot.setStarNum(starNum);
			ui_info_manager.instance.setGray(slot.icon, !owned);
			slot.num.text = level.ToString();
			int soulNum = ui_info_manager.instance.getItemNum(heroCfg.soul);
			// Unowned heroes measure souls against the summon cost at star-1, and owned heroes
			// against getHasHeroSoul for their current star. For example, 30 souls against 50
			// gives a slider value of 0.6 and the text "30/50".
			int needSoul = (!owned) ? ui_info_manager.instance.getHeroSoul(starNum - 1) : ui_info_manager.instance.getHasHeroSoul(starNum);
			UISlider slider = slot.GetComponentsInChildren<UISlider>(true)[0];
			slider.value = (float)soulNum / (float)needSoul;
			slot.coollabel.text = soulNum + "/" + needSoul;
			// attrtype 0 and 1 pick their own icons; any other value uses icon_int.
			if (heroCfg.attrtype == 0)
			{
				slot.bindsp.spriteName = "icon_str";
			}
			else if (heroCfg.attrtype == 1)
			{
				slot.bindsp.spriteName = "icon_adv";
			}
			else
			{
				slot.bindsp.spriteName = "icon_int";
			}
			slotList[i].uplabel.text = value;
			slot.buttonList[0].data = heroCfg.tid;
			slot.buttonList[1].data = heroCfg.tid;
			// Button 0 (summon) is shown only for an unowned hero with enough souls.
			bool canUpStar = soulNum >= needSoul && !owned;
			slot.buttonList[0].setActive(canUpStar);
			// The highlight is on when an owned hero can act, or else when an unowned hero can be
			// summoned.
			slotList[i].highLight.enabled = ((!canDo) ? canUpStar : true);
		}
		scrollList[0].ResetPosition();
		UIHall.instance.addWarningPoint(1, hasWarning);
	}
	/// <summary>
	/// Sends request 4116 with the hero tid that setHerosInfo stored on the button.
	/// </summary>
	public void button0Click(UIMixButton button)
	{
		int val = (int)button.data;
		hero.upherostarreq upherostarreq = new hero.upherostarreq();
		upherostarreq.roleid = GameInfo.id;
		upherostarreq.herotype = val;
		Net.SendRequest(4116, GameInfo.id, upherostarreq, GameInfo.serverid);
	}
	/// <summary>
	/// Opens the detail panel for the hero tid stored on the button by setHerosInfo.
	/// </summary>
	public void button1Click(UIMixButton button)
	{
		int num = (int)button.data;
		Debuger.LogError("heroid:" + num);
		detailwindow.SetActive(true);
		setDetailInfo(num);
	}
	/// <summary>
	/// Checks run in order and return at the first success: star-up, stage-up, equipping a stage
	/// item, then an open rune slot (only while getSysOpen reports fuwen open). Returns false when
	/// none apply.
	/// </summary>
	public bool checkHeroCanDo(hero_info hi)
	{
		bool result = false;
		result = checkUpStar(hi);
		if (result)
		{
			return result;
		}
		// Stage-up needs every heroitemstatus flag to be true and the current stage to be below
		// the number of stage entries configured for this hero.
		bool flag = true;
		foreach (bool current in hi.server.heroitemstatus)
		{
			if (!current)
			{
				flag = false;
				break;
			}
		}
		result = (flag && hi.server.herostage < ConfigManager.herostage_dict[hi.info.tid].Count);
		if (result)
		{
			return result;
		}
		result = checkCanEquip(hi);
		if (result)
		{
			return result;
		}
		if (ui_info_manager.instance.getSysOpen(sys_type.fuwen, false))
		{
			result = checkCanFuwen(hi);
			if (result)
			{
				return result;
			}
		}
		return result;
	}
	/// <summary>
	/// Each of the four rune slot indexes at or past the hero's rune count qualifies if its level
	/// in fuwen_slot_openlevel is at or below the hero level. For example, with two runes held, an
	/// opening level of 20 at index 2 and hero level 25, the method returns true.
	/// </summary>
	private bool checkCanFuwen(hero_info hi)
	{
		List<int> list = ConfigManager.common_dict["fuwen_slot_openlevel"];
		for (int i = 0; i < 4; i++)
		{
			if (i >= hi.server.heroruneinfos.Count)
			{
				bool flag = list[i] <= hi.level;
				if (flag)
				{
					return true;
				}
			}
		}
		return false;
	}
	private bool checkUpStar(hero_info hi)
	{
		int itemNum = ui_info_manager.instance.getItemNum(hi.info.soul);
		int hasHeroSoul = ui_info_manager.instance.getHasHeroSoul(hi.server.herostar);
		// Star-up needs at least getHasHeroSoul souls for the current star, and a star count below
		// 5.
		bool result = itemNum >= hasHeroSoul && hi.server.herostar < 5;
		return result;
	}
	/// <summary>
	/// Reads the item list of the stage entry at index herostage-1. For each slot whose
	/// heroitemstatus is false, it returns true if the item is held or mergeable and getItemEquip
	/// allows it at the hero's level. It also returns true when no slot is false.
	/// </summary>
	private bool checkCanEquip(hero_info hi)
	{
		bool result = false;
		if (hi.server.herostage - 1 < ConfigManager.herostage_dict[hi.info.tid].Count)
		{
			List<veldarex.HERO_STAGE.iteminfo> items = ConfigManager.herostage_dict[hi.info.tid][hi.server.herostage - 1].items;
			for (int i = 0; i < items.Count; i++)
			{
				bool itemMerge = ui_info_manager.instance.getItemMerge(items[i].itemid);
				bool itemEquip = ui_info_manager.instance.getItemEquip(items[i].itemid, hi.level);
				bool flag = ui_info_manager.instance.getItemNum(items[i].itemid) > 0;
				bool flag2 = hi.server.heroitemstatus[i];
				if (!flag2)
				{
					if (flag)
					{
						if (itemEquip)
						{
							result = true;
							return result;
						}
					}
					else if (itemMerge)
					{
						if (itemEquip)
						{
							result = true;
							return result;
						}
					}
				}
			}
			if (!hi.server.heroitemstatus.Contains(false))
			{
				return true;
			}
		}
		return result;
	}
	/// <summary>
	/// The first hero reuses slotList[0]; each later hero gets a clone that is added to slotList
	/// and parented beside the template. Slot n sits at x = 176 * n, so the third hero (n=2) sits
	/// at x=352. Each slot's click goes to onSlotClick.
	/// </summary>
	private void initSlots()
	{
		int num = 0;
		foreach (veldarex.HERO current in ConfigManager.hero_dict.Values)
		{
			UIcommSlot slot = slotList[0];
			if (num > 0)
			{
				slot = (UnityEngine.Object.Instantiate(slotList[0]) as UIcommSlot);
				slotList.Add(slot);
			}
			slot.slotid = num;
			slot.dataID = current.tid;
			slot.label.text = ui_info_manager.instance.getHeroName(current.name, 0);
			slot.bindlabel.text = ui_info_manager.instance.stringList[36];
			slot.setHeroSprite(current.tid);
			slot.setHeroCol(1);
			slot.setStarNum(current.star);
			slot.transform.parent = slotList[0].transform.parent;
			slot.transform.localScale = Vector3.one;
			slot.transform.localPosition = new Vector3((float)(0 + num * 176), 0f, 0f);
			slot.onClick = new UIcommSlot.IntDDelegate(onSlotClick);
			num++;
		}
	}
	public void activeOff()
	{
		setActive(false);
	}
	/// <summary>
	/// Shows the hero's soul item icon and name, and the held count put into stringList[38] in
	/// place of "x". It then shows one row for each dungeon that getFubenByItemid lists for that
	/// soul item.
	/// </summary>
	public void setDetailInfo(int uid)
	{
		olduid = uid;
		int soul = ConfigManager.hero_dict[uid].soul;
		detailslot.setItemSprite(soul, true);
		detailslot.label.text = ConfigManager.hero_dict[uid].name;
		List<int> fubenByItemid = ui_info_manager.instance.getFubenByItemid(soul);
		int itemNum = ui_info_manager.instance.getItemNum(soul);
		detailslot.num.text = ui_info_manager.instance.stringList[38].Replace("x", itemNum.ToString());
		for (int i = 0; i < fubenByItemid.Count; i++)
		{
			UIcommSlot slot = this.notifyObj(i, true, fubenByItemid[i], this.info_slotList);
			slot.transform.localPosition = new Vector3(0f, (float)(-78 * i), 0f);
			fuben.gfubeninfo fubenInfo = ui_info_manager.instance.getFubenInfo(fubenByItemid[i]);
			// A row is enabled when dungeon info exists or the dungeon is the focused elite
			// dungeon; otherwise a red stringList[106] note is appended.
			bool flag = fubenInfo != null || fubenByItemid[i] == ui_info_manager.instance.focuselitefubenid;
			slot.dataID = fubenByItemid[i];
			slot.onClick = new UIcommSlot.IntDDelegate(this.goToEliteFuben);
			// Remaining runs count down from 3 by haspasstimes when info exists, so one pass shows
			// "(2/3)".
			int num = 3;
			if (fubenInfo != null)
			{
				num -= fubenInfo.haspasstimes;
			}
			FUBEN_ALL fubenAll = ConfigManager.fuben_dict[fubenByItemid[i]];
			slot.icon.spriteName = fubenAll.info.icon;
			string text = ui_info_manager.instance.stringList[107].Replace("x", (ui_info_manager.instance.getEliteFubenChapterIdx(fubenByItemid[i]) + 1).ToString());
			string value = text + " (x/3) ".Replace("x", num.ToString()) + ((!flag) ? ("[ff0000]" + ui_info_manager.instance.stringList[106] + "[-]") : string.Empty) + "\n" + fubenAll.info.name;
			slot.num.text = "[361505]" + value + "[-]";
			slot.setSlotEnable(flag);
		}
		// Hides rows left over from an earlier hero that had more dungeons.
		this.notifyObj(fubenByItemid.Count, false, 0, this.info_slotList);
		scrollList[1].ResetPosition();
	}
	/// <summary>
	/// Returns if getSysOpen reports the elite dungeon system closed. Otherwise it opens the map on
	/// the clicked dungeon and its chapter, sets back_flg to 2 and hides the main head.
	/// </summary>
	public void goToEliteFuben(int slotid, object dataid)
	{
		bool sysOpen = ui_info_manager.instance.getSysOpen(sys_type.elitefuben, true);
		if (!sysOpen)
		{
			return;
		}
		UIMap.instance.setActive(true);
		UIMap.instance.back_flg = 2;
		int num = (int)dataid;
		int eliteFubenChapterIdx = ui_info_manager.instance.getEliteFubenChapterIdx(num);
		UIMap.instance.setTargetInfo(num, eliteFubenChapterIdx, true);
		UImain.instance.setHead(false);
	}
	/// <summary>
	/// Going through setActive(true) sends another hero info request before the panel is rebuilt
	/// for olduid.
	/// </summary>
	public void backHero()
	{
		setActive(true);
		detailwindow.SetActive(true);
		setDetailInfo(olduid);
	}
	public void infowindow_closeClick()
	{
		detailwindow.SetActive(false);
	}
	/// <summary>
	/// Pooled-row helper. When active, it adds one clone of infolist[0] if i is at the end, then
	/// activates row i, sets its dataID and returns it. When inactive, it hides rows from i to the
	/// end and returns row i, or null if i is past the end. Rows are never destroyed.
	/// </summary>
	public UIcommSlot notifyObj(int i, bool isactive, int stypeid, List<UIcommSlot> infolist)
	{
		UIcommSlot result;
		if (isactive)
		{
			if (i >= infolist.Count)
			{
				UIcommSlot newSlot = UnityEngine.Object.Instantiate(infolist[0]) as UIcommSlot;
				newSlot.name = "slot" + infolist.Count.ToString("D2");
				newSlot.gameObject.transform.parent = infolist[0].transform.parent;
				newSlot.gameObject.transform.localPosition = Vector3.zero;
				newSlot.gameObject.transform.localScale = Vector3.one;
				newSlot.slotid = i;
				infolist.Add(newSlot);
			}
			if (!infolist[i].gameObject.activeSelf)
			{
				infolist[i].gameObject.SetActive(true);
			}
			infolist[i].dataID = stypeid;
			result = infolist[i];
		}
		else
		{
			if (i < infolist.Count)
			{
				for (int j = i; j < infolist.Count; j++)
				{
					if (infolist[j].gameObject.activeSelf)
					{
						infolist[j].gameObject.SetActive(false);
					}
				}
			}
			else
			{
				result = null;
				return result;
			}
			result = infolist[i];
		}
		return result;
	}
}
