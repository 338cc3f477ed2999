/*
 * Runs a team-selection panel. setInfo or setPvpInfo fills pooled UIcommSlot clones, putting the
 * saved team in teamgrid[0] and the remaining sorted heroes in teamgrid[1]; setPvpInfo also lists
 * another role's heroes in player_heroList. Clicking a slot goes to onTeam_Click, which edits
 * focusHeros and moves the slot between the two grids, with 0 entries marking empty team
 * positions. buttonClick checks the choice and may ask for confirmation. continue_click then hands
 * focusHeros to onOKClick and saves it under saveid. notifyObj is the pool helper every fill uses
 * to grow, activate and hide slots in index order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITeamShort : MonoBehaviour
{
	public delegate void onClick(List<int> list);

	public static UITeamShort instance;

	/// <summary>
	/// Chosen team in position order, where 0 marks an empty position left by a removal.
	/// onTeam_Click only appends while the count is below hero_limit.
	/// </summary>
	[HideInInspector]
	public List<int> focusHeros = new List<int>();

	/// <summary>
	/// Slot pool whose element 0 is the template notifyObj clones. Each clone gets its list index
	/// as slotid, which onTeam_Click uses to find the slot again.
	/// </summary>
	public List<UIcommSlot> total_teamList = new List<UIcommSlot>();

	public List<UIcommSlot> player_heroList = new List<UIcommSlot>();

	public List<UIcommSlot> bk_teamList = new List<UIcommSlot>();

	public List<UIcommSlot> infobk_teamList = new List<UIcommSlot>();

	public List<UIGrid> teamgrid;

	public UIMixButton button;

	public UIScrollView sysscroll;

	public UILabel gsLabel;

	/// <summary>
	/// Holds the caller's list object itself, not a copy.
	/// </summary>
	private List<int> usedHeroList = new List<int>();

	private int hero_limit = 5;

	public UITeamShort.onClick onOKClick;

	public GameObject fightwindow;

	public GameObject infowindow;

	public UIcommSlot player_slot;

	/// <summary>
	/// Key for getSaveTeam and saveTeam; 0 means nothing is loaded or saved.
	/// </summary>
	private int saveid;

	private void Awake()
	{
		UITeamShort.instance = this;
		this.total_teamList[0].addStar(5, -4, false);
		this.player_heroList[0].addStar(5, -4, false);
		this.player_slot.addStar(5, -4, false);
		// Pre-builds five background slots 82 units apart, e.g. index 4 lands at x = -252 + 82 * 4
		// = 76; the fill methods later toggle their icons against hero_limit.
		for (int i = 0; i < 5; i++)
		{
			UIcommSlot uIcommSlot = this.notifyObj(i, true, 0, this.bk_teamList);
			uIcommSlot.transform.localPosition = new Vector3((float)(-252 + 82 * i), -22f, 0f);
		}
		for (int j = 0; j < 5; j++)
		{
			UIcommSlot uIcommSlot2 = this.notifyObj(j, true, 0, this.infobk_teamList);
			uIcommSlot2.transform.localPosition = new Vector3((float)(-212 + 82 * j), -22f, 0f);
		}
	}

	private void Start()
	{
		this.setActive(false);
	}

	public void setActive(bool flg)
	{
		base.gameObject.SetActive(flg);
	}

	public void nextClick()
	{
		this.infowindow.SetActive(false);
		this.fightwindow.SetActive(true);
	}

	public void setPvpInfo(int id, int limit, List<int> usedHeros, List<common.gherohp> myhps, List<hero.heroinfo> playerheros, List<common.gherohp> hps, login.rolebaseinfo player_info, bool needinfo)
	{
		// Sums getHeroGs over the shown role's heroes, skipping herotype 0 entries, which are also
		// hidden further down.
		int num = 0;
		foreach (hero.heroinfo current in playerheros)
		{
			if (current.herotype == 0)
			{
				continue;
			}
			num += ui_info_manager.instance.getHeroGs(current);
		}
		this.player_slot.label.text = player_info.name + "\n" + ui_info_manager.instance.stringList[15] + num.ToString();
		this.player_slot.num.text = player_info.level.ToString();
		this.usedHeroList = usedHeros;
		this.infowindow.SetActive(needinfo);
		this.fightwindow.SetActive(!needinfo);
		// Snap the roster grid on this first layout; anmiateSmooth turns smoothing back on once
		// the reposition finishes.
		this.teamgrid[1].animateSmoothly = false;
		this.setActive(true);
		this.saveid = id;
		this.focusHeros.Clear();
		int num2 = 0;
		// Rebuild the team from the save, dropping used heroes but keeping 0 entries so saved
		// empty positions stay in place.
		if (id != 0)
		{
			List<int> saveTeam = ui_info_manager.instance.getSaveTeam(id);
			foreach (int current2 in saveTeam)
			{
				if (usedHeros.Contains(current2))
				{
					continue;
				}
				if (current2 != 0)
				{
					hero_info hero_info = ui_info_manager.instance.hero_InfoList[current2];
					num2 += ui_info_manager.instance.getHeroGs(hero_info.server);
				}
				this.focusHeros.Add(current2);
			}
		}
		this.gsLabel.text = ui_info_manager.instance.stringList[15] + num2.ToString();
		this.hero_limit = limit;
		// Marks positions at or past the limit, e.g. a limit of 3 enables icons 3 and 4.
		for (int i = 0; i < 5; i++)
		{
			this.bk_teamList[i].icon.enabled = (i >= this.hero_limit);
		}
		// num3 is the next pool index and num4 is the team position. num4 also counts 0 entries,
		// so gaps keep their offset: [7, 0, 9] puts hero 9 at x = 164.
		int num3 = 0;
		int num4 = 0;
		foreach (int current3 in this.focusHeros)
		{
			if (!usedHeroList.Contains(current3) && current3 != 0)
			{
				hero_info hero_info2 = ui_info_manager.instance.hero_InfoList[current3];
				UIcommSlot uIcommSlot = this.notifyObj(num3, true, hero_info2.server.herotype, this.total_teamList);
				uIcommSlot.label.enabled = false;
				uIcommSlot.onClick = new UIcommSlot.IntDDelegate(this.onTeam_Click);
				uIcommSlot.setStarNum(hero_info2.server.herostar);
				uIcommSlot.num.text = hero_info2.level.ToString();
				uIcommSlot.setHeroSprite(hero_info2.@info.tid);
				uIcommSlot.setHeroCol(hero_info2.server.herostage);
				uIcommSlot.setSlotEnable(true);
				UISlider componentInChildren = uIcommSlot.GetComponentsInChildren<UISlider>(true)[0];
				componentInChildren.alpha = 1f;
				// Bar is full when myhps has no entry for the hero, otherwise hp / max clamped to
				// 1, e.g. 300 of 400 gives 0.75.
				float num6 = ui_info_manager.instance.geroHeroMaxHp(hero_info2.server);
				int num7 = -1;
				foreach (common.gherohp current4 in myhps)
				{
					if (current4.herotype == hero_info2.@info.tid)
					{
						num7 = current4.hp;
						break;
					}
				}
				if (num7 == -1)
				{
					componentInChildren.value = 1f;
				}
				else
				{
					componentInChildren.value = Mathf.Min((float)num7 / num6, 1f);
				}
				if (uIcommSlot.transform.parent != this.teamgrid[0].transform)
				{
					uIcommSlot.transform.parent = this.teamgrid[0].transform;
					NGUITools.MarkParentAsChanged(uIcommSlot.gameObject);
				}
				// Team slots are detached from the roster scroll view so dragging the list does
				// not carry them.
				UIDragScrollView component = uIcommSlot.GetComponent<UIDragScrollView>();
				if (component != null)
				{
					component.scrollView = null;
				}
				uIcommSlot.transform.localPosition = new Vector3((float)(num4 * 82), 0f, 0f);
				uIcommSlot.transform.localScale = Vector3.one;
				num3++;
			}
			num4++;
		}
		List<hero_info> sortHeroInfo = ui_info_manager.instance.getSortHeroInfo();
		foreach (hero_info current5 in sortHeroInfo)
		{
			if (this.focusHeros.Contains(current5.info.tid))
			{
				continue;
			}
			UIcommSlot uIcommSlot2 = this.notifyObj(num3, true, current5.server.herotype, this.total_teamList);
			UISlider componentInChildren2 = uIcommSlot2.GetComponentsInChildren<UISlider>(true)[0];
			componentInChildren2.alpha = 1f;
			float num8 = ui_info_manager.instance.geroHeroMaxHp(current5.server);
			int num9 = -1;
			// Used heroes stay listed, but with an empty bar, their label shown and the slot
			// disabled.
			bool flag = usedHeros.Contains(current5.info.tid);
			if (flag)
			{
				componentInChildren2.value = 0f;
			}
			else
			{
				foreach (common.gherohp current6 in myhps)
				{
					if (current6.herotype == current5.info.tid)
					{
						num9 = current6.hp;
						break;
					}
				}
				if (num9 == -1)
				{
					componentInChildren2.value = 1f;
				}
				else
				{
					componentInChildren2.value = Mathf.Min((float)num9 / num8, 1f);
				}
			}
			if (uIcommSlot2.transform.parent != this.teamgrid[1].transform)
			{
				uIcommSlot2.transform.parent = this.teamgrid[1].transform;
				NGUITools.MarkParentAsChanged(uIcommSlot2.gameObject);
			}
			uIcommSlot2.label.enabled = flag;
			uIcommSlot2.setSlotEnable(!flag);
			uIcommSlot2.onClick = new UIcommSlot.IntDDelegate(this.onTeam_Click);
			uIcommSlot2.setStarNum(current5.server.herostar);
			int num11 = current5.level;
			uIcommSlot2.num.text = num11.ToString();
			uIcommSlot2.setHeroSprite(current5.info.tid);
			uIcommSlot2.setHeroCol(current5.server.herostage);
			num3++;
			uIcommSlot2.transform.localScale = Vector3.one;
		}
		// Hide pool slots left over from an earlier, longer fill.
		this.notifyObj(num3, false, 0, this.total_teamList);
		for (int j = 0; j < playerheros.Count; j++)
		{
			UIcommSlot uIcommSlot3 = this.notifyObj(j, true, playerheros[j].herotype, this.player_heroList);
			// Empty herotype 0 entries still take a pool index but are hidden.
			if (playerheros[j].herotype == 0)
			{
				uIcommSlot3.gameObject.SetActive(false);
			}
			else
			{
				int num12 = -1;
				uIcommSlot3.setHeroSprite(playerheros[j].herotype);
				uIcommSlot3.setHeroCol(playerheros[j].herostage);
				uIcommSlot3.setStarNum(playerheros[j].herostar);
				uIcommSlot3.num.text = ui_info_manager.instance.getHeroLevel(playerheros[j].heroexp).ToString();
				UISlider componentInChildren3 = uIcommSlot3.GetComponentsInChildren<UISlider>(true)[0];
				float num13 = ui_info_manager.instance.geroHeroMaxHp(playerheros[j]);
				foreach (common.gherohp current7 in hps)
				{
					if (current7.herotype == playerheros[j].herotype)
					{
						num12 = current7.hp;
						break;
					}
				}
				if (num12 == -1)
				{
					componentInChildren3.value = 1f;
				}
				else
				{
					componentInChildren3.value = Mathf.Min((float)num12 / num13, 1f);
				}
			}
		}
		this.notifyObj(playerheros.Count, false, 0, this.player_heroList);
		this.teamgrid[2].repositionNow = true;
		this.teamgrid[1].repositionNow = true;
		// Plain assignment replaces any handler set by an earlier fill.
		this.teamgrid[1].onReposition = new UIGrid.OnReposition(this.anmiateSmooth);
	}

	/// <summary>
	/// Same flow as setPvpInfo without the other role or HP: bars are hidden with alpha 0, and used
	/// heroes are left out of the roster instead of being shown disabled.
	/// </summary>
	public void setInfo(int id, int limit, List<int> usedHeros)
	{
		this.infowindow.SetActive(false);
		this.fightwindow.SetActive(true);
		this.teamgrid[1].animateSmoothly = false;
		this.usedHeroList = usedHeros;
		this.setActive(true);
		this.saveid = id;
		this.focusHeros.Clear();
		int num = 0;
		if (id != 0)
		{
			List<int> saveTeam = ui_info_manager.instance.getSaveTeam(id);
			foreach (int current in saveTeam)
			{
				if (usedHeros.Contains(current))
				{
					continue;
				}
				if (current != 0)
				{
					hero_info hero_info = ui_info_manager.instance.hero_InfoList[current];
					num += ui_info_manager.instance.getHeroGs(hero_info.server);
				}
				this.focusHeros.Add(current);
			}
		}
		this.gsLabel.text = ui_info_manager.instance.stringList[15] + num.ToString();
		this.hero_limit = limit;
		for (int i = 0; i < 5; i++)
		{
			this.bk_teamList[i].icon.enabled = (i >= this.hero_limit);
		}
		int num2 = 0;
		int num3 = 0;
		foreach (int current2 in this.focusHeros)
		{
			if (!usedHeroList.Contains(current2) && current2 != 0)
			{
				hero_info hero_info2 = ui_info_manager.instance.hero_InfoList[current2];
				UIcommSlot uIcommSlot = this.notifyObj(num2, true, hero_info2.server.herotype, this.total_teamList);
				uIcommSlot.setSlotEnable(true);
				uIcommSlot.label.enabled = false;
				uIcommSlot.GetComponentInChildren<UISlider>().alpha = 0f;
				uIcommSlot.onClick = new UIcommSlot.IntDDelegate(this.onTeam_Click);
				uIcommSlot.setStarNum(hero_info2.server.herostar);
				uIcommSlot.num.text = hero_info2.level.ToString();
				uIcommSlot.setHeroSprite(hero_info2.@info.tid);
				uIcommSlot.setHeroCol(hero_info2.server.herostage);
				if (uIcommSlot.transform.parent != this.teamgrid[0].transform)
				{
					uIcommSlot.transform.parent = this.teamgrid[0].transform;
					NGUITools.MarkParentAsChanged(uIcommSlot.gameObject);
				}
				UIDragScrollView component = uIcommSlot.GetComponent<UIDragScrollView>();
				if (component != null)
				{
					component.scrollView = null;
				}
				uIcommSlot.transform.localScale = Vector3.one;
				uIcommSlot.transform.localPosition = new Vector3((float)(82 * num3), 0f, 0f);
				num2++;
			}
			num3++;
		}
		List<hero_info> sortHeroInfo = ui_info_manager.instance.getSortHeroInfo();
		foreach (hero_info current3 in sortHeroInfo)
		{
			if (!usedHeros.Contains(current3.info.tid) && !this.focusHeros.Contains(current3.info.tid))
			{
				UIcommSlot uIcommSlot2 = this.notifyObj(num2, true, current3.server.herotype, this.total_teamList);
				uIcommSlot2.setSlotEnable(true);
				uIcommSlot2.GetComponentInChildren<UISlider>().alpha = 0f;
				uIcommSlot2.label.enabled = false;
				if (uIcommSlot2.transform.parent != this.teamgrid[1].transform)
				{
					uIcommSlot2.transform.parent = this.teamgrid[1].transform;
					NGUITools.MarkParentAsChanged(uIcommSlot2.gameObject);
				}
				uIcommSlot2.onClick = new UIcommSlot.IntDDelegate(this.onTeam_Click);
				uIcommSlot2.setStarNum(current3.server.herostar);
				int num6 = current3.level;
				uIcommSlot2.num.text = num6.ToString();
				uIcommSlot2.setHeroSprite(current3.info.tid);
				uIcommSlot2.setHeroCol(current3.server.herostage);
				num2++;
				uIcommSlot2.transform.localScale = Vector3.one;
			}
		}
		this.notifyObj(num2, false, 0, this.total_teamList);
		this.teamgrid[1].repositionNow = true;
		this.teamgrid[1].onReposition = new UIGrid.OnReposition(this.anmiateSmooth);
	}

	/// <summary>
	/// Runs after the first roster layout so later moves animate, and resets the scroll view to the
	/// list's start.
	/// </summary>
	private void anmiateSmooth()
	{
		this.teamgrid[1].animateSmoothly = true;
		this.sysscroll.ResetPosition();
	}

	/// <summary>
	/// Toggles the clicked hero in or out of the team and recomputes the getHeroGs total shown in
	/// gsLabel.
	/// </summary>
	public void onTeam_Click(int slotid, object dataid)
	{
		UIcommSlot uIcommSlot = this.total_teamList[slotid];
		int item = (int)dataid;
		// dataid is the value notifyObj stored as dataID, which the fill methods set to the hero's
		// type.
		int num = this.focusHeros.IndexOf(item);
		if (num != -1)
		{
			// Zero the entry instead of removing it so later heroes keep their positions.
			this.focusHeros[num] = 0;
			uIcommSlot.transform.parent = this.teamgrid[1].transform;
			NGUITools.MarkParentAsChanged(uIcommSlot.gameObject);
			uIcommSlot.GetComponent<UIDragScrollView>().scrollView = this.sysscroll;
		}
		else
		{
			// Reuse the first gap, else append while under hero_limit; at the limit the click
			// changes nothing.
			int num2 = this.focusHeros.IndexOf(0);
			if (num2 != -1)
			{
				this.focusHeros[num2] = item;
			}
			else
			{
				if (this.focusHeros.Count >= this.hero_limit)
				{
					return;
				}
				this.focusHeros.Add(item);
				num2 = this.focusHeros.Count - 1;
			}
			uIcommSlot.transform.parent = this.teamgrid[0].transform;
			// Stop any spring still moving the slot so it stays at the team position set below.
			SpringPosition component = uIcommSlot.GetComponent<SpringPosition>();
			if (component != null)
			{
				component.enabled = false;
			}
			UIDragScrollView component2 = uIcommSlot.GetComponent<UIDragScrollView>();
			if (component2 != null)
			{
				component2.scrollView = null;
			}
			NGUITools.MarkParentAsChanged(uIcommSlot.gameObject);
			uIcommSlot.transform.localPosition = new Vector3((float)(82 * num2), 0f, 0f);
		}
		this.teamgrid[1].repositionNow = true;
		// Drop the smoothing callback so repositions caused by clicks do not reset the scroll
		// view.
		this.teamgrid[1].onReposition -= new UIGrid.OnReposition(this.anmiateSmooth);
		int num3 = 0;
		foreach (int current in this.focusHeros)
		{
			if (current == 0)
			{
				continue;
			}
			hero_info hero_info = ui_info_manager.instance.hero_InfoList[current];
			num3 += ui_info_manager.instance.getHeroGs(hero_info.server);
		}
		this.gsLabel.text = ui_info_manager.instance.stringList[15] + num3.ToString();
	}

	public void info_closeClick()
	{
		this.setActive(false);
	}

	public void buttonClick()
	{
		int num = 0;
		foreach (int current in this.focusHeros)
		{
			if (current != 0)
			{
				num++;
			}
		}
		if (num == 0)
		{
			UIMessage.instance.setText(43);
			return;
		}
		// Heroes still free: 10 owned, 2 used and 2 chosen leaves 6. Since focusHeros.Count
		// includes 0 entries, a team with gaps can still reach the limit and skip the prompt.
		int num2 = ui_info_manager.instance.hero_InfoList.Count;
		num2 -= this.usedHeroList.Count;
		num2 -= num;
		if (this.focusHeros.Count < this.hero_limit && num2 > 0)
		{
			// The confirmation box calls continue_click only when its OK is pressed.
			UIClickBox.instance.onOKClick = new UIClickBox.onClick(this.continue_click);
			UIClickBox.instance.setText(ui_info_manager.instance.stringList[44]);
		}
		else
		{
			this.continue_click();
		}
	}

	public void continue_click()
	{
		// The callback gets focusHeros itself, 0 entries included, before the panel closes and the
		// team is saved.
		if (this.onOKClick != null)
		{
			this.onOKClick(this.focusHeros);
		}
		this.info_closeClick();
		if (this.saveid != 0)
		{
			ui_info_manager.instance.saveTeam(this.saveid, this.focusHeros);
		}
	}

	/// <summary>
	/// With isactive, returns slot i activated and tagged with stypeid. Without it, hides every
	/// slot from i on and returns slot i, or null when i is past the end.
	/// </summary>
	public UIcommSlot notifyObj(int i, bool isactive, int stypeid, List<UIcommSlot> infolist)
	{
		if (isactive)
		{
			// The pool grows by one clone only, so callers must request indices in order, never
			// past Count.
			if (i >= infolist.Count)
			{
				UIcommSlot uIcommSlot = UnityEngine.Object.Instantiate(infolist[0]) as UIcommSlot;
				uIcommSlot.name = "slot" + infolist.Count.ToString("D2");
				uIcommSlot.gameObject.transform.parent = infolist[0].transform.parent;
				uIcommSlot.gameObject.transform.localPosition = Vector3.zero;
				uIcommSlot.gameObject.transform.localScale = Vector3.one;
				uIcommSlot.slotid = i;
				infolist.Add(uIcommSlot);
			}
			if (!infolist[i].gameObject.activeSelf)
			{
				infolist[i].gameObject.SetActive(true);
			}
			infolist[i].dataID = stypeid;
			return infolist[i];
		}
		if (i >= infolist.Count)
		{
			return null;
		}
		for (int j = i; j < infolist.Count; j++)
		{
			if (infolist[j].gameObject.activeSelf)
			{
				infolist[j].gameObject.SetActive(false);
			}
		}
		return infolist[i];
	}
}
