/*
 * Runs a task window with a list of timed tasks, a detail panel for the selected task and one
 * action button. setInfo orders the tasks and fills the slots. A one-second timer then calls
 * showSlotTime to refresh each slot's countdown. slotClick and refreshTask both lead into
 * setTaskInfo, which fills the detail panel and picks the button's action for button0Click. Slot
 * pools are grown and trimmed by notifyObj, which clones element 0 of a list, so each list needs a
 * template slot at index 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIPub : MonoBehaviour
{

	public static UIPub instance;

	public GameObject model;
	public UILabel timelabel;
	public UILabel infolabel;
	public UIMixButton button0;
	public UIGrid ugrid;
	public UIScrollView sysscroll;

	/// <summary>
	/// Pool of task slots in the grid; index i shows taskList[i] after setInfo or refreshTask.
	/// </summary>
	public List<UIcommSlot> slotList = new List<UIcommSlot>();
	public List<UIcommSlot> itemList = new List<UIcommSlot>();

	/// <summary>
	/// Display order: succlist followed by nowlist, rebuilt on every setInfo and refreshTask.
	/// </summary>
	private List<pubtask.gpubtaskinfo> taskList = new List<pubtask.gpubtaskinfo>();
	private List<pubtask.gpubtaskinfo> succlist = new List<pubtask.gpubtaskinfo>();
	private List<pubtask.gpubtaskinfo> nowlist = new List<pubtask.gpubtaskinfo>();
	/// <summary>
	/// Task id of the selected task, which survives reordering; focus_slot is its current slot
	/// index, and -1 in both means nothing is selected.
	/// </summary>
	private int focus_task = -1;
	private int focus_slot = -1;

	/// <summary>
	/// Heroes on tasks with a nonzero end time (running or ended), rebuilt by every showSlotTime
	/// and passed to UITeam when starting a task.
	/// </summary>
	private List<int> usedHeroList = new List<int>();

	void Awake()
	{
		instance = this;
		ugrid.onReposition = sysscroll.ResetPosition;
	}

	// Use this for initialization
	void Start()
	{
		// Four item slots in a row: x = -20 + i*74, so -20, 54, 128, 202, all at y -250;
		// notifyObj(0, false) then hides them until a task is focused.
		for (int i = 0; i < 4; i++) {
			UIcommSlot aslot = notifyObj (i, true, 0, itemList);
			aslot.transform.localPosition = new Vector3 (-20 + i * 74, -250, 0);
		}
		notifyObj (0, false, 0, itemList);
		setActive (false);
	}

	public void activeOff()
	{
		this.setActive (false);
	}

	public void setActive(bool flg)
	{
		gameObject.SetActive (flg);
		ui_info_manager.instance.windowNotify (gameObject, flg);
		if (flg) {
			ugrid.repositionNow = true;
			model.animation.Play("idle");
			// While the window is open, the idle_1 animation is triggered every 15 time units;
			// closing removes that listener.
			ui_info_manager.instance.addTimeListen(modelAnimation_idle1, 15, true, true, null);
		} else {
			UIGuide.instance.endGuide (sys_type.pub);
			ui_info_manager.instance.removeTimeListen(modelAnimation_idle1);
		}
	}

	public void modelAnimation_idle1()
	{
		model.animation.CrossFade("idle_1");
		model.animation.CrossFadeQueued ("idle");
	}

	public void modelAnimation_succ()
	{
		model.animation.CrossFade("geiqian");
		model.animation.CrossFadeQueued ("idle");
	}

	public void setInfo(List<pubtask.gpubtaskinfo> tasklist)
	{
		succlist.Clear ();
		nowlist.Clear ();
		for (int i = 0; i < tasklist.Count; i++) {
			veldarex.PUB_TASK pubinfo = ConfigManager.pubtask_dict[tasklist[i].taskid];
			// Startable means no end time yet and finishcount below the configured donecount;
			// ended means an end time that has passed.
			bool succflg = (tasklist[i].taskendtime == 0 && tasklist[i].finishcount < pubinfo.donecount);
			bool useflg = (tasklist[i].taskendtime != 0 && tasklist[i].taskendtime < ui_info_manager.instance.getRealStartTime());
			if (useflg)
			{
				// Ended tasks go first, each inserted at the front, so they appear in reverse of
				// input order, followed by startable tasks in input order; nowlist does the same
				// for running then other tasks.
				succlist.Insert (0, tasklist[i]);
			}
			else if (succflg)
			{
				succlist.Add (tasklist[i]);
			}
			else if (tasklist[i].taskendtime != 0)
			{
				nowlist.Insert(0, tasklist[i]);
			}
			else
			{
				nowlist.Add (tasklist[i]);
			}
		}

		taskList.Clear ();
		taskList.AddRange (succlist);
		taskList.AddRange (nowlist);
		// With no tasks, only the button is hidden and the method returns before any slot, timer
		// or focus is touched.
		if (taskList.Count == 0) {
			this.button0.gameObject.SetActive (false);
			return;
		}
		for (int i = 0; i < taskList.Count; i++) {
			int taskid = taskList[i].taskid;
			veldarex.PUB_TASK pubinfo = ConfigManager.pubtask_dict[taskid];
			UIcommSlot aslot = notifyObj (i, true, taskid, slotList);

			aslot.label.text = pubinfo.name;
			aslot.icon.spriteName = pubinfo.icon;
			aslot.onClick = slotClick;
		}
		notifyObj (taskList.Count, false, 0, slotList);
		ui_info_manager.instance.addTimeListen (showSlotTime, 1, true, true, null);
		showSlotTime ();
		// Marks the next slotClick as automatic so selecting slot 0 here does not advance the
		// guide.
		autoClickFlg = true;
		slotClick (0, taskList [0].taskid);
	}

	void showSlotTime()
	{
		bool leftFlg = true;
		usedHeroList.Clear ();
		bool useflg5 = false;
		for (int i = 0; i < taskList.Count; i++) {
			int taskid = taskList[i].taskid;
			// After a reorder the focused task can move to another index; this moves the highlight
			// to follow focus_task and updates focus_slot.
			if (focus_task == taskid && focus_slot!=i) {
				if (focus_slot!=-1)
				{
					slotList[focus_slot].highLight.gameObject.SetActive(false);
				}
				slotList[i].highLight.gameObject.SetActive(true);
				focus_slot  =i;
			}
			veldarex.PUB_TASK pubinfo = ConfigManager.pubtask_dict[taskid];
			UIcommSlot aslot = slotList [i];
			bool succflg = (taskList[i].taskendtime == 0 && taskList[i].finishcount < pubinfo.donecount);
			bool useflg = (taskList[i].taskendtime != 0 && taskList[i].taskendtime <= ui_info_manager.instance.getRealStartTime());
			// Every slot starts grayed with a dark red label; only the branch for tasks with no
			// end time that reached donecount switches to a gray label and calls
			// setSlotGray(false).
			aslot.setSlotGray(true);
			aslot.label.color = new Color(0.5f, 0.12f, 0.12f);
			if (useflg)
			{
				useflg5 = true;
				aslot.bindlabel.text = ui_info_manager.instance.stringList[75];
				usedHeroList.AddRange(taskList[i].heros);
			}
			else if (succflg)
			{
				aslot.bindlabel.text = string.Empty;
			}
			else
			{
				if (taskList[i].taskendtime != 0)
				{
					leftFlg = false;
					// Seconds left until the end time, for example an end time of 1000 and now 940
					// gives 60, formatted by getLeftTimeStr.
					int lefttime = taskList[i].taskendtime - ui_info_manager.instance.getRealStartTime();
					string lefttimestr = ui_info_manager.instance.getLeftTimeStr(lefttime);
					aslot.bindlabel.text = ui_info_manager.instance.stringList[74] + lefttimestr;
					usedHeroList.AddRange(taskList[i].heros);
				}
				else
				{
					aslot.label.color = new Color(0.5f, 0.5f, 0.5f);
					aslot.bindlabel.text = string.Empty;
					aslot.setSlotGray(false);
				}
			}
		}
		// If no task is still counting down, the one-second refresh removes itself; refreshTask
		// re-registers it when a task gets an end time.
		if (leftFlg) {
			ui_info_manager.instance.removeTimeListen (showSlotTime);
		}
		// Warning point 20006 is on while any task's end time has passed.
		UIHud.instance.setWarningPoint (20006, useflg5);
	}

	private bool autoClickFlg;

	public void slotClick(int slotid, object dataid)
	{
		focus_task = taskList [slotid].taskid;
		if (focus_slot!=-1)
		{
			slotList[focus_slot].highLight.gameObject.SetActive(false);
		}
		slotList [slotid].highLight.gameObject.SetActive (true);
		focus_slot = slotid;
		setTaskInfo ();

		if (!autoClickFlg) {
			UIGuide.instance.finishSub (sys_type.pub, 1);
			UIGuide.instance.setTouchPos (sys_type.pub, 2, new Vector3 (350, -280, 0));
		}
		autoClickFlg = false;
	}

	/// <summary>
	/// Copies the server data into the matching task in place, taskid included. It then re-sorts
	/// with the same rules as setInfo and relabels the existing slots, since the count is
	/// unchanged. showSlotTime runs before setTaskInfo so focus_slot points at the focused task's
	/// new index.
	/// </summary>
	public void refreshTask(int taskid, pubtask.gpubtaskinfo info)
	{
		foreach (var atask in taskList) {
			if (atask.taskid == taskid)
			{
				atask.taskid = info.taskid;
				atask.finishcount = info.finishcount;
				atask.taskendtime = info.taskendtime;
				atask.heros.Clear ();
				atask.heros.AddRange(info.heros);
				if (info.taskendtime > 0)
				{
					ui_info_manager.instance.addTimeListen (showSlotTime, 1, true, true, null);
				}
				break;
			}
		}

		succlist.Clear ();
		nowlist.Clear ();
		for (int i = 0; i < taskList.Count; i++) {
			veldarex.PUB_TASK pubinfo = ConfigManager.pubtask_dict[taskList[i].taskid];
			bool succflg = (taskList[i].taskendtime == 0 && taskList[i].finishcount < pubinfo.donecount);
			bool useflg = (taskList[i].taskendtime != 0 && taskList[i].taskendtime <= ui_info_manager.instance.getRealStartTime());
			if (useflg)
			{
				succlist.Insert (0, taskList[i]);
			}
			else if (succflg)
			{
				succlist.Add (taskList[i]);
			}
			else if (taskList[i].taskendtime != 0)
			{
				nowlist.Insert(0, taskList[i]);
			}
			else
			{
				nowlist.Add (taskList[i]);
			}
		}
		
		taskList.Clear ();
		taskList.AddRange (succlist);
		taskList.AddRange (nowlist);
		for (int i = 0; i < taskList.Count; i++) {
			int ataskid = taskList[i].taskid;
			veldarex.PUB_TASK pubinfo = ConfigManager.pubtask_dict[ataskid];
			UIcommSlot aslot = slotList[i];

			aslot.label.text = pubinfo.name;
			aslot.icon.spriteName = pubinfo.icon;
		}
		showSlotTime ();
		setTaskInfo ();
	}

	public void setTaskInfo()
	{
		if (focus_task == -1) {
			return;
		}
		veldarex.PUB_TASK pubinfo = ConfigManager.pubtask_dict[focus_task];
		// Text uses NGUI color tags: [rrggbb] starts a color and [-] ends the latest one.
		string timestr = ui_info_manager.instance.stringList[54] + "[33b5f9]"+ui_info_manager.instance.getTimeStr(pubinfo.tasktime);
		timelabel.text = "[361505]"+timestr+"[-]    "+ui_info_manager.instance.stringList[46]+"[33b5f9]"+pubinfo.energycount+"[-][-]";
		vit_cost = pubinfo.energycount;
		infolabel.text = pubinfo.info;
		// Fills one item slot per prize, growing the pool as needed, then hides the rest from
		// index itemprizes.Count.
		for (int i = 0; i < pubinfo.itemprizes.Count; i++) {
			UIcommSlot aslot = notifyObj (i, true, pubinfo.itemprizes[i], itemList);
			aslot.setItemSprite (pubinfo.itemprizes [i], true);
			aslot.setNumText (1);
			aslot.onPress = itemClick;
		}
		notifyObj (pubinfo.itemprizes.Count, false, 0, itemList);
		bool succflg = (taskList[focus_slot].taskendtime == 0 && taskList[focus_slot].finishcount < pubinfo.donecount);
		bool useflg = (taskList[focus_slot].taskendtime != 0 && taskList[focus_slot].taskendtime <= ui_info_manager.instance.getRealStartTime());
		int lefttime = taskList[focus_slot].taskendtime - ui_info_manager.instance.getRealStartTime();
		// Replaces any earlier pending call, then schedules setTaskInfo for one second after the
		// end time, for example lefttime 30 schedules at 31, so the ended check sees the deadline
		// passed and the button switches.
		ui_info_manager.instance.removeTimeListen(setTaskInfo);
		if (lefttime > 0)
		{
			ui_info_manager.instance.addTimeListen(setTaskInfo,lefttime+1,true,false,null);
		}
		// Startable tasks get the start button; ended tasks get the second style, which sends the
		// end request; running or exhausted tasks hide the button.
		if (succflg)
		{
			button_typeflg = true;
			button0.mlabel.text = ui_info_manager.instance.stringList[76];
			button0._buttonstyle = UISheetStyle.button_style.dota_comm0;
			button0.refreash();
			this.button0.gameObject.SetActive(true);
		}
		else if (useflg)
		{
			button_typeflg = false;
			button0.mlabel.text = ui_info_manager.instance.stringList[135];
			button0._buttonstyle = UISheetStyle.button_style.dota_comm1;
			button0.refreash();
			this.button0.gameObject.SetActive(true);
		}
		else
		{
			this.button0.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// True when button0 opens hero selection, false when it sends the end request; set by
	/// setTaskInfo.
	/// </summary>
	private bool button_typeflg;
	private int vit_cost;

	public void button0Click()
	{
		if (button_typeflg)
		{
			// Start needs at least vit_cost energy, taken from the focused task's energycount.
			if (UImain.instance.vit < vit_cost)
			{
				UImain.instance.noVitToBuy();
				return;
			}
			UITeam.instance.onCancelClick = cancelClick;
			UITeam.instance.onOKClick = startClick;
			// Opens team selection with the heroes already used on other tasks; startClick or
			// cancelClick receives the result.
			UITeam.instance.setTaskInfo(focus_task,usedHeroList);
			UIGuide.instance.finishSub (sys_type.pub, 2);
			UIGuide.instance.setTouchPos (sys_type.pub, 3, new Vector3 (310, -150, 0));
		}
		else
		{
			pubtask.endpubtaskreq areq = new pubtask.endpubtaskreq ();
			areq.roleid = GameInfo.id;
			areq.taskid = focus_task;
			// Request 4158 carries the focused task id; the result arrives outside this class, for
			// example through refreshTask.
			Net.SendRequest (4158, GameInfo.id, areq, GameInfo.serverid);
		}
	}
	
	public void cancelClick(List<int> heros)
	{
		if (UIGuide.instance.sub_type == 3)
		{
			UIGuide.instance.endTouch();
		}
	}
	
	public void startClick(List<int> heros)
	{
		pubtask.startpubtaskreq areq = new pubtask.startpubtaskreq ();
		areq.roleid = GameInfo.id;
		areq.taskid = focus_task;
		areq.heros.AddRange (heros);
		// Request 4157 sends the chosen heroes for the focused task.
		Net.SendRequest (4157, GameInfo.id, areq, GameInfo.serverid);
		UIGuide.instance.endGuide (sys_type.pub);
	}

	public void itemClick(int slotid, bool flg)
	{
		int itemtypeid = (int)itemList[slotid].dataID;
		// flg true on press shows the item tip 50 units below the slot; false on release hides it.
		if (flg) {
			Vector3 apos = itemList[slotid].transform.localPosition;
			apos.y = apos.y-50;
			UITip.instance.setItemInfo (itemtypeid, apos);
		} else {
			UITip.instance.setActive(false);
		}
	}

	/// <summary>
	/// Returns the pooled slot i, active and holding stypeid, cloning infolist[0] under the same
	/// parent when i equals the count; only one clone is added per call, so i may exceed the count
	/// by at most zero. With isactive false it hides slots i and beyond and returns slot i, or null
	/// when i is past the end.
	/// </summary>
	public UIcommSlot notifyObj(int i,bool isactive,int stypeid,List<UIcommSlot> infolist)
	{
		if (isactive) {
			if (i >= infolist.Count) {
				UIcommSlot aslot = Instantiate (infolist [0]) as UIcommSlot;
				aslot.name = "slot" + infolist.Count;
				aslot.gameObject.transform.parent = infolist [0].transform.parent;
				aslot.gameObject.transform.localPosition = Vector3.zero;
				aslot.gameObject.transform.localScale = Vector3.one;
				aslot.slotid = i;
				infolist.Add (aslot);
			}
			if (!infolist [i].gameObject.activeSelf) {
				infolist [i].gameObject.SetActive (true);
			}
			infolist [i].dataID = stypeid;
			return infolist [i];
		}
		if (i < infolist.Count) {
			for (int j = i; j < infolist.Count; j++) {
				if (infolist [j].gameObject.activeSelf) {
					infolist [j].gameObject.SetActive (false);
				}
			}
		} else {
			return null;
		}
		return infolist [i];
	}
}
