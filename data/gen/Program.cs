// Writes every file under data/ from the readable tables below, the same bytes on every run:
//   data/bins/<table>       protobuf-net X_ARRAY files that ConfigManager.Initialize reads;
//   data/bins/mon_*         placement files (<fuben.monstername>, ConfigManager.monster_decode_bin);
//   data/bins/<scene>_Scene scene layouts (load_scene);
//   data/version/*          GameVersion, BinVersion (every file in data/bins, Spells too), AssetbundlesVersion.
// data/bins/Spells (XMLSpell's XML) is written by hand; it is only listed here.
// Run from the repository root: dotnet run --project data/gen
// The auth and gate ports come from GAME_HTTP_PORT (default 18080) and GAME_GATE_PORT (default 18081).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using veldarex;

static class Gen
{
    static string dataDir;
    static readonly List<string> bins = new List<string>() { "Spells" };

    static void Main()
    {
        dataDir = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Here()), ".."));
        Directory.CreateDirectory(Path.Combine(dataDir, "bins"));
        Directory.CreateDirectory(Path.Combine(dataDir, "version"));
        Tables();
        Placements();
        Scenes();
        Versions();
    }

    static string Here([CallerFilePath] string path = "") { return path; }

    static int Port(string name, int def)
    {
        string v = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(v) ? def : int.Parse(v);
    }

    // ---------------------------------------------------------------- tables
    // Skills (data/bins/Spells): 1001 melee and 1002 ranged normal attack (GENERAL), 1003 area damage,
    // 1004 heal, 1005 stun (COMMON), 1006 ultimate (needs energy; 1009 the Priest's, aimed at an enemy),
    // 1007/1008 monster melee/ranged attack.
    // hero.skill = [ultimate, common 1, common 2, common 3, normal attack]; the first four are levelled
    // by heroskilllevel, the last is always added. skillseqN is the rotation once N commons are learnt.
    // spellextra ids equal the skill ids: the modifier each skill's buffs read, one value per level.
    // Guide ids are the sys_type values (src/sys_type.cs).
    static void Tables()
    {
        int httpPort = Port("GAME_HTTP_PORT", 18080), gatePort = Port("GAME_GATE_PORT", 18081);

        Table("hero_c", new HERO_ARRAY { items = {
            Hero(1, "Rogue", 0, 1, new[] { 1006, 1003, 1005, 1004, 1001 }, 1),
            Hero(3, "Knight", 0, 3, new[] { 1006, 1003, 1005, 1004, 1001 }, 3),
            Hero(4, "Archer", 1, 4, new[] { 1006, 1003, 1005, 1004, 1002 }, 1),
            Hero(5, "Mage", 2, 5, new[] { 1006, 1003, 1004, 1005, 1002 }, 1),
            Hero(10, "Priest", 2, 10, new[] { 1009, 1004, 1003, 1005, 1002 }, 1),
            Hero(11, "Berserker", 0, 11, new[] { 1006, 1005, 1003, 1004, 1001 }, 2),
            Hero(12, "Paladin", 0, 12, new[] { 1006, 1004, 1005, 1003, 1001 }, 1), // 4, 10, 12: the tutorial's team (UIMap)
        } });
        Table("attr_c", new ATTR_ARRAY { items = {
            Attr(2001, 500, 50, 15, 20, 10, 100, 2, 1, new[] { 1006, 1003, 1005, 1004, 1001 }),
            Attr(2003, 700, 40, 25, 15, 15, 50, 2, 1, new[] { 1006, 1003, 1005, 1004, 1001 }),
            Attr(2004, 400, 55, 10, 20, 10, 150, 8, 1, new[] { 1006, 1003, 1005, 1004, 1002 }),
            Attr(2005, 350, 20, 8, 60, 20, 50, 8, 1, new[] { 1006, 1003, 1004, 1005, 1002 }),
            Attr(2010, 380, 20, 10, 50, 20, 50, 8, 1, new[] { 1009, 1004, 1003, 1005, 1002 }),
            Attr(2011, 600, 60, 20, 10, 10, 100, 2, 1, new[] { 1006, 1005, 1003, 1004, 1001 }),
            Attr(2012, 650, 45, 25, 20, 15, 50, 2, 1, new[] { 1006, 1004, 1005, 1003, 1001 }),
            Attr(3101, 300, 30, 5, 0, 5, 0, 2, 1, new[] { 1007 }),
            Attr(3102, 200, 35, 3, 0, 5, 0, 8, 1, new[] { 1008 }),
            Attr(3103, 1500, 60, 20, 0, 10, 0, 3, 2, new[] { 1007 }),
            Attr(3104, 900, 30, 10, 0, 5, 0, 2, 2, new[] { 1007 }),
            Attr(3241, 1000, 0, 0, 0, 0, 0, 0, 3, new[] { 1007 }),
        } });
        Table("model_c", new MODEL_ARRAY { items = {
            new MODEL { id = 1, radius = 0.5f, damageradius = 0.6f, height = 2f },
            new MODEL { id = 2, radius = 1f, damageradius = 1.2f, height = 3.5f },
            new MODEL { id = 3, radius = 1f, damageradius = 1.2f, height = 1.5f },
        } });
        // Placement units: 50019-50023 are the heroes of the new-player show battle, 50024-50026 the
        // tutorial's, its team as the altar guide gives it (the ultimate and the normal attack).
        Table("monster_c", new MONSTER_ARRAY { items = {
            new MONSTER { tid = 101, name = "Goblin", attrid = 3101, energy = 300, modelname = "monster_goblin", skill = { 1007 } },
            new MONSTER { tid = 102, name = "Goblin Archer", attrid = 3102, energy = 300, modelname = "monster_goblin_archer", skill = { 1008 } },
            new MONSTER { tid = 103, name = "Ogre", attrid = 3103, energy = 300, modelname = "monster_ogre", skill = { 1007 } },
            new MONSTER { tid = 104, name = "Goblin Chief", attrid = 3104, energy = 300, modelname = "monster_goblin_chief", skill = { 1007 } },
            // The show battle's boss: the Ogre with an ultimate, the HP tier that brings up its -2 text.
            new MONSTER { tid = 105, name = "Ogre", attrid = 3103, energy = 300, modelname = "monster_ogre", skill = { 1007, 1006 } },
            new MONSTER { tid = 241, name = "Minecart", attrid = 3241, modelname = "minecart", skill = { 1007 } },
            new MONSTER { tid = 50019, name = "Mage", attrid = 2005, energy = 500, modelname = "hero_mage", skill = { 1006, 1003, 1004, 1005, 1002 } },
            new MONSTER { tid = 50020, name = "Archer", attrid = 2004, energy = 500, modelname = "hero_archer", skill = { 1006, 1003, 1005, 1004, 1002 } },
            new MONSTER { tid = 50021, name = "Knight", attrid = 2003, energy = 500, modelname = "hero_knight", skill = { 1006, 1003, 1005, 1004, 1001 } },
            new MONSTER { tid = 50022, name = "Priest", attrid = 2010, energy = 500, modelname = "hero_priest", skill = { 1006, 1004, 1003, 1005, 1002 } },
            new MONSTER { tid = 50023, name = "Berserker", attrid = 2011, energy = 500, modelname = "hero_berserker", skill = { 1006, 1005, 1003, 1004, 1001 } },
            new MONSTER { tid = 50024, name = "Archer", attrid = 2004, energy = 500, modelname = "hero_archer", skill = { 1006, 1002 } },
            new MONSTER { tid = 50025, name = "Priest", attrid = 2010, energy = 500, modelname = "hero_priest", skill = { 1009, 1002 } },
            new MONSTER { tid = 50026, name = "Paladin", attrid = 2012, energy = 500, modelname = "hero_paladin", skill = { 1006, 1001 } },
        } });
        Table("spellextra_c", new SPELLEXTRA_ARRAY { items = {
            Spell(1001, 2101, 2, 1f, 0.05f), Spell(1002, 2101, 2, 1f, 0.05f),
            Spell(1003, 2101, 5, 1.5f, 0.1f), Spell(1004, 4, 6, 2f, 0.1f),
            Spell(1005, 2102, 3, 0.8f, 0.05f), Spell(1006, 2102, 5, 3f, 0.2f),
            Spell(1007, 2101, 2, 1f, 0.05f), Spell(1008, 2101, 2, 1f, 0.05f), Spell(1009, 2102, 3, 3f, 0.2f),
        } });

        var levels = Enumerable.Range(1, 60);
        var hl = new HERO_LEVEL_ARRAY(); hl.items.AddRange(levels.Select(l => new HERO_LEVEL { level = l, exp = 100 * l }));
        Table("hero_level_c", hl);
        var pl = new PLAYER_LEVEL_ARRAY(); pl.items.AddRange(levels.Select(l => new PLAYER_LEVEL { level = l, exp = 200 * l }));
        Table("player_level_c", pl);
        var el = new ENERGY_LIMIT_ARRAY(); el.items.AddRange(levels.Select(l => new ENERGY_LIMIT { level = l, energymaxcount = 60 + l }));
        Table("energy_limit_c", el);

        // Item types: 0 currency (ids below 50 stay out of the bag), 1 equipment (also rune food: runeexp),
        // 2 soul stone, 3 consumable. 101-106 are the EXP potions UIBag sends to the hero screen.
        Table("item_c", new ITEM_ARRAY { items = {
            Item(1, "Diamond", 0, 4, 0, 0, "Buys anything."), Item(2, "Gold", 0, 1, 0, 0, "Coins."),
            Item(3, "Arena Token", 0, 2, 0, 0, "Arena shop money."), Item(4, "Expedition Token", 0, 2, 0, 0, "Expedition shop money."),
            Item(50, "Sweep Ticket", 3, 1, 0, 10, "Clears a dungeon at once."),
            Item(101, "Small EXP Potion", 3, 1, 1, 50, "Hero EXP +60."), Item(102, "EXP Potion", 3, 2, 1, 100, "Hero EXP +300."),
            Item(103, "Large EXP Potion", 3, 3, 1, 200, "Hero EXP +800."), Item(104, "Huge EXP Potion", 3, 4, 1, 400, "Hero EXP +1500."),
            Item(105, "Vial of Wisdom", 3, 3, 1, 300, "Hero EXP +3000."), Item(106, "Elixir of Wisdom", 3, 4, 1, 800, "Hero EXP +5000."),
            Item(201, "Iron Sword", 1, 1, 1, 100, "An iron sword.", 20), Item(202, "Leather Armor", 1, 1, 1, 100, "Light armor.", 20),
            Item(203, "Wooden Shield", 1, 1, 3, 150, "A sturdy shield.", 30), Item(204, "Magic Ring", 1, 2, 3, 150, "A ring that hums.", 30),
            Item(205, "Steel Blade", 1, 2, 5, 300, "A keen blade.", 50), Item(206, "Mage Robe", 1, 3, 5, 300, "A robe of power.", 50),
            Item(251, "Rune Stone", 1, 2, 1, 200, "Feeds a rune.", 100), Item(252, "Great Rune Stone", 1, 3, 1, 500, "Feeds a rune.", 500),
            Item(401, "Rogue Soul Stone", 2, 2, 1, 50, "Summons or stars up the Rogue."), Item(403, "Knight Soul Stone", 2, 2, 1, 50, "Summons or stars up the Knight."),
            Item(404, "Archer Soul Stone", 2, 2, 1, 50, "Summons or stars up the Archer."), Item(405, "Mage Soul Stone", 2, 2, 1, 50, "Summons or stars up the Mage."),
            Item(410, "Priest Soul Stone", 2, 2, 1, 50, "Summons or stars up the Priest."), Item(411, "Berserker Soul Stone", 2, 2, 1, 50, "Summons or stars up the Berserker."),
            Item(412, "Paladin Soul Stone", 2, 2, 1, 50, "Summons or stars up the Paladin."),
        } });
        // Attribute ids are mud.combat.ModifierType: 5 MHP, 10 PHYSICS, 11 PHYSICSARMOR, 15 PHYSICSCRITICAL, 17 MAGIC, 18 MAGICARMOR.
        Table("equipattr_c", new EQUIPATTR_ARRAY { items = {
            Equip(201, 10, 20), Equip(202, 5, 100, 11, 5), Equip(203, 11, 10, 18, 5), Equip(204, 17, 20, 15, 20),
            Equip(205, 10, 40, 15, 30), Equip(206, 17, 40, 18, 10),
        } });
        Table("composition_c", new COMPOSITION_ARRAY { items = {
            new COMPOSITION { targetid = 205, items = { Pair(201, 2), Pair(2, 500) } },
            new COMPOSITION { targetid = 206, items = { Pair(204, 1), Pair(202, 1), Pair(2, 500) } },
        } });
        var stages = new HERO_STAGE_ARRAY();
        foreach (int h in new[] { 1, 3, 4, 5, 10, 11, 12 })
        {
            stages.items.Add(Stage(h, 201, 202, 203, 204));
            stages.items.Add(Stage(h, 203, 204, 205, 206));
            stages.items.Add(Stage(h, 205, 206, 201, 202));
        }
        Table("hero_stage_c", stages);
        var runes = new HERO_RUNE_ARRAY(); runes.items.AddRange(new[] { 1, 3, 4, 5, 10, 11, 12 }.Select(h => new HERO_RUNE { id = h }));
        Table("hero_rune_c", runes);
        Table("fuwen_c", new FUWEN_ARRAY { items = {
            Rune(301, "Rune of Might", "Attack +x", 10, 5), Rune(302, "Rune of Stone", "Armor +x", 11, 3),
            Rune(303, "Rune of Life", "HP +x", 5, 50), Rune(304, "Rune of Wisdom", "Magic +x", 17, 5),
        } });

        // Normal chapters: the tutorial 10004-10007, then 10101-10102; elite: 20101-20102; hidden 30101;
        // show battle 0, arena 10001, expedition 10002, mine 10003. Placement teamtype = fubentype
        // the missions look up: 1 for elite, 0 for the rest. The elite stages need level 1 (the map's
        // elite tab opens at level 12; UIMap.setTargetInfo reaches them before). The tutorial's dungeons
        // drop no equipment: one a hero can wear brings the hall's equipment guide before its dungeon guide.
        Table("fuben_c", new FUBEN_ARRAY { items = {
            Fuben(0, "Prologue", "mon_show", 0, 0, new int[0], 0, 0),
            Fuben(10001, "Arena", "mon_pvp", 0, 0, new int[0], 0, 0),
            Fuben(10002, "Expedition", "mon_pvp", 0, 0, new int[0], 0, 0),
            Fuben(10003, "Mine", "mon_mine", 0, 0, new int[0], 0, 0),
            Fuben(10004, "Forest Edge", "mon_10004", 1, 0, new[] { 2, 101 }, -300, -40),
            Fuben(10005, "Forest Path", "mon_10005", 1, 0, new[] { 2, 101 }, -180, 40),
            Fuben(10006, "Old Bridge", "mon_10006", 1, 0, new[] { 2, 101 }, -60, -40),
            Fuben(10007, "Goblin Camp", "mon_10007", 1, 0, new[] { 2, 101 }, 60, 40),
            Fuben(10101, "Dark Woods", "mon_10101", 1, 3, new[] { 2, 101, 201, 203 }, 180, -40),
            Fuben(10102, "Ogre Den", "mon_10102", 2, 6, new[] { 2, 102, 204, 403 }, 300, 40),
            Fuben(20101, "Dark Woods (Elite)", "mon_20101", 1, 3, new[] { 2, 205, 404 }, -120, 0),
            Fuben(20102, "Ogre Den (Elite)", "mon_20102", 1, 3, new[] { 2, 206, 405 }, 120, 0),
            Fuben(30101, "Hidden Grove", "mon_30101", 1, 0, new[] { 2, 251 }, 0, 0),
        } });
        // The tutorial is a chapter of its own: the map's guides point at a chapter's slots, 1-3 for
        // 10005-10007 and 0 for the dungeon guide's first dungeon after it, 10101 (UIMap.set_sp).
        Table("chapter_c", new CHAPTER_ARRAY { items = {
            new CHAPTER { id = 0, name = "Prologue: The Forest Edge", fubenList = { 10004, 10005, 10006, 10007 } },
            new CHAPTER { id = 1, name = "Chapter 1: The Forest", fubenList = { 10101, 10102 } },
            new CHAPTER { id = 2, name = "Chapter 1: The Forest", elite = true, fubenList = { 20101, 20102 } },
        } });
        // Stories for the show battle (0) and the first tutorial battle (10004); '@' splits pages, @p is the player.
        // The show battle's fight texts: -3 as the boss comes near, -2 at its ultimate (UIFight.textStart).
        Table("story_c", new STORY_ARRAY { items = {
            new STORY { id = -3, text = "Here comes their chief!@Stand together, heroes.", modelname = "hero_knight" },
            new STORY { id = -2, text = "Watch out, its great blow!", modelname = "hero_knight" },
            new STORY { id = 0, text = "The goblins are at the gates!@Heroes, drive them back.", modelname = "hero_knight" },
            new STORY { id = 10004, text = "Welcome, @p.@Goblins roam the forest edge. Clear them out.", modelname = "hero_priest" },
        } });
        // The tutorial battles' guides have the steps UIFight shows (noobs1 2, noobs2 4, noobs3 2, noobs4 1),
        // the hall's guides the steps their screens' finishSub calls reach before the closing endGuide:
        // a guide ends for good, and is sent as done, only from its last step.
        var guides = new GUIDE_ARRAY();
        foreach (var g in new (sys_type id, string name, int steps)[] {
            (sys_type.altar, "Altar", 4), (sys_type.fuben, "Dungeons", 5), (sys_type.name, "Name", 1), (sys_type.equip, "Equipment", 5),
            (sys_type.stage, "Rank up", 2), (sys_type.lvlstar, "Star up", 2), (sys_type.lvlskill, "Skills", 5), (sys_type.arena, "Arena", 5),
            (sys_type.elitefuben, "Elite dungeons", 3), (sys_type.pub, "Tavern", 4), (sys_type.summon, "Summon", 3),
            (sys_type.expedition, "Expedition", 3), (sys_type.fuwen, "Runes", 5), (sys_type.lvlupfuwen, "Rune level", 5),
            (sys_type.mine, "Mine", 1), (sys_type.chengjiu, "Achievements", 2), (sys_type.chengjiu2, "Achievements", 2),
            (sys_type.fight, "Fight", 7), (sys_type.herofight, "Team", 2), (sys_type.noobs1, "Battle", 2), (sys_type.noobs2, "Battle", 4),
            (sys_type.noobs3, "Battle", 2), (sys_type.noobs4, "Battle", 1), (sys_type.chengjiu3, "Achievements", 2),
            (sys_type.summon1, "Summon", 3), (sys_type.noobs2_start, "Next dungeon", 1), (sys_type.noobs3_start, "Next dungeon", 1),
            (sys_type.noobs4_start, "Next dungeon", 1) })
            for (int s = 0; s < g.steps; s++)
                guides.items.Add(new GUIDE { id = (int)g.id, text = g.name + ": step " + (s + 1) + ".", modelname = "hero_priest" });
        Table("guide_c", guides);
        // Daily tasks are ids 1-9 (the task screen's "go" targets), counting today's events of kind = id;
        // achievements count all events of kind = id / 1000, the next id of a kind following a claimed one
        // (server Game.Tasks). Achievements 1001, 1002 and 9999 are the ones the home guides check.
        Table("task_prize_c", new TASK_PRIZE_ARRAY { items = {
            Task(1, "Daily Battles", "Win 3 battles today.", 3, 50, 101, 2),
            Task(4, "Daily Arena", "Fight once in the arena.", 1, 50, 3, 20),
            Task(9, "Daily Shopping", "Buy once in a shop today.", 1, 20, 2, 500),
            Task(1001, "First Victory", "Clear Forest Edge.", 1, 100, 2, 1000),
            Task(1002, "Veteran", "Win 3 battles.", 3, 200, 1, 50),
            Task(9001, "First Purchase", "Buy once in a shop.", 1, 50, 2, 500),
            Task(9999, "Regular Customer", "Buy 10 times in a shop.", 10, 500, 1, 100),
        } });
        Table("pub_task_c", new PUB_TASK_ARRAY { items = {
            new PUB_TASK { taskid = 1, name = "Escort the Caravan", icon = "pub_task_1", info = "Guard the traders on the road.", donecount = 3, energycount = 10, tasktime = 3600, itemprizes = { 2, 101 }, heros = { 3, 4 }, heroslot = 2, power = 500, powerprob = 40, condprob = 30, unsurpportprob = 10 },
            new PUB_TASK { taskid = 2, name = "Hunt the Wolves", icon = "pub_task_2", info = "Thin out the wolf packs.", donecount = 2, energycount = 15, tasktime = 7200, itemprizes = { 2, 251 }, heros = { 1, 11 }, heroslot = 3, power = 800, powerprob = 40, condprob = 30, unsurpportprob = 10 },
            new PUB_TASK { taskid = 3, name = "Run an Errand", icon = "pub_task_3", info = "Carry a letter across town.", donecount = 5, energycount = 5, tasktime = 5, itemprizes = { 2 }, heros = { 1 }, heroslot = 1, power = 100, powerprob = 40, condprob = 30, unsurpportprob = 10 },
        } });
        // Error keys: a 2-character prefix, then the code in hex.
        Table("errorcode_c", new ERRORCODE_ARRAY { items = {
            new ERRORCODE { key = "0x8300001D", value = "No role on this server yet." },
            new ERRORCODE { key = "0x83000001", value = "Bad request." },
            new ERRORCODE { key = "0x83000002", value = "Not enough gold." },
            new ERRORCODE { key = "0x83000003", value = "Not enough diamonds." },
            new ERRORCODE { key = "0x83000004", value = "Not enough energy." },
            new ERRORCODE { key = "0x83000005", value = "Not enough items." },
            new ERRORCODE { key = "0x83000006", value = "Not logged in, or the key is wrong." },
            new ERRORCODE { key = "0x83000007", value = "That name is taken." },
        } });
        var common = new COMMON_ARRAY();
        foreach (var c in new (string key, int[] values)[] {
            ("arena_info", new[] { 5, 600, 50, 0, 50, 100, 200 }), // attacks a day, -, cooldown reset cost, -, costs of extra attacks
            ("sweep_cost", new[] { 10 }), ("sweep_count", new[] { 10 }),
            ("fuben_cost", new[] { 50, 100, 200 }), ("fuben1", new[] { 3 }), // reset costs, resets a day
            ("box0_cost", new[] { 10000 }), ("box1_cost", new[] { 280 }), ("box2_cost", new[] { 2500 }), ("box_discount", new[] { 90 }),
            ("skilllevel_reduce", new[] { 0, 5, 10, 15 }),
            ("skillup_cost", Enumerable.Range(1, 60).Select(l => 100 * l).ToArray()),
            ("buy_skill_cost", new[] { 10, 20, 50, 100 }), ("buy_skill_evenpoint", new[] { 10 }),
            ("soul_stone", new[] { 10, 20, 50, 100, 150 }), // stones for star 1 (summon), then per next star
            ("shop_refresh_cost", new[] { 20, 20, 50, 50, 50 }), // one per shop tab
            ("fuwen_lvlup_cost", new[] { 10, 1000, 1 }), // gold per fed exp, gold to change a rune, diamonds per missing exp
            ("fuwen_slot_openlevel", new[] { 10, 20, 30, 40 }), ("fuwen_book", new[] { 10, 20, 30, 40 }),
            ("fuwen_exp", new[] { 100, 200, 300, 400, 500, 600, 700, 800, 900 }),
            ("signup_cost", new[] { 10 }),
            ("fuben_endtime", new[] { 180, 90, 120, 120 }), // seconds: battle, arena, mine, expedition
            ("buy_vit_cost", new[] { 50, 100, 200, 400 }), ("buy_vit_evenpoint", new[] { 120 }),
            ("skill_open_stage", new[] { 1, 2, 3, 4 }),
            ("mine_searchbasecost", new[] { 1000 }), ("mine_searchcost", new[] { 500 }),
            ("1", new[] { 50 }), // area damage: AreaNode triangles with sID 1 hurt heroes by 50 every 1.5 s
        })
            foreach (int v in c.values)
                common.items.Add(new COMMON { mapping = c.key, value = v });
        Table("common_c", common);
        Table("speek_c", new SPEEK_ARRAY { items = {
            new SPEEK { herotype = 1, text = "Quick and quiet." }, new SPEEK { herotype = 3, text = "Stand behind me!" },
            new SPEEK { herotype = 4, text = "Never miss." }, new SPEEK { herotype = 5, text = "Knowledge is power." },
            new SPEEK { herotype = 10, text = "Be healed." }, new SPEEK { herotype = 11, text = "More foes!" },
        } });
        // A potion's id is the id of the skill it casts (UIFight.buffslotClick).
        Table("buf_setting_c", new BUF_SETTING_ARRAY { items = {
            new BUF_SETTING { bufid = 0, desc = "No blessing.", icon = "buff_none" },
            new BUF_SETTING { bufid = 1003, desc = "Attack up.", icon = "buff_attack", skillid = 1003 },
            new BUF_SETTING { bufid = 1004, desc = "Armor up.", icon = "buff_armor", skillid = 1004 },
        } });
        Table("arena_prize_c", new ARENA_PRIZE_ARRAY { items = {
            new ARENA_PRIZE { arena_startrank = 1, arena_endrank = 10, items = { APair(1, 100), APair(2, 10000), APair(3, 100) } },
            new ARENA_PRIZE { arena_startrank = 11, arena_endrank = 100, items = { APair(1, 50), APair(2, 5000), APair(3, 50) } },
        } });
        Table("announcement_c", new ANNOUNCEMENT_ARRAY { items = { new ANNOUNCEMENT { tid = 1, str = "Welcome! This is a local test server." } } });
        Table("auth_c", new AUTH_ARRAY { items = { new AUTH { id = 1, ip = "127.0.0.1", port = httpPort } } });
        // Ten servers: the login screen lists them in groups of eight.
        var servers = new SERVER_ARRAY();
        servers.items.AddRange(Enumerable.Range(1, 10).Select(i => new SERVER { id = i, name = "Srv" + i, zoneid = 1 }));
        Table("server_c", servers);
        Table("zone_c", new ZONE_ARRAY { items = { new ZONE { id = 1, name = "Local", gate_table = { new ZONE.gateinfo { ip = "127.0.0.1", port = gatePort } } } } });
        Table("inpurchase_ios_c", new INPURCHASE_IOS_ARRAY());
    }

    static HERO Hero(int tid, string name, int attrtype, int attr, int[] skills, int probability)
    {
        string m = "hero_" + name.ToLowerInvariant();
        var h = new HERO { tid = tid, name = name, icon = "head_" + name.ToLowerInvariant(), info = "The " + name + ".", modelname = m,
            modelscale = 30, energy = 500, Probability = probability, attrid = 2000 + attr, attrtype = attrtype, soul = 400 + tid, star = 1 };
        h.skill.AddRange(skills);
        h.fuwen.AddRange(new[] { 301, 302, 303, 304 });
        return h;
    }

    // skills: [ultimate, common 1..3, normal attack] for heroes, [normal attack] for monsters.
    static ATTR Attr(int tid, float hp, float attack, float def, float mgi, float mgidef, float strcri, float range, int model, int[] skills)
    {
        var a = new ATTR { tid = tid, hp = hp, attack = attack, def = def, mgi = mgi, mgidef = mgidef, strcri = strcri,
            mov = 250, attacksp = 500, attackrange = range, modelID = model, viewRange = 20, str = 10, adv = 10, intel = 10 };
        if (skills.Length == 5)
        {
            int g = skills[4];
            a.skillseq1.AddRange(new[] { g, g, skills[1] });
            a.skillseq2.AddRange(new[] { g, skills[1], g, skills[2] });
            a.skillseq3.AddRange(new[] { g, skills[1], g, skills[2], g, skills[3] });
        }
        return a;
    }

    // type: mud.combat.ModifierType (2101 physics damage, 2102 magic damage, 4 HP for heals);
    // property: ModifierProperty (2 ATTACK, 3 SINGLE, 5 AOE, 6 HEAL); attributeType 1 BASIC.
    static SPELLEXTRA Spell(int id, int type, int property, float first, float step)
    {
        var s = new SPELLEXTRA { id = id, type = type, attributeType = 1, modifierProperty = property };
        for (int l = 0; l < 60; l++)
            s.slist.Add((float)Math.Round(first + step * l, 2));
        return s;
    }

    static ITEM Item(int id, string name, int type, int pingzhi, int level, int price, string info, int runeexp = 0)
    {
        return new ITEM { id = id, name = name, icon = "item_" + id, type = type, pingzhi = pingzhi, level = level, price = price, info = info, runeexp = runeexp };
    }

    static EQUIPATTR Equip(int tid, params int[] idValue)
    {
        var e = new EQUIPATTR { tid = tid };
        for (int i = 0; i < idValue.Length; i += 2)
            e.attrs.Add(new EQUIPATTR.attrinfo { id = idValue[i], value = idValue[i + 1] });
        return e;
    }

    static COMPOSITION.iteminfo Pair(int id, int count) { return new COMPOSITION.iteminfo { itemid = id, itemcount = count }; }
    static ARENA_PRIZE.iteminfo APair(int id, int count) { return new ARENA_PRIZE.iteminfo { itemid = id, itemcount = count }; }

    static HERO_STAGE Stage(int tid, params int[] items)
    {
        var s = new HERO_STAGE { tid = tid };
        s.items.AddRange(items.Select(i => new HERO_STAGE.iteminfo { itemid = i }));
        return s;
    }

    // Ten levels; level n gives n x per.
    static FUWEN Rune(int id, string name, string info, int attr, int per)
    {
        var f = new FUWEN { id = id, name = name, icon = "rune_" + id, info = info };
        for (int l = 1; l <= 10; l++)
            f.attrs.Add(new FUWEN.attr { id = attr, value = per * l });
        return f;
    }

    static FUBEN Fuben(int id, string name, string placement, int level, int tili, int[] drops, int x, int y)
    {
        var f = new FUBEN { id = id, name = name, icon = "fuben_" + id, sencename = "Battle01", monstername = placement, level = level, tili = tili };
        f.items.AddRange(drops);
        f.xy.AddRange(new[] { x, y });
        return f;
    }

    static TASK_PRIZE Task(int id, string name, string info, int step, int exp, int item, int count)
    {
        return new TASK_PRIZE { taskid = id, name = name, icon = "task_" + id, info = info, step = step, exp = exp,
            items = { new TASK_PRIZE.iteminfo { itemid = item, itemcount = count } } };
    }

    static void Table<T>(string name, T root)
    {
        using (var fs = File.Create(Bin(name)))
            ProtoBuf.Serializer.Serialize(fs, root);
    }

    static string Bin(string name)
    {
        bins.Add(name);
        return Path.Combine(dataDir, "bins", name);
    }

    // ---------------------------------------------------------------- placements
    // Heroes start at z -15 facing +z (angle 0); monsters stand ahead facing -z; the march follows
    // the waypoints. Starts are (angle, x, z). A monster's drop (appearid) is the buf_setting id of
    // the potion it leaves where it dies.
    record Mon(int id, int tid, int level, float x, float z, bool boss = false, int drop = 0, int group = 0);

    static readonly float[][] oneStart = { new[] { 0f, 0f, -15f } };
    static readonly float[][] way = { new[] { 0f, 0f, 0f }, new[] { 0f, 0f, 15f } };

    static void Placements()
    {
        Mon[] woods = { new Mon(1, 101, 1, -3, 5), new Mon(2, 101, 1, 3, 5), new Mon(3, 102, 1, 0, 10) };
        Mon[] den = { new Mon(1, 101, 2, -3, 5), new Mon(2, 102, 2, 3, 5), new Mon(3, 103, 3, 0, 12, true) };
        Placement("mon_10101", 10101, 0, oneStart, woods, way);
        Placement("mon_10102", 10102, 0, oneStart, den, way);
        Placement("mon_20101", 20101, 1, oneStart, woods.Select(m => m with { level = 5 }).Append(new Mon(4, 103, 1, 0, 14, true)).ToArray(), way);
        Placement("mon_20102", 20102, 1, oneStart, den.Select(m => m with { level = 6 }).ToArray(), way);
        Placement("mon_30101", 30101, 0, oneStart, new[] { new Mon(1, 102, 2, -2, 8, drop: 1003), new Mon(2, 102, 2, 2, 8, drop: 1003) }, way);
        // Show battle: placement ids 19-23 are the heroes (monster 50019-50023). The boss is a group of its
        // own, so the goblins' call for support leaves it its staged entrance (has_target).
        Placement("mon_show", 0, 0, oneStart, new[] {
            new Mon(19, 50019, 10, -4, -12), new Mon(20, 50020, 10, -2, -12), new Mon(21, 50021, 10, 0, -10),
            new Mon(22, 50022, 10, 2, -12), new Mon(23, 50023, 10, 4, -12),
            new Mon(1, 101, 5, -3, 5), new Mon(2, 101, 5, 3, 5), new Mon(3, 102, 5, 0, 8), new Mon(4, 105, 6, 0, 12, true, group: 1) }, way);
        // Tutorial 10004-10007 (guide level 0-3): ids 2, 4, 3 are the heroes in the slots' order, the
        // tutorial's team Archer, Priest and Paladin (4, 10, 12). NoobsGuide holds back id 0, ids 0-1,
        // ids 10-12, ids 8-10 until the guide shows them; from level 1 the guide goes on when the boss,
        // the last of the first wave, dies (UIFight.onMonsterDead). In 10005 both waves outlast the
        // guide's two ultimates and eight seconds of fight each (a Goblin Chief); in 10006 the Chief
        // outlasts the goblin and the archer before it.
        Mon[] team = { new Mon(2, 50024, 1, -2, -15), new Mon(4, 50025, 1, 2, -15), new Mon(3, 50026, 1, 0, -13) };
        Placement("mon_10004", 10004, 0, oneStart, team.Concat(new[] {
            new Mon(1, 101, 1, -3, 6), new Mon(5, 101, 1, 3, 6), new Mon(0, 101, 1, 0, 8) }).ToArray(), way);
        Placement("mon_10005", 10005, 0, oneStart, team.Concat(new[] {
            new Mon(5, 101, 1, -3, 6), new Mon(6, 101, 1, 3, 6), new Mon(7, 104, 1, 0, 12, true),
            new Mon(0, 104, 1, -2, 8), new Mon(1, 101, 1, 2, 8) }).ToArray(), way);
        Placement("mon_10006", 10006, 0, oneStart, team.Concat(new[] {
            new Mon(5, 101, 1, -3, 6), new Mon(6, 102, 1, 3, 6), new Mon(7, 104, 1, 0, 12, true),
            new Mon(10, 101, 1, -3, 8), new Mon(11, 101, 1, 3, 8), new Mon(12, 102, 1, 0, 10) }).ToArray(), way);
        Placement("mon_10007", 10007, 0, oneStart, team.Concat(new[] {
            new Mon(5, 101, 1, -3, 6), new Mon(6, 101, 1, 3, 6), new Mon(7, 102, 1, 0, 12, true),
            new Mon(8, 101, 1, -3, 8), new Mon(9, 102, 1, 3, 8), new Mon(10, 101, 1, 0, 10) }).ToArray(), way);
        // Arena and expedition: start 0 own team, start 1 the opponent, in sight of each other (view
        // range 20) even one hero a side; the mine adds start 2, the cart.
        float[][] pvp = { new[] { 0f, 0f, -8f }, new[] { 180f, 0f, 8f } };
        Placement("mon_pvp", 10001, 0, pvp, new Mon[0], new[] { new[] { 0f, 0f, 0f } });
        Placement("mon_mine", 10003, 0, pvp.Append(new[] { 180f, 0f, 14f }).ToArray(), new Mon[0], new[] { new[] { 0f, 0f, 0f } });
    }

    static void Placement(string name, int id, int teamtype, float[][] starts, Mon[] mons, float[][] ways)
    {
        using (var w = new BinaryWriter(File.Create(Bin(name))))
        {
            w.Write(id); w.Write(teamtype);
            w.Write(starts.Length);
            foreach (var s in starts) { w.Write(s[0]); w.Write(s[1]); w.Write(s[2]); }
            w.Write(mons.Length);
            foreach (var m in mons)
            {
                w.Write(0); w.Write(m.id); w.Write(m.tid); w.Write(m.level); w.Write(m.group); w.Write(m.drop); // role_type, id, tid, level, groupid, appearid
                w.Write(m.boss); w.Write(!m.boss); w.Write(false);                                   // boss, common, elite
                w.Write(m.x); w.Write(m.z); w.Write(180f); w.Write(false); w.Write(0);              // x, z, angle, fresh, path points
            }
            w.Write(0); // spawn points
            w.Write(ways.Length);
            for (int i = 0; i < ways.Length; i++) { w.Write(i); w.Write(ways[i][0]); w.Write(ways[i][1]); w.Write(ways[i][2]); }
        }
    }

    // ---------------------------------------------------------------- scenes
    // Records hold a prefab (or group) name, position, yaw and scale; a record with children is an
    // empty group. Battle01: ground, a Terrain leaf, and three PathNode leaves (one walkable triangle
    // around the whole field). Home: the buildings Home_*_001a in a ring, the castle first, on the
    // home's forward, where HomeManager.HitHomeBuild looks for it.
    record Node(string name, float x = 0, float z = 0, float yaw = 0, float scale = 1, Node[] kids = null);

    static void Scenes()
    {
        Scene("Battle01", new Node("Battle01", kids: new[] {
            new Node("Terrain", scale: 100),
            new Node("PathNodes", kids: new[] { new Node("PathNode", -80, -60), new Node("PathNode", 80, -60), new Node("PathNode", 0, 100) }) }));
        string[] builds = { "Home_CenBao_001a", "Home_JingJiChang_001a", "Home_ShangDian_001a", "Home_JiTan_001a",
            "Home_CuanSongMen_001a", "Home_JinKuang_001a", "Home_JiuGuan_001a", "Home_FuWenTa_001a", "Home_GongHui_001a",
            "Home_YuanZheng_001a", "Home_YouXiang_001a" };
        Scene("Home", new Node("Home", kids: builds.Select((b, i) =>
        {
            double a = 2 * Math.PI * i / builds.Length;
            return new Node(b, (float)Math.Round(120 * Math.Sin(a), 2), (float)Math.Round(120 * Math.Cos(a), 2), (float)Math.Round(360.0 * i / builds.Length + 180, 2));
        }).ToArray()));
    }

    static void Scene(string name, Node root)
    {
        using (var w = new BinaryWriter(File.Create(Bin(name + "_Scene"))))
        {
            w.Write(root.name);
            Transform(w, root);
            w.Write(root.kids?.Length ?? 0);
            foreach (var k in root.kids ?? new Node[0])
                Child(w, k);
        }
    }

    static void Child(BinaryWriter w, Node n)
    {
        w.Write(n.name);
        Transform(w, n);
        w.Write(-1); // lightmap index: none
        for (int i = 0; i < 4; i++) w.Write(0f);
        w.Write(n.kids?.Length ?? 0);
        foreach (var k in n.kids ?? new Node[0])
            Child(w, k);
    }

    // Position, quaternion (a yaw about y) and scale, each float stored x 10000, then the static flag.
    static void Transform(BinaryWriter w, Node n)
    {
        double h = n.yaw * Math.PI / 360;
        foreach (double v in new[] { n.x, 0, n.z, 0, Math.Sin(h), 0, Math.Cos(h), n.scale, n.scale, n.scale })
            w.Write((float)Math.Round(v * 10000));
        w.Write(false);
    }

    // ---------------------------------------------------------------- version lists
    static void Versions()
    {
        string dir = Path.Combine(dataDir, "version");
        using (var w = new BinaryWriter(File.Create(Path.Combine(dir, "GameVersion"))))
            w.Write("0.1.0.0");
        using (var w = new BinaryWriter(File.Create(Path.Combine(dir, "BinVersion"))))
        {
            var names = bins.Distinct().OrderBy(s => s, StringComparer.Ordinal).ToList();
            w.Write(names.Count);
            foreach (string s in names) { w.Write(s); w.Write(1); }
        }
        using (var w = new BinaryWriter(File.Create(Path.Combine(dir, "AssetbundlesVersion"))))
            w.Write(0);
    }
}
