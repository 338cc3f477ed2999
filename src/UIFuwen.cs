/*
 * Shows a hero's runes in a list with learn or level-up buttons, and a level-up view that feeds
 * chosen bag items into one rune. The type and focus fields pick the view and the rune that
 * refresh redraws. Item presses and minus-button holds set flags and timestamps that Update turns
 * into accelerating count steps. Every step recomputes the projected level and the costs in
 * setExpBar, and the confirm handlers read those cached costs before sending requests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIFuwen : MonoBehaviour
{
	/// <summary>
	/// Must run before any other code uses instance. The scroll hook sets scrolling so Update skips
	/// repeats during a drag.
	/// </summary>
	private void Awake()
	{
		UIFuwen.instance = this;
		this.sysscroll.onDragStarted = new UIScrollView.OnDragNotification(this.scrollStart);
		this.learn_grid.onReposition = new UIGrid.OnReposition(this.learn_sysscroll.ResetPosition);
		this.grid.onReposition = new UIGrid.OnReposition(this.sysscroll.ResetPosition);
	}

	private void Start()
	{
		this.setActive(false);
	}

	/// <summary>
	/// From level-up (type 3) it returns to the list; elsewhere it hides the panel.
	/// </summary>
	public void activeOff()
	{
		if (this.type == 3)
		{
			this.showFuwenLearn(true, false);
			UIGuide.instance.endGuide(sys_type.lvlupfuwen);
		}
		else
		{
			this.setActive(false);
		}
	}

	public void setActive(bool flg)
	{
		base.gameObject.SetActive(flg);
		if (!flg)
		{
			UIGuide.instance.endGuide(sys_type.lvlupfuwen);
		}
	}

	/// <summary>
	/// Clears all selections: each qualifying item's count starts at 0 with maxnum equal to the
	/// owned count, keyed by the same index as its slot.
	/// </summary>
	public void resetItems()
	{
		int slotIndex = 0;
		this.itemList.Clear();
		foreach (itempackage.giteminfo itemInfo in ui_info_manager.instance.item_InfoList.Values)
		{
			if (itemInfo.itemid >= 50)
			{
				if (ConfigManager.item_dict.ContainsKey(itemInfo.itemid))
				{
					veldarex.ITEM item = ConfigManager.item_dict[itemInfo.itemid];
					if (item.type == 1)
					{
						UIcommSlot slot = this.notifyObj(slotIndex, true, item.id, this.slotList);
						slot.slotid = slotIndex;
						slot.onPress = new UIcommSlot.IntDDDDelegate(this.itemAddClick);
						slot.setItemSprite(item.id, true);
						slot.num.text = itemInfo.itemcount.ToString();
						slot.buttonList[0].functionName1 = "itemDelClick";
						slot.buttonList[0].data = slotIndex;
						slot.buttonList[0].gameObject.SetActive(false);
						fuwen_cost cost = new fuwen_cost();
						cost.id = item.id;
						cost.num = 0;
						cost.maxnum = itemInfo.itemcount;
						this.itemList.Add(slotIndex, cost);
						slotIndex++;
					}
				}
			}
		}
		// Hides leftover pooled slots when the bag now has fewer qualifying items.
		this.notifyObj(slotIndex, false, 0, this.slotList);
		this.grid.repositionNow = true;
	}

	/// <summary>
	/// A press at max level is dropped. On release, a short press adds one item, so a quick tap
	/// counts as a single add while a hold is left to Update.
	/// </summary>
	public void itemAddClick(int slotid, bool flg)
	{
		if (flg && this.maxlevel_Flg)
		{
			return;
		}
		this.focusItemSlot = slotid;
		this.isadd_flg = flg;
		if (!flg)
		{
			if (Time.time - this.op_time < 0.5f && !this.scrolling && !this.maxlevel_Flg)
			{
				this.showCurItemNum(1);
				UIGuide.instance.finishSub(sys_type.lvlupfuwen, 2);
				UIGuide.instance.setTouchPos(sys_type.lvlupfuwen, 3, new Vector3(326f, -230f, 0f));
			}
			// Ends the drag state and sets the repeat interval for the next hold to 0.3 s.
			this.scrolling = false;
			this.release_time = 0.3f;
		}
		this.op_time = Time.time + 0.3f;
	}

	public void scrollStart()
	{
		this.scrolling = true;
	}

	/// <summary>
	/// Starting 0.23 s in the past lets the first decrement fire at once, with no initial wait.
	/// </summary>
	public void itemDelClick(UIMixButton button)
	{
		this.focusItemSlot = (int)button.data;
		this.isdel_flg = button.isHold;
		this.op_time = Time.time - 0.23f;
	}

	/// <summary>
	/// Returns until release_time has elapsed since op_time. Each step resets op_time to now, so
	/// steps come one interval apart.
	/// </summary>
	private void Update()
	{
		float time = Time.time;
		if (time - this.op_time < this.release_time || this.scrolling)
		{
			return;
		}
		if (this.release_time > 0.1f)
		{
			this.release_time -= 0.01f;
		}
		this.op_time = time;
		if (this.isadd_flg && !this.maxlevel_Flg)
		{
			this.showCurItemNum(1);
		}
		else if (this.isdel_flg)
		{
			this.showCurItemNum(-1);
		}
	}

	/// <summary>
	/// Always activates the panel and redraws the list before the sub-views are toggled.
	/// </summary>
	public void showFuwenLearn(bool flg, bool learnflg)
	{
		if (flg && learnflg)
		{
			this.type = 1;
		}
		else if (flg && !learnflg)
		{
			this.type = 2;
		}
		else
		{
			this.type = 0;
		}
		this.setActive(true);
		this.showAllFuwen(learnflg);
		this.fuwen_lvlup.SetActive(false);
		this.fuwen_learn.SetActive(flg);
	}

	/// <summary>
	/// Only switches views; setInfo must follow to fill the level-up view.
	/// </summary>
	public void showFuwenLvlup(bool flg)
	{
		if (flg)
		{
			this.type = 3;
		}
		else
		{
			this.type = 0;
		}
		this.fuwen_learn.SetActive(false);
		this.fuwen_lvlup.SetActive(flg);
	}

	/// <summary>
	/// While inactive, nothing is redrawn. In the level-up view the focused rune is reloaded,
	/// otherwise the list.
	/// </summary>
	public void refresh()
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		if (this.type == 3)
		{
			this.setInfo(this.focusfuwenid);
		}
		else
		{
			this.showAllFuwen(this.type == 1);
		}
	}

	/// <summary>
	/// index counts only runes with a config, and it is matched against the server's runeindex and
	/// used to index fuwen_book. A slot is unlocked once the hero's level reaches
	/// fuwen_book[index].
	/// </summary>
	public void showAllFuwen(bool learnflg)
	{
		Vector3 guidePos = Vector3.zero;
		int index = 0;
		hero_info heroInfo = ui_info_manager.instance.hero_InfoList[this.focus_heroid];
		List<int> fuwenIds = heroInfo.info.fuwen;
		List<int> bookLevels = ConfigManager.common_dict["fuwen_book"];
		foreach (int fuwenId in fuwenIds)
		{
			if (!ConfigManager.fuwen_dict.ContainsKey(fuwenId))
			{
				Debuger.LogError("error!!!!!!! call mingyu about hero's fuwenList: " + fuwenId);
			}
			else
			{
				veldarex.FUWEN fuwenConfig = ConfigManager.fuwen_dict[fuwenId];
				UIcommSlot slot = this.notifyObj(index, true, fuwenConfig.id, this.allfuwenslot);
				slot.dataID = index;
				slot.icon.spriteName = fuwenConfig.icon;
				bool bequiped = false;
				int runeLevel = 1;
				foreach (hero.gheroruneinfo runeInfo in heroInfo.server.heroruneinfos)
				{
					if (runeInfo.runeindex == index)
					{
						runeLevel = runeInfo.runelevel;
						bequiped = runeInfo.bequiped;
						break;
					}
				}
				// Levels below 1 become 1 so the attribute lookup below stays in range.
				if (runeLevel < 1)
				{
					runeLevel = 1;
				}
				bool unlocked = heroInfo.level >= bookLevels[index];
				if (unlocked)
				{
					slot.label.text = fuwenConfig.name + "Lv." + runeLevel.ToString();
				}
				else
				{
					slot.label.text = fuwenConfig.name + ui_info_manager.instance.stringList[52];
				}
				slot.buttonList[0].data = index;
				slot.buttonList[0].gameObject.SetActive(unlocked);
				if (unlocked)
				{
					if (!bequiped)
					{
						slot.buttonList[0].mlabel.text = ui_info_manager.instance.stringList[50];
						slot.buttonList[0].functionName0 = "fuwen_learnClick";
						slot.buttonList[0]._buttonstyle = UISheetStyle.button_style.dota_comm1;
						slot.buttonList[0].refreash();
					}
					else
					{
						slot.buttonList[0].mlabel.text = ui_info_manager.instance.stringList[51];
						slot.buttonList[0].functionName0 = "fuwen_lvlupClick";
						slot.buttonList[0]._buttonstyle = UISheetStyle.button_style.dota_comm0;
						slot.buttonList[0].refreash();
						guidePos = slot.transform.localPosition;
					}
				}
				// Replaces the placeholder x in the config info text with the current level's
				// attribute value.
				slot.bindlabel.text = fuwenConfig.info.Replace("x", fuwenConfig.attrs[runeLevel - 1].value.ToString());
				index++;
			}
		}
		UIGuide.instance.setTouchPos(sys_type.lvlupfuwen, 1, new Vector3(guidePos.x - 40f, guidePos.y + 130f, 0f));
		this.notifyObj(index, false, 0, this.allfuwenslot);
		this.learn_grid.repositionNow = true;
	}

	/// <summary>
	/// A value of -1 in old_fuwenid sends operatetype 0; any other value is sent as oldruneindex
	/// with operatetype 2. Afterwards the panel closes or returns to the list, and the level-up
	/// guide may start.
	/// </summary>
	public void fuwen_learnClick(UIMixButton button)
	{
		int runeIndex = (int)button.data;
		Debuger.LogError("fuwen_addClick:" + runeIndex + " old:" + this.old_fuwenid);
		if (this.old_fuwenid == -1)
		{
			hero.runeoperatereq learnRequest = new hero.runeoperatereq();
			learnRequest.roleid = GameInfo.id;
			learnRequest.operatetype = 0;
			learnRequest.herotype = this.focus_heroid;
			learnRequest.runeindex = runeIndex;
			Net.SendRequest(4118, GameInfo.id, learnRequest, GameInfo.serverid);
		}
		else
		{
			hero.runeoperatereq swapRequest = new hero.runeoperatereq();
			swapRequest.roleid = GameInfo.id;
			swapRequest.operatetype = 2;
			swapRequest.herotype = this.focus_heroid;
			swapRequest.runeindex = runeIndex;
			swapRequest.oldruneindex = this.old_fuwenid;
			Net.SendRequest(4118, GameInfo.id, swapRequest, GameInfo.serverid);
		}
		this.activeOff();
		bool guideEnded = UIGuide.instance.endGuide(sys_type.fuwen);
		if (guideEnded)
		{
			bool lvlupOpened = ui_info_manager.instance.sys_openList.Contains(13);
			if (!lvlupOpened)
			{
				UIGuide.instance.setGuide(sys_type.lvlupfuwen);
				UIGuide.instance.setTouchPos(sys_type.lvlupfuwen, 0, new Vector3(-144f, 134f, 0f));
			}
		}
	}

	/// <summary>
	/// Setting type 3 first lets refresh and activeOff treat the panel as the level-up view.
	/// </summary>
	public void fuwen_lvlupClick(UIMixButton button)
	{
		this.showFuwenLvlup(true);
		this.setInfo((int)button.data);
		UIGuide.instance.finishSub(sys_type.lvlupfuwen, 1);
		UIGuide.instance.endTouch();
	}

	/// <summary>
	/// The entry is a class instance, so the change is made on the object stored in itemList. A
	/// call for a slot not in itemList still refreshes the exp bar.
	/// </summary>
	public void showCurItemNum(int num)
	{
		if (this.itemList.ContainsKey(this.focusItemSlot))
		{
			fuwen_cost cost = this.itemList[this.focusItemSlot];
			if (cost.num == 0 && num < 0)
			{
				return;
			}
			if (cost.num >= cost.maxnum && num > 0)
			{
				return;
			}
			cost.num += num;
			if (cost.num == 0)
			{
				this.slotList[this.focusItemSlot].num.text = cost.maxnum.ToString();
				this.slotList[this.focusItemSlot].buttonList[0].setActive(false);
			}
			else
			{
				this.slotList[this.focusItemSlot].num.text = cost.num.ToString() + "/" + cost.maxnum.ToString();
				this.slotList[this.focusItemSlot].buttonList[0].setActive(true);
			}
		}
		this.setExpBar();
	}

	/// <summary>
	/// Projects the level the focused rune would reach with the chosen items and sets the preview,
	/// bar and cost labels.
	/// </summary>
	public void setExpBar()
	{
		int curExp = 0;
		int curLevel = 1;
		hero_info heroInfo = ui_info_manager.instance.hero_InfoList[this.focus_heroid];
		List<int> fuwenIds = heroInfo.info.fuwen;
		foreach (hero.gheroruneinfo runeInfo in heroInfo.server.heroruneinfos)
		{
			if (runeInfo.runeindex == this.focusfuwenid)
			{
				curExp = runeInfo.runeexp;
				curLevel = runeInfo.runelevel;
				break;
			}
		}
		int newLevel = curLevel;
		int addExp = 0;
		List<int> expList = ConfigManager.common_dict["fuwen_exp"];
		veldarex.FUWEN fuwenConfig = ConfigManager.fuwen_dict[fuwenIds[this.focusfuwenid]];
		foreach (fuwen_cost cost in this.itemList.Values)
		{
			int runeexp = ConfigManager.item_dict[cost.id].runeexp;
			addExp += runeexp * cost.num;
		}
		int remainExp = addExp + curExp;
		int maxIndex = Mathf.Min(fuwenConfig.attrs.Count, ui_info_manager.instance.base_info.level) - 1;
		// Start at the current level's index. Each pass pays that level's exp; when it runs short
		// the exp is restored and the loop stops, leaving newLevel and progress. When it passes
		// maxIndex first, newLevel is maxIndex + 1.
		for (int i = curLevel - 1; i < expList.Count; i++)
		{
			if (i > maxIndex)
			{
				break;
			}
			remainExp -= expList[i];
			newLevel = i + 1;
			if (remainExp < 0)
			{
				remainExp += expList[i];
				break;
			}
		}
		// Capped by the attribute count or the player's level, whichever newLevel reaches first.
		this.maxlevel_Flg = (newLevel >= fuwenConfig.attrs.Count || newLevel >= ui_info_manager.instance.base_info.level);
		int restExp = 0;
		// Gem cost covers the exp still missing in the current level, e.g. 100 - 30 = 70 times
		// rate. It stays zero at the top level, maxIndex + 1.
		if (maxIndex != curLevel - 1)
		{
			restExp = expList[curLevel - 1] - curExp;
		}
		// The preview shows the level above newLevel, attrs[newLevel], which exists because the
		// flag is false here.
		if (!this.maxlevel_Flg)
		{
			int value = fuwenConfig.attrs[newLevel].value;
			this.next_slot.bindlabel.text = fuwenConfig.info.Replace("x", value.ToString());
			this.next_slot.num.text = "Lv." + (newLevel + 1).ToString();
			int needExp = expList[newLevel - 1];
			this.exp_bar.value = (float)remainExp / (float)needExp;
			this.labelList[0].text = remainExp.ToString() + "/" + needExp.ToString();
		}
		else
		{
			int maxValue = fuwenConfig.attrs[maxIndex].value;
			this.next_slot.bindlabel.text = fuwenConfig.info.Replace("x", maxValue.ToString());
			this.next_slot.num.text = "Lv." + (maxIndex + 1).ToString();
			this.labelList[0].text = ui_info_manager.instance.stringList[134];
			this.exp_bar.value = 1f;
		}
		// Costs are exp times rate: added exp for money_cost, missing exp for zs_cost.
		int moneyRate = ConfigManager.common_dict["fuwen_lvlup_cost"][0];
		int zsRate = ConfigManager.common_dict["fuwen_lvlup_cost"][2];
		this.labelList[1].text = (restExp * zsRate).ToString();
		this.labelList[2].text = (addExp * moneyRate).ToString();
		this.zs_cost = restExp * zsRate;
		this.money_cost = addExp * moneyRate;
	}

	/// <summary>
	/// The base slot shows the stored level, at least 1, and its value.
	/// </summary>
	public void setInfo(int fuwenid)
	{
		this.focusfuwenid = fuwenid;
		int level = 1;
		hero_info heroInfo = ui_info_manager.instance.hero_InfoList[this.focus_heroid];
		List<int> fuwenIds = heroInfo.info.fuwen;
		veldarex.FUWEN fuwenConfig = ConfigManager.fuwen_dict[fuwenIds[this.focusfuwenid]];
		this.base_slot.icon.spriteName = fuwenConfig.icon;
		this.base_slot.label.text = fuwenConfig.name;
		foreach (hero.gheroruneinfo runeInfo in heroInfo.server.heroruneinfos)
		{
			if (runeInfo.runeindex == this.focusfuwenid)
			{
				level = runeInfo.runelevel;
				break;
			}
		}
		if (level < 1)
		{
			level = 1;
		}
		int value = fuwenConfig.attrs[level - 1].value;
		this.base_slot.num.text = "Lv." + level.ToString();
		this.base_slot.bindlabel.text = fuwenConfig.info.Replace("x", value.ToString());
		// Preliminary cap from attributes only; setExpBar then also checks the player level.
		this.maxlevel_Flg = (level >= fuwenConfig.attrs.Count);
		this.resetItems();
		this.setExpBar();
	}

	/// <summary>
	/// Nothing is sent when no item is chosen or when item 2's count is below money_cost, and each
	/// case shows its message.
	/// </summary>
	public void button0Click()
	{
		hero.runeoperatereq request = new hero.runeoperatereq();
		request.roleid = GameInfo.id;
		request.operatetype = 1;
		request.herotype = this.focus_heroid;
		foreach (fuwen_cost cost in this.itemList.Values)
		{
			if (cost.num > 0)
			{
				itempackage.giteminfo itemInfo = new itempackage.giteminfo();
				itemInfo.itemid = cost.id;
				itemInfo.itemcount = cost.num;
				request.items.Add(itemInfo);
			}
		}
		if (request.items.Count == 0)
		{
			UIMessage.instance.setText(53);
			return;
		}
		int money = ui_info_manager.instance.getItemNum(2);
		if (money < this.money_cost)
		{
			UIMessage.instance.setText(118);
			return;
		}
		request.runeindex = this.focusfuwenid;
		Net.SendRequest(4118, GameInfo.id, request, GameInfo.serverid);
		UIGuide.instance.finishSub(sys_type.lvlupfuwen, 3);
		UIGuide.instance.endTouch();
	}

	/// <summary>
	/// A confirm box opens only below the cap, and its OK leads to _button1Click.
	/// </summary>
	public void button1Click()
	{
		if (this.maxlevel_Flg)
		{
			return;
		}
		UIClickBox.instance.onOKClick = new UIClickBox.onClick(this._button1Click);
		UIClickBox.instance.setText(ui_info_manager.instance.stringList[183]);
	}

	/// <summary>
	/// The zs_cost check happens after confirmation, and a shortfall rewires the same box to the
	/// pay flow.
	/// </summary>
	public void _button1Click()
	{
		int itemNum = ui_info_manager.instance.getItemNum(1);
		if (itemNum < this.zs_cost)
		{
			UIClickBox.instance.onOKClick = new UIClickBox.onClick(ui_info_manager.instance.clickToPay);
			UIClickBox.instance.setText(ui_info_manager.instance.stringList[190]);
			return;
		}
		hero.runeoperatereq request = new hero.runeoperatereq();
		request.roleid = GameInfo.id;
		request.operatetype = 3;
		request.herotype = this.focus_heroid;
		request.runeindex = this.focusfuwenid;
		Net.SendRequest(4118, GameInfo.id, request, GameInfo.serverid);
		UIGuide.instance.endTouch();
	}

	/// <summary>
	/// A pool keyed by position. infolist[0] is the template and must exist. Deactivation hides
	/// everything from i to the end.
	/// </summary>
	public UIcommSlot notifyObj(int i, bool isactive, int stypeid, List<UIcommSlot> infolist)
	{
		if (isactive)
		{
			if (i >= infolist.Count)
			{
				UIcommSlot slot = UnityEngine.Object.Instantiate(infolist[0]) as UIcommSlot;
				slot.name = "slot" + infolist.Count.ToString();
				slot.gameObject.transform.parent = infolist[0].transform.parent;
				slot.gameObject.transform.localPosition = Vector3.zero;
				slot.gameObject.transform.localScale = Vector3.one;
				slot.slotid = i;
				infolist.Add(slot);
			}
			if (!infolist[i].gameObject.activeSelf)
			{
				infolist[i].gameObject.SetActive(true);
			}
			infolist[i].dataID = stypeid;
			return infolist[i];
		}
		if (i < infolist.Count)
		{
			for (int j = i; j < infolist.Count; j++)
			{
				if (infolist[j].gameObject.activeSelf)
				{
					infolist[j].gameObject.SetActive(false);
				}
			}
			return infolist[i];
		}
		return null;
	}

	public static UIFuwen instance;

	public UIScrollView sysscroll;

	public UIGrid grid;

	public UISlider exp_bar;

	public UIcommSlot base_slot;

	public UIcommSlot next_slot;

	public GameObject fuwen_learn;

	public GameObject fuwen_lvlup;

	public UIScrollView learn_sysscroll;

	public UIGrid learn_grid;

	public List<UIcommSlot> slotList = new List<UIcommSlot>();

	/// <summary>
	/// Index 0 shows exp progress, 1 the zs cost and 2 the money cost.
	/// </summary>
	public List<UILabel> labelList = new List<UILabel>();

	public List<UIMixButton> buttonList = new List<UIMixButton>();

	private bool scrolling;

	/// <summary>
	/// May lie in the future after a press, which delays the first repeat.
	/// </summary>
	private float op_time;

	private bool isadd_flg;

	private bool isdel_flg;

	private int focusItemSlot = -1;

	private int type;

	private float release_time = 0.2f;

	public int focus_heroid = -1;

	private Dictionary<int, fuwen_cost> itemList = new Dictionary<int, fuwen_cost>();

	public List<UIcommSlot> allfuwenslot = new List<UIcommSlot>();

	public int old_fuwenid = -1;

	private int zs_cost;

	private int money_cost;

	private int focusfuwenid = -1;

	private bool maxlevel_Flg;
}
