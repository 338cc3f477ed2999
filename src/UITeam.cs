/*
 * Drives a pre-battle panel that shows either a stage or a task, lets the player pick a team of
 * heroes, and sends sweep and reset requests to the server. setInfo (stage) or setTaskInfo (task)
 * fills the header, reward icons and limits. Both then call setTeamInfo, which builds the selected
 * row and the scrollable roster from focusHeros. onTeam_Click moves heroes between the two grids
 * and keeps focusHeros current. Slots come from reusable pools through notifyObj. Confirming goes
 * through button1Click to continue_click, which hands focusHeros to the onOKClick callback, and
 * swapPrize adds up sweep results for display.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UITeam : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at whichever instance awoke last.
    /// </summary>
    public static UITeam instance;
	public UIcommSlot base_slot;

    public TweenPosition team_tp;

    public List<UIGrid> teamgrid;
    public UIMixButton resetbutton;
    public UIMixButton advsweepbutton;
    public GameObject sweepwindow;
    public TweenScale tsTween;

    public UIScrollView sysscroll;

    public delegate void onClick (List<int> list);
    public onClick onOKClick;
    public onClick onCancelClick;

    public GameObject swapWindow;
    public GameObject swapTitle;
    public UIcommSlot bkslot;
	
    /// <summary>
    /// Pool of header icons; element 0 is the template, and Awake appends four clones of it.
    /// </summary>
    public List<UIcommSlot> info_picList = new List<UIcommSlot>();
	
    /// <summary>
    /// Hero slot pool; slots are reparented between teamgrid[0] (chosen team) and teamgrid[1]
    /// (scrollable roster).
    /// </summary>
    public List<UIcommSlot> total_teamList = new List<UIcommSlot>();
    public List<UIcommSlot> bk_teamList = new List<UIcommSlot>();

    /// <summary>
    /// Team by position; a 0 marks a vacated position so the other heroes keep their x offset. Its
    /// length never exceeds hero_limit.
    /// </summary>
    [HideInInspector]
    public List<int> focusHeros = new List<int>();
	
    /// <summary>
    /// Pools for sweep results: swapList shows the prizes totals and oswapList the items totals, at
    /// most four of them.
    /// </summary>
    public List<UIcommSlot> swapList = new List<UIcommSlot>();
    public List<UIcommSlot> oswapList = new List<UIcommSlot>();
	
    [HideInInspector]
    public int fubenid = -1;
    [HideInInspector]
    public bool eliteFlg;
    [HideInInspector]
    public int focuschapter;

    /// <summary>
    /// Energy for one run, overwritten from config by setInfo and setTaskInfo.
    /// </summary>
    int vit_cost = 6;

    /// <summary>
    /// Runs left; for elite stages this is 3 minus runs already passed, otherwise it stays 3.
    /// </summary>
    int lefttime;

    /// <summary>
    /// sweepnum is the owned count of item 50; sweeptimes is how many runs the multi-sweep button
    /// asks for.
    /// </summary>
    int sweepnum = 0;
    int sweeptimes = 1;

    int resetcount = 0;

    /// <summary>
    /// Heroes left out of both grids; only setTaskInfo fills it, and setInfo clears it.
    /// </summary>
    List<int> usedHeroList = new List<int>();
	
    /// <summary>
    /// False while the info panel is tweened in; windowOff hides the object only when this is true.
    /// </summary>
    private bool activeFlg = true;
    [HideInInspector]
    public bool summon_flg = false;

    int hero_limit = 5;

    /// <summary>
    /// True while the team panel is expanded; button0Click toggles it.
    /// </summary>
    private bool button0Flg = false;
    /// <summary>
    /// Once set, the under-filled team warning in button1Click is not shown again; nothing here
    /// clears it.
    /// </summary>
    private bool continue_flg = false;
    /// <summary>
    /// 0 for stage mode, which saves the team; 1 for task mode, which shows a success rate.
    /// </summary>
    private int team_type = 0;
    /// <summary>
    /// Reset price chosen in button4Click and checked later in resetClick.
    /// </summary>
    private int curcost = 0;
    /// <summary>
    /// Must run before setInfo and setTaskInfo, which index the five clones and backdrop slots
    /// created here.
    /// </summary>
    void Awake()
    {
        instance = this;

        bkslot.onClick = activeOff;

		base_slot.addStar(3, 3);

		total_teamList[0].addStar(5, -4);

        // Spaces the stars 60 units apart from the first star; star 2 lands at startpos.x + 120.
        Vector3 startpos = base_slot.starsp[0].transform.localPosition;
        for(int i=1; i<base_slot.starsp.Count; i++)
        {
            base_slot.starsp[i].transform.localPosition = new Vector3(startpos.x + 60 * i, startpos.y, 0);
		}
		
        // Clones are placed at x = i*90 - 210, which gives -120, -30, 60 and 150 for i = 1..4.
        for (int i = 1; i < 5; ++i)
		{
            UIcommSlot cur = Instantiate(info_picList[0]) as UIcommSlot;
            cur.transform.parent = info_picList[0].transform.parent;
            cur.transform.localScale = Vector3.one;

            cur.slotid = i;
            cur.transform.localPosition = new Vector3(i * 90 - 210, 35, 0);
            info_picList.Add(cur);
        }

        // Five backdrop slots in a row at y -118; notifyObj clones the template as each index
        // passes the end of bk_teamList.
        for (int i = 0; i < 5; ++i)
        {

            UIcommSlot cur = notifyObj(i, true, 0, bk_teamList);
            cur.onClick = bk_click;
            cur.transform.localPosition = new Vector3(-210 + 90 * i, -118, 0);
        }
    }

    void Start ()
    {
	
	}

    /// <summary>
    /// Tapping the backdrop closes the info panel the same way the close button does.
    /// </summary>
    void activeOff(int slotid, object dataid)
    {

        info_closeClick();
    }

    /// <summary>
    /// Hiding the panel also ends both guide sequences this panel takes part in.
    /// </summary>
    public void setActive(bool flg)
    {
        gameObject.SetActive(flg);
        if (!flg)
        {
            UIGuide.instance.endGuide(sys_type.fuben);
            UIGuide.instance.endGuide(sys_type.herofight);
        }
    }

    /// <summary>
    /// Backdrop slots only expand a collapsed team panel; they never collapse it.
    /// </summary>
    void bk_click(int slotid, object dataid)
    {
        if (button0Flg)
            return;

        button0Click();
    }

    public void reFreash()
    {
        setInfo(fubenid, eliteFlg, focuschapter,false);
    }

    /// <summary>
    /// Checks run in this order: the stage must have a progress record unless it is one of the two
    /// focused ids or hidden is set, then it needs a config entry, then the player's level must be
    /// high enough. The fields below change only after these checks, except usedHeroList and
    /// resetcount.
    /// </summary>
    public void setInfo(int id, bool eliteflg, int chapter,bool hidden = false)
    {

        usedHeroList.Clear();
        fuben.gfubeninfo fi = ui_info_manager.instance.getFubenInfo(id);

        if (id != ui_info_manager.instance.focuselitefubenid &&
            id != ui_info_manager.instance.focusfubenid &&
            fi == null && !hidden)
        {
            UIMessage.instance.setText(42);
            return;
        }

        if (!ConfigManager.fuben_dict.ContainsKey(id))
            return;

        if (fi != null)
            resetcount = fi.resetcount;

        FUBEN_ALL all = ConfigManager.fuben_dict[id];

        if (all.info.level > ui_info_manager.instance.base_info.level)
        {
            // The "x" in the template is replaced with the required level.
            UIMessage.instance.setText(ui_info_manager.instance.stringList[147].Replace("x", all.info.level.ToString()));
            return;
        }
        team_type = 0;
        fubenid = id;
        eliteFlg = eliteflg;
        focuschapter = chapter;
        base_slot.label.text = all.info.name;
        base_slot.uplabel.text = ui_info_manager.instance.stringList[78];

		sweepnum = ui_info_manager.instance.getItemNum(50);
		lefttime = 3;
		
        // Elite example: haspasstimes 1 gives lefttime 2, a label of "2/3", a hidden reset button,
        // and sweeptimes = min(2, sweepnum).
        if (eliteFlg)
        {
            if (fi != null)
                lefttime = 3 - fi.haspasstimes;

            base_slot.bindlabel.text = ui_info_manager.instance.stringList[129] + "[ffff00]" + lefttime + "/3[-]";
            resetbutton.gameObject.SetActive(lefttime == 0);

            sweeptimes = Mathf.Min(lefttime, sweepnum);
        }
        else
        {
            base_slot.bindlabel.text = string.Empty;
            resetbutton.gameObject.SetActive(false);

            // Normal stages cap a multi-sweep at 10 runs, so owning 4 sweep items gives sweeptimes
            // 4.
            sweeptimes = Mathf.Min(10, sweepnum);
        }

		int result = 0;
		if (fi != null)
			result = fi.result;

        advsweepbutton.mlabel.text = ui_info_manager.instance.stringList[160].Replace("x",sweeptimes.ToString());
        // Sweeping is offered only when runs remain and the stage result is at least 3.
        sweepwindow.SetActive(lefttime > 0 && result >= 3);
        swapWindow.SetActive(false);
		
		base_slot.coollabel.text = ui_info_manager.instance.stringList[159] + sweepnum;
		base_slot.num.text = ui_info_manager.instance.stringList[46] + "[ffff00]" + all.info.tili + "[-]";

		// Stars at index below result are shown, so result 2 lights the first two.
		for (int j = 0; j < base_slot.starsp.Count; ++j)
        {
			base_slot.starsp[j].enabled = j < result;
		}

        vit_cost = all.info.tili;

        // Backdrop icons show only at positions at or past hero_limit; with the stage limit of 5,
        // none show.
        hero_limit = 5;
        for (int i = 0; i < 5; ++i)
            bk_teamList[i].icon.enabled = i >= hero_limit;

        // One header icon per reward item; the notifyObj call after the loop hides the unused
        // ones.
        int len = all.info.items.Count;
        for (int i = 0; i < len; ++i)
        {
            int itype = all.info.items[i];

            UIcommSlot go = notifyObj(i, true, itype, info_picList);
            go.setItemSprite(itype, true);
            go.col.height = 74;
            go.onPress = iconslotClick;
        }
        notifyObj(len, false, 0, info_picList);

        setActive(true);
        setTeamInfo(0);

        activeFlg = false;
        tsTween.PlayReverse();
        // An empty team, or a pending summon, opens the team panel after 0.2s unless it is already
        // open. A summon with room left in the team also starts the hero guide.
        if (focusHeros.Count == 0 || summon_flg)
        {
            if (summon_flg && focusHeros.Count < hero_limit)
            {
                UIGuide.instance.setGuide(sys_type.herofight);
                UIGuide.instance.setTouchPos(sys_type.herofight, 0, new Vector3(-330, -294, 0));
            }
            summon_flg = false;
            if (!button0Flg)
                ui_info_manager.instance.addTimeListen(button0Click, 0.2f);
        }
            
    }

    /// <summary>
    /// The team starts empty. usedHeroList now refers to the caller's list, not a copy.
    /// </summary>
    public void setTaskInfo(int id, List<int> usedHeros)
    {
        team_type = 1;
        veldarex.PUB_TASK all = ConfigManager.pubtask_dict[id];
        fubenid = id;
        lefttime = 3;
        focusHeros.Clear();
        usedHeroList = usedHeros;

        base_slot.label.text = all.name;
        base_slot.bindlabel.text = string.Empty;

        resetbutton.gameObject.SetActive(false);
        sweepwindow.SetActive(false);
        swapWindow.SetActive(false);
        vit_cost = all.energycount;
        base_slot.num.text = ui_info_manager.instance.stringList[77] + "0%";
        base_slot.uplabel.text = ui_info_manager.instance.stringList[79];
        int result = 0;
        for (int j = 0; j < base_slot.starsp.Count; ++j)
        {
            base_slot.starsp[j].enabled = j < result;
        }

        // Task slots can be fewer than 5; heroslot 3 shows backdrop icons at positions 3 and 4.
        hero_limit = all.heroslot;
        for (int i = 0; i < 5; ++i)
            bk_teamList[i].icon.enabled = i >= hero_limit;


        int len = all.heros.Count;
        // At most five listed heroes are shown in the header.
        for (int i = 0; i < len; ++i)
        {
            if (i > 4)
                break;
            int tid = all.heros[i];
            UIcommSlot go = notifyObj(i, true, tid, info_picList);
            go.setHeroSprite(tid);
            go.setHeroCol(1);
            go.col.height = 78;
            go.onPress -= iconslotClick;
        }
        notifyObj(Mathf.Min(len, 5), false, 0, info_picList);

        activeFlg = false;
        setActive(true);
        setTeamInfo(1);
        tsTween.PlayReverse();
        if (focusHeros.Count == 0)
        {
            ui_info_manager.instance.addTimeListen(button0Click, 0.2f);
        }
    }
	
    /// <summary>
    /// Pressing shows an item tip 50 units below the icon, and releasing hides it.
    /// </summary>
    public void iconslotClick(int slotid, bool flg)
    {
		int id = (int)info_picList[slotid].dataID;
		
        if (flg)
        {
            Vector3 pos = info_picList[slotid].transform.localPosition;
            pos.y -= 50;
			UITip.instance.setItemInfo(id, pos);
        }
        else
            UITip.instance.setActive(false);
        
    }
	
    /// <summary>
    /// Multi-sweep. Energy must cover every run, for example 6 * 10 = 60. With no sweep items, a
    /// confirm box offering to buy them opens instead, and no request is sent.
    /// </summary>
    public void button2Click()
    {
        if (UImain.instance.vit < vit_cost * sweeptimes)
        {
            UImain.instance.noVitToBuy();
            return;
        }

        fuben.swapfubenreq req;
        if (sweepnum <= 0)
        {
            int need = ConfigManager.common_dict["sweep_cost"][0];
            int cishu = ConfigManager.common_dict["sweep_count"][0];
            UIClickBox.instance.onOKClick = buySweep;
            // Price and bundle size come from common config and fill the "x" and "y" placeholders.
            UIClickBox.instance.setText(ui_info_manager.instance.stringList[25].Replace("x", need.ToString()).Replace("y",cishu.ToString()));
            return;
        }
        else
        {
            req = new fuben.swapfubenreq();
            req.roleid = GameInfo.id;
            req.fubenid = fubenid;
            req.fubentype = eliteFlg ? 1 : 0;
            req.times = sweeptimes;
            req.chaperid = focuschapter;
            Net.SendRequest((int)rpc.rpcfuben.rpc_csfubenswap, GameInfo.id, req, GameInfo.serverid);
        }


    }
    /// <summary>
    /// Reached from the confirm box. If item 1 falls short of the price, the box switches to the
    /// payment prompt.
    /// </summary>
    void buySweep()
    {
        int need = ConfigManager.common_dict["sweep_cost"][0];
        int own = ui_info_manager.instance.getItemNum(1);

        if (own < need)
        {
            UIClickBox.instance.onOKClick = ui_info_manager.instance.clickToPay;
            UIClickBox.instance.setText(ui_info_manager.instance.stringList[190]);
            return;
        }

        itempackage.buyspecialitemreq spec = new itempackage.buyspecialitemreq();
        spec.roleid = GameInfo.id;
        spec.type = 1;
        Net.SendRequest((int)rpc.rpcitempack.rpc_buyspecialitem, GameInfo.id, spec, GameInfo.serverid);

    }
	
    /// <summary>
    /// Single sweep; same checks as button2Click, but only one run's energy and times = 1.
    /// </summary>
    public void button3Click()
    {
        if (UImain.instance.vit < vit_cost)
        {
            UImain.instance.noVitToBuy();
            return;
        }

        fuben.swapfubenreq req;
        if (sweepnum <= 0)
        {
            int need = ConfigManager.common_dict["sweep_cost"][0];
            int cishu = ConfigManager.common_dict["sweep_count"][0];
            UIClickBox.instance.onOKClick = buySweep;
            UIClickBox.instance.setText(ui_info_manager.instance.stringList[25].Replace("x", need.ToString()).Replace("y",cishu.ToString()));
            return;
        }
        else
        {
            req = new fuben.swapfubenreq();
            req.roleid = GameInfo.id;
            req.fubenid = fubenid;
            req.fubentype = eliteFlg ? 1 : 0;
            req.times = 1;
            req.chaperid = focuschapter;
            Net.SendRequest((int)rpc.rpcfuben.rpc_csfubenswap, GameInfo.id, req, GameInfo.serverid);
        }

    }
	
    public void swap_closeClick()
    {
        swapWindow.SetActive(false);
    }
	
    /// <summary>
    /// Refreshes the stage info first, because the sweep changed runs and items, then sums counts
    /// per item id over every run. For example, two runs that each give item 7 x2 show one slot
    /// with 4.
    /// </summary>
    public void swapPrize(List<fuben.swapfubenprize> prizes)
    {
        setInfo(fubenid, eliteFlg, focuschapter,false);
        swapWindow.SetActive(true);
		
        swapTitle.transform.localScale = Vector3.zero;
        TweenScale.Begin(swapTitle, 0.1f, Vector3.one);
		

        Dictionary<int, int> itemdict = new Dictionary<int, int>();
        Dictionary<int, int> daoju1 = new Dictionary<int, int>();

        for (int j=0; j<prizes.Count; ++j)
        {

            foreach (itempackage.giteminfo cur in prizes[j].items)
            {

                if (daoju1.ContainsKey(cur.itemid))
                    daoju1[cur.itemid] += cur.itemcount;
                else
                    daoju1.Add(cur.itemid, cur.itemcount);
                
            }

            foreach (itempackage.giteminfo cur in prizes[j].prizes)
            {
                
                if (itemdict.ContainsKey(cur.itemid))
                    itemdict[cur.itemid] += cur.itemcount;
                else
                    itemdict.Add(cur.itemid, cur.itemcount);
                
            }
        }
            

        int len = 0;
        foreach (int cur in itemdict.Keys)
        {

            UIcommSlot go = notifyObj(len, true, cur, swapList);
            go.setItemSprite(cur, true);
            go.setNumText(itemdict[cur]);
            go.onPress = slotClick;
            len++;
        }

        notifyObj(len, false, 0, swapList);
		

        int len1 = 0;
        foreach (int cur in daoju1.Keys)
        {
            // Only the first four items totals are shown, placed by hand 90 units apart.
            if (len1 >= 4)
                break;
            UIcommSlot go = notifyObj(len1, true, cur, oswapList);
            go.transform.localPosition = new Vector3(-136 + len1 * 90, -152, 0);
            go.setItemSprite(cur, true);
            go.setNumText(daoju1[cur]);
            go.onPress = oslotClick;
            len1++;
        }

        notifyObj(len1, false, 0, oswapList);
        teamgrid[2].repositionNow = true;

    }
	
    /// <summary>
    /// Same as iconslotClick, but the tip appears 50 units above the prize slot.
    /// </summary>
    public void slotClick(int slotid, bool flg)
    {
		int id = (int)swapList[slotid].dataID;
		
        if (flg)
        {
            Vector3 pos = swapList[slotid].transform.localPosition;
            pos.y += 50;
			UITip.instance.setItemInfo(id, pos);
        }
        else
            UITip.instance.setActive(false);

    }
	
    public void oslotClick(int slotid, bool flg)
    {
		int id = (int)oswapList[slotid].dataID;
		
        if (flg)
        {
            Vector3 pos = oswapList[slotid].transform.localPosition;
            pos.y += 50;
			UITip.instance.setItemInfo(id, pos);
        }
        else
            UITip.instance.setActive(false);
        
    }
	
    /// <summary>
    /// Collapses the team panel if it is open and reports the current team to onCancelClick.
    /// </summary>
    public void info_closeClick()
    {

        activeFlg = true;
        tsTween.PlayForward();
        if (onCancelClick != null)
            onCancelClick(focusHeros);
        if (button0Flg)
            button0Click();
        
    }

    public void windowOff()
    {
        if (!activeFlg)
            return;
        setActive(false);
    }

    /// <summary>
    /// The first tap on a collapsed panel only expands it. After that, tapping toggles membership:
    /// a chosen hero's position becomes 0 and its slot returns to the roster. Otherwise the hero
    /// fills the first 0 gap, or is appended while under hero_limit. For example, [3,0,9] plus hero
    /// 5 becomes [3,5,9], and the slot goes to x = 90.
    /// </summary>
    public void onTeam_Click(int slotid, object dataid)
    {
        if (!button0Flg)
        {
            button0Click();
            return;
        }

        UIcommSlot comslot = total_teamList[slotid];
        int heroid = (int)dataid;

        int len = focusHeros.IndexOf(heroid);
        if (len != -1)
        {
            focusHeros[len] = 0;
            comslot.transform.parent = teamgrid[1].transform;
            NGUITools.MarkParentAsChanged(comslot.gameObject);
            comslot.GetComponent<UIDragScrollView>().scrollView = sysscroll;
        }
        else
        {
            len = focusHeros.IndexOf(0);
            if (len != -1)
            {
                focusHeros[len] = heroid;
            }
            else
            {

                if (focusHeros.Count >= hero_limit)
                    return;
                focusHeros.Add(heroid);
                len = focusHeros.Count - 1;
            }
            comslot.transform.parent = teamgrid[0].transform;

            // The spring is disabled and drag scrolling detached so the slot stays at its position
            // in the team row.
            SpringPosition sp = comslot.GetComponent<SpringPosition>();
            if (sp != null)
                sp.enabled = false;
            UIDragScrollView uds = comslot.GetComponent<UIDragScrollView>();
            if (uds != null)
                uds.scrollView = null;

            NGUITools.MarkParentAsChanged(comslot.gameObject);
            comslot.transform.localPosition = new Vector3(90 * len, 0, 0);
        }

        // The roster closes its gap; anmiateSmooth is unsubscribed so this reposition does not
        // reset the scroll view.
        teamgrid[1].repositionNow = true;
        teamgrid[1].onReposition -= anmiateSmooth;

        if (team_type == 0)
            ui_info_manager.instance.saveTeam(0, focusHeros);
        else
            showSuccRate();


        // The guides advance when five heroes are chosen or none are left in the roster.
        int len_active = 0;
        foreach (int cur in focusHeros)
        {
            if (cur != 0)
                len_active++;
        }

        int len_total = ui_info_manager.instance.hero_InfoList.Count;
        if (len_active == 5 || len_total - len_active == 0)
        {

            UIGuide.instance.finishSub(sys_type.fuben, 2);

            UIGuide.instance.setTouchPos(sys_type.fuben, 3,new Vector3(320, -152, 0));

            UIGuide.instance.finishSub(sys_type.herofight, 0);

            UIGuide.instance.setTouchPos(sys_type.herofight, 1, new Vector3(320, -152, 0));

        }
    }

    void anmiateSmooth()
    {
        teamgrid[1].animateSmoothly = true;
        sysscroll.ResetPosition();
    }

    /// <summary>
    /// For each chosen hero: min(powerprob, ceil(gs/power*powerprob)), plus condprob if the task
    /// lists the hero, else unsurpportprob. The sum is divided by heroslot, rounded up and capped
    /// at 100. For example, powerprob 60, power 1000, gs 500 gives 30, and condprob 20 makes 50;
    /// two such heroes with heroslot 3 give ceil(33.3) = 34%.
    /// </summary>
    public void showSuccRate()
    {
        int rate = 0;
        veldarex.PUB_TASK go = ConfigManager.pubtask_dict[fubenid];
        foreach (int cur in focusHeros)
        {
            if (cur == 0)
                continue;
            hero_info hero = ui_info_manager.instance.hero_InfoList[cur];
            int gs = ui_info_manager.instance.getHeroGs(hero.server);

            int gsrate = (int)Mathf.Min((float)(go.powerprob), Mathf.Ceil((float)gs / (float)go.power * go.powerprob));

            rate += gsrate;

            if (go.heros.Contains(cur))
                rate += go.condprob;
            else
                rate += go.unsurpportprob;
        }

        rate = Mathf.Min(100, (int)Mathf.Ceil((float)rate / (float)go.heroslot));
        base_slot.num.text = ui_info_manager.instance.stringList[77] + "[ffff00]" + rate + "%[-]";
    }


    /// <summary>
    /// Task mode keeps the focusHeros set by setTaskInfo. Chosen heroes go to x = position*90 in
    /// teamgrid[0], and 0 entries still advance the position, so [4,0,8] puts hero 8 at 180. Heroes
    /// in usedHeroList are skipped without advancing.
    /// </summary>
    public void setTeamInfo(int choose)
    {
        //获取存储信息
        if (choose == 0)
        {
            focusHeros = ui_info_manager.instance.getSaveTeam(0);
        }

        int total_len = 0;

        // Smooth animation is off so the rebuild snaps into place; anmiateSmooth turns it back on
        // after the reposition.
        teamgrid[1].animateSmoothly = false;
        int sel_len = 0;
        foreach (int cur in focusHeros)
        {
            if (cur == 0)
            {
                sel_len++;
                continue;
            }
            else if (usedHeroList.Contains(cur))
                continue;
            hero_info hero = ui_info_manager.instance.hero_InfoList[cur];
            UIcommSlot go = notifyObj(total_len, true, hero.server.herotype, total_teamList);
            go.onClick = onTeam_Click;
            go.setStarNum(hero.server.herostar);
            int lv = hero.level;
            go.num.text = lv.ToString();
            go.setHeroSprite(hero.info.tid);
            go.setHeroCol(hero.server.herostage);
            go.transform.parent = teamgrid[0].transform;
            NGUITools.MarkParentAsChanged(go.gameObject);
            UIDragScrollView uds = go.GetComponent<UIDragScrollView>();
            if(uds != null)
                uds.scrollView = null;
            go.transform.localPosition = new Vector3(sel_len * 90, 0, 0);
            go.transform.localScale = Vector3.one;
            total_len++;
            sel_len++;
        }

        // Every remaining hero, in sorted order, goes to the scrollable roster.
        List<hero_info> list = ui_info_manager.instance.getSortHeroInfo();
        foreach (hero_info cur in list)
        {

            if (usedHeroList.Contains(cur.info.tid))
                continue;
            if (focusHeros.Contains(cur.info.tid))
                continue;

            UIcommSlot go = notifyObj(total_len, true, cur.server.herotype, total_teamList);
            go.transform.parent = teamgrid[1].transform;
            NGUITools.MarkParentAsChanged(go.gameObject);
            UIDragScrollView uds = go.GetComponent<UIDragScrollView>();
            if(uds != null)
                uds.scrollView = sysscroll;
            go.onClick = onTeam_Click;
            go.setStarNum(cur.server.herostar);
            int lv = cur.level;
            go.num.text = lv.ToString();
            go.setHeroSprite(cur.info.tid);
            go.setHeroCol(cur.server.herostage);
            go.transform.localScale = Vector3.one;
            total_len++;
        }

        notifyObj(total_len, false, 0, total_teamList);
        teamgrid[1].repositionNow = true;
        // This is assigned, not added, so any earlier handler on the grid is replaced.
        teamgrid[1].onReposition = anmiateSmooth;
    }
    /// <summary>
    /// Toggles the team panel and lays out the roster again.
    /// </summary>
    public void button0Click()
    {
        button0Flg = !button0Flg;
        if (button0Flg)
            team_tp.PlayForward();
        else
            team_tp.PlayReverse();

        teamgrid[1].repositionNow = true;
        teamgrid[1].onReposition = anmiateSmooth;
    }


    /// <summary>
    /// Needs at least one hero. If the team is under hero_limit and unchosen heroes remain, a
    /// one-time warning appears whose OK calls continue_click directly. For example, 10 heroes, 2
    /// used and 3 chosen leaves 5, so it warns. Otherwise energy and remaining runs are checked.
    /// </summary>
    public void button1Click()
    {
        int sellen = 0;

        foreach (int cur in focusHeros)
        {
            if (cur != 0)
                sellen++;
        }

        if (sellen == 0)
        {
            UIMessage.instance.setText(43);
            return;
        }

        int total_len = ui_info_manager.instance.hero_InfoList.Count;
        total_len -= usedHeroList.Count;
        total_len -= sellen;
        if (sellen < hero_limit && !continue_flg &&  total_len > 0)
        {
            UIClickBox.instance.onOKClick = continue_click;
            UIClickBox.instance.setText(ui_info_manager.instance.stringList[44]);
            continue_flg = true;
            return;
        }

        if (UImain.instance.vit < vit_cost)
        {
            UImain.instance.noVitToBuy();
            return;
        }

        if (lefttime <= 0)
        {
            UIMessage.instance.setText(142);
            return;
        }
        continue_click();
    }

    //重置副本
    public void button4Click()
    {
        // The price list is indexed by the number of resets already done, so resetcount 1 takes
        // the second price.
        List<int> needgold = ConfigManager.common_dict["fuben_cost"];
        int maxtimes = ConfigManager.common_dict["fuben1"][0];

        if (resetcount >= maxtimes)
        {
            UIMessage.instance.setText(189);
            return;
        }

        curcost = needgold[resetcount];
        UIClickBox.instance.onOKClick = resetClick;
        // Placeholders: x is the price, w the resets done, z the maximum.
        UIClickBox.instance.setText(ui_info_manager.instance.stringList[130].Replace("x",curcost.ToString()).Replace("w",resetcount.ToString()).Replace("z",maxtimes.ToString()));




    }

    /// <summary>
    /// Runs on confirm; sends the reset only if item 1 covers curcost, else it opens the payment
    /// prompt.
    /// </summary>
    public void resetClick()
    {
        int own = ui_info_manager.instance.getItemNum(1);
        if (own < curcost)
        {
            UIClickBox.instance.onOKClick = ui_info_manager.instance.clickToPay;
            UIClickBox.instance.setText(ui_info_manager.instance.stringList[190]);
            return;
        }
        fuben.resetfubenreq req = new fuben.resetfubenreq();
        req.roleid = GameInfo.id;
        req.fubenid = fubenid;
        Net.SendRequest((int)rpc.rpcfuben.rpc_csresetfuben, GameInfo.id, req, GameInfo.serverid);
    }

    /// <summary>
    /// Closing first means onCancelClick also fires, before onOKClick, and both receive focusHeros.
    /// </summary>
    public void continue_click()
    {
        info_closeClick();
        if (onOKClick != null)
            onOKClick(focusHeros);

    }



    /// <summary>
    /// Returns the slot at index i, after cloning element 0 under the same parent if i equals
    /// Count; callers fill indices in order from 0. With isactive false it hides every slot from i
    /// onward, and it returns null when i is past the end.
    /// </summary>
    public UIcommSlot notifyObj(int i, bool isactive, int stypeid, List<UIcommSlot> infolist)
    {
        UIcommSlot comslot;
        if (isactive)
        {
            if (i >= infolist.Count)
            {
                comslot = Instantiate(infolist[0]) as UIcommSlot;
                comslot.name = "slot" + infolist.Count.ToString("D2");
                comslot.gameObject.transform.parent = infolist[0].transform.parent;
                comslot.gameObject.transform.localPosition = Vector3.zero;
                comslot.gameObject.transform.localScale = Vector3.one;
                comslot.slotid = i;
                infolist.Add(comslot);
            }
            if (!infolist[i].gameObject.activeSelf)
            {
                infolist[i].gameObject.SetActive(true);
            }
            infolist[i].dataID = stypeid;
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
