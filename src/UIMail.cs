/*
 * Keeps a mailbox keyed by mail number and shows it as a list sorted newest first. Clicking a mail
 * opens a reader with item icons, and the reader's button sends a fetch request when the mail has
 * items. setMailInfo replaces the whole set, while addMail and delMail change single entries. Each
 * of these rebuilds the list through refreshMail, which reuses pooled slots via notifyObj and
 * updates a warning point on the HUD.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;

public class UIMail : MonoBehaviour {
	
	public static UIMail instance;
	public UIScrollView sysscroll;
	public UIGrid ugrid;
	public List<UIcommSlot> closebk;

	public GameObject readWindow;
	public UIScrollView labelscroll;
	public UIMixButton fetchbutton;
	bool hasItems;
	public UILabel infolabel;
	public UIGrid icongrid;
	public UILabel namelabel;

	public List<UIcommSlot> objList = new List<UIcommSlot>();
	public List<UIcommSlot> iconList = new List<UIcommSlot>();
	
	/// <summary>
	/// Each mail number appears once here. addMail overwrites an existing entry with the same
	/// number instead of adding a second one.
	/// </summary>
	Dictionary<int,mail.gmailinfo> mailinfo = new Dictionary<int, mail.gmailinfo>();

	/// <summary>
	/// Mail shown in the reader, set by slotClick and sent by button0Click. It stays -1 until a
	/// mail is opened.
	/// </summary>
	int focusMailno = -1;

	void Awake()
	{
		instance = this;
		closebk[0].onClick = windowoff;
		readWindow.SetActive(false);
	}

	void Start() {
		setActive(false);
	}

	public void windowoff(int slotid ,object dataid){
		closeClick();
	}
		
	public void setActive(bool flg) {
			gameObject.SetActive(flg);
			ui_info_manager.instance.windowNotify(gameObject, flg);
		if(flg == true) {
			refreshMail();
			// A full open or full reload scrolls the list back to the top after the grid
			// repositions. addMail and delMail remove that handler so that small changes keep the
			// current scroll position.
			ugrid.onReposition = sysscroll.ResetPosition;
		}
	}
	
	public void closeClick() {
		setActive(false);
	}
	
	public void addMail(List<mail.gmailinfo> list) {
		foreach(var m in list) {
			if(!mailinfo.ContainsKey(m.mailno)) {
				mailinfo.Add(m.mailno, m);
			} else {
				mailinfo[m.mailno] = m;
			}
		}
		ugrid.onReposition -= sysscroll.ResetPosition;
		refreshMail();
	}
	
	public void setMailInfo(List<mail.gmailinfo> list) {
		mailinfo.Clear();
		foreach(var m in list) {
			if(!mailinfo.ContainsKey(m.mailno)) {
				mailinfo.Add(m.mailno, m);
			}
		}
		refreshMail();

		ugrid.onReposition = sysscroll.ResetPosition;
	}

	private int compareNum(mail.gmailinfo x , mail.gmailinfo y) {
		// Compares y with x, so a later sendtime sorts first.
		return y.sendtime.CompareTo (x.sendtime);
	}

	public void refreshMail() {
		int idx = 0;
		var vals = mailinfo.Values;

		List<mail.gmailinfo> new_list = new List<mail.gmailinfo>();
		new_list.AddRange (vals);
		new_list.Sort (compareNum);
		foreach(var m in new_list) {
			UIcommSlot obj = notifyObj(idx, true, m.mailno, objList);
			obj.label.text = m.mailhead;
			string tline = ui_info_manager.instance.getFormatDate(m.sendtime);

			obj.bindlabel.text = tline;
			obj.num.text		= m.mailsender;
			obj.onClick			= slotClick;
			idx++;
		}
		notifyObj(idx, false, 0, objList);
		ugrid.repositionNow = true;

		// The warning point stays on whenever at least one mail exists.
		UIHud.instance.setWarningPoint (20009 , new_list.Count != 0);
	}
	
	public void delMail(int mailno) {
		if(mailinfo.ContainsKey(mailno)) {
			mailinfo.Remove(mailno);
		}
		ugrid.onReposition -= sysscroll.ResetPosition;
		refreshMail();
	}

	public void slotClick(int slotid ,object dataid) {
		focusMailno = (int)dataid;
		// dataID holds the mail number that refreshMail gave notifyObj. It throws if that mail has
		// been deleted since the list was built.
		mail.gmailinfo gm = mailinfo[focusMailno];
		int items_num = gm.iteminfos.Count;
		hasItems = items_num > 0;
		// A mail with attachments gets the label stringList[135] on the button; a mail without
		// them gets stringList[6].
		if (hasItems) {
			fetchbutton.mlabel.text = ui_info_manager.instance.stringList[135];
		} else {
			fetchbutton.mlabel.text = ui_info_manager.instance.stringList[6];
		}

		readWindow.SetActive (true);

		string otb = string.Empty;
		otb += gm.mailcontent + "\n\n";
		otb += gm.mailsender + "\n";
		infolabel.text = otb; 
		namelabel.text = gm.mailhead;

		for (int i = 0; i < items_num; i++) {
			UIcommSlot tslot = notifyObj(i,true,gm.iteminfos[i].itemid,iconList);
			tslot.setItemSprite (gm.iteminfos [i].itemid, true);
			tslot.setNumText (gm.iteminfos [i].itemcount);
			tslot.label.text = string.Empty;
			tslot.onPress = iconslotClick;
		}
		notifyObj (items_num , false , -1 , iconList);
		icongrid.repositionNow = true;
		labelscroll.ResetPosition ();
	}

	/// <summary>
	/// The press state comes from the slot: pressing shows the item tip 120 to the left of the icon
	/// at y -220, and releasing hides it.
	/// </summary>
	public void iconslotClick(int slotid , bool flg){
		int tid = (int)iconList [slotid].dataID;
		if (flg) {
			Vector3 tpos = iconList[slotid].transform.localPosition;
			tpos.y = -220;
			tpos.x = tpos.x - 120;
			UITip.instance.setItemInfo (tid,tpos);
		} else {
			UITip.instance.setActive (false);
		}
		
	}
	public void button0Click() {
		// The request is sent only when the open mail has items. In every case the reader just
		// closes.
		if (hasItems) {
			mail.mailoperatereq req = new mail.mailoperatereq();
			req.roleid = GameInfo.id;
			req.mailno = focusMailno;
			req.operatetype = 1;
			Net.SendRequest(4149, GameInfo.id, req,GameInfo.serverid);
		}

		readWindow.SetActive (false);
	}
	//应对动态的
	public UIcommSlot notifyObj(int i, bool isactive, int stypeid, List<UIcommSlot> infolist)
	{
		if (isactive)
		{
			if (i >= infolist.Count)
			{
				UIcommSlot go = UnityEngine.Object.Instantiate(infolist[0]) as UIcommSlot;
				go.name = "slot" + infolist.Count.ToString();
				go.gameObject.transform.parent = infolist[0].transform.parent;
				go.gameObject.transform.localPosition = Vector3.zero;
				go.gameObject.transform.localScale = Vector3.one;
				go.slotid = i;
				infolist.Add(go);
			}
			if (!infolist[i].gameObject.activeSelf)
			{
				infolist[i].gameObject.SetActive(true);
			}
			infolist[i].dataID = stypeid;
			return infolist[i];
		}
		else
		{
			if (i < infolist.Count)
			{
				for (int k = i; k < infolist.Count; k++)
				{
					if (infolist[k].gameObject.activeSelf)
					{
						infolist[k].gameObject.SetActive(false);
					}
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
