// Stand-in for the game server: part-time jobs. Cats whose features (summed by star level) meet a job's needs
// are sent for its duration, then its wages are collected; jobs not started can be replaced by ad.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Platform.Net;

namespace Server
{
    public partial class Player
    {
        public List<PartTimeData> ptjobs;           // made on the first list request
        public int ptjobcount;                      // jobs made so far
        public Dictionary<int, int[]> ptjobcats = new Dictionary<int, int[]>();     // chosen cats (catid) by job
        public Dictionary<int, double> ptjobend = new Dictionary<int, double>();    // server clock when a started job is done
    }

    public partial class GameServer
    {
        // The kinds of job, made in turn: the features and star sums it needs, its wages and its seconds.
        private static readonly PartTimeData[] JobKinds =
        {
            new PartTimeData { content = "咖啡店帮工", refeature1 = 1, recount1 = 1, wages1 = 20001, wagescount1 = 500, duration = 600 },
            new PartTimeData { content = "花店送货", refeature1 = 2, recount1 = 1, refeature2 = 1, recount2 = 1,
                wages1 = 20001, wagescount1 = 800, wages2 = 20002, wagescount2 = 20, duration = 1800 },
            new PartTimeData { content = "书店整理", refeature1 = 3, recount1 = 2, wages1 = 20002, wagescount1 = 50, duration = 3600 },
            new PartTimeData { content = "面包房试吃", refeature1 = 4, recount1 = 1, wages1 = 20001, wagescount1 = 300, duration = 300 },
        };

        private void RegisterPartTime()
        {
            handlers[(int)MsgNoC2S.C2S_GETPARTTIMELIST] = (s, body) =>
            {
                s.Player.parttimeguide = 1;     // the client only sets it locally when its guide opens
                return new PartTimeMsgS2C { code = 1, data = Jobs(s.Player).ToArray() };
            };
            handlers[(int)MsgNoC2S.C2S_GETPARTTIMECATLIST] = (s, body) =>
                new PartTimeCatLisS2C { code = 1, data = s.Player.catdata.Where(c => c.state != 0).ToList() };
            handlers[(int)MsgNoC2S.C2S_PARTTIMEFITSELECT] = (s, body) =>
            {
                PartTimeData job = Job(s.Player, body);
                return new PartTimeFitSelectS2C { code = 1, data = job == null ? new CatMessage[0] : Fit(s.Player, job) };
            };
            handlers[(int)MsgNoC2S.C2S_PARTTIMEUSERSELECT] = (s, body) =>
            {
                PartTimeUserSelectListC2S select = Read<PartTimeUserSelectListC2S>(body);
                s.Player.ptjobcats[int.Parse(select.ptjobid)] = select.catListids ?? new int[0];
                return new PartTimeOperateResultS2C { code = 1 };
            };
            handlers[(int)MsgNoC2S.C2S_PARTTIMESTART] = StartJob;
            handlers[(int)MsgNoC2S.C2S_PARTTIMERESET] = (s, body) =>
            {
                PartTimeData job = Job(s.Player, body);
                if (job == null || job.state != 1)
                {
                    return new PartTimeOperateResultS2C { code = 0 };
                }
                FreeCats(s.Player, job);
                job.state = 0;
                job.resttime = job.duration;
                return new PartTimeOperateResultS2C { code = 1, data = job };
            };
            handlers[(int)MsgNoC2S.C2S_PARTTIMEGETREWARD] = (s, body) =>
            {
                PartTimeData job = Job(s.Player, body);
                if (job == null || job.state != 2)
                {
                    return new PartTimeOperateResultS2C { code = 0 };
                }
                FreeCats(s.Player, job);
                s.Player.ptjobs.Remove(job);
                Wages(s, job.wages1, job.wagescount1);
                Wages(s, job.wages2, job.wagescount2);
                PushPerson(s);      // the wage popup flies nothing in
                return new PartTimeOperateResultS2C { code = 1, data = job };
            };
            handlers[(int)MsgNoC2S.C2S_PARTTIMEREFRESHLIST] = (s, body) =>
            {
                Player p = s.Player;
                if (p.ptrefreshcount <= 0)
                {
                    return new PartTimeMsgS2C { code = 0 };
                }
                p.ptrefreshcount--;
                List<PartTimeData> jobs = Jobs(p);
                for (int i = 0; i < jobs.Count; i++)
                {
                    if (jobs[i].state == 0 || jobs[i].state == 3)
                    {
                        jobs[i] = NewJob(p);
                    }
                }
                return new PartTimeMsgS2C { code = 1, data = jobs.ToArray() };
            };
        }

        // The player's jobs (at first one a cat owned, up to three), a started one turning done (state 2) when its time is out.
        private List<PartTimeData> Jobs(Player p)
        {
            if (p.ptjobs == null)
            {
                p.ptjobs = new List<PartTimeData>();
                while (p.ptjobs.Count < System.Math.Min(3, System.Math.Max(1, p.catcount)))
                {
                    p.ptjobs.Add(NewJob(p));
                }
            }
            foreach (PartTimeData job in p.ptjobs.Where(j => j.state == 1))
            {
                job.resttime = (int)System.Math.Max(0, System.Math.Ceiling(p.ptjobend[job.ptjobid] - Now));
                if (job.resttime == 0)
                {
                    job.state = 2;
                }
            }
            return p.ptjobs;
        }

        private static PartTimeData NewJob(Player p)
        {
            PartTimeData job = JObject.FromObject(JobKinds[p.ptjobcount++ % JobKinds.Length]).ToObject<PartTimeData>();
            job.ptjobid = p.ptjobcount;
            job.userid = p.loginid;
            job.resttime = job.duration;
            return job;
        }

        // The job a PartTimeCatListC2S names.
        private PartTimeData Job(Player p, string body)
        {
            int id;
            int.TryParse(Read<PartTimeCatListC2S>(body).ptjobid, out id);
            return Jobs(p).FirstOrDefault(j => j.ptjobid == id);
        }

        // Whether the cats' star levels, summed by feature, reach what the job needs.
        private static bool Meets(PartTimeData job, IEnumerable<CatMessage> cats)
        {
            return cats.Where(c => c.feature == job.refeature1).Sum(c => c.starlevel) >= job.recount1
                && (job.recount2 <= 0 || cats.Where(c => c.feature == job.refeature2).Sum(c => c.starlevel) >= job.recount2);
        }

        // Up to two free cats that meet the job, the best stars of each needed feature first; none if they can't.
        private static CatMessage[] Fit(Player p, PartTimeData job)
        {
            List<CatMessage> free = p.catdata.Where(c => c.state != 0 && c.ptjobstate == 0).OrderByDescending(c => c.starlevel).ToList();
            List<CatMessage> chosen = new List<CatMessage>();
            foreach (int[] need in new[] { new[] { job.refeature1, job.recount1 }, new[] { job.refeature2, job.recount2 } })
            {
                foreach (CatMessage cat in free.Where(c => c.feature == need[0]))
                {
                    if (need[1] > 0 && chosen.Where(c => c.feature == need[0]).Sum(c => c.starlevel) < need[1] && !chosen.Contains(cat))
                    {
                        chosen.Add(cat);
                    }
                }
            }
            return chosen.Count <= 2 && Meets(job, chosen) ? chosen.ToArray() : new CatMessage[0];
        }

        // Starts the job with the chosen cats if they are free and meet it.
        private object StartJob(Session s, string body)
        {
            Player p = s.Player;
            PartTimeData job = Job(p, body);
            int[] ids;
            if (job == null || (job.state != 0 && job.state != 3) || !p.ptjobcats.TryGetValue(job.ptjobid, out ids))
            {
                return new PartTimeOperateResultS2C { code = 0 };
            }
            List<CatMessage> cats = p.catdata.Where(c => ids.Contains(c.catid) && c.state != 0).ToList();
            if (cats.Count == 0 || cats.Count > 2 || cats.Any(c => c.ptjobstate != 0) || !Meets(job, cats))
            {
                return new PartTimeOperateResultS2C { code = 0 };
            }
            foreach (CatMessage cat in cats)
            {
                cat.ptjobstate = 1;
                cat.ptjobid = job.ptjobid;
            }
            job.state = 1;
            job.resttime = job.duration;
            p.ptjobend[job.ptjobid] = Now + job.duration;
            TaskProgress(s, 5);
            return new PartTimeOperateResultS2C { code = 1, data = job };
        }

        private static void FreeCats(Player p, PartTimeData job)
        {
            foreach (CatMessage cat in p.catdata.Where(c => c.ptjobstate == 1 && c.ptjobid == job.ptjobid))
            {
                cat.ptjobstate = 0;
                cat.ptjobid = 0;
            }
            p.ptjobcats.Remove(job.ptjobid);
        }

        // Wages by kind: 20001 fish, 20002 coins, 20003 exp.
        private void Wages(Session s, int kind, int count)
        {
            switch (kind)
            {
                case 20001: s.Player.yugan += count; break;
                case 20002: s.Player.catbi += count; break;
                case 20003: GainExp(s, count); break;
            }
        }
    }
}
