// Part of the game-server stand-in: login, reconnect, role creation, guides, mail, chat, rank and
// the GM requests.
using System;
using System.Collections.Generic;
using System.Linq;
using chat;
using guide;
using login;
using mail;
using rank;
using reconnect;
using test;

namespace GameServer
{
    partial class Game
    {
        loginresp Login(Session s, Role _, loginreq q)
        {
            Account a = store.Accounts.Values.FirstOrDefault(x => x.Uin == (int)q.uin);
            if (a == null || a.Key != (long)q.privateKey) return Fail<loginresp>(EDenied);
            Attach(s, a);
            loginresp resp = new loginresp { servertime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
            if (a.Role == null) resp.errorcode = ENoRole;
            else resp.baseinfo = Base(a.Role, cfg);
            return resp;
        }

        // One connection per account: an older one is told (multilogin) and logged out; its client
        // reads the notice and closes the connection itself.
        void Attach(Session s, Account a)
        {
            foreach (Session o in Online.Where(o => o != s && o.Acc == a).ToList())
            {
                o.Send(8201, new multiloginnoti { roleid = a.Role == null ? 0 : a.Role.Id });
                o.Acc = null;
                Online.Remove(o);
            }
            s.Acc = a;
            if (!Online.Contains(s)) Online.Add(s);
        }

        reconnectgameresp Reconnect(Session s, Role _, reconnectgamereq q)
        {
            // A role that a later login holds is not taken back by the connection it replaced.
            Account a = store.Accounts.Values.FirstOrDefault(x => x.Role != null && x.Role.Id == (int)q.roleID && x.Key != 0 && !Online.Any(o => o.Acc == x));
            if (a == null) return Fail<reconnectgameresp>(EDenied);
            Attach(s, a);
            return new reconnectgameresp();
        }

        // The tutorial's battles field 4, 10 and 12 (UIMap's guide team), each read from the role's heroes (UIFight.initHeros).
        static readonly int[] TutorialTeam = { 4, 10, 12 };

        createroleresp CreateRole(Session s, Role _, createrolereq q)
        {
            Account a = s.Acc;
            if (a == null || a.Uin != q.uin || a.Key != q.key) return Fail<createroleresp>(EDenied);
            if (a.Role != null) return Fail<createroleresp>(EBad);
            if (string.IsNullOrEmpty(q.name) || Roles.Any(x => x.Name == q.name)) return Fail<createroleresp>(ENameTaken);
            Role r = a.Role = new Role { Id = store.NextRoleId++, Name = q.name };
            // the start: the first of the tutorial's team, the Archer (the altar guide's two draws bring the
            // others, BuyBox), diamonds (1), coins (2), exp potions (101), sweep tickets (50), full energy
            r.Heroes[TutorialTeam[0]] = NewHero(TutorialTeam[0], cfg.Heroes[TutorialTeam[0]].star);
            r.Items = new Dictionary<int, int> { { 1, 500 }, { 2, 20000 }, { 101, 10 }, { 50, 5 } };
            for (int t = 0; t < 3; t++) r.Energy[t] = new Energy { Count = EnergyMax(r, t), Stamp = Now };
            r.ArenaRank = r.ArenaBest = Math.Max(1000, Roles.Max(x => x.ArenaRank)) + 1;
            r.ArenaTeam.AddRange(r.Heroes.Keys.Take(1));
            AddMail(s, r, "System", "Welcome, " + q.name + "!", new[] { new[] { 1, 100 } });
            return new createroleresp { name = r.Name, roleid = r.Id };
        }

        guideinforesp GuideInfo(Session s, Role r, guideinforeq q)
        {
            guideinforesp resp = new guideinforesp { roleid = r.Id };
            resp.guides.AddRange(r.Guides);
            return resp;
        }

        handlerguideresp HandlerGuide(Session s, Role r, handlerguidereq q)
        {
            if (!r.Guides.Contains(q.guide)) r.Guides.Add(q.guide);
            return new handlerguideresp { roleid = r.Id, guide = q.guide };
        }

        herochangeresp HeroChange(Session s, Role r, herochangereq q)
        {
            if (!cfg.Heroes.ContainsKey(q.herotype)) return Fail<herochangeresp>(EBad);
            Hero h;
            if (!r.Heroes.TryGetValue(q.herotype, out h)) h = r.Heroes[q.herotype] = NewHero(q.herotype, q.herostar);
            h.Star = q.herostar;
            h.Stage = q.herostage;
            h.Exp = q.heroexp;
            s.HeroExp.Add(h.Type);
            return new herochangeresp();
        }

        additemresp AddItem(Session s, Role r, additemreq q)
        {
            if (q.itemcount <= 0) return Fail<additemresp>(EBad);
            Give(s, r, q.itemid, q.itemcount);
            return new additemresp();
        }

        // ---- mail

        void AddMail(Session s, Role r, string sender, string text, IEnumerable<int[]> items)
        {
            Mail m = new Mail { No = r.NextMail++, Time = Now, Head = text, Text = text, Sender = sender, Items = items.ToList() };
            r.Mails.Add(m);
            mailinfonoti n = new mailinfonoti { roleid = r.Id };
            n.mails.Add(MailInfo(m));
            s.Push(8244, n);
        }

        static gmailinfo MailInfo(Mail m)
        {
            gmailinfo g = new gmailinfo { mailno = m.No, mailstatus = m.Status, mailhead = m.Head, mailcontent = m.Text, mailsender = m.Sender, sendtime = m.Time };
            g.iteminfos.AddRange(m.Items.Select(i => Item(i[0], i[1])));
            return g;
        }

        mailinforesp MailInfo(Session s, Role r, mailinforeq q)
        {
            mailinforesp resp = new mailinforesp { roleid = r.Id };
            resp.mails.AddRange(r.Mails.Select(MailInfo));
            return resp;
        }

        // operatetype 1 takes the attachments and removes the mail; any other marks it read
        mailoperateresp MailOperate(Session s, Role r, mailoperatereq q)
        {
            Mail m = r.Mails.FirstOrDefault(x => x.No == q.mailno);
            if (m == null) return Fail<mailoperateresp>(EBad);
            if (q.operatetype == 1)
            {
                Give(s, r, m.Items);
                r.Mails.Remove(m);
            }
            else m.Status = 1;
            return new mailoperateresp { roleid = r.Id, mailno = m.No, operatetype = q.operatetype };
        }

        // ---- chat: world messages (type 0) are numbered and polled; other types go to everyone online

        chatresp Say(Session s, Role r, chatreq q)
        {
            if (string.IsNullOrEmpty(q.chatmsg)) return Fail<chatresp>(EBad);
            Chat c = new Chat { No = ++store.ChatNo, RoleId = r.Id, Name = r.Name, Level = Level(r), Time = Now, Text = q.chatmsg };
            if (q.chattype == 0)
            {
                store.World.Add(c);
                if (store.World.Count > 100) store.World.RemoveAt(0);
            }
            else
            {
                foreach (Session o in Online.Where(o => o != s && o.R != null))
                    o.Send(8272, new chatnoti { chattype = q.chattype, chat = ChatInfo(c) });
            }
            return new chatresp();
        }

        static gchat ChatInfo(Chat c)
        {
            return new gchat { baseinfo = new login.rolebaseinfo { roleid = c.RoleId, name = c.Name, level = c.Level }, chatmsg = c.Text, chattime = c.Time };
        }

        worldchatresp WorldChat(Session s, Role r, worldchatreq q)
        {
            worldchatresp resp = new worldchatresp { newchatno = store.ChatNo };
            resp.chats.AddRange(store.World.Where(c => c.No > q.chatno).TakeLast(35).Select(ChatInfo));
            return resp;
        }

        // ---- rank: 0 by level, 1 by power (opt1)

        rankresp Rank(Session s, Role r, rankreq q)
        {
            rankresp resp = new rankresp { ranktype = q.ranktype };
            var l = q.ranktype == 1 ? Roles.OrderByDescending(Power) : Roles.OrderByDescending(x => x.Exp);
            resp.rankinfos.AddRange(l.Take(50).Select(x => new grankinfo { baseinfo = Base(x, cfg), opt1 = q.ranktype == 1 ? Power(x) : 0 }));
            return resp;
        }
    }
}
