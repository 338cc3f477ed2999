// Part of the game-server stand-in: the bag, crafting, the shops, the summon chests and energy.
// Currencies are items: 1 diamonds, 2 coins, 3 arena tokens, 4 expedition tokens; 50 sweep tickets.
using System;
using System.Collections.Generic;
using System.Linq;
using box;
using energy;
using itempackage;
using shop;

namespace GameServer
{
    partial class Game
    {
        packageinforesp PackageInfo(Session s, Role r, packageinforeq q)
        {
            packageinforesp resp = new packageinforesp();
            resp.items.AddRange(r.Items.Select(i => Item(i.Key, i.Value)));
            return resp;
        }

        sellitemresp SellItem(Session s, Role r, sellitemreq q)
        {
            veldarex.ITEM c;
            if (q.item == null || q.item.itemcount <= 0 || !cfg.Items.TryGetValue(q.item.itemid, out c) || c.price == 0) return Fail<sellitemresp>(EBad);
            if (!Take(s, r, new[] { c.id, q.item.itemcount })) return Fail<sellitemresp>(ELack);
            Give(s, r, 2, c.price * q.item.itemcount);
            return new sellitemresp();
        }

        compositionresp Composition(Session s, Role r, compositionreq q)
        {
            veldarex.COMPOSITION c;
            if (q.count <= 0 || !cfg.Compositions.TryGetValue(q.itemid, out c)) return Fail<compositionresp>(EBad);
            if (!Take(s, r, c.items.Select(i => new[] { i.itemid, i.itemcount * q.count }).ToArray())) return Fail<compositionresp>(ELack);
            Give(s, r, q.itemid, q.count);
            return new compositionresp();
        }

        // type 1: sweep_count[0] sweep tickets for sweep_cost[0] diamonds
        buyspecialitemresp BuySpecialItem(Session s, Role r, buyspecialitemreq q)
        {
            if (q.type != 1) return Fail<buyspecialitemresp>(EBad);
            if (!Take(s, r, new[] { 1, cfg.C("sweep_cost", 0, 50) })) return Fail<buyspecialitemresp>(ELack);
            Give(s, r, 50, cfg.C("sweep_count", 0, 10));
            return new buyspecialitemresp();
        }

        // ---- shops 0-4: eight goods drawn from the item table by role, shop, day and refresh count,
        // priced in the shop's currency

        static readonly int[] ShopCurrency = { 2, 4, 3, 1, 2 };

        List<giteminshop> Goods(Role r, int type)
        {
            Shop sh;
            if (!r.Shops.TryGetValue(type, out sh)) sh = r.Shops[type] = new Shop();
            Random g = new Random(r.Id * 31 + type * 7 + sh.Refresh * 1009 + Today);
            var pool = cfg.Items.Values.Where(i => i.id > 4 && i.price > 0).OrderBy(i => i.id).ToList();
            List<giteminshop> l = new List<giteminshop>();
            for (int k = 0; k < 8 && pool.Count > 0; k++)
            {
                veldarex.ITEM i = pool[g.Next(pool.Count)];
                int n = 1 + g.Next(5), cur = ShopCurrency[type];
                l.Add(new giteminshop { item = Item(i.id, n), itemprice = Item(cur, Math.Max(1, i.price * n / (cur == 2 ? 1 : 10))), hasbuy = sh.Bought.Contains(k) });
            }
            return l;
        }

        // operatetype 1 refreshes, for shop_refresh_cost[shop] diamonds
        shopinforesp ShopInfo(Session s, Role r, shopinforeq q)
        {
            if (q.shoptype < 0 || q.shoptype >= ShopCurrency.Length) return Fail<shopinforesp>(EBad);
            if (q.operatetype == 1)
            {
                if (!Take(s, r, new[] { 1, cfg.C("shop_refresh_cost", q.shoptype, 20) })) return Fail<shopinforesp>(ELack);
                Goods(r, q.shoptype);
                r.Shops[q.shoptype].Refresh++;
                r.Shops[q.shoptype].Bought.Clear();
            }
            shopinforesp resp = new shopinforesp();
            resp.items.AddRange(Goods(r, q.shoptype));
            return resp;
        }

        shopbuyitemresp ShopBuy(Session s, Role r, shopbuyitemreq q)
        {
            if (q.shoptype < 0 || q.shoptype >= ShopCurrency.Length) return Fail<shopbuyitemresp>(EBad);
            var goods = Goods(r, q.shoptype);
            if (q.itemindex < 0 || q.itemindex >= goods.Count || goods[q.itemindex].hasbuy) return Fail<shopbuyitemresp>(EBad);
            giteminshop g = goods[q.itemindex];
            if (!Take(s, r, new[] { g.itemprice.itemid, g.itemprice.itemcount })) return Fail<shopbuyitemresp>(ELack);
            Give(s, r, g.item.itemid, g.item.itemcount);
            r.Shops[q.shoptype].Bought.Add(q.itemindex);
            Progress(s, r, 9);
            return new shopbuyitemresp { itemindex = q.itemindex };
        }

        // ---- summon chests: 0 in coins (box0_cost), 1 in diamonds (box1_cost); oType 1 is ten draws
        // at cost * box_discount / 10. Chest 0 has five free single draws a day 10 minutes apart,
        // chest 1 one.

        getboxinforesp BoxInfo(Session s, Role r, getboxinforeq q)
        {
            getboxinforesp resp = new getboxinforesp();
            for (int t = 0; t < 3; t++)
                resp.info.Add(new pbox { type = t, buycount = r.BoxFree[t], cdtime = Math.Max(0, r.BoxNext[t] - Now) });
            return resp;
        }

        buyboxinforesp BuyBox(Session s, Role r, buyboxinforeq q)
        {
            if (q.type < 0 || q.type > 1) return Fail<buyboxinforesp>(EBad);
            int price = cfg.C("box" + q.type + "_cost", 0, q.type == 0 ? 10000 : 300), cur = q.type == 0 ? 2 : 1;
            bool free = q.oType == 0 && r.BoxFree[q.type] > 0 && r.BoxNext[q.type] <= Now;
            if (free)
            {
                r.BoxFree[q.type]--;
                r.BoxNext[q.type] = Now + (q.type == 0 ? 600 : 0);
            }
            else if (!Take(s, r, new[] { cur, q.oType == 0 ? price : price * cfg.C("box_discount", 0, 90) / 10 })) return Fail<buyboxinforesp>(ELack);
            buyboxinforesp resp = new buyboxinforesp { type = q.type };
            for (int n = q.oType == 0 ? 1 : 10; n > 0; n--)
            {
                // a role with fewer than three heroes (the altar guide's draws) draws among the tutorial's team it lacks, and gets one
                bool few = r.Heroes.Count < 3;
                var pool = cfg.Heroes.Values.Where(h => !few || TutorialTeam.Contains(h.tid) && !r.Heroes.ContainsKey(h.tid)).OrderBy(h => h.tid).ToList();
                int w = rnd.Next(Math.Max(1, pool.Sum(h => Math.Max(1, h.Probability))));
                veldarex.HERO c = pool.FirstOrDefault(h => (w -= Math.Max(1, h.Probability)) < 0);
                if (c == null)
                    resp.iteminfo.AddRange(Give(s, r, new[] { new[] { 2, 1000 } }));
                else if (!r.Heroes.ContainsKey(c.tid) && (few || rnd.Next(5) == 0))
                    resp.hinfo.Add(HeroInfo(r.Heroes[c.tid] = NewHero(c.tid, c.star)));
                else
                    resp.iteminfo.AddRange(Give(s, r, new[] { new[] { c.soul, q.type == 1 ? 5 : 1 } }));
            }
            Progress(s, r, 5);
            return resp;
        }

        // ---- energy

        energyinforesp EnergyInfo(Session s, Role r, energyinforeq q)
        {
            if (!q.isalltype && (q.energytype < 0 || q.energytype > 2)) return Fail<energyinforesp>(EBad);
            energyinforesp resp = new energyinforesp { roleid = r.Id };
            foreach (int t in q.isalltype ? new[] { 0, 1, 2 } : new[] { q.energytype })
                resp.energys.Add(EnergyInfo(r, t));
            return resp;
        }

        // operatetype 1 stamina (buy_vit_cost[buys] diamonds for buy_vit_evenpoint[0]), 0 skill points (buy_skill_*)
        buyenergyresp BuyEnergy(Session s, Role r, buyenergyreq q)
        {
            if (q.operatetype < 0 || q.operatetype > 1) return Fail<buyenergyresp>(EBad);
            string k = q.operatetype == 1 ? "buy_vit" : "buy_skill";
            Energy e = Regen(r, q.operatetype);
            int cost = cfg.C(k + "_cost", e.Buys, -1);
            if (cost < 0 || !Take(s, r, new[] { 1, cost })) return Fail<buyenergyresp>(ELack);
            e.Buys++;
            AddEnergy(s, r, q.operatetype, cfg.C(k + "_evenpoint", 0, q.operatetype == 1 ? 60 : 10));
            return new buyenergyresp { roleid = r.Id, operatetype = q.operatetype };
        }
    }
}
