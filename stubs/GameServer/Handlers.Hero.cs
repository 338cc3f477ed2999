// Part of the game-server stand-in: heroes (roster, equipment, stage, star and summon, skills, runes,
// exp potions, the arena defence team). Costs are the ones the client shows, from common_c.
using System.Linq;
using hero;
using itempackage;

namespace GameServer
{
    partial class Game
    {
        static readonly int[] PotionExp = { 60, 300, 800, 1500, 3000, 5000 };   // items 101-106, as UIHeroOp shows them

        heroinforesp HeroInfo(Session s, Role r, heroinforeq q)
        {
            heroinforesp resp = new heroinforesp { roleid = r.Id };
            resp.heros.AddRange(r.Heroes.Values.Select(HeroInfo));
            return resp;
        }

        // the item for slot i of a stage is hero_stage_c row (stage - 1) of the hero
        int StageItem(Hero h, int slot)
        {
            var rows = cfg.Stages.ContainsKey(h.Type) ? cfg.Stages[h.Type] : null;
            if (rows == null || h.Stage - 1 >= rows.Count || slot < 0 || slot >= rows[h.Stage - 1].items.Count) return -1;
            return rows[h.Stage - 1].items[slot].itemid;
        }

        activeheroitemresp ActiveHeroItem(Session s, Role r, activeheroitemreq q)
        {
            Hero h;
            if (!r.Heroes.TryGetValue(q.herotype, out h) || q.itemindex < 0 || q.itemindex >= h.Equip.Count || h.Equip[q.itemindex]) return Fail<activeheroitemresp>(EBad);
            int item = StageItem(h, q.itemindex);
            if (item < 0) return Fail<activeheroitemresp>(EBad);
            if (!Take(s, r, new[] { item, 1 })) return Fail<activeheroitemresp>(ELack);
            h.Equip[q.itemindex] = true;
            Progress(s, r, 2);
            return new activeheroitemresp { roleid = r.Id, herotype = h.Type, itemindex = q.itemindex, bactive = true };
        }

        upherostageresp UpHeroStage(Session s, Role r, upherostagereq q)
        {
            Hero h;
            if (!r.Heroes.TryGetValue(q.herotype, out h) || !cfg.Stages.ContainsKey(h.Type) || h.Stage >= cfg.Stages[h.Type].Count) return Fail<upherostageresp>(EBad);
            if (h.Equip.Contains(false)) return Fail<upherostageresp>(ELack);
            h.Stage++;
            for (int i = 0; i < h.Equip.Count; i++) h.Equip[i] = false;
            for (int i = 0; i < h.Skills.Count; i++)
                if (h.Skills[i] == 0 && cfg.C("skill_open_stage", i, 99) <= h.Stage) h.Skills[i] = 1;
            Progress(s, r, 2);
            upherostageresp resp = new upherostageresp { roleid = r.Id, herotype = h.Type, herostage = h.Stage };
            resp.heroskilllevel.AddRange(h.Skills);
            return resp;
        }

        // Owned: the next star costs soul_stone[star] of the hero's soul item. Not owned: a summon,
        // costing soul_stone[0..star-1] and giving the hero at its table star.
        upherostarresp UpHeroStar(Session s, Role r, upherostarreq q)
        {
            veldarex.HERO c;
            if (!cfg.Heroes.TryGetValue(q.herotype, out c)) return Fail<upherostarresp>(EBad);
            Hero h;
            bool owned = r.Heroes.TryGetValue(q.herotype, out h);
            if (owned && h.Star >= 5) return Fail<upherostarresp>(EBad);
            int need = owned ? cfg.C("soul_stone", h.Star, 1000) : Enumerable.Range(0, c.star).Sum(i => cfg.C("soul_stone", i, 0));
            if (!Take(s, r, new[] { c.soul, need })) return Fail<upherostarresp>(ELack);
            if (owned) h.Star++;
            else h = r.Heroes[c.tid] = NewHero(c.tid, c.star);
            return new upherostarresp { roleid = r.Id, herotype = h.Type, herostar = h.Star, hero = HeroInfo(h) };
        }

        // a skill point and coins: skillup_cost[level + skilllevel_reduce[index] - 1]
        upheroskillresp UpHeroSkill(Session s, Role r, upheroskillreq q)
        {
            Hero h;
            if (!r.Heroes.TryGetValue(q.herotype, out h) || q.heroskillindex < 0 || q.heroskillindex >= h.Skills.Count || h.Skills[q.heroskillindex] == 0)
                return Fail<upheroskillresp>(EBad);
            int i = q.heroskillindex, cost = cfg.C("skillup_cost", h.Skills[i] + cfg.C("skilllevel_reduce", i, 0) - 1, 0);
            if (!Enough(r, 0, 1) || !Take(s, r, new[] { 2, cost })) return Fail<upheroskillresp>(ELack);
            UseEnergy(s, r, 0, 1);
            h.Skills[i]++;
            Progress(s, r, 6);
            return new upheroskillresp { roleid = r.Id, herotype = h.Type, heroskillindex = i, heroskilllevel = h.Skills[i] };
        }

        // 0 equip a rune, 1 feed items (coins fuwen_lvlup_cost[0] per exp), 2 swap (coins
        // fuwen_lvlup_cost[1]), 3 finish the level with diamonds (fuwen_lvlup_cost[2] per missing exp)
        runeoperateresp RuneOperate(Session s, Role r, runeoperatereq q)
        {
            Hero h;
            if (!r.Heroes.TryGetValue(q.herotype, out h)) return Fail<runeoperateresp>(EBad);
            Rune rune = h.Runes.FirstOrDefault(x => x.Index == q.runeindex), old = h.Runes.FirstOrDefault(x => x.Index == q.oldruneindex);
            int level = cfg.HeroLevel(h.Exp);
            if (rune == null || level < cfg.C("fuwen_book", rune.Index, 0)) return Fail<runeoperateresp>(EBad);
            veldarex.FUWEN f;
            int top = cfg.Fuwens.TryGetValue(cfg.Heroes[h.Type].fuwen[rune.Index], out f) ? System.Math.Min(f.attrs.Count, Level(r)) : 1;
            if (q.operatetype == 0)
            {
                int slots = cfg.Common.ContainsKey("fuwen_slot_openlevel") ? cfg.Common["fuwen_slot_openlevel"].Count(l => l <= level) : 4;
                if (rune.On || h.Runes.Count(x => x.On) >= slots) return Fail<runeoperateresp>(EBad);
                rune.On = true;
            }
            else if (q.operatetype == 2)
            {
                if (old == null || !old.On || rune.On) return Fail<runeoperateresp>(EBad);
                if (!Take(s, r, new[] { 2, cfg.C("fuwen_lvlup_cost", 1, 0) })) return Fail<runeoperateresp>(ELack);
                old.On = false;
                rune.On = true;
            }
            else
            {
                if (rune.Level >= top) return Fail<runeoperateresp>(EBad);
                int add = q.operatetype == 1 ? q.items.Sum(i => (cfg.Items.ContainsKey(i.itemid) ? cfg.Items[i.itemid].runeexp : 0) * i.itemcount) : 0;
                int[][] cost = q.operatetype == 1
                    ? q.items.Select(i => new[] { i.itemid, i.itemcount }).Append(new[] { 2, add * cfg.C("fuwen_lvlup_cost", 0, 0) }).ToArray()
                    : new[] { new[] { 1, (cfg.C("fuwen_exp", rune.Level - 1, 0) - rune.Exp) * cfg.C("fuwen_lvlup_cost", 2, 0) } };
                if (q.operatetype == 1 && add <= 0) return Fail<runeoperateresp>(EBad);
                if (!Take(s, r, cost)) return Fail<runeoperateresp>(ELack);
                if (q.operatetype == 3) add = cfg.C("fuwen_exp", rune.Level - 1, 0) - rune.Exp;
                rune.Exp += add;
                while (rune.Level < top && rune.Exp >= cfg.C("fuwen_exp", rune.Level - 1, int.MaxValue))
                    rune.Exp -= cfg.C("fuwen_exp", rune.Level++ - 1, 0);
            }
            return new runeoperateresp
            {
                roleid = r.Id, operatetype = q.operatetype, herotype = h.Type, runeindex = rune.Index, oldruneindex = q.oldruneindex,
                runeinfo = new gheroruneinfo { runeindex = rune.Index, runelevel = rune.Level, runeexp = rune.Exp, bequiped = rune.On }
            };
        }

        settingherosresp SettingHeros(Session s, Role r, settingherosreq q)
        {
            // 0 is a place the player emptied
            if (q.heros.All(t => t == 0) || q.heros.Any(t => t != 0 && !r.Heroes.ContainsKey(t))) return Fail<settingherosresp>(EBad);
            r.ArenaTeam = q.heros.ToList();
            return new settingherosresp();
        }

        // exp potions (101-106) on a hero; nothing else is usable
        useitemresp UseItem(Session s, Role r, useitemreq q)
        {
            int i = q.item == null ? -1 : q.item.itemid - 101;
            if (i < 0 || i >= PotionExp.Length || !r.Heroes.ContainsKey(q.target) || q.item.itemcount <= 0) return Fail<useitemresp>(EBad);
            if (!Take(s, r, new[] { q.item.itemid, q.item.itemcount })) return Fail<useitemresp>(ELack);
            AddHeroExp(s, r, q.target, PotionExp[i] * q.item.itemcount);
            return new useitemresp();
        }
    }
}
