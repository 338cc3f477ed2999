// Part of the game-server stand-in: the dispatch table from request id to handler, the state file,
// the HTTP accounts, and the helpers every handler shares (items, energy, exp and the notices the
// client handles for them, task counters, the daily reset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using ProtoBuf;
using arena;
using box;
using chat;
using common;
using energy;
using expedition;
using fuben;
using guide;
using hero;
using itempackage;
using login;
using mail;
using mine;
using pubtask;
using rank;
using reconnect;
using shop;
using signup;
using task;
using test;

namespace GameServer
{
    partial class Game
    {
        // error codes (errorcode_c keys): no role yet, mine search found nobody, a bad request (no such
        // hero, item, stage... or no tries left), not enough gold / diamonds / energy / items, not logged
        // in or a wrong key, the role name is taken
        public static readonly int ENoRole = unchecked((int)0x8300001D), ENoOpponent = unchecked((int)0x8300002E), EBad = unchecked((int)0x83000001),
            ELackGold = unchecked((int)0x83000002), ELackDiamond = unchecked((int)0x83000003), ELackEnergy = unchecked((int)0x83000004),
            ELackItem = unchecked((int)0x83000005), EDenied = unchecked((int)0x83000006), ENameTaken = unchecked((int)0x83000007);
        int lack;   // why the request's last Take or energy check failed; EBad when none did
        int ELack { get { return lack; } }

        public List<Session> Online = new List<Session>();
        Config cfg;
        Store store;
        string file;
        Random rnd = new Random();
        Dictionary<int, Action<Session, byte[]>> table = new Dictionary<int, Action<Session, byte[]>>();
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

        static int Now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        public Game(Config cfg, string folder)
        {
            this.cfg = cfg;
            Directory.CreateDirectory(folder);
            file = Path.Combine(folder, "state.json");
            store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file), json) : new Store();

            On<loginreq, loginresp>(4097, Login, false);
            On<reconnectgamereq, reconnectgameresp>(4099, Reconnect, false);
            On<heartbeatreq, heartbeatresp>(4100, (s, r, q) => new heartbeatresp(), false);
            On<createrolereq, createroleresp>(4101, CreateRole, false);
            On<heroinforeq, heroinforesp>(4112, HeroInfo);
            On<packageinforeq, packageinforesp>(4113, PackageInfo);
            On<activeheroitemreq, activeheroitemresp>(4114, ActiveHeroItem);
            On<upherostagereq, upherostageresp>(4115, UpHeroStage);
            On<upherostarreq, upherostarresp>(4116, UpHeroStar);
            On<upheroskillreq, upheroskillresp>(4117, UpHeroSkill);
            On<runeoperatereq, runeoperateresp>(4118, RuneOperate);
            On<shopinforeq, shopinforesp>(4119, ShopInfo);
            On<shopbuyitemreq, shopbuyitemresp>(4120, ShopBuy);
            On<mineinforeq, mineinforesp>(4124, MineInfo);
            On<mineoperatereq, mineoperateresp>(4125, MineOperate);
            On<minehistoryreq, minehistoryresp>(4127, MineHistory);
            On<minefetchbreadreq, minefetchbreadresp>(4128, MineFetchBread);
            On<minebattleinforeq, minebattleinforesp>(4129, MineBattleInfo);
            On<startrobberyreq, startrobberyresp>(4130, StartRobbery);
            On<endrobberyreq, endrobberyresp>(4131, EndRobbery);
            On<startbattlereq, startbattleresp>(4132, StartBattle);
            On<endbattlereq, endbattleresp>(4133, EndBattle);
            On<fubeninforeq, fubeninforesp>(4134, FubenInfo);
            On<getboxinforeq, getboxinforesp>(4135, BoxInfo);
            On<buyboxinforeq, buyboxinforesp>(4136, BuyBox);
            On<energyinforeq, energyinforesp>(4138, EnergyInfo);
            On<resetfubenreq, resetfubenresp>(4140, ResetFuben);
            On<sellitemreq, sellitemresp>(4141, SellItem);
            On<useitemreq, useitemresp>(4143, UseItem);
            On<compositionreq, compositionresp>(4146, Composition);
            On<mailinforeq, mailinforesp>(4147, MailInfo);
            On<mailoperatereq, mailoperateresp>(4149, MailOperate);
            On<arenainforeq, arenainforesp>(4150, ArenaInfo);
            On<refreshopponentreq, refreshopponentresp>(4151, RefreshOpponent);
            On<arenaattackreq, arenaattackresp>(4152, ArenaAttack);
            On<arenaresetreq, arenaresetresp>(4153, ArenaReset);
            On<settingherosreq, settingherosresp>(4154, SettingHeros);
            On<pubtaskinforeq, pubtaskinforesp>(4156, PubTaskInfo);
            On<startpubtaskreq, startpubtaskresp>(4157, StartPubTask);
            On<endpubtaskreq, endpubtaskresp>(4158, EndPubTask);
            On<arenahistoryreq, arenahistoryresp>(4159, ArenaHistory);
            On<expeditionreq, expeditionresp>(4161, Expedition);
            On<startexpeditionreq, startexpeditionresp>(4162, StartExpedition);
            On<endexpeditionreq, endexpeditionresp>(4163, EndExpedition);
            On<taskinforeq, taskinforesp>(4164, TaskInfo);
            On<taskprizereq, taskprizeresp>(4165, TaskPrize);
            On<swapfubenreq, swapfubenresp>(4166, SwapFuben);
            On<buyenergyreq, buyenergyresp>(4167, BuyEnergy);
            On<hiddenfubeninforeq, hiddenfubeninforesp>(4171, HiddenFubenInfo);
            On<starthiddenfubenreq, starthiddenfubenresp>(4172, StartHiddenFuben);
            On<endhiddenfubenreq, endhiddenfubenresp>(4173, EndHiddenFuben);
            On<chatreq, chatresp>(4175, Say);
            On<worldchatreq, worldchatresp>(4177, WorldChat);
            On<rankreq, rankresp>(4178, Rank);
            On<signupinforeq, signupinforesp>(4183, SignupInfo);
            On<getsignupprizereq, getsignupprizeresp>(4184, SignupPrize);
            On<guideinforeq, guideinforesp>(4188, GuideInfo);
            On<handlerguidereq, handlerguideresp>(4189, HandlerGuide);
            On<buyspecialitemreq, buyspecialitemresp>(4190, BuySpecialItem);
            On<herochangereq, herochangeresp>(7937, HeroChange);
            On<additemreq, additemresp>(7938, AddItem);
        }

        // A handler gets the request and the role, and returns the reply; requests before login get
        // the reply with EDenied.
        void On<TReq, TResp>(int id, Func<Session, Role, TReq, TResp> f, bool needRole = true) where TResp : IExtensible, new()
        {
            table[id] = (s, body) =>
            {
                TResp resp = needRole && s.R == null ? Fail<TResp>(EDenied) : f(s, s.R, Serializer.Deserialize<TReq>(new MemoryStream(body)));
                Flush(s);
                s.Send(id + 4096, resp);
            };
        }

        static T Fail<T>(int code) where T : new()
        {
            T t = new T();
            var p = typeof(T).GetProperty("errorcode");
            if (p != null) p.SetValue(t, code);
            return t;
        }

        public void Handle(Session s, int id, byte[] body)
        {
            lock (this)
            {
                Action<Session, byte[]> h;
                if (!table.TryGetValue(id, out h))
                {
                    Console.Error.WriteLine("gate: no handler for " + id);
                    return;
                }
                if (s.R != null) NewDay(s, s.R);
                lack = EBad;
                try
                {
                    h(s, body);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("gate: " + id + ": " + e);
                }
                Flush(s);
                if (id != 4100 && id != 4177) Save();
            }
        }

        // The notices for what the request changed, sent before its reply: the client's reply handlers
        // read the new counts (items, exp) when they redraw.
        void Flush(Session s)
        {
            Role r = s.R;
            if (s.Items.Count > 0)
            {
                iteminfonoti n = new iteminfonoti();
                n.items.AddRange(s.Items.Select(id => Item(id, Count(r, id))));
                s.Send(8233, n);
            }
            foreach (int t in s.Energy)
                s.Send(8235, new energyinfonoti { roleid = r.Id, energy = EnergyInfo(r, t) });
            if (s.HeroExp.Count > 0)
            {
                heroexpchangenoti n = new heroexpchangenoti { roleid = r.Id };
                n.expinfo.AddRange(s.HeroExp.Select(t => new gheroexp { herotype = t, exp = r.Heroes[t].Exp }));
                s.Send(8240, n);
            }
            if (s.PlayerExp)
                s.Send(8241, new playerexpchangenoti { exp = r.Exp });
            foreach (var p in s.Pushes)
                s.Send(p.Key, p.Value);
            s.Items.Clear();
            s.Energy.Clear();
            s.HeroExp.Clear();
            s.PlayerExp = false;
            s.Pushes.Clear();
        }

        public void Save()
        {
            File.WriteAllText(file + ".tmp", JsonSerializer.Serialize(store, json));
            File.Move(file + ".tmp", file, true);
        }

        // ---- HTTP accounts

        public object HttpAccount(string op, string id, string password)
        {
            Account a;
            store.Accounts.TryGetValue(id, out a);
            if (id == "") return new { code = "1" };
            if (op == "register")
            {
                if (a != null) return new { code = "4" };
                a = store.Accounts[id] = new Account { Id = id, Password = password, Uin = store.NextUin++ };
            }
            else if (a == null) return new { code = "5" };
            else if (a.Password != password) return new { code = "6" };
            a.Key = rnd.NextInt64(1, long.MaxValue);
            Save();
            return new { code = "0", accountId = a.Id, uin = a.Uin.ToString(), key = a.Key.ToString() };
        }

        public object SdkAccount(string sid)
        {
            if (sid == "") return new { paramcode = "1" };
            Account a = store.Accounts.Values.FirstOrDefault(x => x.Sid == sid);
            if (a == null)
            {
                a = new Account { Id = "uc" + store.NextUin, Sid = sid, Password = "", Uin = store.NextUin++ };
                store.Accounts[a.Id] = a;
            }
            a.Key = rnd.NextInt64(1, long.MaxValue);
            Save();
            return new { paramcode = "0", data = new { code = "1", accountId = a.Id, uin = a.Uin.ToString(), key = a.Key.ToString(), nickname = a.Role == null ? a.Id : a.Role.Name } };
        }

        // ---- shared helpers

        static giteminfo Item(int id, int n)
        {
            return new giteminfo { itemid = id, itemcount = n };
        }

        static int Get(Dictionary<int, int> d, int k)
        {
            int v;
            return d.TryGetValue(k, out v) ? v : 0;
        }

        static int Count(Role r, int id)
        {
            return Get(r.Items, id);
        }

        void Give(Session s, Role r, int id, int n)
        {
            if (n == 0) return;
            r.Items[id] = Count(r, id) + n;
            if (r.Items[id] == 0) r.Items.Remove(id);
            s.Items.Add(id);
        }

        List<giteminfo> Give(Session s, Role r, IEnumerable<int[]> items)
        {
            List<giteminfo> l = new List<giteminfo>();
            foreach (int[] i in items)
            {
                Give(s, r, i[0], i[1]);
                l.Add(Item(i[0], i[1]));
            }
            return l;
        }

        // Takes all the pairs {item id, count} or none of them.
        bool Take(Session s, Role r, params int[][] cost)
        {
            var sum = cost.GroupBy(c => c[0]).Select(g => new[] { g.Key, g.Sum(c => c[1]) }).ToList();
            int[] no = sum.FirstOrDefault(c => c[1] < 0 || Count(r, c[0]) < c[1]);
            if (no != null)
            {
                lack = no[0] == 1 ? ELackDiamond : no[0] == 2 ? ELackGold : ELackItem;
                return false;
            }
            foreach (int[] c in sum) Give(s, r, c[0], -c[1]);
            return true;
        }

        int Level(Role r)
        {
            return cfg.PlayerLevel(r.Exp);
        }

        static rolebaseinfo Base(Role r, Config cfg)
        {
            return new rolebaseinfo { roleid = r.Id, name = r.Name, level = cfg.PlayerLevel(r.Exp), exp = r.Exp };
        }

        void AddPlayerExp(Session s, Role r, int n)
        {
            r.Exp += n;
            s.PlayerExp |= n != 0;
        }

        public void SetPlayerExp(string account, int exp)
        {
            lock (this)
            {
                Role r = store.Accounts[account].Role;
                Session s = Online.FirstOrDefault(o => o.R == r);
                r.Exp = exp;
                if (s != null)
                {
                    s.PlayerExp = true;
                    Flush(s);
                }
                Save();
            }
        }

        // Hero exp stops at the total for the player's level, as the client shows it.
        void AddHeroExp(Session s, Role r, int type, int n)
        {
            Hero h;
            if (!r.Heroes.TryGetValue(type, out h)) return;
            int cap = cfg.HeroLevels.Count == 0 ? int.MaxValue : cfg.HeroTotalExp(Level(r));
            if (h.Exp >= cap || n <= 0) return;
            h.Exp = Math.Min(cap, h.Exp + n);
            s.HeroExp.Add(type);
        }

        // energy types: 0 skill points, 1 stamina, 2 mine bread; one point back every Period seconds
        static readonly int[] Period = { 300, 360, 3600 };

        int EnergyMax(Role r, int type)
        {
            int max;
            if (type == 1) return cfg.EnergyLimits.TryGetValue(Level(r), out max) ? max : 100;
            return type == 0 ? 10 : 5;
        }

        Energy Regen(Role r, int type)
        {
            Energy e = r.Energy[type];
            int max = EnergyMax(r, type), n = (Now - e.Stamp) / Period[type];
            if (e.Count >= max) e.Stamp = Now;
            else if (n > 0)
            {
                e.Count = Math.Min(max, e.Count + n);
                e.Stamp = e.Count >= max ? Now : e.Stamp + n * Period[type];
            }
            return e;
        }

        genergyinfo EnergyInfo(Role r, int type)
        {
            Energy e = Regen(r, type);
            int max = EnergyMax(r, type);
            return new genergyinfo { energytype = type, energycount = e.Count, energymaxcount = max, buytimes = e.Buys, resttime = e.Count >= max ? 0 : Period[type] - (Now - e.Stamp) };
        }

        bool Enough(Role r, int type, int n)
        {
            if (Regen(r, type).Count >= n) return true;
            lack = ELackEnergy;
            return false;
        }

        bool UseEnergy(Session s, Role r, int type, int n)
        {
            if (!Enough(r, type, n)) return false;
            r.Energy[type].Count -= n;
            s.Energy.Add(type);
            return true;
        }

        void AddEnergy(Session s, Role r, int type, int n)
        {
            Regen(r, type).Count += n;
            s.Energy.Add(type);
        }

        static heroinfo HeroInfo(Hero h)
        {
            heroinfo i = new heroinfo { herotype = h.Type, herostar = h.Star, herostage = h.Stage, heroexp = h.Exp };
            i.heroitemstatus.AddRange(h.Equip);
            i.heroskilllevel.AddRange(h.Skills);
            i.heroruneinfos.AddRange(h.Runes.Select(x => new gheroruneinfo { runeindex = x.Index, runelevel = x.Level, runeexp = x.Exp, bequiped = x.On }));
            return i;
        }

        Hero NewHero(int type, int star)
        {
            Hero h = new Hero { Type = type, Star = star, Stage = 1 };
            veldarex.HERO c = cfg.Heroes[type];
            for (int i = 0; i < 4; i++) h.Equip.Add(false);
            // levels for the first four skills (UIHeroOp's four slots); the last, the normal attack, has none
            for (int i = 0; i < Math.Min(4, c.skill.Count); i++) h.Skills.Add(i == 0 || cfg.C("skill_open_stage", i, 99) <= 1 ? 1 : 0);
            for (int i = 0; i < c.fuwen.Count; i++) h.Runes.Add(new Rune { Index = i, Level = 1 });
            return h;
        }

        IEnumerable<Role> Roles
        {
            get { return store.Accounts.Values.Where(a => a.Role != null).Select(a => a.Role); }
        }

        int Power(Role r)
        {
            return r.Heroes.Values.Sum(h => cfg.HeroLevel(h.Exp) * 10 + h.Star * 100 + h.Stage * 50);
        }

        // A computer-held side for arena ranks, mine searches and expedition stages no role holds:
        // five heroes from the hero table, chosen by the seed, at the given level.
        List<heroinfo> Team(int seed, int level)
        {
            Random g = new Random(seed);
            return cfg.Heroes.Keys.OrderBy(k => g.Next()).Take(5).Select(t =>
            {
                Hero h = NewHero(t, 1 + g.Next(5));
                h.Exp = cfg.HeroTotalExp(level - 1) + 1;
                return HeroInfo(h);
            }).ToList();
        }

        static rolebaseinfo NpcBase(int id, int level)
        {
            return new rolebaseinfo { roleid = id, name = "NPC" + id, level = level };
        }

        // ---- tasks: daily tasks (id <= 999) count today's events of kind = id; achievements count
        // all events of kind = id / 1000, one at a time per kind, the next id following a claimed one;
        // a count shows no more than its goal.
        // Kinds: 1 dungeon won, 2 equipment or stage, 3 tavern quest, 4 arena fight, 5 summon chest,
        // 6 skill level, 7 expedition fight, 8 mine, 9 shop purchase.

        List<gtaskinfo> Tasks(Role r, bool daily, bool achievements)
        {
            List<gtaskinfo> l = new List<gtaskinfo>();
            foreach (var t in cfg.Tasks.Values.Where(t => t.taskid <= 999 && daily && !r.ClaimedToday.Contains(t.taskid)).OrderBy(t => t.taskid))
                l.Add(TaskInfo(t.taskid, Get(r.DoneToday, t.taskid), t.step, false));
            if (achievements)
            {
                foreach (var g in cfg.Tasks.Values.Where(t => t.taskid > 999).GroupBy(t => t.taskid / 1000))
                {
                    var open = g.OrderBy(t => t.taskid).FirstOrDefault(t => !r.Claimed.Contains(t.taskid)) ?? g.OrderBy(t => t.taskid).Last();
                    l.Add(TaskInfo(open.taskid, Get(r.Done, g.Key), open.step, r.Claimed.Contains(open.taskid)));
                }
            }
            return l;
        }

        static gtaskinfo TaskInfo(int id, int count, int step, bool claimed)
        {
            return new gtaskinfo { taskid = id, finishcount = Math.Min(count, Math.Max(1, step)), taskstatus = claimed ? 3 : count >= Math.Max(1, step) ? 2 : 0 };
        }

        void Progress(Session s, Role r, int kind, int n = 1)
        {
            var before = Tasks(r, true, true).Where(t => t.taskstatus == 2).Select(t => t.taskid).ToList();
            r.Done[kind] = Get(r.Done, kind) + n;
            r.DoneToday[kind] = Get(r.DoneToday, kind) + n;
            foreach (var t in Tasks(r, true, true).Where(t => t.taskstatus == 2 && !before.Contains(t.taskid)))
                s.Push(8256, new eventfactornoti { eventfactor = t.taskid <= 999 ? 2 : 3, opt = t.taskid });
        }

        // ---- the daily reset, and the arena's daily reward by mail

        static int Today { get { return (int)(DateTime.Now.Date - new DateTime(2000, 1, 1)).TotalDays; } }

        void NewDay(Session s, Role r)
        {
            if (r.Day == Today) return;
            var prize = cfg.ArenaPrizes.FirstOrDefault(p => p.arena_startrank <= r.ArenaRank && r.ArenaRank <= p.arena_endrank);
            if (r.Day != 0 && prize != null)
                AddMail(s, r, "Arena", "Daily reward for rank " + r.ArenaRank, prize.items.Select(i => new[] { i.itemid, i.itemcount }));
            r.Day = Today;
            foreach (Energy e in r.Energy) e.Buys = 0;
            r.ArenaAttacks = r.ArenaBuys = r.MineSearches = 0;
            r.DoneToday.Clear();
            r.ClaimedToday.Clear();
            foreach (Pub p in r.Pubs.Values) p.Count = 0;
            r.Shops.Clear();
            r.BoxFree = new[] { 5, 1, 0 };
            r.ExpResets = 1;
            foreach (int id in cfg.Chapters.Where(c => c.elite).SelectMany(c => c.fubenList))
                if (r.Fubens.ContainsKey(id)) r.Fubens[id].Passes = r.Fubens[id].Resets = 0;
        }
    }
}
