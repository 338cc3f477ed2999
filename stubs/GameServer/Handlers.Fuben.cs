// Part of the game-server stand-in: dungeons (fuben). A won battle costs the stage's stamina (tili),
// gives the player that much exp, each hero of the team tili * 10 exp, and the prizes announced at
// the start: one of each item the stage lists, coins as 100 per stage level. Elite stages (type 1)
// allow three runs a day; every fifth win opens the hidden stages for an hour.
using System;
using System.Collections.Generic;
using System.Linq;
using fuben;
using itempackage;

namespace GameServer
{
    partial class Game
    {
        // one of each item a stage or quest lists; coins (2) come as 100 per level
        static int[] Prize(int item, int level)
        {
            return new[] { item, item == 2 ? 100 * Math.Max(1, level) : 1 };
        }

        static List<int[]> Prizes(veldarex.FUBEN f)
        {
            return f.items.Select(i => Prize(i, f.level)).ToList();
        }

        static List<giteminfo> Items(IEnumerable<int[]> l)
        {
            return l.Select(i => Item(i[0], i[1])).ToList();
        }

        Fuben Record(Role r, int id)
        {
            Fuben f;
            if (!r.Fubens.TryGetValue(id, out f)) f = r.Fubens[id] = new Fuben();
            return f;
        }

        // the id gets no record until a win (the client's addFubenInfo keeps none for a first loss)
        int Passes(Role r, int id)
        {
            return r.Fubens.ContainsKey(id) ? r.Fubens[id].Passes : 0;
        }

        fubeninforesp FubenInfo(Session s, Role r, fubeninforeq q)
        {
            fubeninforesp resp = new fubeninforesp { roleid = r.Id, bhiddenfubenopen = r.HiddenUntil > Now };
            resp.fubeninfos.AddRange(r.Fubens.Select(f => new gfubeninfo { fubenid = f.Key, result = f.Value.Result, haspasstimes = f.Value.Passes, resetcount = f.Value.Resets }));
            return resp;
        }

        // a started battle, checked again at its end by its key
        Battle Start(Role r, int fuben, IEnumerable<int> heros, List<int[]> prizes)
        {
            r.Battle = new Battle { Fuben = fuben, Key = rnd.Next(1, int.MaxValue), Heroes = heros.Where(r.Heroes.ContainsKey).ToList(), Prizes = prizes };
            return r.Battle;
        }

        startbattleresp StartBattle(Session s, Role r, startbattlereq q)
        {
            veldarex.FUBEN f;
            if (!cfg.Fubens.TryGetValue(q.fubenid, out f) || q.heros.Count == 0) return Fail<startbattleresp>(EBad);
            if (!Enough(r, 1, f.tili) || q.fubentype == 1 && Passes(r, f.id) >= 3) return Fail<startbattleresp>(ELack);
            Battle b = Start(r, f.id, q.heros, Prizes(f));
            startbattleresp resp = new startbattleresp { roleid = r.Id, fubenid = f.id, chaperid = q.chaperid, fubentype = q.fubentype, key = b.Key };
            resp.prizes.AddRange(Items(b.Prizes));
            return resp;
        }

        endbattleresp EndBattle(Session s, Role r, endbattlereq q)
        {
            Battle b = r.Battle;
            if (b == null || b.Key != q.key || b.Fuben != q.fubenid) return Fail<endbattleresp>(EBad);
            r.Battle = null;
            endbattleresp resp = new endbattleresp { roleid = r.Id, fubenid = q.fubenid, chaperid = q.chaperid, fubentype = q.fubentype, resultstar = q.resultstar };
            int tili = cfg.Fubens[b.Fuben].tili;
            // a lost run counts once the stage has a record, as the client's addFubenInfo counts it
            if (q.resultstar <= 0 && r.Fubens.ContainsKey(b.Fuben)) r.Fubens[b.Fuben].Passes++;
            if (q.resultstar <= 0 || !UseEnergy(s, r, 1, tili)) return resp;
            Fuben rec = Record(r, b.Fuben);
            rec.Passes++;
            rec.Result = Math.Max(rec.Result, Math.Min(3, q.resultstar));
            AddPlayerExp(s, r, tili);
            resp.exp = tili * 10;
            foreach (int h in b.Heroes) AddHeroExp(s, r, h, resp.exp);
            resp.prizes.AddRange(Give(s, r, b.Prizes));
            resp.btrrigerhiddenfuben = Won(r);
            Progress(s, r, 1);
            return resp;
        }

        bool Won(Role r)
        {
            if (++r.Wins % 5 != 0 || cfg.Hidden().Count == 0 || r.HiddenUntil > Now) return false;
            r.HiddenUntil = Now + 3600;
            r.HiddenPasses.Clear();
            return true;
        }

        // a sweep of a 3-star stage: a ticket (item 50) and the stamina per run
        swapfubenresp SwapFuben(Session s, Role r, swapfubenreq q)
        {
            veldarex.FUBEN f;
            if (!cfg.Fubens.TryGetValue(q.fubenid, out f) || q.times <= 0 || !r.Fubens.ContainsKey(f.id) || r.Fubens[f.id].Result < 3) return Fail<swapfubenresp>(EBad);
            if (q.fubentype == 1 && Passes(r, f.id) + q.times > 3 || !Enough(r, 1, f.tili * q.times) || !Take(s, r, new[] { 50, q.times }))
                return Fail<swapfubenresp>(ELack);
            UseEnergy(s, r, 1, f.tili * q.times);
            AddPlayerExp(s, r, f.tili * q.times);
            r.Fubens[f.id].Passes += q.times;
            swapfubenresp resp = new swapfubenresp { roleid = r.Id, fubenid = f.id, chaperid = q.chaperid, fubentype = q.fubentype, times = q.times };
            for (int i = 0; i < q.times; i++)
            {
                List<int[]> p = Prizes(f);
                swapfubenprize sp = new swapfubenprize();
                sp.prizes.AddRange(Give(s, r, p.Where(i => i[0] == 2)));
                sp.items.AddRange(Give(s, r, p.Where(i => i[0] != 2)));
                resp.swapprizes.Add(sp);
                resp.btrrigerhiddenfuben |= Won(r);
            }
            Progress(s, r, 1, q.times);
            return resp;
        }

        // another three elite runs for fuben_cost[resets] diamonds, at most fuben1[0] times a day
        resetfubenresp ResetFuben(Session s, Role r, resetfubenreq q)
        {
            Fuben f;
            if (!r.Fubens.TryGetValue(q.fubenid, out f)) return Fail<resetfubenresp>(EBad);
            if (f.Resets >= cfg.C("fuben1", 0, 0) || !Take(s, r, new[] { 1, cfg.C("fuben_cost", f.Resets, 0) })) return Fail<resetfubenresp>(ELack);
            f.Passes = 0;
            f.Resets++;
            return new resetfubenresp { roleid = r.Id, fubenid = q.fubenid };
        }

        hiddenfubeninforesp HiddenFubenInfo(Session s, Role r, hiddenfubeninforeq q)
        {
            hiddenfubeninforesp resp = new hiddenfubeninforesp { roleid = r.Id, resttime = Math.Max(0, r.HiddenUntil - Now) };
            if (resp.resttime > 0)
                resp.hiddenfubens.AddRange(cfg.Hidden().Select(id => new ghiddenfubeninfo { fubenid = id, passcount = Get(r.HiddenPasses, id) }));
            return resp;
        }

        starthiddenfubenresp StartHiddenFuben(Session s, Role r, starthiddenfubenreq q)
        {
            if (r.HiddenUntil <= Now || !cfg.Hidden().Contains(q.fubenid) || Get(r.HiddenPasses, q.fubenid) > 0 || q.heros.Count == 0) return Fail<starthiddenfubenresp>(EBad);
            Battle b = Start(r, q.fubenid, q.heros, Prizes(cfg.Fubens[q.fubenid]));
            starthiddenfubenresp resp = new starthiddenfubenresp { roleid = r.Id, fubenid = q.fubenid, key = b.Key };
            resp.prizes.AddRange(Items(b.Prizes));
            return resp;
        }

        endhiddenfubenresp EndHiddenFuben(Session s, Role r, endhiddenfubenreq q)
        {
            Battle b = r.Battle;
            if (b == null || b.Key != q.key || b.Fuben != q.fubenid) return Fail<endhiddenfubenresp>(EBad);
            r.Battle = null;
            endhiddenfubenresp resp = new endhiddenfubenresp { roleid = r.Id, fubenid = q.fubenid, result = q.result };
            if (!q.result) return resp;
            r.HiddenPasses[q.fubenid] = Get(r.HiddenPasses, q.fubenid) + 1;
            resp.exp = cfg.Fubens[q.fubenid].tili * 10;
            foreach (int h in b.Heroes) AddHeroExp(s, r, h, resp.exp);
            resp.prizes.AddRange(Give(s, r, b.Prizes));
            return resp;
        }
    }
}
