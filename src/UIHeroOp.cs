/*
 * Drives a hero detail screen. A row of hero slots picks a hero through init_heroinfo, which fills
 * the info, experience, star, skill, rune and equipment pages and loads the hero's 3D model.
 * Feeding experience items, upgrading skills, raising stars or stages, equipping items and
 * composing items are each checked against local item counts and config tables, then sent as
 * numbered network requests. Public methods such as refreshHero, refreshMerge, setSkillPoint and
 * backHero redraw the pages afterwards. Most page methods index hero_InfoList with focus_id, so a
 * hero must be selected before they run. Slot lists grow by cloning their first element through
 * notifyObj, which also hides surplus slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using mud.combat;
using veldarex;
using mud.utility;


public class UIHeroOp : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other components can reach this screen; if several instances wake, the last
    /// one is kept.
    /// </summary>
    public static UIHeroOp instance;
    /// <summary>
    /// Hero selection row; element 0 is the template that notifyObj clones, and initHeroEnable
    /// places the slots 90 units apart.
    /// </summary>
    public List<UIcommSlot> slotList = new List<UIcommSlot> ();
    [HideInInspector]
    public GameObject obj;
    /// <summary>
    /// Tab toggles. Index 0 is selected whenever the screen opens, and index 3 is the rune tab,
    /// which stays disabled until the rune system is open.
    /// </summary>
    public List<UIToggle> buttonList = new List<UIToggle> ();
    /// <summary>
    /// Index 0, 1, 2 and 4 are tab pages switched by the toggle handlers; index 3 is the
    /// soul-source window opened by addstarClick.
    /// </summary>
    public List<GameObject> pageList = new List<GameObject> ();
    /// <summary>
    /// Receives the attribute text built at the end of init_heroinfo.
    /// </summary>
    public UILabel page0_label;
    public List<UISprite> starList = new List<UISprite> ();
    /// <summary>
    /// Shows the hero's exp within the current level as leftexp/maxexp; setExp writes it.
    /// </summary>
    public UILabel explabel;
    //exp
    public List<UIcommSlot> exp_slotList = new List<UIcommSlot> ();
    //starup
    public UILabel picslabel;
    /// <summary>
    /// Fill is owned soul items divided by the number needed for the next star, or 1 at five stars.
    /// </summary>
    public UISlider picsbar;
    //skill
    public List<UIcommSlot> skill_slotList = new List<UIcommSlot> ();
    /// <summary>
    /// After init this holds four slots laid out 2x2, and slot i matches heroitemstatus[i] and the
    /// i-th item of the current stage.
    /// </summary>
    public List<UIcommSlot> equip_slotList = new List<UIcommSlot> ();
    //info
    public List<UIcommSlot> info_slotList = new List<UIcommSlot> ();
    //scroller
    public List<UIScrollView> scrollList = new List<UIScrollView> ();

    //人物详情
    public UIcommSlot infoslot;
    /// <summary>
    /// Visible only while skill_point is zero.
    /// </summary>
    public UIMixButton skill_buybutton;
    public UILabel skillcount_label;
    /// <summary>
    /// Top of the soul-source window: the hero's soul item, its name and how many are owned.
    /// </summary>
    public UIcommSlot detailslot;

    //装备
    public GameObject equip_window;
    /// <summary>
    /// Composition popup, slid in by its TweenPosition in equipMergeClick.
    /// </summary>
    public GameObject equipmerge_window;
    /// <summary>
    /// Item popup filled by showTargetInfo; its first button calls a method chosen by name there.
    /// </summary>
    public UIcommSlot equip_info;
    /// <summary>
    /// Ingredient slots of the current recipe, positioned and counted by initMerge.
    /// </summary>
    public List<UIcommSlot> merge_sslot = new List<UIcommSlot> ();
    /// <summary>
    /// Target item of the composition; its bindsp holds the arrow sprite and its num holds the
    /// money cost.
    /// </summary>
    public UIcommSlot merge_mslot = new UIcommSlot ();
    /// <summary>
    /// Breadcrumb of items visited while drilling into recipes, indexed by focus_bannerid.
    /// </summary>
    public List<UIcommSlot> merge_topslot = new List<UIcommSlot> ();
    public UIMixButton merge_button;
    /// <summary>
    /// Marker moved under the breadcrumb slot that was set most recently.
    /// </summary>
    public UISprite top_col;
    /// <summary>
    /// Clicking it closes both equipment windows through equipClick.
    /// </summary>
    public UIcommSlot equip_box;
    public GameObject equip_merge_page;
    public GameObject equip_find_page;
    /// <summary>
    /// Dungeon rows on the find page, which lists where an item without a recipe drops.
    /// </summary>
    public List<UIcommSlot> equip_findslot = new List<UIcommSlot> ();

    //符文
    public List<UIcommSlot> fuwenslot = new List<UIcommSlot> ();
    //model
    public UIcommSlot model_slot;
    public RenderTexture model_sp;
    /// <summary>
    /// Tooltip moved next to the skill slot being pressed, and hidden on release.
    /// </summary>
    public UIcommSlot skill_tip;
    public UILabel fuwen_tiplabel;
    /// <summary>
    /// Index 0 is the stage-up hint and index 1 is the star-up hint; Awake hides both and
    /// init_heroinfo shows them when the action is possible.
    /// </summary>
    public List<UITexture> button_sp = new List<UITexture> ();
    /// <summary>
    /// Lock sprite, shown while the rune system is closed.
    /// </summary>
    public UISprite fuwenbutton_suo;
    /// <summary>
    /// One animation per skill slot, collected in slot order by init and played by
    /// upHeroSkill_effect.
    /// </summary>
    public List<UIAnimation> skill_sp = new List<UIAnimation> ();
    //bool
    private bool initflg;
    //exp
    private List<int> expitems = new List<int> ();
    /// <summary>
    /// EXP given by items 101 to 106, indexed by item id minus 101; item 103 gives 800.
    /// </summary>
    private List<int> explist = new List<int> { 60, 300, 800, 1500, 3000, 5000 };
    //skill
    private int skill_point;
    private int max_point;
    private int skill_time;
    private int skill_buytimes;
    //exp
    private bool exp_flg;
    /// <summary>
    /// Number of items counted during the current hold but not yet sent.
    /// </summary>
    private int exp_num;
    /// <summary>
    /// Exp slot index 0-5 of the current hold; the item id is 101 plus this.
    /// </summary>
    private int focus_expid;
    /// <summary>
    /// Time of the last counted tick in the current hold.
    /// </summary>
    private float exp_time;
    /// <summary>
    /// Interval between counted ticks. It shrinks by 0.01 each tick while above 0.1, so a long hold
    /// speeds up, and goes back to 0.3 after each send.
    /// </summary>
    private float release_time = 0.3f;
    //装备
    private int focus_itemid;
    /// <summary>
    /// Equipment slot index 0-3 of the clicked item, sent as itemindex when equipping.
    /// </summary>
    private int focus_itemidx;
    /// <summary>
    /// Item reopened in the popup by refreshMerge.
    /// </summary>
    private int target_id;
    /// <summary>
    /// Item whose recipe the merge page currently shows; equip_mergeClick composes it.
    /// </summary>
    private int focus_mergeid = -1;
    /// <summary>
    /// Depth of the current item in the breadcrumb; 0 is the item that opened the merge window.
    /// </summary>
    private int focus_bannerid;
    /// <summary>
    /// Whether owned money (item 2) covers the current recipe's money entry; initMerge sets it.
    /// </summary>
    private bool focus_moneyFlg;
    //升星
    private bool canupstar;
    //升级
    private int focus_id = -1;
    /// <summary>
    /// Set by setExp; exp slots are enabled only while it is true and they have items.
    /// </summary>
    private bool uplevel_flg;
    /// <summary>
    /// True at five stars or more; starUpClick then shows message 138.
    /// </summary>
    private bool fullstar;
    /// <summary>
    /// Tab page currently shown, hidden when another toggle takes over.
    /// </summary>
    private GameObject lastgo;
    /// <summary>
    /// Counter that lets init_model tell whether a newer load has started.
    /// </summary>
    private int model_loadid;

    /// <summary>
    /// Runs before Start: it registers the instance, hides both hint sprites and both equipment
    /// windows, and wires the box click and model drag. The slot lists are not expanded until init
    /// runs in Start.
    /// </summary>
    void Awake ()
    {
        instance = this;
        button_sp [0].gameObject.SetActive (false);
        button_sp [1].gameObject.SetActive (false);
        equip_box.onClick = equipClick;
        equip_find_page.SetActive (false);
        equip_window.SetActive(false);
        equipmerge_window.SetActive(false);
        model_slot.onDrag = model_drag;
    }

    /// <summary>
    /// Closes both equipment windows and puts them back at the origin, because the position tweens
    /// started in equipMergeClick move them.
    /// </summary>
    public void equipClick (int slotid, object dataid)
    {
        equip_window.SetActive(false);
        equip_window.transform.localPosition = Vector3.zero;
        equipmerge_window.SetActive(false); 
        equipmerge_window.transform.localPosition = Vector3.zero;
        UIGuide.instance.endTouch();
    }

    /// <summary>
    /// init must run before the screen is hidden, because setActive(false) deactivates this object.
    /// </summary>
    void Start ()
    {
        init();
        setActive(false);
    }

    /// <summary>
    /// Clones each template slot into a fixed set of slots. The equipment grid puts slot 3 at x =
    /// 70 + 96 = 166, y = 144 - 106 = 38. The exp grid puts slot 5 at x = 70, y = 120 - 2 * 126 =
    /// -132. Skill slot 2 sits at y = 126 - 192 = -66.
    /// </summary>
    void init ()
    {
        slotList[0].addStar (5, -4, false);
        infoslot.addStar (5, -2, true);
        for (int i = 0; i < 4; i++) {
            UIcommSlot temp = equip_slotList [0];
            if (i > 0) {
                // Clones are parented to the template's parent, so every slot shares one
                // container.
                temp = Instantiate (equip_slotList [0]) as UIcommSlot;
                equip_slotList.Add (temp);
            }
            temp.slotid = i;
            temp.transform.parent = equip_slotList [0].transform.parent;
            temp.transform.localPosition = new Vector3 (70 + 96 * (i % 2), 144 - i / 2 * 106, 0);
            temp.transform.localScale = Vector3.one;
            temp.onClick = equip_slotClick;
        }
        for (int i = 0; i < 6; i++) {
            UIcommSlot temp = exp_slotList [0];
            if (i > 0) {
                temp = Instantiate (exp_slotList [0]) as UIcommSlot;
                exp_slotList.Add (temp);
            }
            temp.slotid = i;
            temp.transform.parent = exp_slotList [0].transform.parent;
            temp.transform.localPosition = new Vector3 (-70 + 140 * (i % 2), 120 - i / 2 * 126, 0);
            temp.transform.localScale = Vector3.one;
            // Exp slots use onPress rather than onClick, because feeding runs while the slot is
            // held.
            temp.onPress = exp_slotClick;
        }
        for (int i = 0; i < 4; i++) {
            UIcommSlot temp = skill_slotList [0];
            if (i > 0) {
                temp = Instantiate (skill_slotList [0]) as UIcommSlot;
                skill_slotList.Add (temp);
            }
            // Takes the first UIAnimation among the children, inactive ones included.
            UIAnimation anis = temp.GetComponentsInChildren<UIAnimation> (true)[0];
            skill_sp.Add(anis);
            temp.slotid = i;
            temp.transform.parent = skill_slotList [0].transform.parent;
            temp.transform.localPosition = new Vector3 (-82, 126 - i * 96, 0);
            temp.transform.localScale = Vector3.one;
            temp.onPress = skill_slotClick;
            temp.buttonList [0].eventReceiver = gameObject;
            // The button calls its handler by name, so slot i reaches skill_buttonClick0 to
            // skill_buttonClick3; the loop count of 4 has to match those four methods.
            temp.buttonList [0].functionName0 = "skill_buttonClick" + i.ToString ();
        }

        // Only page 0 stays visible at start; page 3 is the soul-source window, not a tab.
        pageList [1].SetActive (false);
        pageList [2].SetActive (false);
        pageList [3].SetActive (false);
        pageList [4].SetActive (false);
    }

    /// <summary>
    /// Does nothing while the screen is hidden. Otherwise it shows the level-up text and, if a
    /// model is loaded, plays the attack clip followed by idle.
    /// </summary>
    public void heroUpLevel (int heroid, int level)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        ui_info_manager.instance.popHeroLevelUpText(heroid,level);
        if (obj != null) {
            // Uses the clip mapped from "da" when the model has it, and falls back to a clip named
            // "attack" otherwise.
            if (obj.animation [AnimationName.GetAnimationName ("da")] != null) {
                obj.animation.CrossFade (AnimationName.GetAnimationName ("da"));
            } else {
                obj.animation.CrossFade ("attack");
            }

            obj.animation.CrossFadeQueued (AnimationName.GetAnimationName ("idle"));
        }
    }

    public void setPage (int num)
    {
        // num indexes buttonList, so it ranges from 0 to 3.
        buttonList [num].value = true;
    }

    public void setSlotOneClick ()
    {
        // Acts as if the first hero slot were clicked, loading the hero stored in its dataID.
        onSlotClick (0, slotList [0].dataID);
    }

    public void model_drag (int slotid, object data)
    {
        // data is the drag delta. Only its x turns the model around the vertical axis, at -0.5
        // degrees per unit: dragging 20 units right turns it by -10 degrees.
        Vector2 info = (Vector2)data;
        // Clearing the click notification keeps a drag on the model from also counting as a click.
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
        if (obj != null) {
            float rotateSpeed = 1f;
            obj.transform.localRotation = Quaternion.Euler (0, -0.5f * info.x * rotateSpeed, 0) * obj.transform.localRotation;
        }
    }

    /// <summary>
    /// Changing a rune that is already equipped (its index, 0 or above) needs enough money first; an
    /// empty slot (-1) opens the rune window with no check.
    /// </summary>
    public void fuwen_slotClick (int slotid, object dataid)
    {
        UIGuide.instance.finishSub(sys_type.lvlupfuwen, 0);
        int itemid = (int)dataid;
        int money = ui_info_manager.instance.getItemNum(2);
        // Index 1 of the fuwen_lvlup_cost list is the money cost; money is item 2. setActive shows
        // the same value in fuwen_tiplabel.
        int cost = ConfigManager.common_dict["fuwen_lvlup_cost"][1];
        if (itemid >= 0 && money < cost)
        {
            UIMessage.instance.setText(118);
            return;
        }

        // UIFuwen receives the hero and the old rune index before it is shown; -1 means the slot
        // is empty.
        UIFuwen.instance.focus_heroid = focus_id;
        UIFuwen.instance.old_fuwenid = itemid;
        UIFuwen.instance.showFuwenLearn(true,true);
        UIGuide.instance.finishSub(sys_type.fuwen,3);
        UIGuide.instance.endTouch();
    }

    /// <summary>
    /// Reads the counts of items 101 to 106 into expitems, which Update later uses to cap a hold.
    /// Slots are enabled only when the count is nonzero and uplevel_flg is set, so setExp must run
    /// first, as it does in init_heroinfo.
    /// </summary>
    public void setExpInfo ()
    {
        expitems.Clear ();
        for (int i = 0; i < 6; i++) {
            int temp = ui_info_manager.instance.getItemNum (101 + i);
            expitems.Add (temp);
        }
        for (int i = 0; i < 6; i++) {
            UIcommSlot uc = exp_slotList [i];
            uc.setItemSprite (101 + i, true);
            uc.num.text = expitems [i].ToString ();
            uc.setSlotGray (expitems [i] != 0 && uplevel_flg);
            uc.setSlotEnable (expitems [i] != 0 && uplevel_flg);
            uc.label.text = "[00ff00]EXP[-]+" + explist [i].ToString ();
        }
    }

    /// <summary>
    /// Stores the server's skill point state and redraws the skill page. Any earlier timer is
    /// removed before a new one is added, so only one refresh is pending; when skill_time is
    /// positive, toGetSkillPoint runs after skill_time + 5.
    /// </summary>
    public void setSkillPoint (int num, int maxnum, int time, int buytimes)
    {
        skill_point = num;
        max_point = maxnum;
        skill_time = time;
        skill_buytimes = buytimes;
        //倒数
        ui_info_manager.instance.removeTimeListen (toGetSkillPoint);
        bool sysflg = ui_info_manager.instance.getSysOpen (sys_type.lvlskill, false);
        if (!sysflg) {
            // While the skill system is closed, the point count shows nothing.
            skillcount_label.text = string.Empty;
        } else {
            skillcount_label.text = ui_info_manager.instance.stringList [103] + ui_info_manager.COL_HONG + skill_point.ToString () + "[-]";
        }
        skill_buybutton.gameObject.SetActive (skill_point == 0);
        if (skill_time > 0) {
            ui_info_manager.instance.addTimeListen (toGetSkillPoint, skill_time + 5, true);
        }
        showSkill ();
    }

    public void toGetSkillPoint ()
    {
        Debuger.LogError ("toGetSkillPoint");
        // Request 4138 asks for energy type 0 of this role only, since isalltype is false.
        energy.energyinforeq req = new energy.energyinforeq ();
        req.roleid = GameInfo.id;
        req.energytype = 0;
        req.isalltype = false;
        Net.SendRequest(4138, GameInfo.id, req, GameInfo.serverid);
    }

    public void infowindow_closeClick ()
    {
        pageList [3].SetActive (false);
    }

    /// <summary>
    /// Opens the soul-source window (page 3) and fills it for the selected hero.
    /// </summary>
    public void addstarClick ()
    {
        pageList [3].SetActive (true);
        setDetailInfo ();
    }
    //获取详情碎片
    public void setDetailInfo ()
    {
        // Lists the dungeons that drop the hero's soul item, one row per dungeon id, and hides any
        // rows left over from a longer list.
        int itemid = ConfigManager.hero_dict [focus_id].soul;
        detailslot.setItemSprite (itemid, true);
        detailslot.label.text = ConfigManager.hero_dict [focus_id].name;
        List<int> ids = ui_info_manager.instance.getFubenByItemid (itemid);
        int haveitemnum = ui_info_manager.instance.getItemNum (itemid);
        detailslot.num.text = ui_info_manager.instance.stringList [38].Replace ("x", haveitemnum.ToString ());
        for (int i = 0; i < ids.Count; i++) {
            UIcommSlot temp = notifyObj (i, true, ids [i], info_slotList);
            // Rows are stacked 78 units apart, so row 2 sits at y = -156.
            temp.transform.localPosition = new Vector3 (0, -78 * i, 0);

            fuben.gfubeninfo gfinfo = ui_info_manager.instance.getFubenInfo (ids [i]);
            // A row counts as reachable when the dungeon has progress info or is the current elite
            // dungeon; other rows get a red note from stringList[106] and are disabled.
            bool hasflg = gfinfo != null || ids [i] == ui_info_manager.instance.focuselitefubenid;
            temp.dataID = ids [i];

            temp.onClick = goToEliteFuben;
            // Shows the runs left out of 3: with haspasstimes 1 the row reads (2/3).
            int maxcount = 3;
            if (gfinfo != null) {
                maxcount -= gfinfo.haspasstimes;
            }

            FUBEN_ALL III = ConfigManager.fuben_dict [ids [i]];
            temp.icon.spriteName = III.info.icon;
            // The elite chapter index is zero-based, so 1 is added for display.
            string cname = ui_info_manager.instance.stringList [107].Replace ("x", (ui_info_manager.instance.getEliteFubenChapterIdx (ids [i]) + 1).ToString ());
            string content = cname + " (x/3) ".Replace ("x", maxcount.ToString ())
                + (!hasflg ? "[ff0000]" + ui_info_manager.instance.stringList[106] + "[-]" : string.Empty) + "\n" + III.info.name;

            temp.num.text = "[361505]" + content + "[-]";
            temp.setSlotEnable (hasflg);
        }
        notifyObj (ids.Count, false, 0, info_slotList);
        scrollList[2].ResetPosition();
    }
    //进入精英副本
    public void goToEliteFuben (int slotid, object dataid)
    {
        // Returns without action when the elite dungeon system is closed. Otherwise it opens the
        // map on this dungeon with back_flg set to 1, and calls setHead(false).
        bool sysFlg = ui_info_manager.instance.getSysOpen(sys_type.elitefuben, true);
        if (!sysFlg)
        {
            return;
        }
        UIMap.instance.setActive(true);
        UIMap.instance.back_flg = 1;
		int fubenid = (int)dataid;
		int chapteridx = ui_info_manager.instance.getEliteFubenChapterIdx(fubenid);
        UIMap.instance.setTargetInfo(fubenid, chapteridx, true);
        UImain.instance.setHead(false);
    }
    //进入基本副本
    public void goToFuben(int slotid, object dataid)
    {
        // Same as goToEliteFuben but for normal dungeons, and without the system-open check.
        UIMap.instance.setActive(true);
        UIMap.instance.back_flg = 1;
		int fubenid = (int)dataid;
		int chapteridx = ui_info_manager.instance.getFubenChapterIdx (fubenid);
		UIMap.instance.setTargetInfo(fubenid, chapteridx, false);
		UImain.instance.setHead(false);
    }
    //升星
    public void starUpClick ()
    {
        // No request is sent before a hero is chosen or once the hero has five stars. canupstar
        // comes from the last init_heroinfo; if it is false, message 100 is shown.
        if (focus_id == -1) {
            return;
        }
        if (fullstar) {
            UIMessage.instance.setText (138);
            return;
        }
        if (canupstar) {
            hero.upherostarreq req = new hero.upherostarreq ();
            req.roleid = GameInfo.id;
            req.herotype = focus_id;
            Net.SendRequest(4116, GameInfo.id, req, GameInfo.serverid);
            UIGuide.instance.finishSub(sys_type.lvlstar, 0);
            UIGuide.instance.endGuide(sys_type.lvlstar);
        } else {
            UIMessage.instance.setText (100);
        }
    }
    //晋升
    public void levelUpClick ()
    {
        // Stage-up needs every equipment flag of the current stage to be true (else message 115)
        // and herostage to be below the number of stage entries for this hero (else message 117).
        // It then sends request 4115.
        hero.heroinfo serverinof = ui_info_manager.instance.hero_InfoList [focus_id].server;
        foreach (bool temp in serverinof.heroitemstatus) { 
            if (temp == false) {
                UIMessage.instance.setText (115);
                return;
            }
        }
        if (!(serverinof.herostage < ConfigManager.herostage_dict [focus_id].Count)) {
            UIMessage.instance.setText (117);
            return;
        }
        hero.upherostagereq req = new hero.upherostagereq ();
        req.roleid = GameInfo.id;
        req.herotype = focus_id;
        Net.SendRequest(4115, GameInfo.id, req, GameInfo.serverid);
        UIGuide.instance.finishSub(sys_type.stage, 0);
        UIGuide.instance.endGuide(sys_type.stage);
    }
    //升级技能
    public void skill_buttonClick0 ()
    {
        // The four wrappers exist because the skill buttons call handlers by name with no
        // argument; each passes its slot index.
        upskillCmd (0);
    }

    public void skill_buttonClick1 ()
    {
        upskillCmd (1);
    }

    public void skill_buttonClick2 ()
    {
        upskillCmd (2);
    }

    public void skill_buttonClick3 ()
    {
        upskillCmd (3);
    }

    private void upskillCmd (int idx)
    {
        // Without a skill point, message 105 is shown and nothing else happens.
        if (skill_point == 0) {
            UIMessage.instance.setText (105);
            return;
        }
        // The guide steps are closed before the level and cost checks, so they close even when the
        // upgrade is then refused.
        UIGuide.instance.finishSub(sys_type.lvlskill, 3);
        UIGuide.instance.endGuide(sys_type.lvlskill);
        List<int> costs = ConfigManager.common_dict ["skillup_cost"];
        hero_info targetinfo = ui_info_manager.instance.hero_InfoList [focus_id];
        List<int> reduce = ConfigManager.common_dict ["skilllevel_reduce"];
        // Cost index = server skill level + skilllevel_reduce[idx] - 1. With level 3 and reduce 0
        // the cost is costs[2]. An effective level of 0 returns without a message. showSkill uses
        // the same index for the cost label.
        int level = targetinfo.server.heroskilllevel [idx] + reduce [idx];
        if (level != 0) {
            int cost = costs [level - 1];
            int num = ui_info_manager.instance.getItemNum (2);
            if (cost > num) {
                UIMessage.instance.setText (118);
                return;
            }
        } else {
            return;
        }
        hero.upheroskillreq req = new hero.upheroskillreq ();
        req.roleid = GameInfo.id;
        req.heroskillindex = idx;
        req.herotype = focus_id;
        // Request 4117 carries the hero and the skill index; money is checked here only against
        // item 2.
        Net.SendRequest(4117, GameInfo.id, req, GameInfo.serverid);
    }

    public void upHeroSkill_effect(int idx)
    {
        skill_sp[idx].Play(0.06f, 0f, 0);
    }

    /// <summary>
    /// Pressing a skill slot shows its tooltip, and releasing hides it.
    /// </summary>
    void skill_slotClick (int slotid, bool flg)
    {
        if (flg) {
            // The tooltip steps 92 units per slot, while the slots themselves are 96 apart.
            skill_tip.transform.localPosition = new Vector3 (64, 144 - slotid * 92, 0);
            hero_info targetinfo = ui_info_manager.instance.hero_InfoList [focus_id];
            int level = targetinfo.server.heroskilllevel [slotid];
            int skilltype = targetinfo.info.skill [slotid];
            SkillConfig config = SkillConfigManager.GetSkillConfig (skilltype);
            // An unlearned skill (level 0) is described with its level-1 values.
            if (level == 0) {
                level = 1;
            }
            string ss = config.info;

            // Each modifier, in order, replaces the next "@" in the description with its absolute
            // value at this level, rounded to a whole number. "Deals @ damage" with -120.4 becomes
            // "Deals 120 damage". Modifiers left over after the last "@" change nothing.
            foreach(var temp in config.modifiers){
                float num = Mathf.Abs(CombatReflection.Reflect(temp, level).value);
                int ix= ss.IndexOf("@");
                if(ix!=-1){
                    ss = ss.Substring(0,ix) + num.ToString("f0")+ss.Substring(ix+1,ss.Length-ix-1);
                }
            }
            skill_tip.label.text = ss;
        }
        skill_tip.gameObject.SetActive (flg);
    }

    /// <summary>
    /// Starts or ends a hold on exp slot slotid. Releasing clears exp_flg, and Update then sends
    /// what was counted.
    /// </summary>
    void exp_slotClick (int slotid, bool flg)
    {
        if (flg) {
            focus_expid = slotid;
        }
        exp_flg = flg;
        if (exp_flg) {
            exp_num = 0;
            // Backdating by 0.33, which is more than the starting interval of 0.3, makes the first
            // item count on the next Update.
            exp_time = Time.time - 0.33f;
        }
    }

    /// <summary>
    /// When no slot is held, any counted uses go out as one use-item request (4143) for item 101 +
    /// focus_expid on the selected hero. While a slot is held, one more item is counted every
    /// release_time, up to the number owned. Each tick previews the resulting level through setExp.
    /// </summary>
    void Update ()
    {
        if (!exp_flg) {
            if (exp_num > 0) {
                itempackage.useitemreq req = new itempackage.useitemreq ();
                req.roleid = GameInfo.id;
                itempackage.giteminfo item = new itempackage.giteminfo ();
                item.itemid = 101 + focus_expid;
                item.itemcount = exp_num;
                req.item = item;
                req.target = focus_id;
                Net.SendRequest(4143, GameInfo.id, req, GameInfo.serverid);
                // Resetting the count right after sending keeps the next frame from sending again.
                exp_num = 0;
                release_time = 0.3f;
            }
            return;
        }

        float time = Time.time;
        if (time - exp_time > release_time) {
            if (release_time > 0.1f) {
                release_time -= 0.01f;
            }
            exp_time = time;
            exp_num++;
            // The count never passes the owned amount; the label shows what is left.
            if (exp_num >= expitems [focus_expid]) {
                exp_num = expitems [focus_expid];
            }			
            int num = expitems [focus_expid] - exp_num;
            exp_slotList [focus_expid].num.text = num.ToString ();
            hero_info targetinfo = ui_info_manager.instance.hero_InfoList [focus_id];
            int targetexp = targetinfo.server.heroexp;
            // The preview adds the counted items to the server exp without waiting for a reply.
            // Holding slot 2 (800 exp each) for 3 ticks previews heroexp + 2400.
            targetexp += exp_num * explist [focus_expid];
            setExp (targetexp);
            // setExp refreshes uplevel_flg, so a slot is disabled once the preview hits the player
            // level cap or the items run out.
            exp_slotList [focus_expid].setSlotGray (num != 0 && uplevel_flg);
            exp_slotList [focus_expid].setSlotEnable (num != 0 && uplevel_flg);
            if (num == 0) {
                // Running out ends the hold, so the next Update sends the request without waiting
                // for a release.
                exp_flg = false;
            }
        }
    }

    /// <summary>
    /// Fills the item popup for the item in slot focus_itemidx and rewires its button by state. An
    /// item already equipped gives a close button. An owned item usable at the hero's level gives
    /// an equip button and the only true return. An owned item above the level gives a notice. An
    /// item not owned gives the composition view, labelled 114 if getItemMerge is true and 124 if
    /// not.
    /// </summary>
    public bool showTargetInfo (int itemid)
    {
        hero_info targetinfo = ui_info_manager.instance.hero_InfoList [focus_id];
        bool hasMerge = ui_info_manager.instance.getItemMerge (itemid);
        bool itemcanuse = ui_info_manager.instance.getItemEquip (itemid, targetinfo.level);
        bool haveit = ui_info_manager.instance.getItemNum (itemid) > 0;
        bool hasequipflg = targetinfo.server.heroitemstatus [focus_itemidx];
        veldarex.ITEM item = ConfigManager.item_dict [itemid];
        equip_info.setItemSprite (itemid, true);
        equip_info.label.text = item.name;
        int total = ui_info_manager.instance.getItemNum (itemid);
        equip_info.num.text = ui_info_manager.instance.stringList [38].Replace("x",total.ToString ());
        equip_info.bindlabel.text = item.info + "\n" + ui_info_manager.instance.getEquipInfo (itemid);
        equip_info.buttonList [0].mlabel.text = ui_info_manager.instance.stringList [6];
        if (hasequipflg) {
            equip_info.uplabel.text = ui_info_manager.instance.stringList [128];
            // These names must match public methods of this class, because the button calls them
            // by name.
            equip_info.buttonList [0].functionName0 = "equipWindowClick";
            equip_info.buttonList [0].mlabel.text = ui_info_manager.instance.stringList [6];
        } else {
            if (haveit) {
                if (itemcanuse) {
                    equip_info.buttonList [0].functionName0 = "equipCanClick";
                    equip_info.uplabel.text = ui_info_manager.instance.stringList [126];
                    return true;
                } else {
                    equip_info.buttonList [0].functionName0 = "equipNotClick";
                    equip_info.buttonList [0].mlabel.text = ui_info_manager.instance.stringList [113];
                }
            } else if (hasMerge) {
                equip_info.buttonList [0].functionName0 = "equipMergeClick";
                equip_info.buttonList [0].mlabel.text = ui_info_manager.instance.stringList [114];
            } else {
                equip_info.buttonList [0].functionName0 = "equipMergeClick";
                equip_info.buttonList [0].mlabel.text = ui_info_manager.instance.stringList [124];
            }
            // The level line shows "usable" text or, when the hero's level is too low, the item's
            // required level.
            if (itemcanuse) {
                equip_info.uplabel.text = ui_info_manager.instance.stringList [126];
            } else {
                equip_info.uplabel.text = ui_info_manager.instance.stringList [127].Replace("x",item.level.ToString ());
            }
        }
        return false;
    }

    /// <summary>
    /// dataID of an equipment slot is the item id set by showEquip, and slotid is its 0-3 index.
    /// </summary>
    void equip_slotClick (int slotid, object dataid)
    {
        int itemid = (int)dataid;
        focus_itemid = itemid;
        target_id = itemid;
        focus_itemidx = slotid;
        bool flg = showTargetInfo (itemid);
        equip_window.SetActive(true);
        UIGuide.instance.endTouch();
        // The equip guide only advances when the item can be equipped at once.
        if(flg){
            UIGuide.instance.finishSub(sys_type.equip,2);
            UIGuide.instance.setTouchPos(sys_type.equip,3,new Vector3(16,-220,0));
        }
    }

    public void equipWindowClick ()
    {
        equip_window.SetActive (false);
    }

    public void equipNotClick ()
    {
        UIMessage.instance.setText (120);
    }

    /// <summary>
    /// Sends request 4114 to equip the focused slot, then closes the windows.
    /// </summary>
    public void equipCanClick ()
    {
        hero.activeheroitemreq req = new hero.activeheroitemreq ();
        req.roleid = GameInfo.id;
        req.bactive = true;
        req.herotype = focus_id;
        req.itemindex = focus_itemidx;
        Net.SendRequest(4114, GameInfo.id, req, GameInfo.serverid);
        equipClick (0, 0);
        UIGuide.instance.finishSub(sys_type.equip,3);
        // Places the next guide touch in a UI 640 units high. With a 1136x640 screen the scale is
        // 1, the UI is 1136 wide, and x = -(568 - 70) = -498.
        float scale = Screen.height / 640f;
        UIGuide.instance.setTouchPos(sys_type.equip,4,new Vector3(-(Screen.width / scale * 0.5f - 70),256,0));
    }

    /// <summary>
    /// Opens composition for the clicked item, which becomes breadcrumb 0, and replays both window
    /// tweens from their start.
    /// </summary>
    public void equipMergeClick ()
    {
        focus_bannerid = 0;
        addBanner (focus_bannerid, focus_itemid, true);

        initMerge (focus_itemid);
        equipmerge_window.SetActive (true);
        equipmerge_window.GetComponent<TweenPosition>().ResetToBeginning();
        equipmerge_window.GetComponent<TweenPosition>().PlayForward();
        equip_window.GetComponent<TweenPosition>().ResetToBeginning();
        equip_window.GetComponent<TweenPosition>().PlayForward();
    }

    /// <summary>
    /// Shows the recipe of item sid when one exists, and otherwise switches to the list of dungeons
    /// that drop it. Each entry with item id 2 sets the money cost. Every other entry gets an
    /// ingredient slot that can be clicked to open its own recipe.
    /// </summary>
    public void initMerge (int sid)
    {
        focus_mergeid = sid;
        merge_mslot.setItemSprite (focus_mergeid, true);
        // Stays 0 when the recipe has no money entry, so focus_moneyFlg is then true.
        int moneytrans = 0;
        //if needed merge
        if (ConfigManager.composition_dict.ContainsKey(sid)) {
            equip_find_page.SetActive (false);
            equip_merge_page.SetActive (true);
            List<veldarex.COMPOSITION.iteminfo> cpinfo = ConfigManager.composition_dict [sid].items;
            string sprename = string.Empty;
            // The arrow sprite is chosen by the number of recipe entries, money entry included;
            // counts other than 2 to 5 leave it empty.
            if (cpinfo.Count == 5) {
                sprename = "z4";
            } else if (cpinfo.Count == 4) {
                sprename = "z3";
            } else if (cpinfo.Count == 3) {
                sprename = "z2";
            } else if (cpinfo.Count == 2) {
                sprename = "jiantou";
            }
            merge_mslot.bindsp.spriteName = sprename;
            merge_mslot.bindsp.MakePixelPerfect ();
            int slotcount = 0;
            foreach (veldarex.COMPOSITION.iteminfo temp in cpinfo) {
                if (temp.itemid == 2) {
                    moneytrans = temp.itemcount;
                  
                } else {
                    UIcommSlot uic = notifyObj (slotcount, true, temp.itemid, merge_sslot);
                    uic.setItemSprite (temp.itemid, true);
                    // Offsets center the ingredients when one entry is money. With 5 entries the
                    // four slots sit at -108, -36, 36, 108; with 2 entries the one slot sits at 0.
                    if (cpinfo.Count == 5) {
                        uic.transform.localPosition = new Vector3 (-108 + slotcount * 72, -64, 0);
                    } else if (cpinfo.Count == 4) {
                        uic.transform.localPosition = new Vector3 (-72 + slotcount * 72, -64, 0);
                    } else if (cpinfo.Count == 3) {
                        uic.transform.localPosition = new Vector3 (-36 + slotcount * 72, -64, 0);
                    } else if (cpinfo.Count == 2) {
                        uic.transform.localPosition = new Vector3 (0, -64, 0);
                    }
                    uic.dataID = temp.itemid;
                    uic.onClick = mergeItem_Click;
                    int havecount = ui_info_manager.instance.getItemNum (temp.itemid);
                    string color = "[8c2100]";
                    // The owned count turns red when short, giving for example
                    // "[8c2100][ff0000]2[-] / 5[-]".
                    if (havecount < temp.itemcount) {
                        color += "[ff0000]" + havecount.ToString () + "[-] / ";
                    } else {
                        color += havecount.ToString ()+" / ";
                    }
                    color += temp.itemcount.ToString () + "[-]";
                    uic.num.text = color;
                    slotcount++;
                }
            }
            // Hides ingredient slots left over from a longer recipe.
            notifyObj (slotcount, false, 0, merge_sslot);
            focus_moneyFlg = moneytrans <= ui_info_manager.instance.getItemNum (2);	
            if (focus_moneyFlg) {
                merge_mslot.num.text = ui_info_manager.instance.stringList [121] + moneytrans.ToString();
            } else {
                merge_mslot.num.text = ui_info_manager.instance.stringList [121] + "[cc0000]" + moneytrans.ToString () + "[-]";
            }          
            merge_mslot.label.text = ConfigManager.item_dict [sid].name;
            merge_button.mlabel.text = ui_info_manager.instance.stringList [123];
            // The page's button now composes; changeToFind rewires it to go back.
            merge_button.functionName0 = "equip_mergeClick";
        } else {
            changeToFind (sid);
        }
    }

    /// <summary>
    /// Moves one level deeper in the breadcrumb and shows the clicked ingredient's recipe or,
    /// without one, its dungeon sources.
    /// </summary>
    public void mergeItem_Click (int slotid, object dataid)
    {
        int id = (int)dataid;
        if (ConfigManager.composition_dict
            .ContainsKey(id)) {
            focus_bannerid++;
            addBanner (focus_bannerid, id, true);
            initMerge (id);
        } else {
            focus_bannerid++;
            addBanner (focus_bannerid, id, true);
            changeToFind (id);
        }
    }

    /// <summary>
    /// Redraws the equipment slots, the merge page and the item popup. It does nothing while the
    /// screen is hidden or focus_itemid is -1.
    /// </summary>
    public void refreshMerge ()
    {
        if(!gameObject.activeSelf)
        {
            return;
        }
        if (focus_itemid == -1) {
            return;
        }
        showEquip ();
        initMerge (focus_itemid);
        showTargetInfo (target_id);
    }

    /// <summary>
    /// Jumps back to breadcrumb slotid; addBanner hides every later crumb.
    /// </summary>
    public void topItem_Click (int slotid, object dataid)
    {
        int id = (int)dataid;
        focus_bannerid = slotid;
        addBanner (focus_bannerid, id, true);
        initMerge (id);
    }

    /// <summary>
    /// Shows crumb slotid with itemid and hides all crumbs after it, so the trail ends at this
    /// item. Crumbs are 80 units apart from x = -126, so crumb 2 sits at 34. Crumbs after the first
    /// have their bindsp enabled.
    /// </summary>
    public void addBanner (int slotid, int itemid, bool active)
    {
        UIcommSlot gobj = notifyObj (slotid, active, itemid, merge_topslot);
        if (slotid > 0) {
            gobj.bindsp.enabled = true;
        }		
        if (active) {
            gobj.setItemSprite (itemid, true);
            notifyObj (slotid + 1, false, 0, merge_topslot);
        }
        gobj.transform.localPosition = new Vector3 (-126 + slotid * 80, 199, 0);
        top_col.transform.localPosition = new Vector3 (-126 + slotid * 80, 190, 0);
        gobj.dataID = itemid;
        gobj.onClick = topItem_Click;
    }

    /// <summary>
    /// Lists the dungeons that drop item sid, and turns the page button into a back button.
    /// </summary>
    public void changeToFind (int sid)
    {
        equip_find_page.SetActive (true);
        equip_merge_page.SetActive (false);
        merge_mslot.label.text = ConfigManager.item_dict [sid].name;
        List<int> infos = ui_info_manager.instance.getFubenByItemid (sid);
		for (int i = 0; i < infos.Count; i++) {
			UIcommSlot temp = notifyObj (i, true, infos [i], equip_findslot);
			temp.transform.localPosition = new Vector3 (0, 0 - 78 * i, 0);            
			fuben.gfubeninfo gfinfo = ui_info_manager.instance.getFubenInfo(infos[i]);
			FUBEN_ALL III = ConfigManager.fuben_dict[infos[i]];
			int chapteridx = ui_info_manager.instance.getFubenChapterIdx(infos[i]);
			// Besides progress info, the current elite and current normal dungeon also count as
			// reachable here.
			bool hasflg = gfinfo != null ||infos[i]==ui_info_manager.instance.focuselitefubenid ||infos[i]== ui_info_manager.instance.focusfubenid;
            string chaptername = string.Empty;
            string content = string.Empty;
            // A chapter index of -1 sends the row to the elite handler and shows runs left out of
            // 3 with the elite chapter number plus one. Other rows go to goToFuben and show
            // chapteridx as it is.
            if(chapteridx == -1)
            {
                temp.onClick = goToEliteFuben;
                int maxcount = 3;
                if (gfinfo != null)
                {
                    maxcount -= gfinfo.haspasstimes;
                }
                chaptername = ui_info_manager.instance.stringList[107].Replace("x", (ui_info_manager.instance.getEliteFubenChapterIdx(infos[i]) + 1).ToString());
                content = chaptername + " (x/3) ".Replace("x", maxcount.ToString())
                    + (!hasflg ? "[ff0000]" + ui_info_manager.instance.stringList[106] + "[-]" : string.Empty) + "\n" + III.info.name;
            }
            else
            {
                temp.onClick = goToFuben;
                chaptername = ui_info_manager.instance.stringList[89].Replace("x", chapteridx.ToString());
                content = chaptername
                    + (!hasflg ? "[ff0000]" + ui_info_manager.instance.stringList[106] + "[-]" : string.Empty) + "\n" + III.info.name;

            }
			temp.dataID = infos [i];		
			temp.icon.spriteName = III.info.icon;
            temp.num.text = "[361505]" + content + "[-]";
			temp.setSlotEnable (hasflg);
		}
		notifyObj (infos.Count, false, 0, equip_findslot);
        // The scroll reset runs through a 0.1 timer instead of at once.
        ui_info_manager.instance.addTimeListen(scrollReset, 0.1f);
        merge_button.mlabel.text = ui_info_manager.instance.stringList [125];
        merge_button.functionName0 = "equip_backClick";
    }

    public void scrollReset()
    {
        scrollList[3].ResetPosition();
    }

    /// <summary>
    /// At breadcrumb 0 this closes both windows; deeper, it reopens the previous crumb's item.
    /// </summary>
    public void equip_backClick ()
    {
        if (focus_bannerid == 0) {
            equipClick (0, 0);
        } else {
            topItem_Click (focus_bannerid - 1, merge_topslot [focus_bannerid - 1].dataID);
        }
    }

    public void equip_mergeClick ()
    {
        // Message 122 is shown when getItemMerge reports false. Otherwise money must cover the
        // recipe (else message 118), and request 4146 composes one focused item.
        bool mergeFlg = ui_info_manager.instance.getItemMerge (focus_mergeid);
        if (!mergeFlg) {
            UIMessage.instance.setText (122);
        } else {
            if (!focus_moneyFlg) {
                UIMessage.instance.setText (118);
                return;
            }
            itempackage.compositionreq req = new itempackage.compositionreq ();
            req.roleid = GameInfo.id;
            req.count = 1;
            req.itemid = focus_mergeid;
            Net.SendRequest(4146, GameInfo.id, req, GameInfo.serverid);
        }
    }

    /// <summary>
    /// skill_buytimes indexes buy_skill_cost, so purchases stop once it reaches the list length.
    /// The dialog puts this purchase's cost in place of x and the first buy_skill_evenpoint value
    /// in place of y, and runs buyskillclick on OK.
    /// </summary>
    public void page3_buyClick ()
    {
        List<int> costs = ConfigManager.common_dict ["buy_skill_cost"];
        int ebcost = ConfigManager.common_dict ["buy_skill_evenpoint"] [0];
        if (skill_buytimes >= costs.Count) {
            UIMessage.instance.setText (181);
            return;
        }
        UIClickBox.instance.setText (ui_info_manager.instance.stringList [182].Replace ("x", costs [skill_buytimes].ToString ()).Replace ("y", ebcost.ToString ()));
        UIClickBox.instance.onOKClick = buyskillclick;
    }

    /// <summary>
    /// When item 1 is below this purchase's cost, the dialog turns into a payment prompt and sends
    /// no request.
    /// </summary>
    public void buyskillclick ()
    {
        List<int> costs = ConfigManager.common_dict ["buy_skill_cost"];
        int havenum = ui_info_manager.instance.getItemNum (1);
        if (havenum < costs [skill_buytimes]) {
            UIClickBox.instance.onOKClick = ui_info_manager.instance.clickToPay;
            UIClickBox.instance.setText (ui_info_manager.instance.stringList [190]);
            return;
        }
        // Request 4167 uses operatetype 0 to buy.
        energy.buyenergyreq req = new energy.buyenergyreq ();
        req.roleid = GameInfo.id;
        req.operatetype = 0;
        Net.SendRequest(4167, GameInfo.id, req, GameInfo.serverid);
    }

    private void onSlotClick (int slotid, object dataid)
    {
        // dataID of a hero slot is the herotype set in initHeroEnable.
        init_heroinfo ((int)dataid);
    }

    /// <summary>
    /// Showing selects the first tab, hides the skill tooltip and calls setHead(false). It also
    /// shows the rune cost and enables the rune tab only while the rune system is open, tinting it
    /// mid-gray (128/255) otherwise. Hiding ends every guide this screen drives.
    /// </summary>
    public void setActive (bool flg)
    {
        gameObject.SetActive (flg);
        ui_info_manager.instance.windowNotify(gameObject, flg);
        if (flg) {
            buttonList [0].value = true;
            skill_tip.gameObject.SetActive (false);
            UImain.instance.setHead (!flg);
            int fuwenCost = ConfigManager.common_dict["fuwen_lvlup_cost"][1];
            fuwen_tiplabel.text = ui_info_manager.instance.stringList[92] + ui_info_manager.COL_HONG + fuwenCost.ToString() + "[-]";

            bool fuwensys = ui_info_manager.instance.getSysOpen(sys_type.fuwen, false);
            buttonList[3].enabled = fuwensys;
            fuwenbutton_suo.enabled = !fuwensys;
            buttonList[3].GetComponent<UISprite>().color = fuwensys ? Color.white : new Color(128f / 255f, 128f / 255f, 128f / 255f);
        } else {
            UIGuide.instance.endGuide (sys_type.equip);
            UIGuide.instance.endGuide (sys_type.stage);
            UIGuide.instance.endGuide(sys_type.fuwen);
            UIGuide.instance.endGuide(sys_type.lvlstar);
            UIGuide.instance.endGuide(sys_type.lvlskill);
            UIGuide.instance.endGuide(sys_type.lvlupfuwen);
        }
    }

    public void activeOff ()
    {
        // Closes this screen and returns to the hero list.
        setActive (false);
        UIHeros.instance.setActive (true);
        UImain.instance.setHead (false);
    }

    /// <summary>
    /// Redraws the hero row in the order from getSortHeroInfo. Each slot shows star, level,
    /// portrait and stage color, with a highlight when checkHeroCanDo is true. Slots beyond the
    /// hero count are hidden, and force also resets the scroll.
    /// </summary>
    public void initHeroEnable (bool force)
    {
        int ss = 0;
        List<hero_info> sortinfo = ui_info_manager.instance.getSortHeroInfo ();
        foreach (hero_info temp in sortinfo) {
            UIcommSlot uic = notifyObj (ss, true, temp.server.herotype, slotList);
            uic.transform.localPosition = new Vector3 (0 + 90 * ss, 0, 0);  
            uic.onClick = onSlotClick;
            uic.setStarNum (temp.server.herostar);
            int level = temp.level;
            uic.num.text = level.ToString ();
            uic.setHeroSprite (temp.server.herotype);
            uic.setHeroCol (temp.server.herostage);
            bool can = UIHeros.instance.checkHeroCanDo (temp);
            uic.highLight.enabled = can;
            ss++;
        }
        notifyObj (ss, false, 0, slotList);
        if (force) {
            scrollList [0].ResetPosition ();
        }
    }

    /// <summary>
    /// Turns total exp into a level and its progress. uplevel_flg is true while that level is at
    /// most the player's level. It turns false when the level equals the player's level and leftexp
    /// equals maxexp. The shown level is capped at the player's level: at player level 20, exp
    /// worth level 22 shows 20 with uplevel_flg false.
    /// </summary>
    void setExp (int exp)
    {
        int level = ui_info_manager.instance.getHeroLevel (exp);
        int maxexp = ui_info_manager.instance.getHeroMaxExp (level);
        int leftexp = ui_info_manager.instance.getHeroLeftExp (exp);
        uplevel_flg = level <= ui_info_manager.instance.base_info.level;
        if ( (maxexp==leftexp) && level==ui_info_manager.instance.base_info.level ) {
            uplevel_flg = false;
        }
        level = Mathf.Min (level, ui_info_manager.instance.base_info.level);
        infoslot.num.text = ui_info_manager.instance.stringList[14] + ui_info_manager.COL_HONG + level.ToString () + "[-]";
        explabel.text = ui_info_manager.instance.stringList[16] + ui_info_manager.COL_HONG + leftexp.ToString () + "/" + maxexp.ToString () + "[-]";
    }

    public void refreshHero ()
    {
        if(!gameObject.activeSelf)
        {
            return;
        }
        // Does nothing while hidden; otherwise it redraws the selected hero and the row without
        // moving the scroll.
        init_heroinfo (focus_id);
        initHeroEnable (false);
    }

    public void backHero ()
    {
        // Reopens the screen with the row scrolled back and the merge view refreshed.
        setActive (true);
        init_heroinfo (focus_id);
        initHeroEnable (true);
        refreshMerge ();
    }

    public void showSkill ()
    {
        // Skipped while hidden, so setSkillPoint can call it at any time.
        if (!gameObject.activeSelf) {
            return;
        }
        hero_info targetinfo = ui_info_manager.instance.hero_InfoList [focus_id];
        bool flg = ui_info_manager.instance.getSysOpen (sys_type.lvlskill, false);
        List<int> reduce = ConfigManager.common_dict ["skilllevel_reduce"];
        if (!flg) {
            skillcount_label.text = string.Empty;
        } else {
            skillcount_label.text = ui_info_manager.instance.stringList [103] + ui_info_manager.COL_HONG + skill_point.ToString () + "[-]";          
        }		
        // One pass per server skill level entry, indexing skill_slotList, which init fills with
        // four slots.
        for (int i = 0; i < targetinfo.server.heroskilllevel.Count; i++) {
            int level = targetinfo.server.heroskilllevel [i];
            // An unlearned skill (level 0) gets a gray icon, a hidden upgrade button, a cost of
            // "0" and text 104.
            bool hasflg = !(level == 0);
            int skilltype = targetinfo.info.skill [i];
            SkillConfig config = SkillConfigManager.GetSkillConfig (skilltype);
            skill_slotList [i].label.text = config.name;
            skill_slotList [i].icon.spriteName = config.icon;
            ui_info_manager.instance.setGray (skill_slotList [i].icon, !hasflg);
            List<int> costs = ConfigManager.common_dict ["skillup_cost"];
            skill_slotList [i].buttonList [0].setActive (!hasflg ? false : flg);
            // The button can be used while the level is below hero level minus
            // skilllevel_reduce[i] and a point remains; with hero level 30, reduce 0 and level 29,
            // it stays usable.
            skill_slotList [i].buttonList [0].setEnabled (level < targetinfo.level-reduce[i] && skill_point > 0,false);
            if (level != 0) {
                // Same cost index as upskillCmd: level 4 with reduce 0 shows costs[3].
                skill_slotList [i].num.text = costs [level+reduce[i] - 1].ToString ();
            } else {
                skill_slotList [i].num.text = "0";
            }

            if (hasflg) {
                skill_slotList [i].bindlabel.text = "Lv." + level.ToString ();
            } else {
                skill_slotList [i].bindlabel.text = ui_info_manager.instance.stringList [104];
            }
        }
    }

    /// <summary>
    /// One slot per entry of fuwen_slot_openlevel, placed like the skill slots. Equipped runes fill
    /// the slots in the order they appear in heroruneinfos, not by runeindex. Later slots are
    /// either open (dataID -1, clickable) or locked with the needed hero level.
    /// </summary>
    public void showFuwen ()
    {
        //fuwen
        hero_info targetinfo = ui_info_manager.instance.hero_InfoList [focus_id];
        List<int> opens = ConfigManager.common_dict ["fuwen_slot_openlevel"];
        List<hero.gheroruneinfo> ghris = new List<hero.gheroruneinfo> ();
        foreach (hero.gheroruneinfo temp in targetinfo.server.heroruneinfos) {
            if (temp.bequiped) {
                ghris.Add (temp);
            }
        }
        for (int i = 0; i < opens.Count; i++) {
            UIcommSlot fre = notifyObj (i, true, i, fuwenslot);		
            fre.transform.localPosition = new Vector3 (-82, 126 - i * 96, 0);
        }
        // Hides rune slots beyond the configured count.
        notifyObj (opens.Count, false, opens.Count, fuwenslot);		
        for (int i = 0; i < fuwenslot.Count; i++) {
            if (i < ghris.Count) {
                int idx = ghris [i].runeindex;
                int level = ghris [i].runelevel;
                // A rune level below 1 is shown as 1, so attrs[level - 1] stays at index 0 or
                // above.
                if(level <1)
                {
                    level = 1;
                }
                // runeindex selects the rune type from the hero's rune list, and the same index is
                // passed to fuwen_slotClick through dataID.
                FUWEN fre = ConfigManager.fuwen_dict [targetinfo.info.fuwen [idx]];
                fuwenslot [i].dataID = idx;
                fuwenslot [i].icon.enabled = true;
                fuwenslot [i].icon.spriteName = fre.icon;
                fuwenslot [i].label.text = fre.name + " Lv." + level;
                int val = fre.attrs[level-1].value;                

                fuwenslot [i].bindlabel.text = "[8c2100]"+ fre.info.Replace("x", val.ToString())+"[-]";
                fuwenslot [i].onClick = fuwen_slotClick;
            } else {
                // A slot opens once the hero's level reaches its open level; with opens[i] 20,
                // level 20 opens it.
                bool activeflg = opens [i] <= targetinfo.level;
                fuwenslot [i].icon.enabled = false;
                fuwenslot [i].label.text = string.Empty;
                fuwenslot [i].dataID = -1;
                if (activeflg) {
                    fuwenslot [i].bindlabel.text = "[0da76f]" + ui_info_manager.instance.stringList [132] + "[-]";
                    fuwenslot [i].onClick = fuwen_slotClick;
                } else {
                    // Removing the handler keeps a click on a locked slot from opening the rune
                    // window.
                    fuwenslot [i].onClick -= fuwen_slotClick;
                    fuwenslot [i].bindlabel.text = "[8c2100]"+ui_info_manager.instance.stringList [131].Replace ("x", opens [i].ToString ())+"[-]";
                }
            }
        }
    }

    //show hero info
    public void init_heroinfo (int tid)
    {
        // The model only reloads when the hero changes or none is loaded. focus_id is assigned
        // right after this comparison and before any page method reads it.
        if (focus_id != tid || obj == null) {
            StartCoroutine (init_model (tid));
        }
        focus_id = tid;
        hero_info targetinfo = ui_info_manager.instance.hero_InfoList [tid];
        string modelid = targetinfo.info.modelname;
        infoslot.label.text = ui_info_manager.instance.getHeroName (targetinfo.info.name, targetinfo.server.herostage);
        int gs = ui_info_manager.instance.getHeroGs (targetinfo.server);
        infoslot.bindlabel.text = ui_info_manager.instance.stringList [15] + ui_info_manager.COL_HONG + gs.ToString () + "[-]";
        infoslot.setStarNum (targetinfo.server.herostar);
        // attrtype 0 and 1 pick their own icons; any other value shows the third.
        if (targetinfo.info.attrtype == 0) {
            infoslot.bindsp.spriteName = "icon_str";
        } else if (targetinfo.info.attrtype == 1) {
            infoslot.bindsp.spriteName = "icon_adv";
        } else {
            infoslot.bindsp.spriteName = "icon_int";
        }
        //setExp
        setExp (targetinfo.server.heroexp);
        // Runs after setExp because it reads the uplevel_flg that setExp sets.
        setExpInfo ();
        //setStarUp
        int havehasoul = ui_info_manager.instance.getItemNum (targetinfo.info.soul);
        int leftneed = ui_info_manager.instance.getHasHeroSoul (targetinfo.server.herostar);
        canupstar = havehasoul >= leftneed && targetinfo.server.herostar < 5;
        button_sp [1].gameObject.SetActive (canupstar);

        // Same conditions as levelUpClick: a further stage exists and every item of the current
        // stage is equipped.
        bool staeflg = targetinfo.server.herostage < ConfigManager.herostage_dict [tid].Count;
        foreach (bool temp in targetinfo.server.heroitemstatus) {
            if (temp == false) {
                staeflg = false;
                break;
            }
        }
        button_sp [0].gameObject.SetActive (staeflg);

        fullstar = targetinfo.server.herostar >= 5;
        // At five stars the bar is full and shows text 138; below that, 30 of 50 souls gives 0.6
        // and "30/50".
        if (targetinfo.server.herostar == 5) {
            picslabel.text = ui_info_manager.instance.stringList [138];
            picsbar.value = 1;
        } else {
            picsbar.value = (float)havehasoul / leftneed;
            picslabel.text = havehasoul.ToString () + "/" + leftneed.ToString ();
        }

        showSkill ();
		//符文
        showFuwen();
        showEquip();
        //info
        string str = string.Empty;
        str += ui_info_manager.instance.stringList[48] + "\n\n";
        str += targetinfo.info.info + "\n\n";
        str += ui_info_manager.instance.stringList[49] + "\n\n";
        // The attribute text is built only when the hero's attrid has an attr_dict entry;
        // otherwise only the description headers are shown.
        if (ConfigManager.attr_dict.ContainsKey(targetinfo.info.attrid))
        {         
            ATTR baseattr = ui_info_manager.instance.getHeroBaseAttr(targetinfo.server);
            EQUIPATTR extattr = ui_info_manager.instance.getHeroExtAttr(targetinfo.server);
            Dictionary<int, EQUIPATTR.attrinfo> stagedict = ui_info_manager.instance.getHeroStageAttr(targetinfo.server);
            float stage_hp = 0;
            float stage_attack = 0;
            float stage_mgi = 0;
            float stage_def = 0;
            float stage_mgidef = 0;
            float stage_strcri = 0;
            float stage_mov = 0;
            float stage_attacksp = 0;
            // The stage bonus of each of the eight fixed stat ids is taken out of stagedict, so
            // only other ids remain for the generic lines below.
            if (stagedict.ContainsKey(5))
            {
                stage_hp = stagedict[5].value;
                stagedict.Remove(5);
            }
            if (stagedict.ContainsKey(10))
            {
                stage_attack = stagedict[10].value;
                stagedict.Remove(10);
            }
            if (stagedict.ContainsKey(17))
            {
                stage_mgi = stagedict[17].value;
                stagedict.Remove(17);
            }
            if (stagedict.ContainsKey(11))
            {
                stage_def = stagedict[11].value;
                stagedict.Remove(11);
            }
            if (stagedict.ContainsKey(18))
            {
                stage_mgidef = stagedict[18].value;
                stagedict.Remove(18);
            }
            if (stagedict.ContainsKey(15))
            {
                stage_strcri = stagedict[15].value;
                stagedict.Remove(15);
            }
            if (stagedict.ContainsKey(24))
            {
                stage_mov = stagedict[24].value;
                stagedict.Remove(24);
            }
            if (stagedict.ContainsKey(25))
            {
                stage_attacksp = stagedict[25].value;
                stagedict.Remove(25);
            }
            // Eleven slots: 3 to 10 hold the green equipment bonus for the eight fixed stats in
            // display order, slot 0 is the empty suffix after the probability line, and generic
            // lines are appended from index 11.
            List<string> strs = new List<string>();
            strs.Add(string.Empty);
            strs.Add(string.Empty);
            strs.Add(string.Empty);
            strs.Add(string.Empty);
            strs.Add(string.Empty);
            strs.Add(string.Empty);
            strs.Add(string.Empty);
            strs.Add(string.Empty);
            strs.Add(string.Empty);
            strs.Add(string.Empty);
            strs.Add(string.Empty);
            foreach (EQUIPATTR.attrinfo temp in extattr.attrs)
            {
                if (temp.id == 5)
                {
                    strs[3] = "[00cc00]+" + temp.value.ToString("f0") + "[-]";                    
                }
                else if (temp.id == 10)
                {
                    strs[4] = "[00cc00]+" + temp.value.ToString("f0") + "[-]";
                }
                else if (temp.id == 17)
                {
                    strs[5] = "[00cc00]+" + temp.value.ToString("f0") + "[-]";
                }
                else if (temp.id == 11)
                {
                    strs[6] = "[00cc00]+" + temp.value.ToString("f0") + "[-]";
                }
                else if (temp.id == 18)
                {
                    strs[7] = "[00cc00]+" + temp.value.ToString("f0") + "[-]";
                }
                else if (temp.id == 15)
                {
                    strs[8] = "[00cc00]+" + temp.value.ToString("f0") + "[-]";
                }
                else if (temp.id == 24)
                {
                    strs[9] = "[00cc00]+" + temp.value.ToString("f0") + "[-]";
                }
                else if (temp.id == 25)
                {
                    strs[10] = "[00cc00]+" + temp.value.ToString("f0") + "[-]";
                }
                else
                {
                    // Any other id combines equipment and stage values into one line labelled
                    // stringList[388 + id], and its stage entry is removed so it is not printed
                    // twice.
                    float matchnum = 0;
                    if (stagedict.ContainsKey(temp.id))
                    {
                        matchnum = stagedict[temp.id].value;
                        stagedict.Remove(temp.id);
                    }
                    string ss = ui_info_manager.instance.stringList[388+temp.id]+":"+(temp.value+matchnum).ToString("f0");
                    strs.Add(ss);
                }
            }
            // Stage-only attributes that no equipment entry covered.
            foreach(EQUIPATTR.attrinfo temp in stagedict.Values)
            {
                string ss = ui_info_manager.instance.stringList[388+temp.id]+":"+temp.value.ToString("f0");
                strs.Add(ss);
            }
            
            // Fixed stats show base plus stage value, followed by the equipment bonus in green,
            // for example "1200[00cc00]+300[-]".
            float hpnum = baseattr.hp+stage_hp;
            float attacknum = baseattr.attack+stage_attack;
            float mginum = baseattr.mgi+stage_mgi;
            float defnum = baseattr.def+stage_def;
            float mgidefnum = baseattr.mgidef+stage_mgidef;
            float strcrinum = baseattr.strcri+stage_strcri;
            float movnum = baseattr.mov+stage_mov;
            float attackspnum = baseattr.attacksp+stage_attacksp;
            int probability = targetinfo.info.Probability;
            // Labels follow the 388 + id rule: 393 is id 5, 398 is id 10, 405 is id 17 and 413 is
            // id 25.
            str += ui_info_manager.instance.stringList[393] + ":" + hpnum.ToString("f0") + strs[3] + "\n";
            str += ui_info_manager.instance.stringList[398] + ":" + attacknum.ToString("f0") + strs[4] + "\n";
            str += ui_info_manager.instance.stringList[405] + ":" + mginum.ToString("f0") + strs[5] + "\n";
            str += ui_info_manager.instance.stringList[399] + ":" + defnum.ToString("f0") + strs[6] + "\n";
            str += ui_info_manager.instance.stringList[406] + ":" + mgidefnum.ToString("f0") + strs[7] + "\n";
            str += ui_info_manager.instance.stringList[403] + ":" + strcrinum.ToString("f0") + strs[8] + "\n";
            str += ui_info_manager.instance.stringList[412] + ":" + movnum.ToString("f0") + strs[9] + "\n";
            str += ui_info_manager.instance.stringList[413] + ":" + attackspnum.ToString("f0") + strs[10] + "\n";           
            str += ui_info_manager.instance.stringList[425] + ":" + probability.ToString("f0") + strs[0] + "\n";          

            for (int i = 11; i < strs.Count; i++)
            {
                str += strs[i];
                str += "\n";
            }
        }
        page0_label.text = str;
        scrollList[1].ResetPosition();
        // At most one guide starts. The star guide comes first when id 6 is not in sys_openList
        // and star-up is possible. Otherwise the stage guide starts when id 5 is not in
        // sys_openList and no equipment flag is false.
        if (!ui_info_manager.instance.sys_openList.Contains(6) && canupstar) {
            UIGuide.instance.setGuide(sys_type.lvlstar);
            UIGuide.instance.setTouchPos(sys_type.lvlstar, 0, new Vector3(340, -112, 0));
        } else if (!ui_info_manager.instance.sys_openList.Contains(5) && !targetinfo.server.heroitemstatus.Contains(false)) {
            UIGuide.instance.setGuide(sys_type.stage);
            UIGuide.instance.setTouchPos(sys_type.stage, 0, new Vector3(340, -52, 0));
        }
    }

    //EQUIP
    public void showEquip ()
    {
        // Fills the four equipment slots from the hero's current stage entry, herostage - 1, and
        // does nothing when that index is past the stage list. An equipped item shows no mark. An
        // owned item gets mark jia_2 with text 111 if usable at the hero's level, or jia_1 with
        // text 110 if not. An item with a recipe gets a mark chosen by level and text 112.
        // Anything else gets text 109.
        if (UIGuide.instance.focus_type == sys_type.equip) {
            UIGuide.instance.endTouch ();
        }
        hero_info targetinfo = ui_info_manager.instance.hero_InfoList [focus_id];
        if (targetinfo.server.herostage - 1 < ConfigManager.herostage_dict [focus_id].Count) {
            List<veldarex.HERO_STAGE.iteminfo> items = ConfigManager.herostage_dict [focus_id] [targetinfo.server.herostage - 1].items;
            for (int i = 0; i < equip_slotList.Count; i++) {
                equip_slotList [i].setItemSprite (items [i].itemid, true);
                equip_slotList [i].dataID = items [i].itemid;
                bool mergeFlg = ui_info_manager.instance.getItemMerge (items [i].itemid);
                bool itemlvlFlg = ui_info_manager.instance.getItemEquip (items [i].itemid, targetinfo.level);
                bool haveit = ui_info_manager.instance.getItemNum (items [i].itemid) > 0;
                bool hasequipflg = targetinfo.server.heroitemstatus [i];
                equip_slotList [i].setSlotGray (hasequipflg);
                if (hasequipflg) {
                    equip_slotList [i].bindsp.enabled = false;
                    equip_slotList [i].num.text = string.Empty;
                } else if (haveit) {
                    if (itemlvlFlg) {
                        equip_slotList [i].bindsp.enabled = true;
                        equip_slotList [i].bindsp.spriteName = "jia_2_changtai";
                        equip_slotList [i].num.text = ui_info_manager.instance.stringList [111];
                        UIGuide.instance.finishSub(sys_type.equip, 1);
                        // Points the equip guide at the usable slot: slot 3 gives (230 + 96, 170 -
                        // 106) = (326, 64).
                        UIGuide.instance.setTouchPos(sys_type.equip, 2, new Vector3(230 + i % 2 * 96, 170 - i / 2 * 106, 0));
                    } else {
                        equip_slotList [i].bindsp.enabled = true;
                        equip_slotList [i].bindsp.spriteName = "jia_1_changtai";
                        equip_slotList [i].num.text = ui_info_manager.instance.stringList [110];
                    }
                } else if (mergeFlg) {
                    equip_slotList [i].bindsp.enabled = true;
                    if (itemlvlFlg) {
                        equip_slotList [i].bindsp.spriteName = "jia_2_changtai";
                    } else {
                        equip_slotList [i].bindsp.spriteName = "jia_1_changtai";
                    }
                    equip_slotList [i].num.text = ui_info_manager.instance.stringList [112];
                } else {
                    equip_slotList [i].bindsp.enabled = false;
                    equip_slotList [i].num.text = ui_info_manager.instance.stringList [109];
                }
            }
        }
    }

    public IEnumerator init_model (int tid)
    {
        string filename = string.Empty;
        filename += ConfigManager.hero_dict [tid].modelname;
        // Each call takes a new id, so if two heroes are clicked quickly the first load (id 1)
        // sees model_loadid 2 after preloading and stops.
        int loadid = ++model_loadid;
        if (obj != null) {
            // The old model is despawned before the wait, so the screen shows no model until the
            // new one spawns.
            ResourceUtility.Despawn (obj.transform);
            obj = null;
        }
        // obj stays empty until the new model is assigned below; a load started later during the
        // wait takes over from this one.
        yield return StartCoroutine (ResourceUtility.Preload (filename));
        if (loadid != model_loadid) {
            yield break;
        }
        Transform tf = ResourceUtility.Spawn (filename);
        // The model is placed beside the UI render camera and on its layer, 180 degrees around so
        // it faces the camera, and scaled evenly by the config's modelscale.
        tf.parent = ui_info_manager.instance.ui_rt_cam.transform.parent;
        NGUITools.SetLayer (tf.gameObject, ui_info_manager.instance.ui_rt_cam.gameObject.layer);
        tf.localPosition = new Vector3 (0, 35, -86);
        tf.localRotation = Quaternion.Euler (new Vector3 (0, 180, 0));
        int modelscale = ConfigManager.hero_dict [tid].modelscale;
        tf.localScale = new Vector3 (modelscale, modelscale, modelscale);
        obj = tf.gameObject;
        if (obj != null) {
            // Plays idle_3 when the model has it, and the mapped idle clip otherwise.
            if (obj.animation ["idle_3"] == null) {
                obj.animation.CrossFade (AnimationName.GetAnimationName ("idle"));
            } else {
                obj.animation.CrossFade ("idle_3");
            }
        }
    }

    public void toggle0Click ()
    {
        // Returns unless its toggle is on. Otherwise it hides the page shown before and shows its
        // own.
        if(!buttonList[0].value)
        {
            return;
        }
        if (lastgo != null) {
            lastgo.SetActive (false);
        }
        pageList [0].SetActive (true);
        lastgo = pageList [0];
        UIGuide.instance.endTouch();
    }

    public void toggle1Click ()
    {
        if(!buttonList[1].value)
        {
            return;
        }
        if (lastgo != null) {
            lastgo.SetActive (false);
        }
        pageList [1].SetActive (true);
        lastgo = pageList [1];
        UIGuide.instance.endTouch();
    }

    public void toggle2Click ()
    {
        if(!buttonList[2].value)
        {
            return;
        }
        if (lastgo != null) {
            lastgo.SetActive (false);
        }
        pageList [2].SetActive (true);
        lastgo = pageList [2];
        UIGuide.instance.endTouch();
        UIGuide.instance.finishSub(sys_type.lvlskill,2);
        // Opening the skill tab also moves the skill guide on to its upgrade button.
        UIGuide.instance.setTouchPos(sys_type.lvlskill,3, new Vector3(-116, 130, 0));
    }

    public void toggle3Click ()
    {
        if(!buttonList[3].value)
        {
            return;
        }
        if (lastgo != null) {
            lastgo.SetActive (false);
        }
        // The rune tab shows page 4, because page 3 is the soul-source window.
        pageList [4].SetActive (true);
        lastgo = pageList [4];
        UIGuide.instance.endTouch();
        UIGuide.instance.finishSub(sys_type.fuwen,2);
        UIGuide.instance.setTouchPos(sys_type.fuwen,3,new Vector3(-144,134,0));
    }

    /// <summary>
    /// Slot i of infolist is either shown with dataID set to stypeid or, from i on, hidden. Showing
    /// clones the template infolist[0] only once, when i equals the count, so callers must fill
    /// indices upward from 0. With five slots, notifyObj(3, false, ...) hides slots 3 and 4 and
    /// returns slot 3.
    /// </summary>
    public UIcommSlot notifyObj (int i, bool isactive, int stypeid, List<UIcommSlot> infolist)
    {
        if (isactive) {
            if (i >= infolist.Count) {
                UIcommSlot gobj = Instantiate (infolist [0]) as UIcommSlot;
                // The clone is named from the count before it is added, so the sixth slot becomes
                // "slot05".
                gobj.name = "slot" + infolist.Count.ToString ("D2");
                gobj.gameObject.transform.parent = infolist [0].transform.parent;
                gobj.gameObject.transform.localPosition = Vector3.zero;
                gobj.gameObject.transform.localScale = Vector3.one;
                gobj.slotid = i;
                infolist.Add (gobj);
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
            // When i is past the list, there is nothing to hide and null is returned.
            return null;
        }
        return infolist [i];
    }
}
