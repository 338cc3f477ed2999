/*
 * Shows a reward pop-up: it plays a sound and fills a grid of pooled item slots with counts, with
 * an optional experience slot first. Closing, including a click on the background slot, runs
 * onOKClick once and then clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIItemShow : MonoBehaviour
{
	public delegate void onClick();

	public static UIItemShow instance;

	public UIScrollView sysscroll;

	public UIGrid ugrid;

	public UIItemShow.onClick onOKClick;

	public UIcommSlot bkslot;

	public List<UIcommSlot> slotList = new List<UIcommSlot>();

	private void Awake()
	{
		bkslot.onClick = new UIcommSlot.IntDDelegate(activeOff);

		instance = this;
		ugrid.onReposition = new UIGrid.OnReposition(scrollReset);
	}

	private void Start()
	{
		setActive(false);
	}

	public void setActive(bool flg)
	{
		gameObject.SetActive(flg);
	}


	public void showItems(List<itempackage.giteminfo> items)
	{
		NGUITools.PlaySound(ui_info_manager.instance.audioList[1]);
		setActive(true);
		for (int i = 0; i < items.Count; i++)
		{
			int itemid = items[i].itemid;
			UIcommSlot slot = this.notifyObj(i, true, itemid, slotList);
			veldarex.ITEM item = ConfigManager.item_dict[itemid];
			slot.setItemSprite(itemid, true);
			slot.setNumText(items[i].itemcount);
		}
		// Hides slots left over from an earlier, longer reward list.
		this.notifyObj(items.Count, false, 0, slotList);
		ugrid.repositionNow = true;
	}
	public void showItems(List<veldarex.TASK_PRIZE.iteminfo> items, int exp)
	{
		NGUITools.PlaySound(ui_info_manager.instance.audioList[1]);
		setActive(true);
		int num = 0;
		// A positive exp takes slot 0 with sprite s000 and shifts the items by one. For example,
		// exp 50 with two items fills slots 0 to 2 and hides slot 3 onward.
		if (exp > 0)
		{
			num = 1;
			UIcommSlot expSlot = this.notifyObj(0, true, 0, slotList);
			expSlot.icon.atlas = ui_info_manager.instance.item_atlas;
			expSlot.icon.spriteName = "s000";
			expSlot.pics_sp.enabled = false;
			expSlot.setItemCol(1);
			expSlot.num.text = exp.ToString();
		}
		for (int i = 0; i < items.Count; i++)
		{
			int itemid = items[i].itemid;
			UIcommSlot itemSlot = this.notifyObj(i + num, true, itemid, slotList);
			veldarex.ITEM item = ConfigManager.item_dict[itemid];
			itemSlot.setItemSprite(itemid, true);
			itemSlot.setNumText(items[i].itemcount);
		}
		this.notifyObj(items.Count + num, false, 0, slotList);
		ugrid.repositionNow = true;
	}
	public void scrollReset()
	{
	}

	public void activeOff()
	{
		setActive(false);
		// The callback is cleared after it runs, so each assignment fires at most once.
		if (onOKClick != null)
		{
			onOKClick();
			onOKClick = null;
		}
	}
	/// <summary>
	/// This overload matches the slot click delegate, so bkslot can close the window.
	/// </summary>
	public void activeOff(int slotid, object dataid)
	{
		activeOff();
	}
	/// <summary>
	/// The same pooled-row logic as UIHeros.notifyObj: it clones infolist[0] when i reaches the end
	/// and hides rows from i onward when inactive.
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
