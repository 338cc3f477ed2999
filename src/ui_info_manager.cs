/*
 * Holds the client's cached player, hero, item and stage state and turns it into UI results:
 * formatted numbers, names and times, hero attributes and power, feature unlock checks, and
 * tutorial prompts. Server snapshots come in through the set* methods, which key heroes by hero
 * type, items by item id and stages by stage id. Query methods then read those caches together
 * with the ConfigManager tables. Awake must finish building the string table before anything
 * indexes it, and the level-up and tutorial flow runs through setPlayerExp, allDataReady and
 * player_lvlup in that order of precedence. Update drives a realtime timer list and re-requests
 * all data once the computed server day changes.
 */
using fuben;
using guide;
using hero;
using itempackage;
using mud;
using mud.combat;
using veldarex;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Time = UnityEngine.Time;

/// <summary>
/// Scene singleton: Awake stores itself in the static instance, and other UI scripts reach shared
/// state only through that reference.
/// </summary>
public class ui_info_manager : MonoBehaviour
{
    [HideInInspector]
    public static string COL_ZONG = "[6f3109]";
    [HideInInspector]
    public static string COL_HONG = "[ffff00]";
    /// <summary>
    /// Set in Awake; it is null before this component has woken, so callers that run earlier cannot
    /// use it.
    /// </summary>
    public static ui_info_manager instance;
    public List<AudioClip> audioList = new List<AudioClip>();
    /// <summary>
    /// When set, getSysOpen returns true for every system past the two tip-only cases, and
    /// joinFubenSucc replays stories whether or not they were seen before.
    /// </summary>
    public bool allsys_openFlg;
    public login.rolebaseinfo base_info = new login.rolebaseinfo();
    [HideInInspector]
    public bool datareadyFlg;
    [HideInInspector]
    public int firstfid = 10101;
    [HideInInspector]
    public List<string> filterList = new List<string>();
    /// <summary>
    /// Keyed by stage id, and only stages the player has cleared at least once are stored here. The
    /// focus scans treat a missing key as "not yet passed".
    /// </summary>
    public Dictionary<int, fuben.gfubeninfo> fuben_InfoList = new Dictionary<int, fuben.gfubeninfo>();
    [HideInInspector]
    public int focuselitefubenid;
    [HideInInspector]
    public int focuselitechapter;
    /// <summary>
    /// Current normal-stage frontier: the first stage in chapter order with no entry in
    /// fuben_InfoList. setFubenInfo and addFubenInfo keep it up to date.
    /// </summary>
    [HideInInspector]
    public int focusfubenid = 1;
    [HideInInspector]
    public List<int> focusHeros = new List<int>();
    [HideInInspector]
    public int focuschapter;
    [HideInInspector]
    public bool endbattle_flg;
    [HideInInspector]
    public bool equipFlg;
    [HideInInspector]
    public bool summonFlg;
    public UIAtlas head_atlas;
    [HideInInspector]
    public bool hasGotData;
    /// <summary>
    /// Keyed by hero type (server herotype), which is also the key into ConfigManager.hero_dict and
    /// herostage_dict.
    /// </summary>
    public Dictionary<int, hero_info> hero_InfoList = new Dictionary<int, hero_info>();
    [HideInInspector]
    public bool hiddenfubenFlg;
    public UIAtlas item_atlas;
    public Dictionary<int, itempackage.giteminfo> item_InfoList = new Dictionary<int, itempackage.giteminfo>();
    /// <summary>
    /// The one window currently tracked as open; windowNotify and windowOff keep at most one such
    /// window.
    /// </summary>
    private GameObject lastWindow;
    /// <summary>
    /// Name fragments grouped by their position in the name text; getRandomName needs groups 0, 1
    /// and 2 to be present and non-empty.
    /// </summary>
    [HideInInspector]
    public Dictionary<int, List<string>> nameList = new Dictionary<int, List<string>>();
    public TextAsset nameText;
    public TextAsset filterText;
    /// <summary>
    /// Maps a label from the string table to the team level it opens at; filled once in Awake and
    /// read by getOpenSysName.
    /// </summary>
    private Dictionary<string, int> sys_openlevelList = new Dictionary<string, int>();
    /// <summary>
    /// Ids of tutorial steps already done, as sent by the server through initGuide or added by
    /// setGuide. The guide chains start a step only when its id is absent.
    /// </summary>
    public List<int> sys_openList = new List<int>();
    public Dictionary<int, string> stringList = new Dictionary<int, string>();
    public UIAtlas comm_atlas;
    public AudioSource ui_audio_source;
    public List<TextAsset> ui_language_asset0;
    public List<TextAsset> ui_language_asset1;
    public Camera ui_rt_cam;
    /// <summary>
    /// Server time in seconds, paired with realtimeSinceStartup (the local realtime when it was
    /// received); getRealStartTime projects the current server time from the two.
    /// </summary>
    public long server_time;
    /// <summary>
    /// Set by setPlayerExp when exp rises by exactly 1; allDataReady then shows the level-up window
    /// for level-1 to level and clears it.
    /// </summary>
    private bool delay_levelup;
    public bool show_lvlup;
    private int b_level;
    public float realtimeSinceStartup;
    private int lastdays;
    public List<TimeListen> onTimeCall = new List<TimeListen>();
    public ui_language_type ui_language = ui_language_type.default_cn;
    /// <summary>
    /// -4 means "no story before this fight"; joinFubenSucc resets it and sets a stage id when a
    /// story should play, and heroFightEnd checks it.
    /// </summary>
    private int story_fid = -4;

    public void clickToPay()
    {
    }

    public void popHeroEquipText(int heroid, int itemidx)
    {
        // Every line is placed at the same screen position; UIText decides how repeated lines are
        // laid out.
        Vector3 newpos = new Vector3(100f, 100f, 0f);
        hero_info hinfo = this.hero_InfoList[heroid];
        // herostage is 1-based while the stage list is 0-based, so the check keeps the index in
        // range; at or past the last configured stage nothing is shown.
        if (hinfo.server.herostage - 1 < ConfigManager.herostage_dict[heroid].Count)
        {
            List<veldarex.HERO_STAGE.iteminfo> items = ConfigManager.herostage_dict[heroid][hinfo.server.herostage - 1].items;
            int itemid = items[itemidx].itemid;
            if (ConfigManager.equipattr_dict.ContainsKey(itemid))
            {
                veldarex.EQUIPATTR equipattr = ConfigManager.equipattr_dict[itemid];
                foreach (veldarex.EQUIPATTR.attrinfo attr in equipattr.attrs)
                {
                    // Attribute labels sit in the string table at 388 plus the attribute id (id 5
                    // reads entry 393). "f0" rounds the value to a whole number for display.
                    string context = this.stringList[388 + attr.id] + "+" + attr.value.ToString("f0");
                    UIText.instance.setText(context, newpos);
                }
            }
        }
    }

    /// <summary>
    /// Pops the growth for each of five base attributes at the given level. With the star factor k
    /// = 1 - (5 - star) * 0.05, the growth is k * 0.25 * level times the config value. For example,
    /// star 5 at level 2 gives 1 * 0.5, so half the config hp.
    /// </summary>
    public void popHeroLevelUpText(int heroid, int level)
    {
        var heroInfo = this.hero_InfoList[heroid];
        veldarex.ATTR info = ConfigManager.attr_dict[heroInfo.info.attrid];
        Vector3 newpos = new Vector3(100f, 100f, 0f);
        float powvar = (1f - (5 - heroInfo.server.herostar) * 0.05f) * (0.25f * level);
        // Keyed by attribute id, so each of the five ids must be distinct; Add throws on a repeat.
        Dictionary<int, veldarex.EQUIPATTR.attrinfo> dic = new Dictionary<int, veldarex.EQUIPATTR.attrinfo>();
        veldarex.EQUIPATTR.attrinfo attr = new veldarex.EQUIPATTR.attrinfo();
        attr.id = 5;
        attr.value = info.hp * powvar;
        dic.Add(attr.id, attr);
        veldarex.EQUIPATTR.attrinfo item2 = new veldarex.EQUIPATTR.attrinfo();
        item2.id = 10;
        item2.value = info.attack * powvar;
        dic.Add(item2.id, item2);
        veldarex.EQUIPATTR.attrinfo item3 = new veldarex.EQUIPATTR.attrinfo();
        item3.id = 17;
        item3.value = info.mgi * powvar;
        dic.Add(item3.id, item3);
        veldarex.EQUIPATTR.attrinfo item4 = new veldarex.EQUIPATTR.attrinfo();
        item4.id = 11;
        item4.value = info.def * powvar;
        dic.Add(item4.id, item4);
        veldarex.EQUIPATTR.attrinfo item5 = new veldarex.EQUIPATTR.attrinfo();
        item5.id = 18;
        item5.value = info.mgidef * powvar;
        dic.Add(item5.id, item5);
        foreach (veldarex.EQUIPATTR.attrinfo item in dic.Values)
        {
            string context = stringList[388 + item.id] + "+" + item.value.ToString("f0");
            UIText.instance.setText(context, newpos);
        }
    }

    /// <summary>
    /// Reads the string table, so it must run after addStr; Awake keeps that order. Calling it a
    /// second time would throw, because Dictionary.Add rejects keys already present.
    /// </summary>
    private void setSys_OpenLevel()
    {
        this.sys_openlevelList.Add(this.stringList[0xdf], 6);
        this.sys_openlevelList.Add(this.stringList[0xe0], 7);
        this.sys_openlevelList.Add(this.stringList[0xe1], 10);
        this.sys_openlevelList.Add(this.stringList[0xe2], 12);
        this.sys_openlevelList.Add(this.stringList[0xe3], 15);
        this.sys_openlevelList.Add(this.stringList[0xe4], 20);
        this.sys_openlevelList.Add(this.stringList[0xe5], 40);
        this.sys_openlevelList.Add(this.stringList[0xe7], 30);
    }

    /// <summary>
    /// Reverse lookup: returns the first label whose open level equals level, in dictionary
    /// enumeration order, or the string at 0x62 when no feature opens at that level.
    /// </summary>
    public string getOpenSysName(int level)
    {
        foreach (string str in this.sys_openlevelList.Keys)
        {
            if (this.sys_openlevelList[str] == level)
            {
                return str;
            }
        }
        return this.stringList[0x62];
    }

    /// <summary>
    /// Gives the unlock state of a feature and can show a tip. Guild and castle with needtip set
    /// only show the "not yet open" message and return true. Without a tip they fall through to the
    /// level check below.
    /// </summary>
    public bool getSysOpen(sys_type type, bool needtip)
    {
        if (type == sys_type.guild)
        {
            if (needtip)
            {
                UIMessage.instance.setText(0xb8);
                return true;
            }
        }
        if (type == sys_type.chengbao)
        {
            if (needtip)
            {
                UIMessage.instance.setText(0xb8);
                return true;
            }
        }

        // With the open-all flag set, the level table is skipped entirely.
        if (this.allsys_openFlg)
        {
            return true;
        }
        int level = this.base_info.level;
        // Required team level; types not listed below keep 0 and so count as open at any level.
        int num1 = 0;
        if (type == sys_type.arena)
        {
            num1 = 10;
        }
        else if (type == sys_type.mine)
        {
            num1 = 30;
        }
        else if (type == sys_type.elitefuben)
        {
            num1 = 12;
        }
        else if (type == sys_type.pub)
        {
            num1 = 15;
        }
        else if (type == sys_type.fuwen)
        {
            num1 = 40;
        }
        else if (type == sys_type.lvlskill)
        {
            num1 = 7;
        }
        else if (type == sys_type.autoattack)
        {
            num1 = 0;
        }
        else if (type == sys_type.expedition)
        {
            num1 = 20;
        }
        else if (type == sys_type.lvlupfuwen)
        {
            num1 = 0x1f;
        }
        else if (type == sys_type.speedup)
        {
            num1 = 0x42;
        }
        // For example, level 9 asking for arena (needs 10) returns false. With needtip it shows
        // the template at 0x93 with every "x" replaced by "10".
        if (level < num1)
        {
            if (needtip)
            {
                string text = this.stringList[0x93].Replace("x", num1.ToString());
                UIMessage.instance.setText(text);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns true when any owned hero still needs this item in an empty slot of its current
    /// stage. Slot status is matched by position in the stage item list.
    /// </summary>
    public bool checkHeroNeed(int itemid)
    {
        List<hero_info> sortHeroInfo = this.getSortHeroInfo();
        for (int i = 0; i < sortHeroInfo.Count; i++)
        {
            hero_info hero_info = sortHeroInfo[i];
            // Assumes every owned hero's herostage is at least 1 and has a configured stage entry;
            // the indexers throw otherwise.
            List<veldarex.HERO_STAGE.iteminfo> items = ConfigManager.herostage_dict[hero_info.server.herotype][hero_info.server.herostage - 1].items;
            int num2 = 0;
            foreach (veldarex.HERO_STAGE.iteminfo stage in items)
            {
                if (stage.itemid == itemid && !hero_info.server.heroitemstatus[num2])
                {
                    return true;
                }
                num2 += 1;
            }
        }
        return false;
    }

    /// <summary>
    /// Shortens large numbers. Values from 100,000,000 are shown divided by 100,000,000 with the
    /// suffix at 9. Values from 100,000 are shown divided by 10,000 with the suffix at 10. Integer
    /// division drops the remainder, so 250,000 becomes "25" plus suffix 10 and 99,999 stays
    /// "99999".
    /// </summary>
    public string getFormatNum(int num)
    {
        string str = string.Empty;
        if (num >= 0x5f5e100)
        {
            int num2 = num / 0x5f5e100;
            str = num2.ToString() + this.stringList[9];
        }
        else if (num >= 0x186a0)
        {
            str = (num / 0x2710).ToString() + this.stringList[10];
        }
        else
        {
            str = num.ToString();
        }
        return str;
    }

    /// <summary>
    /// Builds the server records of the focus heroes in focus order, skipping ids the player no
    /// longer owns.
    /// </summary>
    public List<heroinfo> getMyHerosInfo()
    {
        List<heroinfo> list = new List<heroinfo>();
        foreach (int num in this.focusHeros)
        {
            if (this.hero_InfoList.ContainsKey(num))
            {
                list.Add(this.hero_InfoList[num].server);
            }
        }
        return list;
    }

    /// <summary>
    /// Computes a hero power score. Base and equipment attributes are merged into one list, the
    /// main stats are fed into one product formula, the square root is taken, and a skill bonus is
    /// added. Only the twelve modifier types seeded below enter the formula.
    /// </summary>
    public int getHeroGs(heroinfo hinfo)
    {
        float num = 0f;
        veldarex.ATTR baseAttr = this.getHeroBaseAttr(hinfo);
        // getHeroMergeAttr builds new attrinfo objects on each call, so the in-place additions
        // below change only this list and not the config tables.
        List<veldarex.EQUIPATTR.attrinfo> attrs = this.getHeroMergeAttr(hinfo).attrs;
        attrs = this.addAttrToOther(baseAttr.mgi, attrs, ModifierType.MAGIC);
        attrs = this.addAttrToOther(baseAttr.mgidef, attrs, ModifierType.MAGICARMOR);
        attrs = this.addAttrToOther(baseAttr.strcri, attrs, ModifierType.PHYSICSCRITICAL);
        attrs = this.addAttrToOther(baseAttr.hp, attrs, ModifierType.MHP);
        attrs = this.addAttrToOther(baseAttr.attack, attrs, ModifierType.PHYSICS);
        attrs = this.addAttrToOther(baseAttr.attacksp, attrs, ModifierType.ATTACKSPEED);
        attrs = this.addAttrToOther(baseAttr.def, attrs, ModifierType.PHYSICSARMOR);

        // Seeds every stat the formula reads. Attack speed starts at 500 so that, if no entry
        // overwrote it, dividing by 500 below would give 1.
        Dictionary<ModifierType, float> dictionary = new Dictionary<ModifierType, float>();
        dictionary.Add(ModifierType.MHP, 0f);
        dictionary.Add(ModifierType.MAGIC, 0f);
        dictionary.Add(ModifierType.MAGICARMOR, 0f);
        dictionary.Add(ModifierType.PHYSICSARMOR, 0f);
        dictionary.Add(ModifierType.PHYSICS, 0f);
        dictionary.Add(ModifierType.PHYSICSCRITICAL, 0f);
        dictionary.Add(ModifierType.MAGICCRITICAL, 0f);
        dictionary.Add(ModifierType.MAGICPENETRATE, 0f);
        dictionary.Add(ModifierType.PHYSICSPENETRATE, 0f);
        dictionary.Add(ModifierType.PHYSICSHIT, 0f);
        dictionary.Add(ModifierType.PHYSICSDODGE, 0f);
        dictionary.Add(ModifierType.ATTACKSPEED, 500f);
        float attackrange = 5f;
        float skillLevelRatio = 4f;

        // Each attribute id occurs once in the merged list, so plain assignment picks up every
        // value; ids outside the seeded set are ignored.
        foreach (veldarex.EQUIPATTR.attrinfo info3 in attrs)
        {
            if (dictionary.ContainsKey((ModifierType)info3.id))
            {
                dictionary[(ModifierType)info3.id] = info3.value;
            }
        }
        // Normalises attack speed so 500 maps to 1. The product is then divided by it, so a larger
        // attack-speed value lowers the score.
        dictionary[ModifierType.ATTACKSPEED] = dictionary[ModifierType.ATTACKSPEED] / 500f;
        num = (dictionary[ModifierType.MHP] / 30f + dictionary[ModifierType.PHYSICSARMOR] / 4f + dictionary[ModifierType.MAGICARMOR] / 4f)
            * (dictionary[ModifierType.PHYSICS] / 2f + dictionary[ModifierType.MAGIC] / 2f + dictionary[ModifierType.MAGICPENETRATE] / 4f + dictionary[ModifierType.PHYSICSPENETRATE] / 4f)
            * ((dictionary[ModifierType.PHYSICSCRITICAL] + dictionary[ModifierType.MAGICCRITICAL]) / 2000f + 1.05f)
            * ((dictionary[ModifierType.PHYSICSHIT] + dictionary[ModifierType.PHYSICSDODGE]) / 1000f + 1f)
            * attackrange / dictionary[ModifierType.ATTACKSPEED];
        // For example, a raw product of 40,000 becomes a score of 200 before the skill bonus.
        num = Mathf.Pow(num, 0.5f);
        int value = 0;
        // Per-slot bonus that is added only for skills with level above 0; the loop needs at least
        // four entries in both this list and heroskilllevel.
        List<int> list2 = ConfigManager.common_dict["skilllevel_reduce"];
        for (int i = 0; i < 4; i++)
        {
            value += hinfo.heroskilllevel[i];
            if (hinfo.heroskilllevel[i] > 0)
            {
                value += list2[i];
            }
        }
        // For example, skill levels 3, 2, 0, 0 with bonuses 10, 10, 10, 10 give 3 + 10 + 2 + 10 =
        // 25, which adds 25 * 4 = 100 to the score.
        num += value * skillLevelRatio;
        return (int)num;
    }

    /// <summary>
    /// Adds num to the first entry with the given id, or appends a new entry when none exists. It
    /// changes the passed list in place and returns that same list.
    /// </summary>
    private List<veldarex.EQUIPATTR.attrinfo> addAttrToOther(float num, List<veldarex.EQUIPATTR.attrinfo> attrList, ModifierType type)
    {
        bool flag = false;
        foreach (veldarex.EQUIPATTR.attrinfo info in attrList)
        {
            if (info.id == (int)type)
            {
                info.value += num;
                flag = true;
                break;
            }
        }
        if (!flag)
        {
            veldarex.EQUIPATTR.attrinfo item = new veldarex.EQUIPATTR.attrinfo();
            item.id = (int)type;
            item.value = num;
            attrList.Add(item);
        }
        return attrList;
    }

    /// <summary>
    /// Formats minutes and seconds and drops whole hours. For example, 3725 seconds gives 3725 %
    /// 3600 = 125, which is 2 minutes, and 3725 % 60 = 5, so the result is "02:05".
    /// </summary>
    public string getLeftTimeStr(int endtime)
    {
        int num2 = (endtime % 0xe10) / 60;
        return (num2.ToString("#00") + ":" + (endtime % 60).ToString("#00"));
    }

    /// <summary>
    /// Updates the cached rune with the same index in place; unknown heroes or indexes are ignored.
    /// </summary>
    public void setFuwenLevel(int heroid, hero.gheroruneinfo runeinfo)
    {
        if (this.hero_InfoList.ContainsKey(heroid))
        {
            foreach (var info in this.hero_InfoList[heroid].server.heroruneinfos)
            {
                if (info.runeindex == runeinfo.runeindex)
                {
                    info.runelevel = runeinfo.runelevel;
                    info.runeexp = runeinfo.runeexp;
                    break;
                }
            }
        }
    }

    public void setHeroFuwen(int heroid, int index)
    {
        if (this.hero_InfoList.ContainsKey(heroid))
        {
            foreach (var info in this.hero_InfoList[heroid].server.heroruneinfos)
            {
                if (info.runeindex == index)
                {
                    info.bequiped = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Swaps the equipped rune by clearing oldid and setting nindex. If both are the same index,
    /// the first branch matches, so that rune ends up unequipped.
    /// </summary>
    public void setHeroFuwen(int heroid, int oldid, int nindex)
    {
        if (this.hero_InfoList.ContainsKey(heroid))
        {
            foreach (var info in this.hero_InfoList[heroid].server.heroruneinfos)
            {
                if (info.runeindex == oldid)
                {
                    info.bequiped = false;
                }
                else if (info.runeindex == nindex)
                {
                    info.bequiped = true;
                }
            }
        }
    }

    /// <summary>
    /// Returns one line per attribute of the equipment, each starting with a newline, so a
    /// non-empty result begins with "\n". It returns an empty string when the id has no equipment
    /// config.
    /// </summary>
    public string getEquipInfo(int id)
    {
        string str = string.Empty;
        if (ConfigManager.equipattr_dict.ContainsKey(id))
        {
            veldarex.EQUIPATTR equipattr = ConfigManager.equipattr_dict[id];
            foreach (veldarex.EQUIPATTR.attrinfo attr in equipattr.attrs)
            {
                str += "\n" + stringList[388 + attr.id] + "+" + attr.value.ToString();
            }
        }
        return str;
    }

    /// <summary>
    /// Returns the hero's live server list rather than a copy, so a caller that changes it changes
    /// the cached hero too; it returns null for heroes not owned.
    /// </summary>
    public List<int> getHeroSkillLevel(int heroid)
    {
        if (this.hero_InfoList.ContainsKey(heroid))
        {
            return this.hero_InfoList[heroid].server.heroskilllevel;
        }
        return null;
    }

    /// <summary>
    /// Maps a skill id to its slot through the order of the config skill list, then reads that
    /// slot's level. In debug builds with OpenAllSkill set, every skill reports at least level 1.
    /// </summary>
    public int getHeroSkillLevelByID(int heroid, int skillid)
    {
        if (this.hero_InfoList.ContainsKey(heroid))
        {
            int index = ConfigManager.hero_dict[heroid].skill.IndexOf(skillid);
            if (index < this.hero_InfoList[heroid].server.heroskilllevel.Count)
            {
                if (Debug.isDebugBuild && DebugTool.OpenAllSkill)
                {
                    return Mathf.Max(1, this.hero_InfoList[heroid].server.heroskilllevel[index]);
                }
                return this.hero_InfoList[heroid].server.heroskilllevel[index];
            }
        }
        return 0;
    }

    /// <summary>
    /// A num of -1 marks a paid reset: today's pass count goes back to 0 and the reset counter goes
    /// up. Any other value is added to the pass count.
    /// </summary>
    public void resetFubenPassTime(int fubenid, int num)
    {
        if (this.fuben_InfoList.ContainsKey(fubenid))
        {
            if (num == -1)
            {
                this.fuben_InfoList[fubenid].haspasstimes = 0;
                this.fuben_InfoList[fubenid].resetcount++;
            }
            else
            {
                this.fuben_InfoList[fubenid].haspasstimes += num;
            }
        }
    }

    public void setHeroItem(int tid, int itemidx, bool isactive)
    {
        if (this.hero_InfoList.ContainsKey(tid))
        {
            this.hero_InfoList[tid].server.heroitemstatus[itemidx] = isactive;
        }
    }

    /// <summary>
    /// Entering a new stage empties every equipment slot, since slot flags refer to the items of
    /// the current stage.
    /// </summary>
    public void setHeroStage(int tid, int stage)
    {
        if (this.hero_InfoList.ContainsKey(tid))
        {
            this.hero_InfoList[tid].server.herostage = stage;
            int count = this.hero_InfoList[tid].server.heroitemstatus.Count;
            for (int i = 0; i < count; i++)
            {
                this.hero_InfoList[tid].server.heroitemstatus[i] = false;
            }
        }
    }

    public void resetHeroSkill(int tid, List<int> skills)
    {
        if (this.hero_InfoList.ContainsKey(tid))
        {
            this.hero_InfoList[tid].server.heroskilllevel.Clear();
            this.hero_InfoList[tid].server.heroskilllevel.AddRange(skills);
        }
    }

    public void setHeroSkill(int tid, int idx, int level)
    {
        if (this.hero_InfoList.ContainsKey(tid))
        {
            this.hero_InfoList[tid].server.heroskilllevel[idx] = level;
        }
    }

    /// <summary>
    /// Returns true when the hero was already owned and only its star changed. For a hero not yet
    /// owned, it adds a level 1 entry built from serverinfo and returns false, which lets callers
    /// tell a new hero from a star-up.
    /// </summary>
    public bool setHeroStar(int tid, int star, heroinfo serverinfo)
    {
        if (this.hero_InfoList.ContainsKey(tid))
        {
            this.hero_InfoList[tid].server.herostar = star;
        }
        else
        {
            hero_info item = new hero_info();
            item.info = ConfigManager.hero_dict[tid];
            item.level = 1;
            item.exp = 0;
            item.maxexp = this.getHeroMaxExp(1);
            item.server = serverinfo;
            this.hero_InfoList.Add(tid, item);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the position of the elite chapter that lists the stage. If no chapter does, the
    /// result equals the chapter count rather than -1.
    /// </summary>
    public int getEliteFubenChapterIdx(int fubenid)
    {
        int num = 0;
        foreach (veldarex.CHAPTER chapter in ConfigManager.chapter_elite_dict)
        {
            if (chapter.fubenList.Contains(fubenid))
            {
                return num;
            }
            num++;
        }
        return num;
    }

    /// <summary>
    /// Same search over normal chapters, but returns -1 when no chapter lists the stage.
    /// </summary>
    public int getFubenChapterIdx(int fubenid)
    {
        int num = 0;
        foreach (veldarex.CHAPTER chapter in ConfigManager.chapter_dict)
        {
            if (chapter.fubenList.Contains(fubenid))
            {
                return num;
            }
            num++;
        }
        return -1;
    }

    public List<int> getHeroSkill(int tid)
    {
        List<int> list = new List<int>();
        if (this.hero_InfoList.ContainsKey(tid))
        {
            List<int> skill = ConfigManager.hero_dict[tid].skill;
            for (int i = 0; i < skill.Count; i++)
            {
                if (Debug.isDebugBuild && DebugTool.OpenAllSkill)
                {
                    list.Add(skill[i]);
                    continue;
                }
                list.Add(skill[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the hero's config skills that are unlocked, meaning their slot in heroskilllevel
    /// exists and is above 0. In debug builds with OpenAllSkill set, every config skill is
    /// returned.
    /// </summary>
    public List<int> getHeroSkill(int id, List<int> heroskilllevel)
    {
        List<int> list = new List<int>();
        List<int> skill = ConfigManager.hero_dict[id].skill;
        for (int i = 0; i < skill.Count; i++)
        {
            if (Debug.isDebugBuild && DebugTool.OpenAllSkill)
            {
                list.Add(skill[i]);
                continue;
            }
            if (i < heroskilllevel.Count && heroskilllevel[i] > 0)
            {
                list.Add(skill[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Collects the ids of all configured stages whose drop list contains the item, in dictionary
    /// enumeration order.
    /// </summary>
    public List<int> getFubenByItemid(int itemid)
    {
        List<int> list = new List<int>();
        foreach (int num in ConfigManager.fuben_dict.Keys)
        {
            FUBEN_ALL fuben_all = ConfigManager.fuben_dict[num];
            if (fuben_all.info.items.Contains(itemid))
            {
                list.Add(fuben_all.info.id);
            }
        }
        return list;
    }

    /// <summary>
    /// True when the item has a recipe and the player holds enough of every ingredient. Ingredients
    /// with item id 2 are not checked against the bag.
    /// </summary>
    public bool getItemMerge(int itemid)
    {
        if (ConfigManager.composition_dict.ContainsKey(itemid))
        {
            foreach (veldarex.COMPOSITION.iteminfo iteminfo in ConfigManager.composition_dict[itemid].items)
            {
                if (iteminfo.itemid != 2)
                {
                    int itemNum = this.getItemNum(iteminfo.itemid);
                    if (itemNum < iteminfo.itemcount)
                    {
                        return false;
                    }
                    continue;
                }
            }
            return true;
        }
        return false;
    }

    public bool getItemEquip(int itemid, int herolevel)
    {
        if (ConfigManager.item_dict[itemid].level <= herolevel)
        {
            return true;
        }
        return false;
    }

    public int getItemNum(int itemid)
    {
        if (this.item_InfoList.ContainsKey(itemid))
        {
            return this.item_InfoList[itemid].itemcount;
        }
        return 0;
    }

    /// <summary>
    /// Maps a cost type to a sprite name; unknown types fall back to the same sprite as type 1.
    /// </summary>
    public string getCostType(int stype)
    {
        if (stype == 1)
        {
            return "shop_token_icon";
        }
        if (stype == 2)
        {
            return "goldicon";
        }
        if (stype == 3)
        {
            return "money_arenatoken_big.pvr";
        }
        if (stype == 4)
        {
            return "money_dragonscale_big.pvr";
        }
        return "shop_token_icon";
    }


    /// <summary>
    /// 根据英雄名，英雄强化等级拼接颜色
    /// </summary>
    public string getHeroName(string sname, int strength)
    {
        // The strength is shifted down by one, then bucketed into tiers below 1, 1-3, 4-7, 8-13
        // and 14 and up. Each tier gets its own color tag and a "+n" suffix counted from the tier
        // start, omitted at the start itself. For example, strength 6 becomes 5, which falls in
        // the 4-7 tier and gives "+1".
        string str = string.Empty;
        strength--;
        if (strength < 1)
        {
            str = "[ffffff]" + sname + "[-]";
        }
        else if (strength < 4)
        {
            string str2 = "+" + (strength - 1).ToString();
            if (strength == 1)
            {
                str2 = string.Empty;
            }
            str = "[24e000]" + sname + str2.ToString() + "[-]";
        }
        else if (strength < 8)
        {
            string str3 = "+" + (strength - 4).ToString();
            if (strength == 4)
            {
                str3 = string.Empty;
            }
            str = "[24b2fb]" + sname + str3.ToString() + "[-]";
        }
        else if (strength < 14)
        {
            string str4 = "+" + (strength - 8).ToString();
            if (strength == 8)
            {
                str4 = string.Empty;
            }
            str = "[d634fe]" + sname + str4.ToString() + "[-]";
        }
        else
        {
            string str5 = "+" + (strength - 14).ToString();
            if (strength == 14)
            {
                str5 = string.Empty;
            }
            str = "[ffa800]" + sname + str5.ToString() + "[-]";
        }
        return str;
    }

    /// <summary>
    /// Saves a team in PlayerPrefs as a count key plus one key per slot. Slot keys left from an
    /// earlier, larger team are deleted first, so no stale slots remain.
    /// </summary>
    public void saveTeam(int id, List<int> heros)
    {
        string str = "heroteam_count_" + GameInfo.id.ToString() + id;
        if (PlayerPrefs.HasKey(str))
        {
            int num = PlayerPrefs.GetInt(str);
            for (int i = 0; i < num; i++)
            {
                PlayerPrefs.DeleteKey("heroteam_id_" + id + "_" + i.ToString());
            }
        }
        PlayerPrefs.SetInt(str, heros.Count);
        for (int j = 0; j < heros.Count; j++)
        {
            PlayerPrefs.SetInt("heroteam_id_" + id + "_" + j.ToString(), heros[j]);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads a saved team back slot by slot, turning heroes no longer owned and repeated heroes
    /// into 0 while keeping positions. For example, [5, 7, 5, 9] with 9 not owned gives [5, 7, 0,
    /// 0].
    /// </summary>
    public List<int> getSaveTeam(int id)
    {
        List<int> list = new List<int>();
        string key = "heroteam_count_" + GameInfo.id.ToString() + id;
        if (PlayerPrefs.HasKey(key))
        {
            int num = PlayerPrefs.GetInt(key);
            for (int i = 0; i < num; i++)
            {
                int item = PlayerPrefs.GetInt("heroteam_id_" + id + "_" + i.ToString());
                if (!this.hero_InfoList.ContainsKey(item) && item != 0)
                {
                    list.Add(0);
                }
                else if (list.Contains(item) && item != 0)
                {
                    list.Add(0);
                }
                else
                {
                    list.Add(item);
                }
            }
        }
        return list;
    }

    public void saveAccount()
    {
        PlayerPrefs.SetString("account", GameInfo.account);
        PlayerPrefs.SetString("password", GameInfo.password);
    }

    public void loginSucc()
    {
        UILogin.instance.setActive(false);
        UImain.instance.setActive(true);
        UIHall.instance.setActive(true);
    }

    /// <summary>
    /// True only when a mission exists, it is the home mission, and its state has reached Begin.
    /// </summary>
    public bool inHomeState()
    {
        if (MissionManager.Mission == null)
        {
            return false;
        }
        bool flag = MissionManager.Mission.missionState >= MissionState.Begin;
        bool flag2 = MissionManager.Mission.missionType == MissionType.HOME;
        return (flag && flag2);
    }

    /// <summary>
    /// Runs when the home scene is reached. A pending end-of-battle flag first opens the naming
    /// cutscene, and a ready-data flag then forces the tutorial check.
    /// </summary>
    public void inHome()
    {
        if (this.endbattle_flg)
        {
            this.endbattle_flg = false;
            this.show_cutscene();
        }
        if (this.datareadyFlg)
        {
            this.allDataReady(true);
        }
    }

    public void moveToAchieveWindow()
    {
        UIHall.instance.button15Click();
    }

    /// <summary>
    /// Pushes the unlock state of four buildings to the HUD, computed without tips. The fifth
    /// building id is always sent as closed.
    /// </summary>
    private void checkBuildOpen()
    {
        bool sysOpen = this.getSysOpen(sys_type.expedition, false);
        bool flag2 = this.getSysOpen(sys_type.pub, false);
        bool flag3 = this.getSysOpen(sys_type.arena, false);
        bool flag4 = this.getSysOpen(sys_type.mine, false);
        bool flag5 = false;
        UIHud.instance.setBuildOpen(0x4e28, sysOpen);
        UIHud.instance.setBuildOpen(0x4e26, flag2);
        UIHud.instance.setBuildOpen(0x4e21, flag3);
        UIHud.instance.setBuildOpen(0x4e25, flag4);
        UIHud.instance.setBuildOpen(0x4e2a, flag5);
    }

    /// <summary>
    /// Decides which tutorial to start, at most one per call, in a fixed priority order, and
    /// returns true once a prompt or guide was started. After the first run, later calls do nothing
    /// unless sflg forces a recheck.
    /// </summary>
    public bool allDataReady(bool sflg)
    {
        if (this.hasGotData && !sflg)
        {
            return false;
        }
        this.hasGotData = true;
        this.checkBuildOpen();
        // With fewer than three heroes, only the summoning-altar guide runs. With exactly one
        // hero, the altar screen is also told about it; the loop just takes the first key.
        if (this.hero_InfoList.Count < 3)
        {
            UIGuide.instance.setGuide(sys_type.altar);
            if (this.hero_InfoList.Count == 1)
            {
                foreach (int num in this.hero_InfoList.Keys)
                {
                    UIAltar.instance.onGotFirstHero(num);
                    break;
                }
            }
            return true;
        }
        // For the guide battle stages, the camera moves to a named building object and the guide
        // highlights it.
        bool flag = this.checkGuideBattle(this.focusfubenid);
        if (flag)
        {
            GameObject obj2 = HomeManager.MoveCameraToBuild("Home_CuanSongMen_001a", true);
            UIGuide.instance.setFocusGo(obj2);
        }
        // The level-up window held back by setPlayerExp is shown here, and it does not stop the
        // checks that follow.
        if (this.delay_levelup)
        {
            UICommWindow.instance.TeamLevelUp(this.base_info.level - 1, this.base_info.level);
            this.delay_levelup = false;
        }
        bool flag2 = UIAchieve.instance.checkTaskFins(0x3ea);
        bool flag3 = this.sys_openList.Contains(0x11);
        if (flag2 && !flag3)
        {
            UIGuide.instance.setGuide(sys_type.chengjiu2);
            UIGuide.instance.onEndClick = new UIGuide.onClick(this.moveToAchieveWindow);
            return true;
        }
        // summonFlg and equipFlg are single-shot: they are cleared once their guide starts. The
        // summon guide picks a step by which of markers 11 and 30 are missing.
        if (this.summonFlg)
        {
            bool flag4 = this.sys_openList.Contains(11);
            bool flag5 = this.sys_openList.Contains(30);
            if (!flag4)
            {
                UIGuide.instance.setGuide(sys_type.summon);
            }
            else if (!flag5)
            {
                UIGuide.instance.setGuide(sys_type.summon1);
            }
            UIGuide.instance.onEndClick = new UIGuide.onClick(this.moveToHeroWindow);
            this.summonFlg = false;
            return true;
        }
        bool flag6 = UIAchieve.instance.checkTaskFins(0x3e9);
        bool flag7 = this.sys_openList.Contains(0x10);
        if (flag6 && !flag7)
        {
            UIGuide.instance.setGuide(sys_type.chengjiu);
            UIGuide.instance.onEndClick = new UIGuide.onClick(this.moveToAchieveWindow);
            return true;
        }
        if (!this.sys_openList.Contains(4) && this.equipFlg)
        {
            UIGuide.instance.setGuide(sys_type.equip);
            UIGuide.instance.onEndClick = new UIGuide.onClick(this.moveToHeroWindow);
            this.equipFlg = false;
            return true;
        }
        bool flag8 = UIAchieve.instance.checkTaskFins(9999);
        bool flag9 = this.sys_openList.Contains(0x1d);
        if (flag8 && !flag9)
        {
            UIGuide.instance.setGuide(sys_type.chengjiu3);
            UIGuide.instance.onEndClick = new UIGuide.onClick(this.moveToAchieveWindow);
            return true;
        }
        // Shown only while the player has not moved past the first stage and marker 2 is missing.
        bool flag10 = this.sys_openList.Contains(2);
        if ((this.focusfubenid == this.firstfid) && !flag10)
        {
            UIGuide.instance.setGuide(sys_type.fuben);
            return true;
        }
        // When no earlier rule applies, the unlock guides for the current team level decide the
        // result.
        bool flag11 = this.player_lvlup();
        return flag11;
    }

    /// <summary>
    /// Refreshes building unlocks, then starts the guide for the first feature that is open by
    /// level and whose marker is missing. It checks in the order rune, expedition, pub, elite
    /// stage, arena, skill level-up. It returns false when none applies.
    /// </summary>
    public bool player_lvlup()
    {
        Debuger.LogError("player_lvlup");
        bool sysOpen = this.getSysOpen(sys_type.fuwen, false);
        bool flag2 = this.getSysOpen(sys_type.expedition, false);
        bool flag3 = this.getSysOpen(sys_type.pub, false);
        bool flag4 = this.getSysOpen(sys_type.elitefuben, false);
        bool flag5 = this.getSysOpen(sys_type.arena, false);
        bool flag6 = this.getSysOpen(sys_type.lvlskill, false);
        bool flag7 = this.getSysOpen(sys_type.mine, false);
        this.checkBuildOpen();
        bool flag8 = this.sys_openList.Contains(13);
        if (sysOpen && !flag8)
        {
            UIGuide.instance.setGuide(sys_type.fuwen);
            return true;
        }
        bool flag9 = this.sys_openList.Contains(12);
        if (flag2 && !flag9)
        {
            UIGuide.instance.setGuide(sys_type.expedition);
            return true;
        }
        bool flag10 = this.sys_openList.Contains(10);
        if (flag3 && !flag10)
        {
            UIGuide.instance.setGuide(sys_type.pub);
            return true;
        }
        bool flag11 = this.sys_openList.Contains(9);
        if (flag4 && !flag11)
        {
            UIGuide.instance.setGuide(sys_type.elitefuben);
            return true;
        }
        bool flag12 = this.sys_openList.Contains(8);
        if (flag5 && !flag12)
        {
            UIGuide.instance.setGuide(sys_type.arena);
            return true;
        }
        bool flag13 = this.sys_openList.Contains(7);
        if (flag6 && !flag13)
        {
            UIGuide.instance.setGuide(sys_type.lvlskill);
            UIGuide.instance.onEndClick = new UIGuide.onClick(this.moveToHeroWindow);
            return true;
        }
        return false;
    }

    public void moveToHeroWindow()
    {
        UIHall.instance.button2Click();
    }

    /// <summary>
    /// Tints a sprite to mid grey, 128/255 on each channel, or restores white.
    /// </summary>
    public void setGray(UISprite sp, bool flg)
    {
        if (flg)
        {
            sp.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
        }
        else
        {
            sp.color = Color.white;
        }
    }

    public void joinSceneSucc()
    {
        this.ui_rt_cam.enabled = true;
        UIAllName.instance.cleanAllNameBar();
        this.windowOff();
        UIFight.instance.setActive(false);
        UImain.instance.setActive(true);
        UIHall.instance.setActive(true);
    }

    /// <summary>
    /// Hides the home UI for a stage and decides whether a story plays before the fight. Stage 0
    /// and 10004 always get one. Other stages get one only if they have a story config, are the
    /// current normal or elite frontier, and were not the last story recorded in PlayerPrefs. The
    /// open-all flag skips the last two checks.
    /// </summary>
    public void joinFubenSucc(int fid)
    {
        this.ui_rt_cam.enabled = false;
        UIAllName.instance.cleanAllNameBar();
        this.windowOff();
        UImain.instance.setActive(false);
        UIHall.instance.setActive(false);
        UIFight.instance.setActive(false);
        int num = 0;
        int num2 = 0;
        this.story_fid = -4;
        if (PlayerPrefs.HasKey("story"))
        {
            num = PlayerPrefs.GetInt("story");
        }
        if (PlayerPrefs.HasKey("story_e"))
        {
            num2 = PlayerPrefs.GetInt("story_e");
        }
        // A later match below can still overwrite story_fid with the same fid; an unmatched fid
        // leaves the -4 sentinel.
        if (fid == 0 || fid == 10004)
        {
            this.story_fid = fid;
        }
        if (ConfigManager.story_dict.ContainsKey(fid))
        {
            if ((fid == this.focuselitefubenid) || (fid == this.focusfubenid) || this.allsys_openFlg)
            {
                if (((fid != num) && (fid != num2)) || this.allsys_openFlg)
                {
                    this.story_fid = fid;
                    // Remembers the story stage per track, so replaying the same frontier stage
                    // does not replay its story.
                    if (fid == this.focuselitefubenid)
                    {
                        PlayerPrefs.SetInt("story_e", fid);
                    }
                    if (fid == this.focusfubenid)
                    {
                        PlayerPrefs.SetInt("story", fid);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The story, if any, comes first; without one, the fight starts at once through storyEnd.
    /// </summary>
    public void heroFightEnd()
    {
        if (this.story_fid != -4)
        {
            UIMovie.instance.showText(this.story_fid);
        }
        else
        {
            this.storyEnd();
        }
    }

    /// <summary>
    /// Guide battle stages are 0x2714 to 0x2717 inclusive, that is 10004 to 10007.
    /// </summary>
    public bool checkGuideBattle(int fid)
    {
        return ((fid >= 0x2714) && (fid <= 0x2717));
    }

    /// <summary>
    /// Starts combat after any story. It needs a current mission, because its type is read to set
    /// up guide timing or the beginner guide level.
    /// </summary>
    public void storyEnd()
    {
        UIFight.instance.setActive(true);
        CombatController.GameStart = true;
        if (MissionManager.Mission.missionType == MissionType.BATTLESHOW)
        {
            CombatController.regGuideTime();
        }
        else if (MissionManager.Mission.missionType == MissionType.NOOBSGUIDE)
        {
            int guideLevel = (MissionManager.Mission as NoobsGuide).guideLevel;
            UIFight.instance.initNoobs(guideLevel);
        }
        MissionManager.OnFinishGuide();
    }

    public void setFocusHeros(List<int> heros)
    {
        this.focusHeros = heros;
    }

    /// <summary>
    /// Enters the home scene after login. It clears per-session flags, closes any running guide,
    /// shows the home UI and requests fresh data. MissionManager.CreateHome runs before
    /// joinSceneSucc.
    /// </summary>
    public void loginC()
    {
        UILogin.instance.setActive(false);
        MissionManager.CreateHome();
        this.hasGotData = false;
        this.datareadyFlg = false;
        this.summonFlg = false;
        this.delay_levelup = false;
        this.lastdays = 0;
        if (UIGuide.instance.focus_type != sys_type.none)
        {
            UIGuide.instance.endGuide(UIGuide.instance.focus_type);
        }
        this.joinSceneSucc();
        this.sendFunc();
    }

    /// <summary>
    /// Keeps the passed list itself, so later setGuide additions change the caller's list as well.
    /// </summary>
    public void initGuide(List<int> sysopens)
    {
        this.sys_openList = sysopens;
    }

    public void setGuide(int num)
    {
        if (!this.sys_openList.Contains(num))
        {
            this.sys_openList.Add(num);
        }
    }

    /// <summary>
    /// Timers are cleared first so no callback runs against the torn-down mission.
    /// </summary>
    public void backToLogin()
    {
        this.removeAllTimeListen();
        MissionManager.Clear();
        this.windowOff();
        UILogin.instance.setActive(true);
    }

    /// <summary>
    /// Asks the server for a fresh snapshot of each data area of the current role, each request
    /// tagged with its message id and the server id. Update calls it again when the day changes.
    /// </summary>
    public void sendFunc()
    {
        guide.guideinforeq obj2 = new guide.guideinforeq();
        obj2.roleid = GameInfo.id;
        Net.SendRequest<guide.guideinforeq>(0x105c, GameInfo.id, obj2, GameInfo.serverid);
        mine.mineinforeq obj3 = new mine.mineinforeq();
        obj3.roleid = GameInfo.id;
        Net.SendRequest<mine.mineinforeq>(0x101c, GameInfo.id, obj3, GameInfo.serverid);
        box.getboxinforeq obj4 = new box.getboxinforeq();
        obj4.roleid = GameInfo.id;
        Net.SendRequest<box.getboxinforeq>(0x1027, GameInfo.id, obj4, GameInfo.serverid);
        signup.signupinforeq obj5 = new signup.signupinforeq();
        obj5.roleid = GameInfo.id;
        Net.SendRequest<signup.signupinforeq>(0x1057, GameInfo.id, obj5, GameInfo.serverid);
        energy.energyinforeq obj6 = new energy.energyinforeq();
        obj6.roleid = GameInfo.id;
        obj6.energytype = 0;
        obj6.isalltype = true;
        Net.SendRequest<energy.energyinforeq>(0x102a, GameInfo.id, obj6, GameInfo.serverid);
        fuben.fubeninforeq obj7 = new fuben.fubeninforeq();
        obj7.roleid = GameInfo.id;
        Net.SendRequest<fuben.fubeninforeq>(0x1026, GameInfo.id, obj7, GameInfo.serverid);
        itempackage.packageinforeq obj8 = new itempackage.packageinforeq();
        obj8.roleid = GameInfo.id;
        Net.SendRequest<itempackage.packageinforeq>(0x1011, GameInfo.id, obj8, GameInfo.serverid);
        hero.heroinforeq obj9 = new hero.heroinforeq();
        obj9.roleid = GameInfo.id;
        Net.SendRequest<hero.heroinforeq>(0x1010, GameInfo.id, obj9, GameInfo.serverid);
        box.getboxinforeq obj10 = new box.getboxinforeq();
        obj10.roleid = GameInfo.id;
        Net.SendRequest<box.getboxinforeq>(0x1027, GameInfo.id, obj10, GameInfo.serverid);
        mail.mailinforeq obj11 = new mail.mailinforeq();
        obj11.roleid = GameInfo.id;
        Net.SendRequest<mail.mailinforeq>(0x1033, GameInfo.id, obj11, GameInfo.serverid);
        pubtask.pubtaskinforeq obj12 = new pubtask.pubtaskinforeq();
        obj12.roleid = GameInfo.id;
        Net.SendRequest<pubtask.pubtaskinforeq>(0x103c, GameInfo.id, obj12, GameInfo.serverid);
        arena.arenainforeq obj13 = new arena.arenainforeq();
        obj13.roleid = GameInfo.id;
        Net.SendRequest<arena.arenainforeq>(0x1036, GameInfo.id, obj13, GameInfo.serverid);
        expedition.expeditionreq obj14 = new expedition.expeditionreq();
        obj14.roleid = GameInfo.id;
        obj14.operatetype = 0;
        Net.SendRequest<expedition.expeditionreq>(0x1041, GameInfo.id, obj14, GameInfo.serverid);
        task.taskinforeq obj15 = new task.taskinforeq();
        obj15.roleid = GameInfo.id;
        obj15.ball = true;
        obj15.bachievement = true;
        Net.SendRequest<task.taskinforeq>(0x1044, GameInfo.id, obj15, GameInfo.serverid);
    }

    /// <summary>
    /// Adds the given seconds to a fixed local base moment, eight hours into its day, and prints
    /// only the calendar day.
    /// </summary>
    public string getFormatDate(int stime)
    {
        double value = stime;
        double toConvertValue = Convert.ToDouble(value);
        DateTime time = new DateTime(0x7b2, 1, 1, 8, 0, 0, DateTimeKind.Local);
        DateTime time2 = time.AddSeconds(toConvertValue);
        return time2.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// Drops the whole entry regardless of count, so the item vanishes from the bag cache.
    /// </summary>
    public void onSellItem(itempackage.giteminfo item)
    {
        if (this.item_InfoList.ContainsKey(item.itemid))
        {
            this.item_InfoList.Remove(item.itemid);
        }
    }

    /// <summary>
    /// Merges a bag update; with clean set the cache is rebuilt from the list. A count of 0 deletes
    /// an entry and is never stored. For example, an update with item A count 0 and item B count 3
    /// removes A and stores B.
    /// </summary>
    public void setItemInfo(List<itempackage.giteminfo> list, bool clean)
    {
        if (clean)
        {
            this.item_InfoList.Clear();
        }
        foreach (itempackage.giteminfo info in list)
        {
            if (this.item_InfoList.ContainsKey(info.itemid))
            {
                if (info.itemcount == 0)
                {
                    this.item_InfoList.Remove(info.itemid);
                }
                else
                {
                    this.item_InfoList[info.itemid] = info;
                }
                continue;
            }
            if (info.itemcount == 0)
            {
                continue;
            }
            this.item_InfoList.Add(info.itemid, info);
        }
    }

    /// <summary>
    /// Rebuilds the cleared-stage cache, then walks chapters in order to find the first uncleared
    /// stage. The focus fields are written before each test, so when every stage is cleared, focus
    /// ends on the last stage of the last chapter. The elite track is scanned the same way.
    /// </summary>
    public void setFubenInfo(List<fuben.gfubeninfo> list)
    {
        this.fuben_InfoList.Clear();
        foreach (fuben.gfubeninfo info in list)
        {
            this.fuben_InfoList.Add(info.fubenid, info);
        }
        for (int i = 0; i < ConfigManager.chapter_dict.Count; i++)
        {
            bool flag = false;
            for (int j = 0; j < ConfigManager.chapter_dict[i].fubenList.Count; j++)
            {
                int fubenid = ConfigManager.chapter_dict[i].fubenList[j];
                this.focusfubenid = fubenid;
                this.focuschapter = i;
                if (!this.fuben_InfoList.ContainsKey(fubenid))
                {
                    flag = true;
                    break;
                }
            }
            if (flag)
            {
                break;
            }
        }
        for (int k = 0; k < ConfigManager.chapter_elite_dict.Count; k++)
        {
            bool flag2 = false;
            for (int m = 0; m < ConfigManager.chapter_elite_dict[k].fubenList.Count; m++)
            {
                int num5 = ConfigManager.chapter_elite_dict[k].fubenList[m];
                this.focuselitefubenid = num5;
                this.focuselitechapter = k;
                if (!this.fuben_InfoList.ContainsKey(num5))
                {
                    flag2 = true;
                    break;
                }
            }
            if (flag2)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Records a stage result and moves the frontier. For a known stage it counts the pass, keeps
    /// the best result, and returns true only if the stage is a focus stage. A first attempt with
    /// result 0 returns true and is not stored.
    /// </summary>
    public bool addFubenInfo(int chapter, int fubenid, int result, bool eliteflg)
    {
        if (this.fuben_InfoList.ContainsKey(fubenid))
        {
            this.fuben_InfoList[fubenid].haspasstimes++;
            if (this.fuben_InfoList[fubenid].result < result)
            {
                this.fuben_InfoList[fubenid].result = result;
            }
            if ((fubenid == this.focusfubenid) || (fubenid == this.focuselitefubenid))
            {
                return true;
            }
            return false;
        }
        if (result == 0)
        {
            return true;
        }
        fuben.gfubeninfo item = new fuben.gfubeninfo();
        item.fubenid = fubenid;
        item.haspasstimes = 1;
        item.resetcount = 0;
        item.result = result;
        this.fuben_InfoList.Add(item.fubenid, item);
        // The next uncleared stage is searched from the given chapter onward. If all of them are
        // cleared, the focus fields keep their previous values.
        if (eliteflg)
        {
            for (int j = chapter; j < ConfigManager.chapter_elite_dict.Count; j++)
            {
                bool flag = false;
                for (int k = 0; k < ConfigManager.chapter_elite_dict[j].fubenList.Count; k++)
                {
                    int num4 = ConfigManager.chapter_elite_dict[j].fubenList[k];
                    if (!this.fuben_InfoList.ContainsKey(num4))
                    {
                        this.focuselitefubenid = num4;
                        this.focuselitechapter = j;
                        flag = true;
                        break;
                    }
                }
                if (flag)
                {
                    break;
                }
            }
            return true;
        }
        for (int m = chapter; m < ConfigManager.chapter_dict.Count; m++)
        {
            bool flag2 = false;
            for (int n = 0; n < ConfigManager.chapter_dict[m].fubenList.Count; n++)
            {
                int num6 = ConfigManager.chapter_dict[m].fubenList[n];
                if (!this.fuben_InfoList.ContainsKey(num6))
                {
                    this.focusfubenid = num6;
                    this.focuschapter = m;
                    flag2 = true;
                    break;
                }
            }
            if (flag2)
            {
                break;
            }
        }
        return true;
    }

    public fuben.gfubeninfo getFubenInfo(int id)
    {
        if (this.fuben_InfoList.ContainsKey(id))
        {
            return this.fuben_InfoList[id];
        }
        return null;
    }

    /// <summary>
    /// Tells the tracked window to deactivate through SendMessage, which does nothing if it has no
    /// setActive handler, and then forgets it.
    /// </summary>
    public void windowOff()
    {
        if (this.lastWindow != null)
        {
            this.lastWindow.SendMessage("setActive", false, SendMessageOptions.DontRequireReceiver);
        }
        this.lastWindow = null;
    }

    /// <summary>
    /// Windows report their own open (flg true) and close (flg false). Opening a different window
    /// first closes the tracked one, so only one stays open. Closing the tracked window clears it
    /// and has the hall react.
    /// </summary>
    public void windowNotify(GameObject go, bool flg)
    {
        if ((this.lastWindow != null) && flg)
        {
            if (this.lastWindow != go)
            {
                this.windowOff();
            }
        }
        else if (((this.lastWindow != null) && !flg) && (this.lastWindow == go))
        {
            this.lastWindow = null;
            UIHall.instance.closeWindow();
        }
        if (flg)
        {
            this.lastWindow = go;
        }
    }

    public bool lastWindowIsNull()
    {
        return (this.lastWindow == null);
    }

    /// <summary>
    /// The order matters: the string table must exist before setSys_OpenLevel reads labels from it.
    /// The filter and name assets must be assigned before Awake.
    /// </summary>
    private void Awake()
    {
        instance = this;
        addStr();
        readFilter();
        readName();
        setSys_OpenLevel();
    }

    /// <summary>
    /// Stores new total exp, recomputes level, progress and level cap, and returns how many levels
    /// were gained. For example, going from level 2 to level 4 returns 2.
    /// </summary>
    public int setHeroExp(int tid, int exp)
    {
        int num = 0;
        if (this.hero_InfoList.ContainsKey(tid))
        {
            this.hero_InfoList[tid].server.heroexp = exp;
            int num2 = this.hero_InfoList[tid].level;
            this.hero_InfoList[tid].level = this.getHeroLevel(exp);
            this.hero_InfoList[tid].exp = this.getHeroLeftExp(exp);
            this.hero_InfoList[tid].maxexp = this.getHeroMaxExp(this.hero_InfoList[tid].level);
            num = this.hero_InfoList[tid].level - num2;
        }
        return num;
    }

    public void setPlayerExp(int exp)
    {
        // An increase of exactly 1 holds the level-up window back until allDataReady.
        this.delay_levelup = exp - this.base_info.exp == 1;
        this.base_info.exp = exp;
        List<int> playerLevel = this.getPlayerLevel(exp);
        if (playerLevel[0] != this.base_info.level)
        {
            Debuger.LogError(string.Concat(new object[] { "real lvlup:", playerLevel[0], " delay_levelup:", this.delay_levelup, " show_lvlup:", this.show_lvlup }));
            // If a reward popup is pending (show_lvlup), the level-up window is chained to its OK
            // button with the old level saved in b_level. Otherwise it opens now.
            if (!this.delay_levelup)
            {
                if (this.show_lvlup)
                {
                    this.b_level = this.base_info.level;
                    UIItemShow.instance.onOKClick = new UIItemShow.onClick(this.show_lvlupWindow);
                }
                else
                {
                    Debuger.LogError("hasshow:" + playerLevel[0]);
                    UICommWindow.instance.TeamLevelUp(this.base_info.level, playerLevel[0]);
                }
            }
            this.base_info.level = playerLevel[0];
            // At home, the level-up window's OK starts the unlock guides. Elsewhere that handler
            // is removed so no guide starts mid-battle.
            if (this.inHomeState())
            {
                UICommWindow.instance.onOKClick = new UICommWindow.onClick(this.delay_lvlup);
            }
            else
            {
                UICommWindow.instance.onOKClick -= new UICommWindow.onClick(this.delay_lvlup);
            }
        }
        else
        {
            this.delay_levelup = false;
        }
        // show_lvlup applies to one exp update only.
        this.show_lvlup = false;
        // Shows the leftover exp within the current level, the second element from getPlayerLevel.
        UImain.instance.setName(this.base_info.name, this.base_info.level, playerLevel[1]);
    }

    private void show_lvlupWindow()
    {
        UICommWindow.instance.TeamLevelUp(this.b_level, this.base_info.level);
    }

    public void delay_lvlup()
    {
        this.player_lvlup();
    }

    /// <summary>
    /// Turns server hero records into cached entries with level, progress and cap from total exp.
    /// Records whose type has no local config are logged and skipped. With clean set, the cache is
    /// emptied first.
    /// </summary>
    public void setHeroInfo(List<heroinfo> infolist, bool clean)
    {
        if (clean)
        {
            this.hero_InfoList.Clear();
        }
        foreach (heroinfo info in infolist)
        {
            if (!ConfigManager.hero_dict.ContainsKey(info.herotype))
            {
                Debuger.LogError("no local heroinfo:" + info.herotype);
            }
            else
            {
                hero_info item = new hero_info();
                item.server = info;
                item.level = this.getHeroLevel(item.server.heroexp);
                item.exp = this.getHeroLeftExp(item.server.heroexp);
                item.maxexp = this.getHeroMaxExp(item.level);
                item.info = ConfigManager.hero_dict[info.herotype];
                if (this.hero_InfoList.ContainsKey(info.herotype))
                {
                    this.hero_InfoList[info.herotype] = item;
                }
                else
                {
                    this.hero_InfoList.Add(info.herotype, item);
                }
            }
        }
    }

    /// <summary>
    /// Walks levels 1 to 999 and subtracts each configured level's exp until the remainder is below
    /// the next one. It returns [level, leftover]. For example, with 100 and 200 exp for levels 1
    /// and 2, exp 150 gives [2, 50] and exp 100 gives [2, 0]. Levels missing from the table are
    /// skipped.
    /// </summary>
    public List<int> getPlayerLevel(int exp)
    {
        int item = 1;
        int num2 = exp;
        for (int i = 1; i < 0x3e8; i++)
        {
            if (ConfigManager.player_level_dict.ContainsKey(i))
            {
                int num4 = ConfigManager.player_level_dict[i].exp;
                if (num2 < num4)
                {
                    item = i;
                    break;
                }
                num2 -= num4;
            }
        }
        return new List<int>() { item, num2 };
    }

    /// <summary>
    /// 获取英雄血量
    /// </summary>
    public float geroHeroMaxHp(heroinfo hinfo)
    {
        // Only the current stage's equipped items add hp here; bonuses from completed stages are
        // not included.
        veldarex.ATTR baseAttr = getHeroBaseAttr(hinfo);
        veldarex.EQUIPATTR extAttr = this.getHeroExtAttr(hinfo);
        float attr = baseAttr.hp;

        foreach (veldarex.EQUIPATTR.attrinfo attrinfo in extAttr.attrs)
        {
            if (attrinfo.id == 5)
            {
                attr += attrinfo.value;
                break;
            }
        }
        return attr;
    }

    /// <summary>
    /// 获取英雄的属性加成后的属性值
    /// </summary>
    public veldarex.EQUIPATTR getHeroMergeAttr(heroinfo hinfo)
    {
        // Items from finished stages and equipped items of the current stage are summed per
        // attribute id. Stage values are added into the matching equipment entries, and stage-only
        // ids are appended. For example, equipment hp 50 and stage hp 30 give one hp entry of 80.
        Dictionary<int, veldarex.EQUIPATTR.attrinfo> stageAttr = this.getHeroStageAttr(hinfo);
        veldarex.EQUIPATTR attr = this.getHeroExtAttr(hinfo);
        foreach (veldarex.EQUIPATTR.attrinfo item in attr.attrs)
        {
            if (stageAttr.ContainsKey(item.id))
            {
                item.value += stageAttr[item.id].value;
                stageAttr.Remove(item.id);
            }
        }
        attr.attrs.AddRange(stageAttr.Values);
        return attr;
    }

    /// <summary>
    /// 获取符文属性
    /// </summary>
    public veldarex.EQUIPATTR getHeroExtAttrForClient(heroinfo hinfo)
    {
        EQUIPATTR attr = new EQUIPATTR();
        attr.tid = hinfo.herotype;

        // A fresh merged list each call, so adding rune values to it leaves the cached data
        // unchanged.
        List<veldarex.EQUIPATTR.attrinfo> attrs = getHeroMergeAttr(hinfo).attrs;

        foreach (var info in hinfo.heroruneinfos)
        {
            if (info.bequiped == false)
            {
                continue;
            }

            // Only equipped runes count. The rune's config comes from the hero's rune list at its
            // index, and level 0 reads the level 1 row.
            int fuwenTid = ConfigManager.hero_dict[hinfo.herotype].fuwen[info.runeindex];
            int idx = info.runelevel;
            if (idx < 1)
            {
                idx = 1;
            }
            veldarex.FUWEN.attr fattr = ConfigManager.fuwen_dict[fuwenTid].attrs[idx - 1];
            attrs = addAttrToOther(fattr.value, attrs, (ModifierType)fattr.id);
        }

        attr.attrs.AddRange(attrs);

        return attr;
    }

    /// <summary>
    /// 获取英雄的属性
    /// </summary>
    public veldarex.EQUIPATTR getHeroExtAttr(heroinfo hinfo)
    {
        veldarex.EQUIPATTR attr = new veldarex.EQUIPATTR();
        attr.tid = hinfo.herotype;
        // Reads the items of the current stage (herostage is 1-based). Each slot counts only if
        // its flag in heroitemstatus is set, and identical attribute ids from several items are
        // summed.
        List<veldarex.HERO_STAGE.iteminfo> list = ConfigManager.herostage_dict[hinfo.herotype][hinfo.herostage - 1].items;
        Dictionary<int, veldarex.EQUIPATTR.attrinfo> dictionary = new Dictionary<int, veldarex.EQUIPATTR.attrinfo>();
        for (int i = 0; i < list.Count; i++)
        {
            bool flag = hinfo.heroitemstatus[i];
            if (flag)
            {
                int itemid = list[i].itemid;
                if (ConfigManager.equipattr_dict.ContainsKey(itemid))
                {
                    veldarex.EQUIPATTR equipattr = ConfigManager.equipattr_dict[itemid];
                    foreach (veldarex.EQUIPATTR.attrinfo attrinfo in equipattr.attrs)
                    {
                        if (!dictionary.ContainsKey(attrinfo.id))
                        {
                            veldarex.EQUIPATTR.attrinfo item2 = new veldarex.EQUIPATTR.attrinfo();
                            item2.id = attrinfo.id;
                            item2.value = attrinfo.value;
                            dictionary.Add(attrinfo.id, item2);
                        }
                        else
                        {
                            dictionary[attrinfo.id].value += attrinfo.value;
                        }
                    }
                }
            }
        }
        attr.attrs.AddRange(dictionary.Values);
        return attr;
    }

    /// <summary>
    /// 获取英雄的强化加成属性值
    /// </summary>
    /// <returns>key属性ID，attrinfo属性</returns>
    public Dictionary<int, veldarex.EQUIPATTR.attrinfo> getHeroStageAttr(heroinfo hinfo)
    {
        // Every item of each fully finished stage counts, which means stages 1 to herostage-1. For
        // example, herostage 3 reads stage entries 0 and 1, and herostage 1 returns an empty map.
        Dictionary<int, veldarex.EQUIPATTR.attrinfo> dictionary = new Dictionary<int, veldarex.EQUIPATTR.attrinfo>();
        List<veldarex.HERO_STAGE.iteminfo> list = new List<veldarex.HERO_STAGE.iteminfo>();
        if (hinfo.herostage - 1 > 0)
        {
            for (int i = 0; i < (hinfo.herostage - 1); i++)
            {
                list.AddRange(ConfigManager.herostage_dict[hinfo.herotype][i].items);
            }
            for (int j = 0; j < list.Count; j++)
            {
                int itemid = list[j].itemid;
                if (ConfigManager.equipattr_dict.ContainsKey(itemid))
                {
                    veldarex.EQUIPATTR equipattr = ConfigManager.equipattr_dict[itemid];
                    foreach (veldarex.EQUIPATTR.attrinfo attrinfo in equipattr.attrs)
                    {
                        if (!dictionary.ContainsKey(attrinfo.id))
                        {
                            veldarex.EQUIPATTR.attrinfo item2 = new veldarex.EQUIPATTR.attrinfo();
                            item2.id = attrinfo.id;
                            item2.value = attrinfo.value;
                            dictionary.Add(attrinfo.id, item2);
                        }
                        else
                        {
                            dictionary[attrinfo.id].value += attrinfo.value;
                        }
                    }
                }
            }
        }
        return dictionary;
    }

    /// <summary>
    /// Returns the first config hero whose soul item matches, in dictionary enumeration order, or 0
    /// when none does.
    /// </summary>
    public int getHeroBySoul(int itemid)
    {
        foreach (veldarex.HERO hero in ConfigManager.hero_dict.Values)
        {
            if (hero.soul == itemid)
            {
                return hero.tid;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns a new list, so sorting does not change the cache order.
    /// </summary>
    public List<hero_info> getSortHeroInfo()
    {
        Dictionary<int, hero_info>.ValueCollection values = this.hero_InfoList.Values;
        List<hero_info> list = new List<hero_info>();
        list.AddRange(values);
        list.Sort(new Comparison<hero_info>(this.compareNum));
        return list;
    }

    /// <summary>
    /// Sort order is level high to low, then stage high to low, then star high to low.
    /// </summary>
    private int compareNum(hero_info x, hero_info y)
    {
        if (y.level == x.level)
        {
            if (y.server.herostage == x.server.herostage)
            {
                int herostar = y.server.herostar;
                return herostar.CompareTo(x.server.herostar);
            }
            return y.server.herostage.CompareTo(x.server.herostage);
        }
        return y.level.CompareTo(x.level);
    }

    /// <summary>
    /// 获取英雄基础属性
    /// </summary>
    public veldarex.ATTR getHeroBaseAttr(hero.heroinfo hinfo)
    {
        // Builds a new ATTR from the config entry so scaling does not touch shared config. Only
        // attack, def, hp, mgi and mgidef are scaled.
        int herostar = hinfo.herostar;
        int num2 = this.getHeroLevel(hinfo.heroexp);
        veldarex.HERO heroConfig = ConfigManager.hero_dict[hinfo.herotype];

        veldarex.ATTR info = ConfigManager.attr_dict[heroConfig.attrid];
        veldarex.ATTR attr2 = new veldarex.ATTR();
        attr2.attack = info.attack;
        attr2.attacksp = info.attacksp;
        attr2.def = info.def;
        attr2.hp = info.hp;
        attr2.mgi = info.mgi;
        attr2.mgidef = info.mgidef;
        attr2.strcri = info.strcri;
        attr2.attackrange = info.attackrange;
        attr2.modelID = info.modelID;
        attr2.mov = info.mov;
        attr2.tid = info.tid;
        attr2.viewRange = info.viewRange;
        attr2.skillseq1.AddRange(info.skillseq1);
        attr2.skillseq2.AddRange(info.skillseq2);
        attr2.skillseq3.AddRange(info.skillseq3);
        // Star factor times level factor. For example, star 3 at level 4 gives (1 - 2 * 0.05) * (1
        // + 1) = 0.9 * 2 = 1.8.
        float num3 = (1f - (5 - herostar) * 0.05f) * (1f + 0.25f * num2);
        attr2.attack *= num3;
        attr2.def *= num3;
        attr2.hp *= num3;
        attr2.mgi *= num3;
        attr2.mgidef *= num3;
        return attr2;
    }

    /// <summary>
    /// Returns the shared config entry itself, not a copy, so callers must not modify it. It
    /// returns null for unknown monsters.
    /// </summary>
    public veldarex.ATTR getMonsterAttr(int heroid, int level)
    {
        if (ConfigManager.monster_dict.ContainsKey(heroid))
        {
            veldarex.MONSTER monster = ConfigManager.monster_dict[heroid];
            veldarex.ATTR info = ConfigManager.attr_dict[monster.attrid];
            return info;
        }
        return null;
    }

    public veldarex.ATTR GetMineAttribute(int heroid, int level, float def, float mgidef)
    {
        if (ConfigManager.monster_dict.ContainsKey(heroid))
        {
            veldarex.MONSTER monster = ConfigManager.monster_dict[heroid];
            veldarex.ATTR info = ConfigManager.attr_dict[monster.attrid];
            if (info != null)
            {
                // A copy, so the shared config entry keeps its own defences.
                veldarex.ATTR attr2 = ProtoBuf.Serializer.DeepClone(info);
                attr2.def = def;
                attr2.mgidef = mgidef;
                info = attr2;
            }
            return info;
        }
        return null;
    }

    /// <summary>
    /// Same walk as getPlayerLevel but with &lt;=, so an exp exactly equal to a level's requirement
    /// stays in that level. For example, with 100 and 200 for levels 1 and 2, exp 100 gives 1 and
    /// 150 gives 2. Keys must run without gaps from 1 up to the level reached, or the indexer
    /// throws.
    /// </summary>
    public int getHeroLevel(int exp)
    {
        int item = 1;
        int num2 = exp;
        for (int i = 1; i < 0x3e8; i++)
        {
            int num4 = ConfigManager.hero_level_dict[i].exp;
            if (num2 <= num4)
            {
                item = i;
                break;
            }
            num2 -= num4;
        }
        return item;
    }

    /// <summary>
    /// Sums the requirement of levels 1 through level; level 0 or less gives 0.
    /// </summary>
    public int getHeroTotalExp(int level)
    {
        int num = 0;
        for (int i = 1; i < 0x3e8; i++)
        {
            int num3 = ConfigManager.hero_level_dict[i].exp;
            if (i <= level)
            {
                num += num3;
            }
            else
            {
                break;
            }
        }
        return num;
    }

    /// <summary>
    /// Exp needed to finish the given level, or 100 when that level has no row.
    /// </summary>
    public int getHeroMaxExp(int level)
    {
        int num = 100;
        if (ConfigManager.hero_level_dict.ContainsKey(level))
        {
            return ConfigManager.hero_level_dict[level].exp;
        }
        return num;
    }

    /// <summary>
    /// Progress inside the current level, using the same walk as getHeroLevel. For example, 150
    /// gives 50, and 100 gives 100 because the level is shown full.
    /// </summary>
    public int getHeroLeftExp(int exp)
    {
        int num = exp;
        for (int i = 1; i < 0x3e8; i++)
        {
            int num3 = ConfigManager.hero_level_dict[i].exp;
            if (num <= num3)
            {
                break;
            }
            num -= num3;
        }
        return num;
    }

    /// <summary>
    /// Soul stones for the next star at this star count, or 1000 past the end of the table.
    /// </summary>
    public int getHasHeroSoul(int herostar)
    {
        List<int> list = ConfigManager.common_dict["soul_stone"];
        int item = 0x3e8;
        if (herostar < list.Count)
        {
            item = list[herostar];
        }
        return item;
    }

    /// <summary>
    /// Cumulative stones spent up to and including this star. For example, a table of [10, 20, 50]
    /// with star 1 gives 30.
    /// </summary>
    public int getHeroSoul(int herostar)
    {
        List<int> list = ConfigManager.common_dict["soul_stone"];
        int num2 = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (i <= herostar)
            {
                num2 += list[i];
            }
        }
        return num2;
    }

    /// <summary>
    /// Blocks text that matches a filter word exactly or contains one after all spaces are removed,
    /// so spacing letters apart does not get past it.
    /// </summary>
    public bool textInFilter(string stext)
    {
        stext = stext.Replace(" ", string.Empty);
        if (this.filterList.Contains(stext))
        {
            Debuger.LogError("filterList 11111");
            return true;
        }
        foreach (string str in this.filterList)
        {
            if (stext.Contains(str))
            {
                Debuger.LogError("filterList 22222:" + str);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Masks each filter word with "***". Spaces are not removed here, so this is looser than
    /// textInFilter.
    /// </summary>
    public string filteredText(string text)
    {
        foreach (string str in this.filterList)
        {
            text = text.Replace(str, "***");
        }
        return text;
    }

    /// <summary>
    /// Reads the whole asset at once, splits it on commas, trims each word, and skips empty or
    /// repeated words.
    /// </summary>
    private void readFilter()
    {
        StreamReader reader = new StreamReader(new MemoryStream(this.filterText.bytes));
        while (!reader.EndOfStream)
        {
            string[] strArray = reader.ReadToEnd().Trim().Split(new char[] { ',' });
            foreach (string str in strArray)
            {
                string str2 = str.Trim();
                if (!this.filterList.Contains(str2) && !string.IsNullOrEmpty(str2))
                {
                    this.filterList.Add(str2);
                }
            }
        }
        reader.Close();
    }

    /// <summary>
    /// '@' separates name groups and commas separate fragments inside a group. Groups are numbered
    /// from 0 in file order, and empty fragments are dropped while their group is still created.
    /// </summary>
    private void readName()
    {
        StreamReader reader = new StreamReader(new MemoryStream(this.nameText.bytes));
        while (!reader.EndOfStream)
        {
            string[] strArray = reader.ReadToEnd().Trim().Split(new char[] { '@' });
            int item = 0;
            foreach (string str in strArray)
            {
                string[] strArray2 = str.Split(new char[] { ',' });
                foreach (string str2 in strArray2)
                {
                    string str3 = str2.Trim();
                    if (!this.nameList.ContainsKey(item))
                    {
                        this.nameList.Add(item, new List<string>());
                    }
                    if (!string.IsNullOrEmpty(str3))
                    {
                        this.nameList[item].Add(str3);
                    }
                }
                item++;
            }
        }
        reader.Close();
    }

    public void playUISound(AudioClip clip, bool loop)
    {
        this.ui_audio_source.loop = loop;
        this.ui_audio_source.clip = clip;
        this.ui_audio_source.Play();
    }

    public void stopUISound()
    {
        this.ui_audio_source.Stop();
    }

    private void Start()
    {
    }

    /// <summary>
    /// Removes the first timer whose delegate equals go, meaning the same method on the same
    /// target.
    /// </summary>
    public void removeTimeListen(TimeListen.coolDelegate go)
    {
        for (int i = 0; i < this.onTimeCall.Count; i++)
        {
            TimeListen listen = this.onTimeCall[i];
            if (listen.func.Equals(go))
            {
                this.onTimeCall.Remove(listen);
                break;
            }
        }
    }

    public void removeAllTimeListen()
    {
        for (int i = this.onTimeCall.Count - 1; i >= 0; i--)
        {
            TimeListen obj2 = this.onTimeCall[i];
            this.onTimeCall.Remove(obj2);
        }
    }

    /// <summary>
    /// Server time at sync plus the whole realtime seconds since then, each rounded before
    /// subtracting. For example, sync at 1000 with local 10.4 and now 70.6 gives 1000 + 71 - 10 =
    /// 1061.
    /// </summary>
    public int getRealStartTime()
    {
        return ((int)this.server_time + Mathf.RoundToInt(Time.realtimeSinceStartup)) - Mathf.RoundToInt(this.realtimeSinceStartup);
    }

    /// <summary>
    /// Registers a realtime callback after times seconds, repeated every times seconds when rep is
    /// set. With needrev on, an existing entry with the same delegate is only rescheduled, keeping
    /// its old rep and data, so a function is not queued twice.
    /// </summary>
    public void addTimeListen(TimeListen.coolDelegate funcname, float times, bool needrev = true, bool rep = false, object data = null)
    {
        if (needrev)
        {
            foreach (TimeListen listen in this.onTimeCall)
            {
                if (listen.func.Equals(funcname))
                {
                    listen.timecount = Time.realtimeSinceStartup + times;
                    listen.realtime = times;
                    return;
                }
            }
        }
        TimeListen item = new TimeListen();
        item.func += funcname;
        item.rep = rep;
        item.realtime = times;
        item.timecount = Time.realtimeSinceStartup + times;
        item.data = data;
        this.onTimeCall.Add(item);
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Builds a duration from days, hours, minutes and seconds using suffixes 0x37 to 0x3a. It
    /// stops once two units are written after hours or minutes. For example, 90061 gives "1" day +
    /// "1" hour, 3725 gives 1 hour + 2 minutes, 59 gives 59 seconds, and 0 gives an empty string.
    /// </summary>
    public string getTimeStr(float stime)
    {
        string str = string.Empty;
        int num = ((int)stime) / 0x15180;
        int num2 = (((int)stime) / 0xe10) % 0x18;
        int num3 = (((int)stime) / 60) % 60;
        int num4 = 0;
        if (num != 0)
        {
            str = str + num + this.stringList[0x37];
            num4++;
        }
        if (num2 != 0)
        {
            str = str + num2 + this.stringList[0x38];
            num4++;
            if (num4 >= 2)
            {
                return str;
            }
        }
        if (num3 != 0)
        {
            str = str + num3 + this.stringList[0x39];
            num4++;
            if (num4 >= 2)
            {
                return str;
            }
        }
        // Seconds are appended without the two-unit check, so days plus seconds can both show when
        // hours and minutes are zero.
        if (((int)stime) % 60 != 0)
        {
            str = str + (((int)stime) % 60) + this.stringList[0x3a];
        }
        return str;
    }

    private void Update()
    {
        if (this.onTimeCall.Count > 0)
        {
            int index = 0;
            // A due entry is handled without advancing the index. A one-shot entry is removed
            // first so the next one moves into this slot. A repeating one is rescheduled, so the
            // next pass sees it as not due and moves on. The callback runs after the list change,
            // so it may add or remove timers.
            while (index < this.onTimeCall.Count)
            {
                TimeListen listen = this.onTimeCall[index];
                if (Time.realtimeSinceStartup >= listen.timecount)
                {
                    if (listen.func != null)
                    {
                        if (!listen.rep)
                        {
                            this.onTimeCall.Remove(listen);
                        }
                        else
                        {
                            listen.timecount = Time.realtimeSinceStartup + listen.realtime;
                        }
                        listen.func();
                    }
                }
                else
                {
                    index++;
                }
            }
        }
        // Projects the current server time and compares its day of the year with the sync time. On
        // the first new day, lastdays records it and all data is requested once again.
        if (this.server_time != 0L)
        {
            double value = this.getRealStartTime();
            double toConvertValue = Convert.ToDouble(value);
            DateTime time = new DateTime(0x7b2, 1, 1, 8, 0, 0, DateTimeKind.Local);
            DateTime time2 = time.AddSeconds(toConvertValue);
            double num3 = this.server_time;
            double num4 = Convert.ToDouble(num3);
            time = new DateTime(0x7b2, 1, 1, 8, 0, 0, DateTimeKind.Local);
            DateTime time3 = time.AddSeconds(num4);
            if ((time2.DayOfYear != time3.DayOfYear) && (this.lastdays != time2.DayOfYear))
            {
                Debuger.LogError("one day pass!!!!!!!!!!!!!!!!!!  resend func ");
                this.lastdays = time2.DayOfYear;
                this.sendFunc();
            }
        }
    }

    /// <summary>
    /// Joins one random fragment from each of groups 0, 1 and 2; an empty group makes the list
    /// indexer throw.
    /// </summary>
    public string getRandomName()
    {
        int index = UnityEngine.Random.Range(0, this.nameList[0].Count);
        int num2 = UnityEngine.Random.Range(0, this.nameList[1].Count);
        int num3 = UnityEngine.Random.Range(0, this.nameList[2].Count);
        return (this.nameList[0][index] + this.nameList[1][num2] + this.nameList[2][num3]);
    }

    private void show_cutscene()
    {
        UIHall.instance.createWindowActive(true);
        UIGuide.instance.setGuide(sys_type.name);
    }

    private void cutsceneOff()
    {
        Debuger.LogError("cutsceneOff");
        UICutscene.instance.end();
        UIHall.instance.createWindowActive(true);
        UIGuide.instance.setGuide(sys_type.name);
    }

    /// <summary>
    /// Fills the UI string table by numeric key. Keys are sparse, and callers index directly, so
    /// reading a key not set here throws. Entries from 388 up are attribute labels read as 388 plus
    /// the attribute id. Letters such as x, y, w and z in templates are replaced by callers, as
    /// getSysOpen does with x.
    /// </summary>
    void addStr()
    {
        stringList[0] = "确认密码有误！";
        stringList[1] = "请输入6位及以上密码！";
        stringList[2] = "请检查用户名，应为6-32位数字或字母或邮箱地址！";
        stringList[3] = "请输入角色名！";
        stringList[4] = "连接中";
        stringList[5] = "请稍等...";
        stringList[6] = "确定";
        stringList[7] = "是否花费[33b5f9]x[-]钻石购买[ffff00]y[-]体力？\n今日上限[[33b5f9]w[-]/z]";
        stringList[8] = "未获得";
        stringList[9] = "亿";
        stringList[10] = "万";
        stringList[11] = "检查游戏版本失败！更新游戏后再试！";
        stringList[12] = "下载文件:";
        stringList[13] = "加载配置文件失败！请尝试重启游戏";
        stringList[14] = "等级: ";
        stringList[15] = "战斗力: ";
        stringList[0x10] = "经验: ";
        stringList[0x11] = "服务器x组";
        stringList[0x12] = "战队等级:";
        stringList[0x13] = "你的账号已在别的设备上登录,重新登录?";
        stringList[20] = "服务维护中,详情请查看公告,返回登录?";
        stringList[0x15] = "操作成功，请查收！";
        stringList[0x16] = "你的英雄保护了你的矿";
        stringList[0x17] = "你被抢走了x金币";
        stringList[0x18] = "你被抢走了x经验瓶";
        stringList[0x19] = "是否花费[33b5f9]x[-]钻石购买[ffff00]y[-]个扫荡券？";
        stringList[0x1a] = "先去祭坛凑足3个小伙伴再来吧";
        stringList[30] = "后免费";
        stringList[0x1f] = "本次免费";
        stringList[0x20] = "签到[f85164]x[-]次";
        stringList[0x21] = "x日";
        stringList[0x23] = "免费";
        stringList[0x24] = "未获得";
        stringList[0x25] = "是否花费[33b5f9]x[-]钻石刷新?";
        stringList[0x26] = "[ffffff]拥有[00b4ff]x[-]件[-]";
        stringList[0x27] = "购买x件";
        stringList[40] = "无可用账号,请注册";
        stringList[0x29] = "购买成功";
        stringList[0x2a] = "副本未开放";
        stringList[0x2b] = "请选择出战英雄";
        stringList[0x2c] = "出战英雄未满,是否继续?";
        stringList[0x2d] = "等级限制:";
        stringList[0x2e] = "消耗体力:";
        stringList[0x2f] = "是否离开副本?";
        stringList[0x30] = "    [feff99]──◆英雄简介◆──[-]";
        stringList[0x31] = "    [feff99]──◆英雄属性◆──[-]";
        stringList[50] = "装备";
        stringList[0x33] = "升级";
        stringList[0x34] = "(未解锁)";
        stringList[0x35] = "请选择一些装备";
        stringList[0x36] = "预计时间:";
        stringList[0x37] = "天";
        stringList[0x38] = "小时";
        stringList[0x39] = "分钟";
        stringList[0x3a] = "秒";
        stringList[0x3b] = "今日剩余次数";
        stringList[60] = "后再来挑战";
        stringList[0x3d] = "排名:";
        stringList[0x3e] = "调整";
        stringList[0x3f] = "保存";
        stringList[0x40] = "换一批";
        stringList[0x41] = "消除cd";
        stringList[0x42] = "购买次数";
        stringList[0x43] = "你的竞技场排名是x名,保持当前排名,可领奖励为:";
        stringList[0x44] = "你的历史最高排名:";
        stringList[0x45] = "竞技场战斗规则:";
        stringList[70] = "1、每天晚上21点整进行竞技场结算，根据排名获得奖励，奖励通过邮箱发放\r\n2、竞技场采用自动战斗方式，玩家不能手动释放技能\r\n3、在竞技场战斗中，所有英雄的属性都增长相应的比例\r\n4、若战斗胜利，则与对方交换竞技场名次，若战斗失败，则名次不变\r\n5、战斗中若超时，则判定为防守方胜利\r\n6、每位玩家每天有5次免费挑战的机会\r\n7、每次挑战后将获得10分钟的冷却时间，在冷却时间内不能再次发起挑战\r\n8、正在进行战斗的选手，无法被挑战";
        stringList[0x47] = "暂无排名";
        stringList[0x48] = "规则2......";
        stringList[0x49] = "规则2......";
        stringList[0x4a] = "剩余时间:";
        stringList[0x4b] = "完成";
        stringList[0x4c] = "接受";
        stringList[0x4d] = "成功率:";
        stringList[0x4e] = "可能获得";
        stringList[0x4f] = "推荐英雄";
        stringList[80] = "第x名:";
        stringList[0x51] = "前";
        stringList[0x52] = "可抢         ";
        stringList[0x53] = "产量:        x/小时";
        stringList[0x54] = "x后采完";
        stringList[0x55] = "可领取";
        stringList[0x56] = "是否离开竞技场?[ff0000]该操作判定为认输[-]";
        stringList[0x57] = "章节未开放";
        stringList[0x58] = "x倍速";
        stringList[0x59] = "第x章";
        stringList[90] = "召唤英雄成功";
        stringList[0x5b] = "至少留一个英雄防守吧？";
        stringList[0x5c] = "更换符文需要消耗金币:";
        stringList[0x5d] = "x后关闭";
        stringList[0x5e] = "战队等级:";
        stringList[0x5f] = "体力上限:";
        stringList[0x60] = "英雄等级上限:";
        stringList[0x61] = "解锁功能:";
        stringList[0x62] = "无";
        stringList[0x63] = "累计签到[ffff00]x[-]次  免费补签次数:[ffff00]y[-]";
        stringList[100] = "灵魂石不足,无法进化";
        stringList[0x65] = "体力不足";
        stringList[0x66] = "暴击";
        stringList[0x67] = "剩余技能点数:";
        stringList[0x68] = "尚未解锁";
        stringList[0x69] = "技能点数不足";
        stringList[0x6a] = "未开放";
        stringList[0x6b] = "第x章 精英";
        stringList[0x6c] = "升星成功";
        stringList[0x6d] = "无装备";
        stringList[110] = "未装备";
        stringList[0x6f] = "[00cc00]可装备[-]";
        stringList[0x70] = "[00cc00]可合成[-]";
        stringList[0x71] = "装备";
        stringList[0x72] = "合成公式";
        stringList[0x73] = "英雄穿齐了装备才能进阶";
        stringList[0x74] = "进阶成功";
        stringList[0x75] = "该英雄已经满阶";
        stringList[0x76] = "金币不足";
        stringList[0x77] = "钻石不足";
        stringList[120] = "英雄等级不足";
        stringList[0x79] = "合成花费:    ";
        stringList[0x7a] = "没有合适的材料,去收集一些再来吧";
        stringList[0x7b] = "合成";
        stringList[0x7c] = "获得途径";
        stringList[0x7d] = "返回";
        stringList[0x7e] = "[6bd40e]装备后与该英雄绑定[-]";
        stringList[0x7f] = "[d40e0e]需要英雄等级: x[-]";
        stringList[0x80] = "[6bd40e]装备已绑定[-]";
        stringList[0x81] = "今日剩余次数:";
        stringList[0x82] = "是否花费[33b5f9]x[-]钻石重置副本?\n今日上限[[33b5f9]w[-]/z]";
        stringList[0x83] = "英雄x级解锁该符文";
        stringList[0x84] = "点击装备符文";
        stringList[0x85] = "Miss";
        stringList[0x86] = "已达最大等级";
        stringList[0x87] = "领取";
        stringList[0x88] = "再买1个";
        stringList[0x89] = "再买10个";
        stringList[0x8a] = "该英雄已满星";
        stringList[0x8b] = "(拥有x件)";
        stringList[140] = "需求等级:";
        stringList[0x8d] = "施法需要目标";
        stringList[0x8e] = "挑战次数不足";
        stringList[0x8f] = "你动作太快了,等会再来吧";
        stringList[0x90] = "你太心急了,等会再来吧";
        stringList[0x91] = "集火持续时间:";
        stringList[0x92] = "不足";
        stringList[0x93] = "战队等级达到x级后开放";
        stringList[0x94] = "先去完成新手教程再来吧";
        stringList[0x95] = "该名字不能用哎，再取一个吧";
        stringList[150] = "领取";
        stringList[0x97] = "前往";
        stringList[0x98] = "是否要重置？";
        stringList[0x99] = "剩余重置次数:";
        stringList[0x9a] = "剩余重置次数用完了";
        stringList[0x9b] = "暂时没找到对手，稍后再来";
        stringList[0x9c] = "加载配置文件中，不消耗流量";
        stringList[0x9d] = "出售物品成功";
        stringList[0x9e] = "使用物品成功";
        stringList[0x9f] = "扫荡券:";
        stringList[160] = "扫荡x次";
        stringList[0xa1] = "经验已满";
        stringList[0xa2] = "竞技场";
        stringList[0xa3] = "商店";
        stringList[0xa4] = "祭坛";
        stringList[0xa5] = "副本";
        stringList[0xa6] = "矿洞";
        stringList[0xa7] = "酒馆";
        stringList[0xa8] = "排行榜";
        stringList[0xa9] = "异端时空";
        stringList[170] = "邮箱";
        stringList[0xab] = "公会";
        stringList[0xb5] = "今天的次数卖完了，明天再来吧";
        stringList[0xb6] = "是否花费[33b5f9]x[-]钻石购买[ffff00]y[-]技能点？";
        stringList[0xb7] = "是否确定使用钻石升级？";
        stringList[0xb8] = "暂未开放，敬请期待";
        stringList[0xb9] = "你说话太快了，稍微缓缓";
        stringList[0xba] = "是否使用免费签到？";
        stringList[0xbb] = "是否花费[33b5f9]x[-]钻石签到？";
        stringList[0xbc] = "体力不足,是否花费[33b5f9]x[-]钻石购买[ffff00]y[-]体力？\n今日上限[[33b5f9]w[-]/z]";
        stringList[0xbd] = "已达今日最大可购买次数";
        stringList[190] = "钻石不足，是否去充值?";
        stringList[220] = "请注意,随机点名开始了,速度采取措施";
        stringList[0xdd] = "随机点名结束了，放松一下吧";
        stringList[0xde] = "网络连接不可用，请开启网络连接";
        stringList[0xdf] = "自动战斗";
        stringList[0xe0] = "技能升级";
        stringList[0xe1] = "竞技场";
        stringList[0xe2] = "精英副本";
        stringList[0xe3] = "酒馆";
        stringList[0xe4] = "异端时空";
        stringList[0xe5] = "符文";
        stringList[0xe7] = "矿洞";
        stringList[0x182] = "力量成长";
        stringList[0x183] = "敏捷成长";
        stringList[0x184] = "智力成长";
        stringList[0x185] = "力量";
        stringList[390] = "敏捷";
        stringList[0x187] = "智力";
        stringList[0x188] = "当前血量";
        stringList[0x189] = "最大血量";
        stringList[0x18a] = "当前蓝量";
        stringList[0x18b] = "最大蓝量";
        stringList[0x18c] = "当前能量";
        stringList[0x18d] = "最大能量";
        stringList[0x18e] = "物理强度";
        stringList[0x18f] = "物理护甲";
        stringList[400] = "物理穿透";
        stringList[0x191] = "物理闪避";
        stringList[0x192] = "物理命中";
        stringList[0x193] = "物理暴击";
        stringList[0x194] = "物理吸血";
        stringList[0x195] = "法术强度";
        stringList[0x196] = "法术护甲";
        stringList[0x197] = "法术穿透";
        stringList[0x198] = "法术闪避";
        stringList[0x199] = "法术命中";
        stringList[410] = "法术暴击";
        stringList[0x19b] = "法术吸血";
        stringList[0x19c] = "移动速度";
        stringList[0x19d] = "攻击速度";
        stringList[0x19e] = "追加物理伤害";
        stringList[0x19f] = "追加法术伤害";
        stringList[420] = "追加神圣伤害";
        stringList[0x1a1] = "强化治疗效果";
        stringList[0x1a2] = "能量护甲";
        stringList[0x1a3] = "物理反弹";
        stringList[0x1a4] = "法术反弹";
        stringList[0x1a5] = "神圣反弹";
        stringList[0x1a6] = "物理减伤";
        stringList[0x1a7] = "法术减伤";
        stringList[0x1a8] = "伤害减免";
        stringList[0x1a9] = "瞩目度";
        stringList[460] = "那Boss也太厉害了,特别是那大招，差点就没躲过去，我膝盖到现在还疼。哎呦~~~我的腰......";
        stringList[0x1cd] = "那几个队友也太坑了，战力5都没到吧？下次我一定要找几个强力的，战力至少也要到9~~到时候，嘿.嘿.嘿嘿.....";
        stringList[0x1ce] = "艾伦城怎么还没到，我的膝盖...到了城里，我一定挑最贵的佣兵召唤，这次不贪便宜了，还好还有点私房钱，我数数还有多少，1金币..5金币...15金币...";
        stringList[0x1cf] = "呼~累死我了，要不是昨晚战前动员鱼人那货要吃烤肉..该死的，下次买4匹，吃一匹，骑一匹，牵一匹，放一匹...";
        stringList[0x1d0] = "终于到了，先让我喘喘..等会去祭坛看看最近有没有新货色...嘿嘿嘿嘿....";
        stringList[0x3e9] = "免疫";
        stringList[0x3ea] = "物理免疫";
        stringList[0x3eb] = "魔法免疫";
        stringList[0x3ec] = "状态免疫";
        stringList[0x3ed] = "无敌";
    }
}
