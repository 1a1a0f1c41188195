// Stand-in for the game server: the cats (list, level-up, rename, cleaning, petting, activation by level).
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Platform.Net;

namespace Server
{
    public partial class GameServer
    {
        private const int RenameCost = 1000;

        private void RegisterCats()
        {
            handlers[(int)MsgNoC2S.C2S_GETCATMSG] = GetCats;
            handlers[(int)MsgNoC2S.C2S_LEVELUPCATMSG] = LevelUpCats;
            handlers[(int)MsgNoC2S.C2S_RENAMECAT] = RenameCat;
            handlers[(int)MsgNoC2S.C2S_CLEANCATMSG] = CleanCat;
            handlers[(int)MsgNoC2S.C2S_StrokingRequest] = StrokeCat;
        }

        // The row of S-升级互动表 for a cat at a level.
        private JToken UpgradeRow(int catid, int level)
        {
            return Table("UpgradeTableSc").First(r => (int)r["catid"] == catid && (int)r["catlevel"] == level);
        }

        // Idle income follows the active cats' rates.
        private static void SumIdleRate(Player p)
        {
            p.catsguaji = (int)p.catdata.Where(c => c.state == 1).Sum(c => c.guaji);
        }

        // Every cat, locked ones (state 0) included.
        private object GetCats(Session s, string body)
        {
            return new GetCatMessageS2C { data = s.Player.catdata };
        }

        // Entries "catid-targetLevel": each level from the current one up to the target costs its upconsumecount.
        // A target at or below the current level changes nothing; short of fish, nothing changes at all.
        private object LevelUpCats(Session s, string body)
        {
            Player p = s.Player;
            double cost = 0;
            int levels = 0;
            Dictionary<CatMessage, int> raised = new Dictionary<CatMessage, int>();
            foreach (string entry in Read<LevelUpCatC2S>(body).catidList)
            {
                string[] parts = entry.Split('-');
                CatMessage cat = p.catdata.Find(c => c.catid == int.Parse(parts[0]) && c.state == 1);
                int target = int.Parse(parts[1]);
                if (cat == null || target <= cat.catlevel)
                {
                    continue;
                }
                for (int level = cat.catlevel; level < target; level++)
                {
                    cost += double.Parse((string)UpgradeRow(cat.catid, level)["upconsumecount"]);
                }
                levels += target - cat.catlevel;
                raised[cat] = target;
            }
            if (cost > p.yugan)
            {
                return new LevelUpCatS2C { code = 0, msg = "鱼干不足" };
            }
            p.yugan -= cost;
            foreach (KeyValuePair<CatMessage, int> pair in raised)
            {
                pair.Key.catlevel = pair.Value;
                pair.Key.guaji = (double)UpgradeRow(pair.Key.catid, pair.Value)["guaji"];
            }
            SumIdleRate(p);
            PushPerson(s);
            for (int i = 0; i < levels; i++)
            {
                TaskProgress(s, 1);
            }
            return new LevelUpCatS2C { code = 1, data = raised.Keys.ToList() };
        }

        private object RenameCat(Session s, string body)
        {
            Player p = s.Player;
            RenameCatC2S request = Read<RenameCatC2S>(body);
            CatMessage cat = p.catdata.Find(c => c.id == request.id);
            if (cat == null || string.IsNullOrEmpty(request.name) || request.name == cat.name || p.catbi < RenameCost)
            {
                return new RenameCatS2C { code = 0 };
            }
            p.catbi -= RenameCost;
            cat.name = request.name;
            PushPerson(s);
            return new RenameCatS2C { code = 1, data = cat };
        }

        // A bath costs the cleanconsumecount of the cat's level and makes it clean again.
        private object CleanCat(Session s, string body)
        {
            Player p = s.Player;
            CatMessage cat = p.catdata.Find(c => c.id == Read<CleanCatC2S>(body).id);
            double cost = cat == null ? 0 : (double)UpgradeRow(cat.catid, cat.catlevel)["cleanconsumecount"];
            if (cat == null || cost > p.yugan)
            {
                return new CleanCatS2C { code = 0 };
            }
            p.yugan -= cost;
            cat.cleanliness = 100;
            PushPerson(s);
            return new CleanCatS2C { code = 1, data = cat };
        }

        // Petting gives the fish and exp of F-抚摸表's row for the cat's level; the client flies the fish in.
        private object StrokeCat(Session s, string body)
        {
            CatMessage cat = s.Player.catdata.Find(c => c.id == Read<StrokingData>(body).id);
            if (cat == null)
            {
                return new StrokingDataBack { code = 0 };
            }
            JToken row = Table("TouchCatTableSc").First(r => (int)r["level"] == cat.catlevel);
            double fish = (double)row["yugannum"];
            GainExp(s, (double)row["expnum"]);     // a level-up pushes the totals: before the fish, which fly in
            s.Player.yugan += fish;
            TaskProgress(s, 2);
            return new StrokingDataBack { code = 1, data = new StrokingItem { catid = cat.catid, fondleawd = fish } };
        }

        // Locked cats whose unlock level in M-猫咪命名表 the player's level reached are activated under the table's name, one
        // push each; then the totals with the new idle rate.
        partial void ActivateCats(Session s)
        {
            Player p = s.Player;
            int before = p.catcount;
            foreach (JToken row in Table("CatNameTableSc"))
            {
                CatMessage cat = p.catdata.Find(c => c.catid == (int)row["catid"]);
                if (cat != null && cat.state == 0 && (int)row["unlocklevel"] <= p.pleve)
                {
                    cat.state = 1;
                    cat.name = (string)row["catname"];
                    cat.guaji = (double)UpgradeRow(cat.catid, cat.catlevel)["guaji"];
                    s.Send((int)MsgNoS2C.S2C_Activation, new ActivationCatS2C { code = 1, data = cat });
                }
            }
            if (p.catcount > before)
            {
                SumIdleRate(p);
                PushPerson(s);
            }
        }
    }
}
