/*
 * Loads the game's configuration tables into static collections that the rest of the program
 * reads, and offers a few lookups over them. Initialize calls one loader per table in a fixed
 * order. Each loader reads a named table through ConfigTool.ReadOneDataConfig, logs and returns
 * false if the table has no rows, and otherwise files each row under a key taken from the row.
 * Fuben loading also calls monster_decode_bin to read a binary scene file for each row. All state
 * is static and shared, so GetZoneName, GetServerName and GetSpellModifier only see data after the
 * matching loader has run.
 */
using UnityEngine;
using veldarex;
using System.Collections.Generic;
using System.IO;

public class ConfigManager
{
    /// <summary>
    /// Keyed by the integer parsed as hexadecimal from each row's key string, after its first two
    /// characters are dropped.
    /// </summary>
    public static Dictionary<int, ERRORCODE> error_dict = new Dictionary<int, ERRORCODE>();
    public static Dictionary<int, HERO> hero_dict = new Dictionary<int, HERO>();
    public static Dictionary<int, FUBEN_ALL> fuben_dict = new Dictionary<int, FUBEN_ALL>();
    /// <summary>
    /// Non-elite chapters in the order they appear in the table; elite ones go to
    /// chapter_elite_dict instead.
    /// </summary>
    public static List<CHAPTER> chapter_dict = new List<CHAPTER>();
    public static List<CHAPTER> chapter_elite_dict = new List<CHAPTER>();
    public static Dictionary<int, MONSTER> monster_dict = new Dictionary<int, MONSTER>();
    public static Dictionary<int, ITEM> item_dict = new Dictionary<int, ITEM>();
    /// <summary>
    /// Every row sharing a tid is collected in one list, in table order, rather than being rejected
    /// as a duplicate.
    /// </summary>
    public static Dictionary<int, List<HERO_STAGE>> herostage_dict = new Dictionary<int, List<HERO_STAGE>>();
    public static Dictionary<int, HERO_RUNE> herorune_dict = new Dictionary<int, HERO_RUNE>();
    /// <summary>
    /// Values grouped by their mapping string, so one name can carry several integers in table
    /// order.
    /// </summary>
    public static Dictionary<string, List<int>> common_dict = new Dictionary<string, List<int>>();
    public static Dictionary<int, AUTH> auth_dict = new Dictionary<int, AUTH>();
    public static Dictionary<int, SERVER> server_dict = new Dictionary<int, SERVER>();
    public static Dictionary<int, ZONE> zone_dict = new Dictionary<int, ZONE>();
    public static Dictionary<int, ATTR> attr_dict = new Dictionary<int, ATTR>();
    /// <summary>
    /// Holds only the first row's text from the announcement table.
    /// </summary>
    public static string announcement = "";
    public static Dictionary<int, HERO_LEVEL> hero_level_dict = new Dictionary<int, HERO_LEVEL>();
    public static Dictionary<int, PLAYER_LEVEL> player_level_dict = new Dictionary<int, PLAYER_LEVEL>();
    public static Dictionary<int, COMPOSITION> composition_dict = new Dictionary<int, COMPOSITION>();
    public static Dictionary<int, SPELLEXTRA> spellextra_dict = new Dictionary<int, SPELLEXTRA>();
    public static Dictionary<int, FUWEN> fuwen_dict = new Dictionary<int, FUWEN>();
    public static Dictionary<int, EQUIPATTR> equipattr_dict = new Dictionary<int, EQUIPATTR>();
    public static Dictionary<int, PUB_TASK> pubtask_dict = new Dictionary<int, PUB_TASK>();
    /// <summary>
    /// Kept as a list in table order, with no key.
    /// </summary>
    public static List<ARENA_PRIZE> arena_prize_dict = new List<ARENA_PRIZE>();
    public static Dictionary<int, STORY> story_dict = new Dictionary<int, STORY>();
    /// <summary>
    /// Guide rows grouped by id, so one id can own several steps in table order.
    /// </summary>
    public static Dictionary<int, List<GUIDE>> guide_dict = new Dictionary<int, List<GUIDE>>();
    public static Dictionary<int, TASK_PRIZE> task_dict = new Dictionary<int, TASK_PRIZE>();
    public static Dictionary<int, BUF_SETTING> buff_dict = new Dictionary<int, BUF_SETTING>();//buf_setting_c
    /// <summary>
    /// Lines of text grouped by herotype, in table order.
    /// </summary>
    public static Dictionary<int, List<string>> speek_dict = new Dictionary<int, List<string>>();
    /// <summary>
    /// Kept as a list in table order, with no key.
    /// </summary>
    public static List<INPURCHASE_IOS> inpurchase_dict = new List<INPURCHASE_IOS>();
    public static Dictionary<int, ENERGY_LIMIT> energy_dict = new Dictionary<int, ENERGY_LIMIT>();
    /// <summary>
    /// A later row with an id already present replaces the earlier one instead of throwing.
    /// </summary>
    public static Dictionary<int, MODEL> model_dict = new Dictionary<int, MODEL>();
   

    /// <summary>
    /// Ends up as the id of the last row in the server table, which need not be the largest id.
    /// </summary>
    public static int server_end =0 ;
	/// <summary>
	/// Returns false at the first checked loader that finds an empty table, leaving the tables
	/// loaded before it filled and the later ones empty. Loaders that do not clear their dictionary
	/// first (hero, fuben, auth, server, zone, attr, levels, error codes) call Add on keys already
	/// present if this runs a second time, and Dictionary.Add throws on a duplicate key. The
	/// chapter lists are also not cleared, so a second run would append copies.
	/// </summary>
	public static bool Initialize()
	{
        // The results of these first six loaders are discarded. An empty table here leaves its
        // collection empty, and loading carries on.
        LoadEnergyInfo();
        LoadinpurchaseInfo();
        LoadBuffInfo();
        LoadTaskInfo();
        LoadGuideInfo();
        LoadStoryInfo();
        // From this point on, every loader's result is checked, and the first false ends
        // Initialize with false.
        bool bResult = LoadPubTaskInfo();
        if (!bResult)
        {
            return bResult;
        }
        bResult = LoadArenaPrizeInfo();
        if (!bResult)
        {
            return bResult;
        }
        bResult = LoadEquipAttrInfo();
        if (!bResult)
        {
            return bResult;
        }
        bool resultFuwen = LoadFuwenInfo();
        if (!resultFuwen)
        {
            return resultFuwen;
        }
        bool compositionResult = LoadCompositionInfo();
        if (!compositionResult)
        {
            return compositionResult;
        }
        bool attrResult = LoadAttrInfo();
        if (!attrResult)
        {
            return attrResult;
        }
        bool resultHeroLevel = LoadHeroLevelInfo();
        if (!resultHeroLevel)
        {
            return resultHeroLevel;
        }
        bool resultPlayerLevel = LoadPlayerLevelInfo();
        if (!resultPlayerLevel)
        {
            return resultPlayerLevel;
        }
		bool bResultAnnounce = LoadAnnounceInfo();
		if(!bResultAnnounce)
		{
            return bResultAnnounce;
		}
		bool hRet = LoadHeroInfo();
        if (!hRet)
        {
            return hRet;
        }

        bool fRet = LoadFubenInfo();
        if (!fRet)
        {
            return fRet;
        }

        bool cRet = LoadChapterInfo();
        if (!cRet)
        {
            return cRet;
        }

        bool mRet = LoadMonsterInfo();
        if (!mRet)
        {
            return mRet;
        }
        bool iRet = LoadItemInfo();
        if (!iRet)
        {
            return iRet;
        }
        bool resultCommon = LoadCommonInfo();
        if (!resultCommon)
        {
            return resultCommon;
        }
        bool resultHeroStageRate = LoadHeroStageInfo();
        if (!resultHeroStageRate)
        {
            return resultHeroStageRate;
        }
        bool resultHeroRuneShow = LoadHeroRuneInfo();
        if (!resultHeroRuneShow)
        {
            return resultHeroRuneShow;
        }
        bool resultError = LoadErrorCodeInfo();
        if (!resultError)
        {
            return resultError;
        }
        resultError = LoadAuthInfo();
        if (!resultError)
        {
            return resultError;
        }
        resultError = LoadServerInfo();
        if (!resultError)
        {
            return resultError;
        }
        resultError = LoadZoneInfo();
        if (!resultError)
        {
            return resultError;
        }
        resultError = LoadSpellExtra();
        if (!resultError)
        {
            return resultError;
        }
        resultError = LoadSpeek();
        if (!resultError)
        {
            return resultError;
        }
        resultError = LoadModel();
        if (!resultError)
        {
            return resultError;
        }

        // Reached only when every checked loader found at least one row.
        return true;
	}

    //获取区名
    public static string GetZoneName(int zoneID)
    {
        // An unknown id, or a call made before LoadZoneInfo has run, gives string.Empty instead of
        // throwing.
        if (zone_dict != null && zone_dict.ContainsKey(zoneID))
        {
            return zone_dict[zoneID].name;
        }
        return string.Empty;
    }
    //获取服务器名
    public static string GetServerName(int serverID)
    {
        // Same pattern as GetZoneName: an id not in the server table yields string.Empty.
        if (server_dict != null && server_dict.ContainsKey(serverID))
        {
            return server_dict[serverID].name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Reads error_dict from the errorcode table. Each key string loses its first two characters
    /// and the rest is parsed as hexadecimal; for example "0x1A" becomes "1A", which is 26. A key
    /// shorter than two characters makes Remove throw, a non-hex remainder makes int.Parse throw,
    /// and two rows that parse to the same number make Add throw.
    /// </summary>
    private static bool LoadErrorCodeInfo()
    {
        ERRORCODE_ARRAY erroritem = ConfigTool.ReadOneDataConfig<ERRORCODE_ARRAY>("errorcode_c");
        if(erroritem.items.Count <= 0)
        {
            Debuger.Log("terrorcode_c is not found");
            return false;
        }

        for(int i = 0; i < erroritem.items.Count; i ++)
        {
            ERRORCODE item = erroritem.items[i];
            string preKey = item.key.Remove(0, 2);//去掉前两个无效的
            int key = int.Parse(preKey, System.Globalization.NumberStyles.HexNumber);
            error_dict.Add(key, item);
        }
        return true;
    }
	/// <summary>
	/// Keyed by tid. The dictionary is not cleared first, so rows accumulate across calls.
	/// </summary>
	public static bool LoadHeroInfo()
	{
		HERO_ARRAY heros = ConfigTool.ReadOneDataConfig<HERO_ARRAY> ("hero_c");
		if(heros.items.Count <=0)
		{
			Debuger.Log ("hero_data is not found");
			return false;
		}
		
		foreach(HERO data in heros.items)
		{
			hero_dict.Add (data.tid, data);
		}
		return true;
    }

    /// <summary>
    /// For each fuben row, its monstername is used as the name of a binary scene file. When
    /// monster_decode_bin finds that file, the result is stored in mapping_info under its teamtype.
    /// When the file is missing, the entry still gets added, with an empty mapping_info. Each entry
    /// is keyed by the row's id.
    /// </summary>
    public static bool LoadFubenInfo()
    {
        FUBEN_ARRAY fubens = ConfigTool.ReadOneDataConfig<FUBEN_ARRAY>("fuben_c");
        if(fubens.items.Count <= 0)
        {
            Debuger.Log("fuben_data is not found");
            return false;
        }

        foreach(FUBEN fb in fubens.items)
        {
            scene_mapping scene = monster_decode_bin(fb.monstername);
            FUBEN_ALL fb_all = new FUBEN_ALL();
            fb_all.info = fb;
            if (scene != null)
            {
                fb_all.mapping_info.Add(scene.teamtype, scene);
            }
            fuben_dict.Add(fb.id, fb_all);
        }
        return true;
    }

    /// <summary>
    /// Splits rows into two lists by their elite flag; each list keeps the table order.
    /// </summary>
    public static bool LoadChapterInfo()
    {
        CHAPTER_ARRAY chapters = ConfigTool.ReadOneDataConfig<CHAPTER_ARRAY>("chapter_c");
        if(chapters.items.Count <= 0)
        {
            Debuger.Log("chapter_data is not found");
            return false;
        }

        foreach(CHAPTER chapter in chapters.items)
        {
            if(chapter.elite)
            {
                chapter_elite_dict.Add(chapter);
            }
            else
            {
                chapter_dict.Add(chapter);
            }
        }
        return true;
    }

    /// <summary>
    /// Clears first, so a reload replaces the old monsters instead of colliding with them on Add.
    /// </summary>
    public static bool LoadMonsterInfo()
    {
        MONSTER_ARRAY monsters = ConfigTool.ReadOneDataConfig<MONSTER_ARRAY>("monster_c");
        if (monsters.items.Count <= 0)
        {
            Debuger.Log("monster_data is not found");
            return false;
        }
        monster_dict.Clear();
        foreach(MONSTER monster in monsters.items)
		{
			monster_dict.Add(monster.tid,monster);
        }
        return true;
    }

    public static bool LoadItemInfo()
    {
        ITEM_ARRAY items = ConfigTool.ReadOneDataConfig<ITEM_ARRAY>("item_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("item_data is not found");
            return false;
        }
        item_dict.Clear();
        foreach(ITEM item in items.items)
        {
            item_dict.Add(item.id, item);
        }
        return true;
    }

    /// <summary>
    /// Groups rows by tid. For example, rows with tid 5, 5 and 7 give {5: [first, second], 7:
    /// [third]}.
    /// </summary>
    public static bool LoadHeroStageInfo()
    {
        HERO_STAGE_ARRAY items = ConfigTool.ReadOneDataConfig<HERO_STAGE_ARRAY>("hero_stage_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("HERO_STAGE_ARRAY is not found");
            return false;
        }
        herostage_dict.Clear();
        foreach (HERO_STAGE item in items.items)
        {
            if (herostage_dict.ContainsKey(item.tid))
            {
                herostage_dict[item.tid].Add(item);
            }
            else
            {
                herostage_dict.Add(item.tid, new List<HERO_STAGE>() {item});
            }
        }
        return true;
    }

    public static bool LoadHeroRuneInfo()
    {
        HERO_RUNE_ARRAY items = ConfigTool.ReadOneDataConfig<HERO_RUNE_ARRAY>("hero_rune_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("HERO_RUNE_ARRAY is not found");
            return false;
        }
        herorune_dict.Clear();
        foreach (HERO_RUNE item in items.items)
        {
            herorune_dict.Add(item.id, item);
        }
        return true;
    }

    /// <summary>
    /// Groups values by mapping string. For example, rows ("a",1), ("b",2) and ("a",3) give {"a":
    /// [1,3], "b": [2]}.
    /// </summary>
    public static bool LoadCommonInfo()
    {
        COMMON_ARRAY items = ConfigTool.ReadOneDataConfig<COMMON_ARRAY>("common_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("COMMON_ARRAY is not found");
            return false;
        }
        common_dict.Clear();
        foreach (COMMON item in items.items)
        {
            if (common_dict.ContainsKey(item.mapping))
            {
                common_dict[item.mapping].Add(item.value);
            }
            else
            {
                common_dict.Add(item.mapping, new List<int>() { item.value });
            }
        }
        return true;
    }

    public static bool LoadAuthInfo()
    {
        AUTH_ARRAY auths = ConfigTool.ReadOneDataConfig<AUTH_ARRAY>("auth_c");
        if (auths.items.Count <= 0)
        {
            Debuger.Log("auth_data is not found");
            return false;
        }
        foreach (AUTH data in auths.items)
        {
            auth_dict.Add(data.id, data);
        }
        return true;
    }

    /// <summary>
    /// Fills server_dict by id and leaves server_end at the id of the final row read.
    /// </summary>
    public static bool LoadServerInfo()
    {
        SERVER_ARRAY severs = ConfigTool.ReadOneDataConfig<SERVER_ARRAY>("server_c");
        if (severs.items.Count <= 0)
        {
            Debuger.Log("server_data is not found");
            return false;
        }
        foreach (SERVER data in severs.items)
        {
            server_dict.Add(data.id, data);
            server_end = data.id;
        }
        return true;
    }

    public static bool LoadZoneInfo()
    {
        ZONE_ARRAY severs = ConfigTool.ReadOneDataConfig<ZONE_ARRAY>("zone_c");
        if (severs.items.Count <= 0)
        {
            Debuger.Log("zone_data is not found");
            return false;
        }
        foreach (ZONE data in severs.items)
        {
            zone_dict.Add(data.id, data);
        }
        return true;
    }

	public static bool LoadAttrInfo()
	{
		ATTR_ARRAY attrs = ConfigTool.ReadOneDataConfig<ATTR_ARRAY>("attr_c");
		if(attrs.items.Count <= 0)
		{
			Debuger.Log("attr_data is not found");
			return false;
		}
		foreach(ATTR data in attrs.items)
		{
			attr_dict.Add(data.tid, data);
		}
		return true;
	}

    /// <summary>
    /// Only items[0] is used; any further rows in the announcement table are ignored.
    /// </summary>
    public static bool LoadAnnounceInfo()
	{
        ANNOUNCEMENT_ARRAY announces = ConfigTool.ReadOneDataConfig<ANNOUNCEMENT_ARRAY>("announcement_c");
        if (announces.items.Count <= 0)
        {
            Debuger.Log("announce is not found");
            return false;
        }
       
        announcement = announces.items[0].str;
        return true;
    }
    /// <summary>
    /// Keyed by level, so each level number may appear only once in the table.
    /// </summary>
    public static bool LoadPlayerLevelInfo()
    {
        PLAYER_LEVEL_ARRAY levels = ConfigTool.ReadOneDataConfig<PLAYER_LEVEL_ARRAY>("player_level_c");
        if (levels.items.Count <= 0)
        {
            Debuger.Log("PLAYER_LEVEL_ARRAY is not found");
            return false;
        }

        foreach (PLAYER_LEVEL level in levels.items)
        {
            player_level_dict.Add(level.level, level);
        }
        return true;
    }
    public static bool LoadHeroLevelInfo()
    {
        HERO_LEVEL_ARRAY levels = ConfigTool.ReadOneDataConfig<HERO_LEVEL_ARRAY>("hero_level_c");
        if (levels.items.Count <= 0)
        {
            Debuger.Log("HERO_LEVEL_ARRAY is not found");
            return false;
        }

        foreach (HERO_LEVEL level in levels.items)
        {
            hero_level_dict.Add(level.level, level);
        }
        return true;
    }
    /// <summary>
    /// Clears, then keys spell extras by id; GetSpellModifier reads from this table.
    /// </summary>
    public static bool LoadSpellExtra()
    {
        SPELLEXTRA_ARRAY items = ConfigTool.ReadOneDataConfig<SPELLEXTRA_ARRAY>("spellextra_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("SPELLEXTRA_ARRAY is not found");
            return false;
        }
        spellextra_dict.Clear();
        foreach (SPELLEXTRA item in items.items)
        {
            spellextra_dict.Add(item.id, item);
        }
        return true;
    }
    /// <summary>
    /// Builds a modifier from the spell-extra row for key, casting its integer fields to the combat
    /// enums. The level is 1-based: level 1 reads slist[0] and level 3 reads slist[2]. So level
    /// must run from 1 up to the length of slist. An unknown key returns null, so callers must
    /// check for it.
    /// </summary>
    public static mud.combat.modifier.Modifier GetSpellModifier(int key, int level)
    {
        mud.combat.modifier.Modifier modifier = null;
        if (spellextra_dict.ContainsKey(key))
        {
            modifier = new mud.combat.modifier.Modifier();
            modifier.modifierType = (mud.combat.ModifierType)spellextra_dict[key].type;
            modifier.attributeType = (mud.combat.attribute.AttributeType)spellextra_dict[key].attributeType;
            modifier.modifierProperty = (mud.combat.ModifierProperty)spellextra_dict[key].modifierProperty;
            modifier.value = spellextra_dict[key].slist[level - 1];
        }
        return modifier;
    }
    /// <summary>
    /// Keyed by targetid, so only one composition can exist per target.
    /// </summary>
    public static bool LoadCompositionInfo()
    {
        COMPOSITION_ARRAY items = ConfigTool.ReadOneDataConfig<COMPOSITION_ARRAY>("composition_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("COMPOSITION_ARRAY is not found");
            return false;
        }
        composition_dict.Clear();
        foreach (COMPOSITION item in items.items)
        {
            composition_dict.Add(item.targetid, item);
        }
        return true;
    }
    /// <summary>
    /// Clears, then keys each fuwen row by its id.
    /// </summary>
    public static bool LoadFuwenInfo()
    {
        FUWEN_ARRAY items = ConfigTool.ReadOneDataConfig<FUWEN_ARRAY>("fuwen_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("FUWEN_ARRAY is not found");
            return false;
        }
        fuwen_dict.Clear();
        foreach (FUWEN item in items.items)
        {
            fuwen_dict.Add(item.id, item);
        }
        return true;
    }
    /// <summary>
    /// Clears, then keys each row by tid.
    /// </summary>
    public static bool LoadEquipAttrInfo()
    {
        EQUIPATTR_ARRAY items = ConfigTool.ReadOneDataConfig<EQUIPATTR_ARRAY>("equipattr_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("EQUIPATTR_ARRAY is not found");
            return false;
        }
        equipattr_dict.Clear();
        foreach (EQUIPATTR item in items.items)
        {
            equipattr_dict.Add(item.tid, item);
        }
        return true;
    }
    /// <summary>
    /// Keyed by taskid. Duplicate task ids make Add throw.
    /// </summary>
    public static bool LoadPubTaskInfo()
    {
        PUB_TASK_ARRAY items = ConfigTool.ReadOneDataConfig<PUB_TASK_ARRAY>("pub_task_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("PUB_TASK_ARRAY is not found");
            return false;
        }
        pubtask_dict.Clear();
        foreach (PUB_TASK item in items.items)
        {
            pubtask_dict.Add(item.taskid, item);
        }
        return true;
    }
    /// <summary>
    /// Copies the rows in table order into a list; no key is involved, so duplicates are kept.
    /// </summary>
    public static bool LoadArenaPrizeInfo()
    {
        ARENA_PRIZE_ARRAY items = ConfigTool.ReadOneDataConfig<ARENA_PRIZE_ARRAY>("arena_prize_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("ARENA_PRIZE_ARRAY is not found");
            return false;
        }
        arena_prize_dict.Clear();
        foreach (ARENA_PRIZE item in items.items)
        {
            arena_prize_dict.Add(item);
        }
        return true;
    }
    public static bool LoadStoryInfo()
    {
        STORY_ARRAY items = ConfigTool.ReadOneDataConfig<STORY_ARRAY>("story_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("STORY_ARRAY is not found");
            return false;
        }
        story_dict.Clear();
        foreach (STORY item in items.items)
        {
            story_dict.Add(item.id, item);
        }
        return true;
    }
    /// <summary>
    /// Groups guide rows by id with the same append-or-create pattern used for hero stages.
    /// </summary>
    public static bool LoadGuideInfo()
    {
        GUIDE_ARRAY items = ConfigTool.ReadOneDataConfig<GUIDE_ARRAY>("guide_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("GUIDE_ARRAY is not found");
            return false;
        }
        guide_dict.Clear();
        foreach (GUIDE item in items.items)
        {
            if(guide_dict.ContainsKey(item.id))
            {
                guide_dict[item.id].Add(item);
            }
            else
            {
                guide_dict.Add(item.id, new List<GUIDE>() { item });
            }
        }
        return true;
    }
    /// <summary>
    /// Keyed by taskid, in a dictionary separate from pubtask_dict.
    /// </summary>
    public static bool LoadTaskInfo()
    {
        TASK_PRIZE_ARRAY items = ConfigTool.ReadOneDataConfig<TASK_PRIZE_ARRAY>("task_prize_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("TASK_PRIZE_ARRAY is not found");
            return false;
        }
        task_dict.Clear();
        foreach (TASK_PRIZE item in items.items)
        {
            task_dict.Add(item.taskid, item);
        }
        return true;
    }
    /// <summary>
    /// Keyed by bufid. Duplicate buff ids make Add throw.
    /// </summary>
    public static bool LoadBuffInfo()
    {
        BUF_SETTING_ARRAY items = ConfigTool.ReadOneDataConfig<BUF_SETTING_ARRAY>("buf_setting_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("BUF_SETTING_ARRAY is not found");
            return false;
        }
        buff_dict.Clear();
        foreach (BUF_SETTING item in items.items)
        {
            buff_dict.Add(item.bufid, item);
        }
        return true;
    }
    /// <summary>
    /// Groups text lines by herotype. The first row for a type creates its list, and later rows
    /// append to it.
    /// </summary>
    public static bool LoadSpeek()
    {
        SPEEK_ARRAY items = ConfigTool.ReadOneDataConfig<SPEEK_ARRAY>("speek_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("SPEEK_ARRAY is not found");
            return false;
        }
        speek_dict.Clear();
        foreach (SPEEK item in items.items)
        {
            if (!speek_dict.ContainsKey(item.herotype))
            {
                List<string> tmp = new List<string>();
                
                tmp.Add(item.text);
                speek_dict.Add(item.herotype, tmp);
            }
            else
            {
                speek_dict[item.herotype].Add(item.text);
            }
        }
        return true;
    }
    /// <summary>
    /// Unlike the other keyed loaders, a repeated id overwrites the stored row instead of making
    /// Add throw, so the last row with that id wins.
    /// </summary>
    public static bool LoadModel()
    {
        MODEL_ARRAY items = ConfigTool.ReadOneDataConfig<MODEL_ARRAY>("model_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("MODEL_ARRAY is not found");
            return false;
        }

        model_dict.Clear();
        foreach (MODEL item in items.items)
        {
            if (!model_dict.ContainsKey(item.id))
            {
                model_dict.Add(item.id, item);
            }
            else
            {
                model_dict[item.id] = item;
            }
            
        }
        return true;
    }
    /// <summary>
    /// Copies purchase rows in table order into a list.
    /// </summary>
    public static bool LoadinpurchaseInfo()
    {
        INPURCHASE_IOS_ARRAY items = ConfigTool.ReadOneDataConfig<INPURCHASE_IOS_ARRAY>("inpurchase_ios_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("INPURCHASE_IOS_ARRAY is not found");
            return false;
        }
        inpurchase_dict.Clear();
        foreach (INPURCHASE_IOS item in items.items)
        {
            inpurchase_dict.Add(item);
        }
        return true;
    }
    /// <summary>
    /// Keyed by level, with one energy row per level number.
    /// </summary>
    public static bool LoadEnergyInfo()
    {
        ENERGY_LIMIT_ARRAY items = ConfigTool.ReadOneDataConfig<ENERGY_LIMIT_ARRAY>("energy_limit_c");
        if (items.items.Count <= 0)
        {
            Debuger.Log("ENERGY_LIMIT_ARRAY is not found");
            return false;
        }
        energy_dict.Clear();
        foreach (ENERGY_LIMIT item in items.items)
        {
            energy_dict.Add(item.level, item);
        }
        return true;
    }
	/// <summary>
	/// Reads one binary scene file into a scene_mapping, or returns null if the resolved path does
	/// not exist. The layout is read in strict order with BinaryReader: a header of two int32
	/// values (id and team type), then four count-prefixed sections (start positions, monsters,
	/// spawn points and way points). Every count is an int32 that comes just before its records.
	/// Any change to the file writer's field order or sizes shifts every later read.
	/// </summary>
	static scene_mapping monster_decode_bin(string path)
	{
		string bin = PathBuilder.PersistentDataPathBin (path);
		if (!File.Exists(bin)) {
			return null;
		}
		FileStream fs = new FileStream(bin, FileMode.Open);
		if (null != fs) {
            scene_mapping data = new scene_mapping();
			BinaryReader br = new BinaryReader (fs);
			// Header: the scene's own id, then the team type that LoadFubenInfo uses as the key in
			// mapping_info.
			int id = br.ReadInt32();
			int mytype = br.ReadInt32();
			data.duplicateid = id ;
			data.teamtype = mytype;
			// The count of start entries. Each entry is three floats: one facing value and a
			// two-float ground position.
			int c = br.ReadInt32();
			for (int i = 0; i < c; i ++) {
				float x = br.ReadSingle();
				float y = br.ReadSingle();
				float z = br.ReadSingle();
				data.pos_dirct.Add(x);
				// The second and third floats become x and z, with height fixed at 0, so pos_dirct
				// and pos_start stay index-aligned.
				data.pos_start.Add(new Vector3(y, 0, z));
			}

			// Always replaced with a new list, so the monster list is empty rather than null when
			// the count is zero.
			data.monster_map = new List<monster_mapping>();
			int c2 = br.ReadInt32();
			if (c2 > 0) {
				// Each monster record is six int32 values (role type, id, tid, level, group,
				// appear), three booleans, three floats (x, y, angle), one boolean and an int32
				// path count, followed by that many float pairs.
				for (int i = 0; i < c2; i ++) {
                    GameDefine.role_type type = (GameDefine.role_type)br.ReadInt32();
					int mid = br.ReadInt32();
					int mtid = br.ReadInt32();
					int mlv = br.ReadInt32();
					int groupid = br.ReadInt32();
					int appearid = br.ReadInt32();
					bool boss = br.ReadBoolean();
					bool common = br.ReadBoolean();
					bool elite = br.ReadBoolean();
					float x = br.ReadSingle();
					float y = br.ReadSingle();
					float angle = br.ReadSingle();
                    bool isfreash = br.ReadBoolean();
                    int pathnum = br.ReadInt32();
					monster_mapping mdata = new monster_mapping();
					mdata.id = mid;
					mdata.tid = mtid;
					mdata.level = mlv;
					mdata.groupid = groupid;
					mdata.appearid = appearid;
					mdata.boss = boss;
					mdata.common = common;
					mdata.elite = elite;
					// The stored y coordinate is placed in the z axis, which puts the monster on
					// the ground plane at height 0.
					mdata.mpos = new Vector3(x, 0, y);
					mdata.mangley = angle;
                    mdata.isfreashflg = isfreash;
                    mdata.path_node = new List<Vector3>();
                    // Path points use the same rule: each pair of floats becomes x and z, with
                    // height 0.
                    if (pathnum > 0)
                    {
                        for (int j = 0; j < pathnum; j++)
                        {
                            float xp = br.ReadSingle();
                            float yp = br.ReadSingle();
                            Vector3 mp = new Vector3(xp, 0, yp);
                            mdata.path_node.Add(mp);
                        }
                    }
					data.monster_map.Add(mdata);
				}
			}


            // Each spawn-point record is an int32 group id and a float radius, followed by three
            // floats for the position.
            int C1 = br.ReadInt32();
           
            if (C1 > 0)
            {
                // The list is only created when the count is positive. With zero entries,
                // spawnPoints keeps whatever value scene_mapping starts with.
                data.spawnPoints = new List<SpawnPoint>();
                for (var i = 0; i < C1; ++i)
                {
                    SpawnPoint child = new SpawnPoint();
                    child.groupID = br.ReadInt32();
                    child.radius = br.ReadSingle();
                    child.position.x = br.ReadSingle();
                    child.position.y = br.ReadSingle();
                    child.position.z = br.ReadSingle();
                    data.spawnPoints.Add(child);
                  
                }
            }
           
            // Each way-point record is an int32 id followed by three floats for the position. As
            // with spawn points, the list is only created for a positive count.
            int C2 = br.ReadInt32();
            if (C2 > 0)
            {
                data.wayPoints = new List<wayPoint>();
                for (var j = 0; j < C2; ++j)
                {
                    wayPoint commen_child = new wayPoint();
                    commen_child.id = br.ReadInt32();
                    commen_child.position.x = br.ReadSingle();
                    commen_child.position.y = br.ReadSingle();
                    commen_child.position.z = br.ReadSingle();
                    
                    data.wayPoints.Add(commen_child);
                   
                }
            }


            // The reader is closed first, then the stream it wraps.
            br.Close();
			fs.Close ();
			return data;
		}
		return null;
	}

}



/// <summary>
/// Pairs one fuben table row with the scene mappings for it, keyed by team type. LoadFubenInfo adds
/// at most one mapping per fuben.
/// </summary>
public class FUBEN_ALL
{
    public FUBEN info;
    public Dictionary<int, scene_mapping> mapping_info = new Dictionary<int, scene_mapping>();
}
