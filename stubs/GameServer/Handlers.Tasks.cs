// Part of the game-server stand-in: tasks and achievements (task_prize_c), the monthly sign-in, and
// the tavern quests (pub_task_c).
using System;
using System.Collections.Generic;
using System.Linq;
using pubtask;
using signup;
using task;

namespace GameServer
{
    partial class Game
    {
        taskinforesp TaskInfo(Session s, Role r, taskinforeq q)
        {
            taskinforesp resp = new taskinforesp { roleid = r.Id, ball = q.ball, bAchievement = q.bachievement };
            resp.tasks.AddRange(Tasks(r, q.ball || !q.bachievement, q.ball || q.bachievement));
            return resp;
        }

        // the prize of task_prize_c (items and player exp); an achievement's reply carries the next one
        taskprizeresp TaskPrize(Session s, Role r, taskprizereq q)
        {
            gtaskinfo t = Tasks(r, true, true).FirstOrDefault(x => x.taskid == q.taskid);
            if (t == null || t.taskstatus != 2) return Fail<taskprizeresp>(EBad);
            veldarex.TASK_PRIZE c = cfg.Tasks[t.taskid];
            (t.taskid <= 999 ? r.ClaimedToday : r.Claimed).Add(t.taskid);
            Give(s, r, c.items.Select(i => new[] { i.itemid, i.itemcount }));
            AddPlayerExp(s, r, c.exp);
            taskprizeresp resp = new taskprizeresp { roleid = r.Id, taskid = t.taskid };
            if (t.taskid > 999)
                resp.task = Tasks(r, false, true).FirstOrDefault(x => x.taskid / 1000 == t.taskid / 1000 && x.taskid != t.taskid);
            return resp;
        }

        // ---- sign-in: one prize a day of the month (coins, diamonds every seventh day), chests at
        // 1, 7, 14, 21 and 28 days signed; one free make-up a month, then signup_cost[0] diamonds

        static readonly int[] ChestDays = { 1, 7, 14, 21, 28 };

        static List<int[]> SignPrize(int day, bool chest)
        {
            if (chest) return new List<int[]> { new[] { 1, 4 * day } };
            return new List<int[]> { day % 7 == 0 ? new[] { 1, 50 } : new[] { 2, 1000 + 100 * day } };
        }

        void SignMonth(Role r)
        {
            int m = DateTime.Now.Year * 12 + DateTime.Now.Month;
            if (r.SignMonth == m) return;
            r.SignMonth = m;
            r.SignFreeUsed = false;
            r.Signed.Clear();
            r.Chests.Clear();
        }

        signupinforesp SignupInfo(Session s, Role r, signupinforeq q)
        {
            SignMonth(r);
            DateTime now = DateTime.Now;
            signupinforesp resp = new signupinforesp { roleid = r.Id, month = now.Month, days = now.Day, hasfree = !r.SignFreeUsed };
            for (int d = 1; d <= DateTime.DaysInMonth(now.Year, now.Month); d++)
                resp.signups.Add(SignInfo(d, r.Signed.Contains(d), false));
            foreach (int d in ChestDays)
                resp.cumulativeprizes.Add(SignInfo(d, r.Chests.Contains(d), true));
            return resp;
        }

        static gsignupprize SignInfo(int day, bool done, bool chest)
        {
            gsignupprize p = new gsignupprize { days = day, status = done ? 1 : 0 };
            p.prizes.AddRange(Items(SignPrize(day, chest)));
            return p;
        }

        // type 1 signs a day, type 2 opens a chest
        getsignupprizeresp SignupPrize(Session s, Role r, getsignupprizereq q)
        {
            SignMonth(r);
            int today = DateTime.Now.Day;
            if (q.type == 1)
            {
                if (q.days < 1 || q.days > today || r.Signed.Contains(q.days)) return Fail<getsignupprizeresp>(EBad);
                if (q.days != today && r.SignFreeUsed && !Take(s, r, new[] { 1, cfg.C("signup_cost", 0, 20) })) return Fail<getsignupprizeresp>(ELack);
                if (q.days != today) r.SignFreeUsed = true;
                r.Signed.Add(q.days);
            }
            else
            {
                if (q.type != 2 || !ChestDays.Contains(q.days) || r.Chests.Contains(q.days) || r.Signed.Count < q.days) return Fail<getsignupprizeresp>(EBad);
                r.Chests.Add(q.days);
            }
            Give(s, r, SignPrize(q.days, q.type == 2));
            return new getsignupprizeresp { roleid = r.Id, type = q.type, days = q.days };
        }

        // ---- tavern quests: heroes go for tasktime seconds at energycount stamina, donecount times a
        // day; the prize is one of each listed item, coins as 100 per stamina point

        gpubtaskinfo PubInfo(Role r, int id)
        {
            Pub p;
            if (!r.Pubs.TryGetValue(id, out p)) p = r.Pubs[id] = new Pub();
            gpubtaskinfo i = new gpubtaskinfo { taskid = id, taskendtime = p.End, finishcount = p.Count, successprob = 100 };
            i.heros.AddRange(p.Heroes);
            return i;
        }

        pubtaskinforesp PubTaskInfo(Session s, Role r, pubtaskinforeq q)
        {
            pubtaskinforesp resp = new pubtaskinforesp();
            resp.tasks.AddRange(cfg.Pubs.Keys.OrderBy(k => k).Select(k => PubInfo(r, k)));
            return resp;
        }

        startpubtaskresp StartPubTask(Session s, Role r, startpubtaskreq q)
        {
            veldarex.PUB_TASK c;
            if (!cfg.Pubs.TryGetValue(q.taskid, out c)) return Fail<startpubtaskresp>(EBad);
            PubInfo(r, c.taskid);
            Pub p = r.Pubs[c.taskid];
            var busy = r.Pubs.Values.Where(x => x.End != 0).SelectMany(x => x.Heroes);
            if (p.End != 0 || q.heros.Count == 0 || q.heros.Count > Math.Max(1, c.heroslot) || q.heros.Any(h => !r.Heroes.ContainsKey(h) || busy.Contains(h)))
                return Fail<startpubtaskresp>(EBad);
            if (p.Count >= Math.Max(1, c.donecount) || !UseEnergy(s, r, 1, c.energycount)) return Fail<startpubtaskresp>(ELack);
            p.End = Now + c.tasktime;
            p.Heroes = q.heros.ToList();
            Progress(s, r, 3);
            return new startpubtaskresp { taskid = c.taskid, taskinfo = PubInfo(r, c.taskid) };
        }

        endpubtaskresp EndPubTask(Session s, Role r, endpubtaskreq q)
        {
            Pub p;
            if (!r.Pubs.TryGetValue(q.taskid, out p) || p.End == 0 || p.End > Now) return Fail<endpubtaskresp>(EBad);
            p.End = 0;
            p.Count++;
            p.Heroes.Clear();
            endpubtaskresp resp = new endpubtaskresp { taskid = q.taskid };
            resp.prizes.AddRange(Give(s, r, cfg.Pubs[q.taskid].itemprizes.Select(i => Prize(i, cfg.Pubs[q.taskid].energycount))));
            resp.taskinfo = PubInfo(r, q.taskid);
            return resp;
        }
    }
}
