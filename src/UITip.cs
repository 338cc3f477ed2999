/*
 * Item tooltip singleton. setItemInfo fills one UIcommSlot from ConfigManager.item_dict and places
 * it above the given point. delayOff hides it shortly afterwards unless the pointer is over the
 * tooltip.
 */
using System;
using UnityEngine;

public class UITip : MonoBehaviour
{
	public static UITip instance;

	public UIcommSlot item;

	private void Awake()
	{
		UITip.instance = this;
		this.setActive(false);
	}

	public void setActive(bool flg)
	{
		base.gameObject.SetActive(flg);
	}

	public void tipOff()
	{
		this.setActive(false);
	}

	public void delayOff()
	{
		// Leave the tooltip up while the pointer is on it; otherwise tipOff runs after 0.1 s.
		if (base.gameObject.Equals(UICamera.hoveredObject))
		{
			return;
		}
		ui_info_manager.instance.addTimeListen(new TimeListen.coolDelegate(this.tipOff), 0.1f, true, false, null);
	}

	public void setItemInfo(int itemid, Vector3 pos)
	{
		// Unknown ids leave the tooltip unchanged.
		if (!ConfigManager.item_dict.ContainsKey(itemid))
		{
			return;
		}
		veldarex.ITEM iTEM = ConfigManager.item_dict[itemid];
		this.item.setItemSprite(itemid, true);
		this.item.label.text = iTEM.name;
		int itemNum = ui_info_manager.instance.getItemNum(itemid);
		// The owned count replaces each "x" in the stringList[139] template.
		this.item.num.text = ui_info_manager.instance.stringList[139].Replace("x", itemNum.ToString());
		this.item.bindlabel.text = iTEM.price.ToString();
		this.item.coollabel.text = ui_info_manager.instance.stringList[140] + iTEM.level.ToString();
		string text = string.Empty;
		if (iTEM.type == 1)
		{
			text = ui_info_manager.instance.getEquipInfo(itemid);
		}
		this.item.uplabel.text = iTEM.info + text;
		this.setActive(true);
		// Raise the tooltip by its background height so it sits above pos.
		pos.y += (float)this.item.bk.height;
		base.transform.localPosition = pos;
	}
}
