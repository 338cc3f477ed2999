/*
 * Shows a ranking list for one of two types selected by toggles, requests it from the server and
 * fills a pooled list of rows from the reply. The type field links the parts: the toggles set it,
 * sendFunc sends it, and setInfo drops any reply for a different type or any reply that arrives
 * while the window is hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRank : MonoBehaviour
{
	public static UIRank instance;
    public UIScrollView sysscroll;
    public UIGrid ugrid;
    public UIcommSlot myslot;

    public List<UIcommSlot> slotList = new List<UIcommSlot>();
    public List<UIToggle> buttonList = new List<UIToggle>();
    
    private int type;
    private bool init;

    void Awake()
    {
		instance = this;
        this.ugrid.onReposition = this.sysscroll.ResetPosition;
    }

    // Use this for initialization
    void Start()
    {
        this.setActive(false);
    }

    public void setActive(bool flg)
    {
		gameObject.SetActive (flg);
		ui_info_manager.instance.windowNotify (gameObject, flg);
        if (flg)
        {
            // The first opening only switches toggle 0 on without a request; later openings
            // re-request the current type.
            if (!this.init)
            {
                this.buttonList[0].value = true;
                this.init = true;
            }
            else
            {
                this.sendFunc();
            }
        }
    }

    public void sendFunc()
    {
        rank.rankreq areq = new rank.rankreq();
        areq.roleid = GameInfo.id;
        areq.ranktype = this.type;
        Net.SendRequest(4178, GameInfo.id, areq, GameInfo.serverid);
    }
    
    public void setInfo(int ftype, List<rank.grankinfo> infos)
    {
        if (type != ftype || !gameObject.activeSelf)
        {
            return;
        }
        int i = 0;
        for (; i < infos.Count; i++)
        {
            UIcommSlot aslot = this.notifyObj(i, true, infos[i].baseinfo.roleid, this.slotList);
            aslot.label.text = infos[i].baseinfo.name;
            // Ranks 1 to 9 use one digit sprite; from 10 two sprites split the rank, for example i
            // = 22 gives rank 23, so num_2 and num_3.
            if (i < 9)
            {
                aslot.starsp[1].enabled = false;
				aslot.starsp[0].spriteName = "num_"+(i+1);
            }
            else
            {
                aslot.starsp[1].enabled = true;
				aslot.starsp[0].spriteName = "num_"+((i+1)/10);
				aslot.starsp[1].spriteName = "num_"+((i+1)%10);
            }
            aslot.bindlabel.text = infos[i].baseinfo.level.ToString();
			// Type 0 shows no extra value; type 1 shows stringList[15] followed by opt1; any other
			// type leaves the text as it was.
			if (this.type == 0)
			{
				aslot.num.text = string.Empty;
			}
			else if (this.type == 1)
			{
				aslot.num.text = ui_info_manager.instance.stringList[15] + infos[i].opt1;
			}
            // The player's own row is tinted light green, and other rows are reset to white
            // because slots are reused.
            if (infos[i].baseinfo.roleid == GameInfo.id)
            {
                aslot.bk.color = new Color(0.627451f, 1, 0.627451f, 1);
            }
            else
            {
                aslot.bk.color = Color.white;
            }
        }
        this.notifyObj(infos.Count, false, 0, this.slotList);
        this.ugrid.repositionNow = true;
    }

    public void button0Click()
    {
        // Returns when this toggle is off, so only the newly selected toggle sets the type and
        // sends a request.
        if (!this.buttonList[0].value)
        {
            return;
        }
        type = 0;
        this.sendFunc();
    }

    public void button1Click()
    {
        if (!this.buttonList[1].value)
        {
            return;
        }
        type = 1;
        this.sendFunc();
    }

	public void activeOff()
	{
		this.setActive (false);
	}
    
    /// <summary>
    /// Same pooling as in UIPub: clones slotList[0] when i equals the count, and the name is zero
    /// padded, for example slot05.
    /// </summary>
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
