/*
 * Post-battle result window, a single scene instance reachable through a static field. After a
 * battle, setArenaInfo or setInfo hides the fight UI and fills the title, item, gold and hero
 * slots from the result. It then sets a flag that lets Update fade the panel in and count hero
 * experience up over two seconds, starting from the snapshot setHeroExp took. Slots come from
 * pooled lists grown by notifyObj. The buttons go home through gameend, or reopen the team screen
 * for the same or the next stage, whose confirmation reaches startClick.
 */
using UnityEngine;
using Time = UnityEngine.Time;
using System;
using System.Collections.Generic;
using fuben;
using mud;
using itempackage;

public class UIGameResult : MonoBehaviour {

    public static UIGameResult instance;

    public List<UIAnimation> starList = new List<UIAnimation>();

    public List<UIcommSlot> itemSlot = new List<UIcommSlot>();

    public List<UIcommSlot> heroSlot = new List<UIcommSlot>();

    public List<UILabel> labelList = new List<UILabel>();

    /// <summary>
    /// Experience of each hero captured by setHeroExp; Update adds the gain on top of these values,
    /// so the bars stay untouched unless setHeroExp ran first.
    /// </summary>
    private List<int> exp_list = new List<int>();

    /// <summary>
    /// Progress bar inside each hero slot, rebuilt in slot order by the set methods so Update can
    /// index it in step with exp_list and heroSlot.
    /// </summary>
    private List<UIProgressBar> hero_bar = new List<UIProgressBar>();

    private UIPanel mypanel;

    public UIMixButton replay_button;

    public UIMixButton next_button;

    public UISprite fail_sp;

    public UIcommSlot failed_show;

    public GameObject battle_window;

    private bool iselite;

    private int fubenid;

    private int chapterid;

    /// <summary>
    /// Experience gained by every hero in the last result; Update spreads it over the two-second
    /// animation.
    /// </summary>
    private int hero_exp;

    /// <summary>
    /// True while the fade-in and experience animation runs; stime counts unscaled seconds since it
    /// started.
    /// </summary>
    private bool st_flg = false;

    private float stime = 0;

    void Awake()
    {
        instance = this;
        mypanel = GetComponent<UIPanel>();
        failed_show.onClick = failedClick;
    }

	void Start () {
        this.setActive(false);
    }

    public void setActive(bool flg)
    {
        gameObject.SetActive(flg);
        ui_info_manager.instance.windowNotify(this.gameObject, flg);
    }

    void failedClick(int slotid, object dataid)
    {
        gameend();
        UIHall.instance.button2Click();
    }

    /// <summary>
    /// flg is true on press and false on release: a press shows the item tip 50 units below the
    /// slot, a release hides it. The slot's dataID holds the item id stored by notifyObj.
    /// </summary>
    public void slotClick(int slotid, bool flg)
    {
        int useid = (int)itemSlot[slotid].dataID;
        if (flg)
        {
            Vector3 bkpos = itemSlot[slotid].transform.localPosition;
            bkpos.y -= 50;
            UITip.instance.setItemInfo(useid, bkpos);
        }
        else UITip.instance.setActive(false);
    }

    #region 竞技场结算
    /// <summary>
    /// Arena variant: result 0 shows the failure title and failure slot, 2 the zdjs title, any
    /// other value the win title. Both buttons stay hidden, energy always reads +0, and the gold
    /// argument is replaced when the prizes contain item 2.
    /// </summary>
    public void setArenaInfo(int result/*1胜利2拟真成功*/, int gold, int exp, List<giteminfo> prizes)
    {
        //隐藏战斗界面
        UIFight.instance.setActive(false);

        // Starts fully transparent; Update raises alpha once st_flg is set below.
        mypanel.alpha = 0;
        UIClickBox.instance.setActive(false);

        //先屏蔽按钮
        //下一关，再来一次
        next_button.setActive(false);
        replay_button.setActive(false);

        fail_sp.enabled = true;
        string titlen = "stagedone_win_tag";
        if (result == 0)
        {
            titlen = "failed_title";
        }
        else if (result == 2)
        {
            titlen = "zdjs";
        }

        failed_show.gameObject.SetActive(result == 0);

        fail_sp.spriteName = titlen;
        fail_sp.MakePixelPerfect();
        battle_window.SetActive(false);

        setActive(true);

        labelList[0].text = "Lv." + ui_info_manager.instance.base_info.level.ToString();

        labelList[1].text = "+0";
        //显示道具
        int index = 0;
        foreach (giteminfo ginfo in prizes)
        {
            // Item 2 is shown as gold in its label instead of taking a slot, so index only
            // advances for real item slots.
            if (ginfo.itemid == 2)
            {
                gold = ginfo.itemcount;
            }
            else
            {
                UIcommSlot cslot = notifyObj(index, true, ginfo.itemid, itemSlot);
                // Five slots per row, 90 units apart: index 6 lands in column 1 of row 1, at
                // (-180, -280).
                cslot.transform.localPosition = new Vector3(-270 + (index % 5) * 90, -190 - (index / 5) * 90, 0);
                cslot.setItemSprite(ginfo.itemid, true);
                cslot.setNumText(ginfo.itemcount);
                cslot.onPress = slotClick;
                index++;
            }
        }
        // Hides any pooled slots left over from an earlier, longer prize list.
        notifyObj(index, false, 0, itemSlot);

        labelList[2].text = "+" + gold.ToString();

        hero_exp = exp;

        //显示佣兵信息
        List<hero.heroinfo> myheroList = ui_info_manager.instance.getMyHerosInfo();
        hero_bar.Clear();
        for (int i = 0; i < myheroList.Count; i++)
        {
            UIcommSlot tmpslot = notifyObj(i, true, 0, heroSlot);
            tmpslot.transform.localPosition = new Vector3(-266 + (i) * 90, -30, 0);
            UIProgressBar bar = tmpslot.GetComponentInChildren<UIProgressBar>();
            hero_bar.Add(bar);
            tmpslot.setHeroSprite(myheroList[i].herotype);
            tmpslot.setHeroCol(myheroList[i].herostage);
            // Level shown here comes from the hero's stored experience; Update overwrites this
            // label and the gain text each frame while exp_list has entries.
            int otherherolevel = ui_info_manager.instance.getHeroLevel(myheroList[i].heroexp);
            tmpslot.label.text = otherherolevel.ToString();
            tmpslot.num.text = "+" + hero_exp.ToString();
            
        }
        notifyObj(myheroList.Count, false, 0, heroSlot);

        // Starts the fade-in and experience count in Update.
        st_flg = true;
        stime = 0;
        return;
    }
    #endregion
    public void setHeroExp()
    {
        // Update adds hero_exp on top of these values, so the animation starts from whatever
        // experience the heroes had when this ran.
        exp_list.Clear();

        List<hero.heroinfo> myheroList = ui_info_manager.instance.getMyHerosInfo();
        for (int i = 0; i < myheroList.Count; i++)
        {
            exp_list.Add(myheroList[i].heroexp);
        }
    }

    public void setInfo(endbattleresp resp, bool isnew)
    {
        UIFight.instance.setActive(false);

        mypanel.alpha = 0;
        UIClickBox.instance.setActive(false);

        // Next stays hidden after a zero-star first attempt, and for non-elite stages in chapter 1
        // or lower.
        if ((resp.resultstar == 0 && isnew) || (resp.chaperid <= 1 && resp.fubentype != 1))
        {
            next_button.setActive(false);
        }
        else
        {
            next_button.setActive(true);
        }

        // Replay is hidden for guide battles.
        replay_button.setActive(!ui_info_manager.instance.checkGuideBattle(resp.fubenid));

        battle_window.SetActive(resp.resultstar > 0);

        setActive(true);
        // Energy shown is the stage's configured tili value, or 0 when the battle earned no stars.
        int getenergy = ConfigManager.fuben_dict[resp.fubenid].info.tili;
        int getgold = 0;
        int num = resp.resultstar;
        if (num == 0) getenergy = 0;

        fail_sp.spriteName = "failed_title";
        fail_sp.enabled = (num == 0);
        failed_show.gameObject.SetActive(num == 0);

        // Stored so replayClick and nextClick can reopen the team screen for this stage or the one
        // after it.
        iselite = resp.fubentype == 1;
        fubenid = resp.fubenid;
        chapterid = resp.chaperid;

        //星级
        for (int i = 0; i < starList.Count; i++)
        {
            starList[i].sp.gameObject.SetActive(true && i < num);
            if (i < num)
            {
                // The second argument is 0.1, 0.2, 0.3 for the first three stars, so each star's
                // animation is offset from the previous one.
                starList[i].Play(0.06f, 0.1f + i * 0.1f, 0);
            }
        }

        labelList[0].text = "Lv." + ui_info_manager.instance.base_info.level.ToString();

        labelList[1].text = "+" + getenergy.ToString();

        //显示道具
        int index = 0;
        foreach (giteminfo ginfo in resp.prizes)
        {
            if (ginfo.itemid == 2)
            {
                getgold = ginfo.itemcount;
            }
            else
            {
                UIcommSlot cslot = notifyObj(index, true, ginfo.itemid, itemSlot);
                cslot.transform.localPosition = new Vector3(-270 + (index % 5) * 90, -190 - (index / 5) * 90, 0);
                cslot.setItemSprite(ginfo.itemid, true);
                cslot.setNumText(ginfo.itemcount);
                cslot.onPress = slotClick;
                index++;
            }

        }
        notifyObj(index, false, 0, itemSlot);

        labelList[2].text = "+" + getgold.ToString();

        hero_exp = resp.exp;

        //显示佣兵信息
        List<hero.heroinfo> myheroList = ui_info_manager.instance.getMyHerosInfo();
        hero_bar.Clear();
        for (int i = 0; i < myheroList.Count; i++)
        {
            UIcommSlot tmpslot = notifyObj(i, true, 0, heroSlot);
            // Heroes sit in one row 90 units apart from x = -266; unlike the arena layout, the
            // level label is left for Update to fill.
            tmpslot.transform.localPosition = new Vector3(-266 + (i) * 90, -26, 0);
            UIProgressBar bar = tmpslot.GetComponentInChildren<UIProgressBar>();
            hero_bar.Add(bar);
            tmpslot.setHeroSprite(myheroList[i].herotype);
            tmpslot.setHeroCol(myheroList[i].herostage);
        }
        notifyObj(myheroList.Count, false, 0, heroSlot);

        st_flg = true;
        stime = 0;

        return;
    }
    void Update()
    {
        if (!st_flg) return;

        // After two seconds stime is set just under 2 so the += below lands on 2: this last frame
        // draws every hero at its full gain, then st_flg stops further updates.
        if (stime >= 2f)
        {
            stime = 2f - Time.unscaledDeltaTime;
            st_flg = false;
        }
        // Unscaled time keeps the fade and count running even when Time.timeScale is 0; alpha
        // grows 3 per second, about a third of a second from 0 to 1.
        mypanel.alpha += Time.unscaledDeltaTime * 3;
        stime += Time.unscaledDeltaTime;
        for (int i = 0; i < exp_list.Count; i++)
        {
            float otherheroexp_base = (int)ui_info_manager.instance.getHeroLeftExp(exp_list[i]);
            // Total experience allowed at the player's level; heroes cannot pass it.
            int herolevel_final = ui_info_manager.instance.getHeroTotalExp(ui_info_manager.instance.base_info.level);

            int tmpexp = hero_exp;
            // Caps the gain at the room left below that total. Example: stored 900, gain 300, cap
            // 1000 gives tmpexp 100; a hero already over the cap gets 0.
            if (exp_list[i] + hero_exp > herolevel_final)
            {
                tmpexp = Mathf.Max(0, herolevel_final - exp_list[i]);
            }

            // Linear share of the gain: at stime 1 the example above shows +50.
            int tmp_exp_add = (int)((stime / 2.0f) * tmpexp);
            // Displayed level follows the animated experience but never exceeds the player's
            // level.
            int otherherolevel = Mathf.Min(ui_info_manager.instance.getHeroLevel(exp_list[i] + tmp_exp_add), ui_info_manager.instance.base_info.level);
            int otherheroexp_max = ui_info_manager.instance.getHeroMaxExp(otherherolevel);
            otherheroexp_base += tmp_exp_add;
            int leftexp = ui_info_manager.instance.getHeroLeftExp(exp_list[i] + tmp_exp_add);
            int level_limit_exp = ui_info_manager.instance.getHeroMaxExp(ui_info_manager.instance.getHeroLevel(exp_list[i] + tmp_exp_add));
            // At the cap the bar is full and the label shows string 161 instead of the gain.
            if (exp_list[i] + tmp_exp_add >= herolevel_final)
            {
                hero_bar[i].value = 1;
                heroSlot[i].num.text = ui_info_manager.instance.stringList[161];
            }
            else
            {
                // A remainder equal to the level's maximum is drawn full; otherwise the bar is the
                // filled fraction of the current level.
                if (leftexp == level_limit_exp) hero_bar[i].value = 1f;
                else hero_bar[i].value = leftexp / (float)level_limit_exp;
                heroSlot[i].num.text = "EXP+" + tmp_exp_add.ToString();
            }
            heroSlot[i].label.text = otherherolevel.ToString();

            
        }
    }

    /// <summary>
    /// Reopens the team screen for the stored stage; confirming it calls startClick.
    /// </summary>
    public void replayClick()
    {
        UITeam.instance.onOKClick = startClick;
        UITeam.instance.setInfo(fubenid, iselite, chapterid, false);
   }

    /// <summary>
    /// Finds the stored stage in its chapter list and opens the team screen for the following
    /// stage; after the last stage it takes the first stage of chapter id + 1, and returns without
    /// opening anything when that id is not below the dictionary's entry count. Elite stages use
    /// chapter_elite_dict the same way. A stage missing from the list reopens itself.
    /// </summary>
    public void nextClick()
    {
        UITeam.instance.onOKClick = startClick;
        int tmpfubenid = fubenid;
        int tmpchapter = chapterid;
        if (!iselite)
        {
            for (int i = 0; i < ConfigManager.chapter_dict[chapterid].fubenList.Count; i++)
            {
                int itmpfubenid = ConfigManager.chapter_dict[chapterid].fubenList[i];
                if (fubenid == itmpfubenid)
                {
                    if (i == ConfigManager.chapter_dict[chapterid].fubenList.Count - 1)
                    {
                        tmpchapter++;
                        if (tmpchapter < ConfigManager.chapter_dict.Count) tmpfubenid = ConfigManager.chapter_dict[tmpchapter].fubenList[0];
                        else return;
                    }
                    else
                    {
                        tmpfubenid = ConfigManager.chapter_dict[chapterid].fubenList[i + 1];
                    }
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < ConfigManager.chapter_elite_dict[chapterid].fubenList.Count; i++)
            {
                int itmpfubenid = ConfigManager.chapter_elite_dict[chapterid].fubenList[i];
                if (fubenid == itmpfubenid)
                {
                    if (i == ConfigManager.chapter_elite_dict[chapterid].fubenList.Count - 1)
                    {
                        tmpchapter++;
                        if (tmpchapter < ConfigManager.chapter_elite_dict.Count) tmpfubenid = ConfigManager.chapter_elite_dict[tmpchapter].fubenList[0];
                        else return;
                    }
                    else
                    {
                        tmpfubenid = ConfigManager.chapter_elite_dict[chapterid].fubenList[i + 1];
                    }
                    break;
                }
            }
        }
        UITeam.instance.setInfo(tmpfubenid, iselite, tmpchapter, false);
    }
    
    /// <summary>
    /// Builds the start-battle request from the team screen's current chapter, stage and elite flag
    /// rather than this window's fields, sends it as message 4132 and remembers the chosen heroes.
    /// </summary>
    public void startClick(List<int> heros)
    {
        startbattlereq req = new startbattlereq();
        req.roleid = GameInfo.id;
        req.chaperid = UITeam.instance.focuschapter;
        req.fubentype = UITeam.instance.eliteFlg ? 1 : 0;
        req.fubenid = UITeam.instance.fubenid;
        req.heros.AddRange(heros);
        Net.SendRequest(4132, GameInfo.id, req, GameInfo.serverid);
        ui_info_manager.instance.setFocusHeros(heros);
    }

    

    public void backClick()
    {
        // Read before gameend so the hall button chosen below matches the mission that produced
        // this result; types without their own branch use button6.
        MissionType missiontype = MissionManager.Mission.missionType;
        gameend();
        if (missiontype == MissionType.ARENA)
        {
            UIHall.instance.button11Click();
        }
        else if (missiontype == MissionType.HIDDENBATTLE)
        {
            UIHall.instance.button6Click();
        }
        else if (missiontype == MissionType.Expedition) 
        {
            UIHall.instance.button14Click();
        }
        else if (missiontype == MissionType.Mine)
        {
            UIHall.instance.button12Click();
        }
        else UIHall.instance.button6Click();
    }

    /// <summary>
    /// Returns to the home scene and notifies the info manager; used by both the failure slot and
    /// the back button.
    /// </summary>
    public void gameend()
    {
        MissionManager.CreateHome();
        ui_info_manager.instance.joinSceneSucc();
    }

    /// <summary>
    /// Pooled slot access. With isactive, enables slot i and stores stypeid as its dataID; when i
    /// equals the pool size it first clones slot 0, so callers fill indices in order and slot 0
    /// must exist. Without isactive, hides slot i and every later slot, returning slot i, or null
    /// when i is past the end.
    /// </summary>
    public UIcommSlot notifyObj(int i, bool isactive, int stypeid, List<UIcommSlot> infolist)
    {
        if (isactive)
        {
            if (i >= infolist.Count)
            {
                UIcommSlot tmp = UnityEngine.Object.Instantiate(infolist[0]) as UIcommSlot;
                tmp.name = "slot" + infolist.Count.ToString();

                // The clone shares the template's parent with zero position and unit scale;
                // callers set its position afterwards.
                tmp.gameObject.transform.parent = infolist[0].transform.parent;
                tmp.gameObject.transform.localPosition = Vector3.zero;
                tmp.gameObject.transform.localScale = Vector3.one;
                tmp.slotid = i;

                infolist.Add(tmp);
            }

            if (!infolist[i].gameObject.activeSelf) infolist[i].gameObject.SetActive(true);
            infolist[i].dataID = stypeid;
            return infolist[i];
        }
        else
        {
            if (i < infolist.Count)
            {
                for (int j = i; j < infolist.Count; j++)
                {
                    if (infolist[j].gameObject.activeSelf) infolist[j].gameObject.SetActive(false);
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
