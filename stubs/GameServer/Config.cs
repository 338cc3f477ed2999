// Part of the game-server stand-in: the config tables it needs, read from data/bins with the game's
// own veldarex contracts (a missing table is empty).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using veldarex;

namespace GameServer
{
    class Config
    {
        public Dictionary<int, HERO> Heroes;
        public Dictionary<int, ITEM> Items;
        public Dictionary<int, FUBEN> Fubens;
        public List<CHAPTER> Chapters;
        public Dictionary<int, List<HERO_STAGE>> Stages = new Dictionary<int, List<HERO_STAGE>>();
        public Dictionary<string, List<int>> Common = new Dictionary<string, List<int>>();
        public Dictionary<int, int> HeroLevels, PlayerLevels, EnergyLimits;
        public Dictionary<int, PUB_TASK> Pubs;
        public Dictionary<int, TASK_PRIZE> Tasks;
        public Dictionary<int, COMPOSITION> Compositions;
        public Dictionary<int, FUWEN> Fuwens;
        public List<ARENA_PRIZE> ArenaPrizes;
        public List<int> Buffs;

        public Config(string bins)
        {
            Heroes = Read<HERO_ARRAY, HERO>(bins, "hero_c").GroupBy(x => x.tid).ToDictionary(g => g.Key, g => g.First());
            Items = Read<ITEM_ARRAY, ITEM>(bins, "item_c").GroupBy(x => x.id).ToDictionary(g => g.Key, g => g.First());
            Fubens = Read<FUBEN_ARRAY, FUBEN>(bins, "fuben_c").GroupBy(x => x.id).ToDictionary(g => g.Key, g => g.First());
            Chapters = Read<CHAPTER_ARRAY, CHAPTER>(bins, "chapter_c");
            foreach (HERO_STAGE s in Read<HERO_STAGE_ARRAY, HERO_STAGE>(bins, "hero_stage_c"))
            {
                if (!Stages.ContainsKey(s.tid)) Stages[s.tid] = new List<HERO_STAGE>();
                Stages[s.tid].Add(s);
            }
            foreach (COMMON c in Read<COMMON_ARRAY, COMMON>(bins, "common_c"))
            {
                if (!Common.ContainsKey(c.mapping)) Common[c.mapping] = new List<int>();
                Common[c.mapping].Add(c.value);
            }
            HeroLevels = Read<HERO_LEVEL_ARRAY, HERO_LEVEL>(bins, "hero_level_c").GroupBy(x => x.level).ToDictionary(g => g.Key, g => g.First().exp);
            PlayerLevels = Read<PLAYER_LEVEL_ARRAY, PLAYER_LEVEL>(bins, "player_level_c").GroupBy(x => x.level).ToDictionary(g => g.Key, g => g.First().exp);
            EnergyLimits = Read<ENERGY_LIMIT_ARRAY, ENERGY_LIMIT>(bins, "energy_limit_c").GroupBy(x => x.level).ToDictionary(g => g.Key, g => g.First().energymaxcount);
            Pubs = Read<PUB_TASK_ARRAY, PUB_TASK>(bins, "pub_task_c").GroupBy(x => x.taskid).ToDictionary(g => g.Key, g => g.First());
            Tasks = Read<TASK_PRIZE_ARRAY, TASK_PRIZE>(bins, "task_prize_c").GroupBy(x => x.taskid).ToDictionary(g => g.Key, g => g.First());
            Compositions = Read<COMPOSITION_ARRAY, COMPOSITION>(bins, "composition_c").GroupBy(x => x.targetid).ToDictionary(g => g.Key, g => g.First());
            Fuwens = Read<FUWEN_ARRAY, FUWEN>(bins, "fuwen_c").GroupBy(x => x.id).ToDictionary(g => g.Key, g => g.First());
            ArenaPrizes = Read<ARENA_PRIZE_ARRAY, ARENA_PRIZE>(bins, "arena_prize_c");
            Buffs = Read<BUF_SETTING_ARRAY, BUF_SETTING>(bins, "buf_setting_c").Select(x => x.bufid).ToList();
        }

        static List<T> Read<A, T>(string bins, string name)
        {
            string file = bins == null ? null : Path.Combine(bins, name);
            if (file == null || !File.Exists(file)) return new List<T>();
            using (FileStream fs = File.OpenRead(file))
                return (List<T>)typeof(A).GetProperty("items").GetValue(ProtoBuf.Serializer.Deserialize<A>(fs));
        }

        // common_c value name[i], or def when the table lacks it
        public int C(string name, int i, int def)
        {
            List<int> l;
            return Common.TryGetValue(name, out l) && i >= 0 && i < l.Count ? l[i] : def;
        }

        // the client's rule (ui_info_manager.getHeroLevel): a level is passed only when exp is above its need
        public int HeroLevel(int exp)
        {
            int need;
            for (int i = 1; HeroLevels.TryGetValue(i, out need); i++)
            {
                if (exp <= need) return i;
                exp -= need;
            }
            return System.Math.Max(1, HeroLevels.Count);
        }

        public int HeroTotalExp(int level)
        {
            int sum = 0, need;
            for (int i = 1; i <= level && HeroLevels.TryGetValue(i, out need); i++) sum += need;
            return sum;
        }

        // the client's rule (ui_info_manager.getPlayerLevel)
        public int PlayerLevel(int exp)
        {
            int need;
            for (int i = 1; PlayerLevels.TryGetValue(i, out need); i++)
            {
                if (exp < need) return i;
                exp -= need;
            }
            return System.Math.Max(1, PlayerLevels.Count);
        }

        // dungeons in no chapter, other than the fixed battles (0 the opening show, 10001-10003 arena,
        // expedition, mine), are the hidden ones
        public List<int> Hidden()
        {
            HashSet<int> used = new HashSet<int>(Chapters.SelectMany(c => c.fubenList)) { 0, 10001, 10002, 10003 };
            return Fubens.Keys.Where(id => !used.Contains(id)).OrderBy(id => id).Take(4).ToList();
        }
    }
}
