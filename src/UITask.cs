/*
 * Shows the task list. Opening the window sends a task-info request, and setInfo rebuilds the rows
 * from the task list it is given. Rows are sorted by status, and each row gets reward icons from a
 * second pool, shared by all rows, that are moved under that row. onGetPrize drops a claimed task
 * and redraws the list, while the row buttons either claim a reward or jump to a hall screen
 * chosen by the task id. Both pools grow on demand and hide their extra slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITask : MonoBehaviour {
    static public UITask instance;
    public UIGrid ugrid;
    public UIScrollView sysscroll;
    public UIcommSlot copyobj;

    /// <summary>
    /// Row pool, grown by cloning copyobj.
    /// </summary>
    public List<UIcommSlot> objList = new List<UIcommSlot>();
    /// <summary>
    /// Reward icon pool shared across all rows; each icon is moved under the row it belongs to.
    /// </summary>
    public List<UIcommSlot> itemList = new List<UIcommSlot>();
    /// <summary>
    /// Points at the caller's list, not a copy; onGetPrize removes entries from it in place.
    /// </summary>
    List<task.gtaskinfo> infoList = new List<task.gtaskinfo>();

    void Awake() {
        instance = this;
        // Each grid reposition also resets the scroll view.
        ugrid.onReposition = sysscroll.ResetPosition;
    }

    // Use this for initialization
    void Start() {
        setActive(false);
    }

    /// <summary>
    /// Fills the row pool to 20 slots by cloning objList[0] and then hides them all.
    /// </summary>
    private void init() {
        //最多种类数
        for (int i = 0; i < 20; i++) {

            notifyObj(i, true, 0, objList);
        }
        notifyObj(0, false, 0, objList);
    }

    public void setActive(bool flg) {
        base.gameObject.SetActive(flg);
        ui_info_manager.instance.windowNotify(base.gameObject, flg);
        if (flg) {
            task.taskinforeq send_msg = new task.taskinforeq();
            send_msg.roleid = GameInfo.id;
            send_msg.bachievement = false;
            send_msg.ball = false;
            Net.SendRequest(4164, GameInfo.id, send_msg, GameInfo.serverid);
        }
    }

    public void activeOff() {
        setActive(false);
    }

    /// <summary>
    /// Sorts by taskstatus in descending order, so [0,2,1] becomes [2,1,0] and finishable tasks
    /// (status 2) come first; List.Sort is not stable, so the order of equal statuses is not kept.
    /// </summary>
    int compareNum(task.gtaskinfo x, task.gtaskinfo y) {
        return y.taskstatus.CompareTo(x.taskstatus);
    }

    public void setInfo(List<task.gtaskinfo> infos) {

        // The list passed in is sorted in place and kept, so onGetPrize's indices match what is
        // shown.
        bool has_finish_task = false;
        //下面添加多个Grid
        infoList = infos;//必预先记录
        int objNum = 0;
        //排序
        infoList.Sort(compareNum);
        int itemNum = 0;
        foreach (task.gtaskinfo minfo in infoList) {
            if (!ConfigManager.task_dict.ContainsKey(minfo.taskid)) {
                continue;
            }

            UIcommSlot slot = notifyObj(objNum, true, minfo.taskid, objList, copyobj);
            veldarex.TASK_PRIZE cfg = ConfigManager.task_dict[minfo.taskid];

            // Status 2 turns the button into a claim button wired to onFinsClick; any other status
            // wires it to onGoClick.
            if (minfo.taskstatus == 2) {
                has_finish_task = true;
                //可以完成
                slot.buttonList[0]._buttonstyle = UISheetStyle.button_style.dota_comm1;
                slot.buttonList[0].refreash();
                slot.buttonList[0].mlabel.text = ui_info_manager.instance.stringList[150];
                slot.buttonList[0].functionName0 = "onFinsClick";
            }
            else {
                slot.buttonList[0].gameObject.SetActive(true);
                //前往
                slot.buttonList[0]._buttonstyle = UISheetStyle.button_style.dota_comm0;
                slot.buttonList[0].refreash();
                slot.buttonList[0].mlabel.text = ui_info_manager.instance.stringList[151];
                slot.buttonList[0].functionName0 = "onGoClick";
            }
            // Reward icons run left to right from x=128; each one moves the next by 48 plus its
            // label width.
            int putposx = 128;
            Vector3 posv = slot.transform.localPosition;
            //经验
            if (cfg.exp > 0) {
                // itemNum counts across all rows, so each icon in the pool is used only once per
                // redraw.
                UIcommSlot itslot = notifyObj(itemNum, true, 0, itemList);


                itslot.transform.parent = slot.transform;
                itslot.transform.localPosition = new Vector3(putposx, -28, 0);
                NGUITools.MarkParentAsChanged(itslot.gameObject);

                itslot.icon.atlas = ui_info_manager.instance.item_atlas;
                itslot.icon.spriteName = "s000";
                itslot.pics_sp.enabled = false;
                itslot.setItemCol(1);
                itslot.label.text = "x" + cfg.exp.ToString();
                // An exp label 30 wide moves the next icon from 128 to 206.
                putposx += 48 + itslot.label.width;
                itemNum += 1;
            }

            //物品

            foreach (veldarex.TASK_PRIZE.iteminfo mis in cfg.items) {
                UIcommSlot itslot = notifyObj(itemNum, true, mis.itemid, itemList);


                itslot.transform.parent = slot.transform;
                itslot.transform.localPosition = new Vector3(putposx, -28, 0);
                NGUITools.MarkParentAsChanged(itslot.gameObject);

                itslot.setItemSprite(mis.itemid, true);
                itslot.label.text = "x" + mis.itemcount.ToString();
                putposx += 48 + itslot.label.width;
                itemNum += 1;
            }


            //设置按钮的任务id
			slot.buttonList [0].data = minfo.taskid;
			//图片设定
			slot.icon.spriteName = cfg.icon;
			//名称
			slot.label.text = cfg.name;
			//描述
			slot.num.text = cfg.info;
			//当前进度
			slot.bindlabel.text = minfo.finishcount.ToString() + "/" + cfg.step.ToString();

            // Tasks skipped for missing config do not take a row, so rows stay contiguous.
            objNum += 1;
        }

        //隐藏多余的格子
        notifyObj(itemNum, false, 0, itemList);
        // Both pools are trimmed after the loop because their counts are only known then.
        notifyObj(objNum, false, 0, objList);

        //任务上的小红点
        UIHall.instance.addWarningPoint(3, has_finish_task);


        // Sets the grid to reposition, which through Awake's hook also resets the scroll view.
        ugrid.repositionNow = true;
    }

    /// <summary>
    /// Returns false, leaving the list unchanged, when the task id is not in infoList. Otherwise it
    /// removes the task by its position, redraws, and shows the configured rewards.
    /// </summary>
    public bool onGetPrize(int taskid) {
        bool ret = false;
        int objNum = 0;
        //先本地计算
        foreach (task.gtaskinfo minfo in infoList) {
            if (minfo.taskid == taskid) {
                ret = true;
                break;
            }
            objNum += 1;
        }

        if (ret) {
            infoList.RemoveAt(objNum);
            setInfo(infoList);

            veldarex.TASK_PRIZE cfg = ConfigManager.task_dict[taskid];
            UIItemShow.instance.showItems(cfg.items, cfg.exp);
        }

        return ret;
    }

    public void refresh() {
        //刷新部分
        setInfo(infoList);
    }


    /// <summary>
    /// button.data holds the task id set in setInfo. Ids 2 and 6 open the same hall screen, and any
    /// id outside 1 to 9 falls back to the case 1 screen.
    /// </summary>
    public void onGoClick(UIMixButton button) {
        int btid = (int)button.data;
        switch (btid) {
            case 1:
                UIHall.instance.button6Click();
                break;
            case 2:
                UIHall.instance.button2Click();
                break;
            case 3:
                UIHall.instance.button10Click();
                break;
            case 4:
                UIHall.instance.button11Click();
                break;
            case 5:
                UIHall.instance.button4Click();
                break;
            case 6:
                UIHall.instance.button2Click();
                break;
            case 7:
                UIHall.instance.button14Click();
                break;
            case 8:
                UIHall.instance.button12Click();
                break;
            case 9:
                UIHall.instance.button5Click();
                break;
            default:
                UIHall.instance.button6Click();
                break;
        }
        return;
    }

    /// <summary>
    /// Sends the claim request, slides the row to x=-700 over 0.1 s, and flags the level-up effect
    /// to show.
    /// </summary>
    public void onFinsClick(UIMixButton button) {
        task.taskprizereq send_msg = new task.taskprizereq();
        send_msg.roleid = GameInfo.id;
        send_msg.taskid = (int)button.data;
        Net.SendRequest(4165, GameInfo.id, send_msg, GameInfo.serverid);

        GameObject temp = button.transform.parent.gameObject;
        TweenPosition.Begin(temp, 0.1f, new Vector3(-700, temp.transform.localPosition.y, 0));

        //设置升级特效
        ui_info_manager.instance.show_lvlup = true;
        Debuger.LogError("onFinsClick show_lvlup true");
    }



    //当i等增加时 将格子移除
    public UIcommSlot notifyObj(int i, bool isactive, int stypeid, List<UIcommSlot> infolist, UIcommSlot copy = null) {

        // When copy is given, clones it under copy's parent; otherwise it clones infolist[0], so
        // the list must be non-empty. New slots are named with two-digit numbers such as slot05.
        if (isactive) {
            if (i >= infolist.Count) {
                //增加
                UIcommSlot current;
                if (copy != null) {
                    current = Instantiate(copy) as UIcommSlot;
                    current.gameObject.transform.parent = copy.transform.parent;
                }
                else {
                    current = Instantiate(infolist[0]) as UIcommSlot;
                    current.gameObject.transform.parent = infolist[0].transform.parent;
                }
                current.name = "slot" + infolist.Count.ToString("D2");
                current.gameObject.transform.localPosition = Vector3.zero;
                current.gameObject.transform.localScale = Vector3.one;
                current.slotid = i;
                infolist.Add(current);
            }
            if (!infolist[i].gameObject.activeSelf) {
                infolist[i].gameObject.SetActive(true);
            }
            infolist[i].dataID = stypeid;
            return infolist[i];
        }

        // With isactive false, hides every slot from i onward and returns slot i, or null when i
        // is at or past the pool size.
        if (i < infolist.Count) {
            for (int itr = i; itr < infolist.Count; itr++) {
                if (infolist[itr].gameObject.activeSelf) {
                    infolist[itr].gameObject.SetActive(false);
                }
            }
        }
        else {
            return null;
        }



        return infolist[i];
    }

}
