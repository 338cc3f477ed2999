/*
 * Lays out seven pooled sign-in slots in a four-column grid when the window wakes and sends the
 * sign-in info request. The slots come from notifyObj, which clones slotList[0], so that template
 * must exist before Awake runs.
 */
using System.Collections.Generic;
using UnityEngine;
using signup;

public class UISeriesign : MonoBehaviour
{
	public static UISeriesign instance;

    public UIcommSlot weekbutton;
    public UIcommSlot monthbutton;

    public List<UIcommSlot> slotList = new List<UIcommSlot>();

	void Awake()
	{
		instance = this;
		for (int i = 0; i < 7; i++)
        {
            UIcommSlot aslot = this.notifyObj(i, true, i, this.slotList);
            // x = -124 + (i%4)*147 and y = 98 - (i/4)*152; for example i = 5 lands at (23, -54),
            // in the second row.
            aslot.transform.localPosition = new Vector3(-124 + i % 4 * 147, 98 - i / 4 * 152, 0);
        }
	}

    public void reqInfo()
    {
        signupinforeq areq = new signupinforeq();
        areq.roleid = GameInfo.id;
        // Request 4183 carries only the role id; the reply is handled outside this class.
        Net.SendRequest(4183, GameInfo.id, areq, GameInfo.serverid);
    }

    public UIcommSlot notifyObj(int i, bool isactive, int stypeid, List<UIcommSlot> infolist)
    {
        if (isactive)
        {
            if (i >= infolist.Count)
            {
                UIcommSlot aslot = UnityEngine.Object.Instantiate(infolist[0]) as UIcommSlot;
                aslot.name = "slot" + infolist.Count.ToString("D2");
                aslot.gameObject.transform.parent = infolist[0].transform.parent;
                aslot.gameObject.transform.localPosition = Vector3.zero;
                aslot.gameObject.transform.localScale = Vector3.one;
                aslot.slotid = i;
                infolist.Add(aslot);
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
        }
        else
        {
            return null;
        }
        return infolist[i];
    }
}
