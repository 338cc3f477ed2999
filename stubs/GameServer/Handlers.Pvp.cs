// Part of the game-server stand-in: the arena (one ladder of all roles; ranks no role holds are
// computer-held, roles start below rank 1000), the mine and the expedition. Sides no role holds are
// computer-held teams from the hero table (Game.Team).
using System;
using System.Collections.Generic;
using System.Linq;
using arena;
using common;
using expedition;
using hero;
using itempackage;
using login;
using mine;

namespace GameServer
{
    partial class Game
    {
        // arena_info: [0] tries a day, [1] seconds between fights, [2] diamonds to skip the wait,
        // [4 + n] diamonds for the n-th new set of tries
        garenainfo ArenaState(Role r)
        {
            return new garenainfo { resetcount = r.ArenaBuys, attackcount = r.ArenaAttacks, restseconds = Math.Max(0, r.ArenaCdUntil - Now), rank = r.ArenaRank, historyrank = r.ArenaBest };
        }

        arenainforesp ArenaInfo(Session s, Role r, arenainforeq q)
        {
            arenainforesp resp = new arenainforesp { roleid = r.Id, arenainfo = ArenaState(r) };
            resp.herotypes.AddRange(r.ArenaTeam);
            return resp;
        }

        static int NpcLevel(int rank)
        {
            return Math.Max(1, 50 - rank / 25);
        }

        garenaopponent Opponent(int rank)
        {
            Role o = Roles.FirstOrDefault(x => x.ArenaRank == rank);
            garenaopponent g = new garenaopponent { rank = rank, baseinfo = o == null ? NpcBase(rank, NpcLevel(rank)) : Base(o, cfg) };
            g.heros.AddRange(o == null ? Team(rank, NpcLevel(rank)) : o.ArenaTeam.Where(o.Heroes.ContainsKey).Select(t => HeroInfo(o.Heroes[t])));
            return g;
        }

        // three ranks drawn anew from the 6 * step above the role's, further apart the lower it stands
        List<int> OpponentRanks(int rank)
        {
            if (rank <= 4) return new[] { 1, 2, 3, 4 }.Where(x => x != rank).Take(3).ToList();
            int step = Math.Max(1, rank / 20), top = Math.Max(1, rank - 6 * step);
            return Enumerable.Range(top, rank - top).OrderBy(x => rnd.Next()).Take(3).OrderByDescending(x => x).ToList();
        }

        // the ranks offered are the ones a fight may start on
        refreshopponentresp RefreshOpponent(Session s, Role r, refreshopponentreq q)
        {
            refreshopponentresp resp = new refreshopponentresp { roleid = r.Id };
            r.ArenaOffer = OpponentRanks(r.ArenaRank);
            resp.opponents.AddRange(r.ArenaOffer.Select(Opponent));
            return resp;
        }

        // operatetype 0 starts a fight, 1 ends it with its result; a won fight takes the higher rank;
        // both sides log the ranks the fight was fought at
        arenaattackresp ArenaAttack(Session s, Role r, arenaattackreq q)
        {
            arenaattackresp resp = new arenaattackresp { roleid = r.Id, opponentroleid = q.opponentroleid, opponentrank = q.opponentrank, operatetype = q.operatetype, result = q.result };
            if (q.operatetype == 0)
            {
                if (!r.ArenaOffer.Contains(q.opponentrank) || Opponent(q.opponentrank).baseinfo.roleid != q.opponentroleid) return Fail(EBad, resp);
                if (r.ArenaAttacks >= cfg.C("arena_info", 0, 5) || r.ArenaCdUntil > Now) return Fail(ELack, resp);
                r.Battle = new Battle { Opponent = q.opponentroleid, Rank = q.opponentrank };
            }
            else
            {
                Battle b = r.Battle;
                if (b == null || b.Rank != q.opponentrank || b.Opponent != q.opponentroleid) return Fail(EBad, resp);
                r.Battle = null;
                garenaopponent opp = Opponent(b.Rank);
                Role o = Roles.FirstOrDefault(x => x.Id == b.Opponent && x.ArenaRank == b.Rank);
                r.ArenaAttacks++;
                r.ArenaCdUntil = Now + cfg.C("arena_info", 1, 600);
                int before = r.ArenaRank;
                if (q.result && b.Rank < r.ArenaRank)
                {
                    if (o != null) o.ArenaRank = r.ArenaRank;
                    r.ArenaRank = b.Rank;
                    r.ArenaBest = Math.Min(r.ArenaBest, r.ArenaRank);
                }
                Log(r, new ArenaLog { RoleId = opp.baseinfo.roleid, Name = opp.baseinfo.name, Level = opp.baseinfo.level, Rank = before, OppRank = b.Rank, Win = q.result, Attacker = true, Time = Now });
                if (o != null)
                    Log(o, new ArenaLog { RoleId = r.Id, Name = r.Name, Level = Level(r), Rank = b.Rank, OppRank = before, Win = !q.result, Time = Now });
                Progress(s, r, 4);
            }
            resp.arenainfo = ArenaState(r);
            return resp;
        }

        static void Log(Role r, ArenaLog l)
        {
            r.ArenaLogs.Insert(0, l);
            if (r.ArenaLogs.Count > 20) r.ArenaLogs.RemoveAt(20);
        }

        // operatetype 0 skips the wait, 1 buys a new set of tries
        arenaresetresp ArenaReset(Session s, Role r, arenaresetreq q)
        {
            int cost = q.operatetype == 0 ? (r.ArenaCdUntil > Now ? cfg.C("arena_info", 2, 50) : -1) : cfg.C("arena_info", 4 + r.ArenaBuys, -1);
            if (cost < 0 || !Take(s, r, new[] { 1, cost })) return Fail<arenaresetresp>(ELack);
            if (q.operatetype == 0) r.ArenaCdUntil = 0;
            else
            {
                r.ArenaBuys++;
                r.ArenaAttacks = 0;
            }
            return new arenaresetresp { roleid = r.Id, operatetype = q.operatetype, arenainfo = ArenaState(r) };
        }

        arenahistoryresp ArenaHistory(Session s, Role r, arenahistoryreq q)
        {
            arenahistoryresp resp = new arenahistoryresp { roleid = r.Id };
            resp.historys.AddRange(r.ArenaLogs.Select(l => new garenahistory
            {
                rolerank = l.Rank, opponentrank = l.OppRank, bSuccess = l.Win, bAttacker = l.Attacker, battletime = l.Time,
                opponentinfo = new rolebaseinfo { roleid = l.RoleId, name = l.Name, level = l.Level }
            }));
            return resp;
        }

        // ---- mine: up to four mines (ids 0-3), gold (type 1, coins) or exp (type 2, exp potions 101),
        // for timetype hours; yield an hour: gold 100 per hero level, exp one potion per hero.
        // A search costs coins (mine_searchbasecost + searches * mine_searchcost), a robbery one
        // bread (energy 2) and wins a fifth of the mine when the cart (hero 241) falls.
        // GAME_MINE_HOUR: the seconds of a mine's hour (3600).

        static int MineHour { get { return int.Parse(Environment.GetEnvironmentVariable("GAME_MINE_HOUR") ?? "3600"); } }

        static gmineinfo MineInfo(int id, Mine m)
        {
            gmineinfo g = new gmineinfo { mineid = id, minetype = m.Type, minecount = m.Count, timetype = m.TimeType, endtime = m.End, mineeffect = m.Effect };
            g.heros.AddRange(m.Heroes);
            return g;
        }

        mineinforesp MineInfo(Session s, Role r, mineinforeq q)
        {
            mineinforesp resp = new mineinforesp { roleid = r.Id };
            resp.mineinfos.AddRange(r.Mines.Select(m => MineInfo(m.Key, m.Value)));
            return resp;
        }

        mineoperateresp MineOperate(Session s, Role r, mineoperatereq q)
        {
            mineoperateresp resp = new mineoperateresp { roleid = r.Id, operatetype = q.operatetype, mineid = q.mineid, minetype = q.minetype, timetype = q.timetype };
            Mine m;
            if (q.operatetype == 0)
            {
                var busy = r.Mines.Values.SelectMany(x => x.Heroes);
                if (q.mineid < 0 || q.mineid > 3 || r.Mines.ContainsKey(q.mineid) || q.minetype < 1 || q.minetype > 2 || q.timetype < 1 || q.timetype > 3
                    || q.heros.Count == 0 || q.heros.Any(h => !r.Heroes.ContainsKey(h) || busy.Contains(h)))
                    return Fail<mineoperateresp>(EBad);
                m = r.Mines[q.mineid] = new Mine { Type = q.minetype, TimeType = q.timetype, End = Now + q.timetype * MineHour, Heroes = q.heros.ToList() };
                m.Effect = q.minetype == 1 ? q.heros.Sum(h => 100 * cfg.HeroLevel(r.Heroes[h].Exp)) : q.heros.Count;
                m.Count = m.Effect * q.timetype;
                resp.mineinfo = MineInfo(q.mineid, m);
                Progress(s, r, 8);
            }
            else
            {
                if (q.operatetype != 2 || !r.Mines.TryGetValue(q.mineid, out m) || m.End > Now) return Fail<mineoperateresp>(EBad);
                Give(s, r, m.Type == 1 ? 2 : 101, m.Count);
                r.Mines.Remove(q.mineid);
            }
            return resp;
        }

        minehistoryresp MineHistory(Session s, Role r, minehistoryreq q)
        {
            minehistoryresp resp = new minehistoryresp { roleid = r.Id };
            resp.minehistory.AddRange(r.MineLogs.Select(l => new gminehistory { broleid = l.RoleId, brolename = l.Name, battletime = l.Time, gold = l.Gold, expmetrial = l.ExpItems, minecount = l.Gold + l.ExpItems, bhasfetch = l.Fetched }));
            return resp;
        }

        // a robbed role fetches one bread from each record of it
        minefetchbreadresp MineFetchBread(Session s, Role r, minefetchbreadreq q)
        {
            if (q.index < 0 || q.index >= r.MineLogs.Count || r.MineLogs[q.index].Fetched) return Fail<minefetchbreadresp>(EBad);
            r.MineLogs[q.index].Fetched = true;
            AddEnergy(s, r, 2, 1);
            return new minefetchbreadresp { roleid = r.Id, index = q.index };
        }

        // operatetype 0 shows the last search, 1 searches again
        minebattleinforesp MineBattleInfo(Session s, Role r, minebattleinforeq q)
        {
            minebattleinforesp resp = new minebattleinforesp { roleid = r.Id, operatetype = q.operatetype, index = q.index };
            if (q.operatetype == 1)
            {
                if (!Take(s, r, new[] { 2, cfg.C("mine_searchbasecost", 0, 1000) + r.MineSearches * cfg.C("mine_searchcost", 0, 500) })) return Fail<minebattleinforesp>(ELack);
                r.MineSearches++;
                var held = Roles.Where(x => x != r && x.Mines.Count > 0).ToList();
                Role o = held.Count > 0 ? held[rnd.Next(held.Count)] : null;
                r.MineTarget = o == null ? new Target { RoleId = 1 + rnd.Next(999), Type = 1 + rnd.Next(2) }
                    : new Target { RoleId = o.Id, MineId = o.Mines.Keys.First(), Type = o.Mines.Values.First().Type, Count = o.Mines.Values.First().Count };
                if (o == null) r.MineTarget.Count = (1 + rnd.Next(5)) * (r.MineTarget.Type == 1 ? 1000 : 5);
            }
            resp.searchcount = r.MineSearches;
            Target t = r.MineTarget;
            if (t == null || t.Robbing) return Fail<minebattleinforesp>(ENoOpponent, resp);
            Role owner = Roles.FirstOrDefault(x => x.Id == t.RoleId);
            resp.broleinfo = owner == null ? NpcBase(t.RoleId, Level(r)) : Base(owner, cfg);
            grobberymineinfo g = new grobberymineinfo { mineid = t.MineId, minetype = t.Type, minecount = t.Count, minecarinfo = new gminecar { herotype = 241, maxhp = 1000, curhp = 1000 } };
            g.heros.AddRange(owner == null || !owner.Mines.ContainsKey(t.MineId) ? Team(t.RoleId, Level(r)) : owner.Mines[t.MineId].Heroes.Select(h => HeroInfo(owner.Heroes[h])));
            g.herohps.AddRange(g.heros.Select(h => new gherohp { herotype = h.herotype, hp = -1 }));
            resp.mineinfos.Add(g);
            resp.participateinheros.AddRange(r.Mines.Values.SelectMany(m => m.Heroes));
            return resp;
        }

        static T Fail<T>(int code, T resp)
        {
            typeof(T).GetProperty("errorcode").SetValue(resp, code);
            return resp;
        }

        startrobberyresp StartRobbery(Session s, Role r, startrobberyreq q)
        {
            Target t = r.MineTarget;
            if (t == null || t.Robbing || t.RoleId != q.broleid || t.MineId != q.mineid || q.heros.Any(h => !r.Heroes.ContainsKey(h))) return Fail<startrobberyresp>(EBad);
            if (!UseEnergy(s, r, 2, 1)) return Fail<startrobberyresp>(ELack);
            t.Robbing = true;
            startrobberyresp resp = new startrobberyresp { roleid = r.Id, broleid = t.RoleId, mineid = t.MineId };
            resp.heros.AddRange(q.heros);
            return resp;
        }

        // the end names the role and mine the robbery started on
        endrobberyresp EndRobbery(Session s, Role r, endrobberyreq q)
        {
            Target t = r.MineTarget;
            if (t == null || !t.Robbing || t.RoleId != q.broleid || t.MineId != q.mineid) return Fail<endrobberyresp>(EBad);
            r.MineTarget = null;
            bool won = q.minecarinfo != null && q.minecarinfo.curhp <= 0;
            int n = won ? t.Count / 5 : 0;
            Role owner = Roles.FirstOrDefault(x => x.Id == t.RoleId);
            if (n > 0)
            {
                Give(s, r, t.Type == 1 ? 2 : 101, n);
                if (owner != null && owner.Mines.ContainsKey(t.MineId))
                {
                    owner.Mines[t.MineId].Count -= n;
                    owner.MineLogs.Insert(0, new MineLog { RoleId = r.Id, Name = r.Name, Time = Now, Gold = t.Type == 1 ? n : 0, ExpItems = t.Type == 1 ? 0 : n });
                }
            }
            Progress(s, r, 8);
            return new endrobberyresp { roleid = r.Id, broleid = t.RoleId, mineid = t.MineId, result = won ? 1 : 0, minecount = n, minecarinfo = q.minecarinfo };
        }

        // ---- expedition: fifteen stages of three computer-held opponents each, hit points and energy kept
        // between fights (-1 full); one run a day; a won stage gives 100 * stage expedition tokens (4)

        const int Stages = 15;

        gexpeditionopponent ExpOpponent(Role r, int i)
        {
            int seed = r.Id * 7919 + Today * 131 + r.ExpBarrier * 10 + i, level = Math.Max(1, Level(r) - 2 + r.ExpBarrier / 3 + i);
            gexpeditionopponent o = new gexpeditionopponent { roleinfo = NpcBase(r.ExpBarrier * 10 + i + 1, level), bufid = cfg.Buffs.Count == 0 ? 0 : cfg.Buffs[seed % cfg.Buffs.Count] };
            o.heros.AddRange(Team(seed, level));
            while (r.ExpOppHps.Count <= i) r.ExpOppHps.Add(new Dictionary<int, int[]>());
            o.herohps.AddRange(o.heros.Select(h => Hp(h.herotype, r.ExpOppHps[i])));
            return o;
        }

        // hit points and energy kept by hero type; a hero not kept comes in full (hp -1)
        static gherohp Hp(int type, Dictionary<int, int[]> kept)
        {
            int[] v;
            return kept.TryGetValue(type, out v) ? new gherohp { herotype = type, hp = v[0], energy = v[1] } : new gherohp { herotype = type, hp = -1 };
        }

        // operatetype 0 shows the run, 1 starts a new one
        expeditionresp Expedition(Session s, Role r, expeditionreq q)
        {
            if (q.operatetype == 1)
            {
                if (r.ExpResets <= 0) return Fail<expeditionresp>(ELack);
                r.ExpResets--;
                r.ExpBarrier = 1;
                r.ExpHps.Clear();
                r.ExpOppHps.Clear();
            }
            expeditionresp resp = new expeditionresp { roleid = r.Id, operatetype = q.operatetype, expeditioncount = r.ExpResets, barrier = r.ExpBarrier, gold = 100 * r.ExpBarrier, maxbarrier = Stages };
            resp.herohps.AddRange(r.ExpHps.Keys.Select(t => Hp(t, r.ExpHps)));
            if (r.ExpBarrier >= 1 && r.ExpBarrier <= Stages)
                for (int i = 0; i < 3; i++) resp.opponents.Add(ExpOpponent(r, i));
            return resp;
        }

        int ExpIndex(Role r, int roleid)
        {
            int i = roleid - r.ExpBarrier * 10 - 1;
            return r.ExpBarrier >= 1 && r.ExpBarrier <= Stages && i >= 0 && i < 3 ? i : -1;
        }

        startexpeditionresp StartExpedition(Session s, Role r, startexpeditionreq q)
        {
            if (ExpIndex(r, q.opponentroleid) < 0 || q.heros.Count == 0 || q.heros.Any(h => !r.Heroes.ContainsKey(h) || r.ExpHps.ContainsKey(h) && r.ExpHps[h][0] == 0))
                return Fail<startexpeditionresp>(EBad);
            r.ExpKey = rnd.Next(1, int.MaxValue);
            startexpeditionresp resp = new startexpeditionresp { roleid = r.Id, opponentroleid = q.opponentroleid, key = r.ExpKey };
            resp.heros.AddRange(q.heros);
            return resp;
        }

        // won when every opponent hero is down and the fight was neither timed out nor interrupted
        endexpeditionresp EndExpedition(Session s, Role r, endexpeditionreq q)
        {
            int i = ExpIndex(r, q.opponentroleid);
            if (i < 0 || q.key != r.ExpKey || r.ExpKey == 0) return Fail<endexpeditionresp>(EBad);
            r.ExpKey = 0;
            foreach (gherohp h in q.herohps) r.ExpHps[h.herotype] = new[] { Math.Max(0, h.hp), h.energy };
            bool won = !q.istimeout && !q.isinterrupted && q.opponentherohps.Count > 0 && q.opponentherohps.All(h => h.hp <= 0);
            endexpeditionresp resp = new endexpeditionresp { roleid = r.Id, opponentroleid = q.opponentroleid, isinterrupted = q.isinterrupted, bSuccess = won };
            resp.herohps.AddRange(q.herohps);
            if (won)
            {
                resp.prizes.AddRange(Give(s, r, new[] { new[] { 4, 100 * r.ExpBarrier } }));
                r.ExpBarrier++;
                r.ExpOppHps.Clear();
            }
            else
            {
                while (r.ExpOppHps.Count <= i) r.ExpOppHps.Add(new Dictionary<int, int[]>());
                foreach (gherohp h in q.opponentherohps) r.ExpOppHps[i][h.herotype] = new[] { Math.Max(0, h.hp), h.energy };
            }
            Progress(s, r, 7);
            return resp;
        }
    }
}
