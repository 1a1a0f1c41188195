// Stand-in for the game server: the replies, one handler per request number.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Platform.Net;

namespace Server
{
    public partial class GameServer
    {
        private void RegisterHandlers()
        {
            handlers[(int)MsgNoC2S.C2S_HEARTBEAT] = HeartBeat;
            handlers[(int)MsgNoC2S.C2S_LOGINSENDTOKEN] = Login;
            handlers[(int)MsgNoC2S.C2S_PERSONMSG] = PersonMsg;
            handlers[(int)MsgNoC2S.C2S_ADSSTATISTICS] = AdWatched;
            RegisterFriends();
            RegisterProfile();
            RegisterMail();
            RegisterTasks();
            RegisterFurniture();
            RegisterCats();
            RegisterGuide();
            RegisterLottery();
            RegisterPartTime();
            RegisterHall();
        }

        private static T Read<T>(string body)
        {
            return JsonConvert.DeserializeObject<T>(body);
        }

        // The rows of a config table (TableData file name, e.g. "UpgradeTableSc"), as the game reads them.
        private JArray Table(string name)
        {
            return (JArray)JObject.Parse(File.ReadAllText(Path.Combine(TableDir, name + ".json")))["DataList"];
        }

        // The hall and the profile read fish and coins from S2C_PERSONMSG: pushed after changes that no fly-in carries.
        private void PushPerson(Session s)
        {
            s.Send((int)MsgNoS2C.S2C_PERSONMSG, PersonMsg(s, null));
        }

        // The red points that follow the player's state when they are sent: free draws left, a mail unread or with an
        // unclaimed attachment, a started job done and not collected; the others are kept where their areas set them.
        private void RedPoints(Player p)
        {
            p.lottery = LotteryDate(p).times > 0 ? 1 : 0;
            p.mail = p.mails.Exists(m => m.state == 0 || (m.isreceive == 0 && m.award != null && m.award.Count > 0)) ? 1 : 0;
            p.ptjob = p.ptjobs != null && Jobs(p).Exists(j => j.state == 2) ? 1 : 0;
        }

        // Hooks between the areas (each written by the area that owns it; a call does nothing until then):
        // a task's condition was met once (type of M-每日任务表: 1 cat upgrade, 2 petting, 3 litter, 4 ad, 5 part-time job);
        partial void TaskProgress(Session s, int type);
        // the player's experience changed: level-up push when a level of R-人物等级表 is passed;
        partial void LevelCheck(Session s);
        // the player's level changed: cats whose unlock level is reached are activated.
        partial void ActivateCats(Session s);

        // Experience granted: the level follows it.
        private void GainExp(Session s, double exp)
        {
            s.Player.plerice += (int)exp;
            LevelCheck(s);
        }

        // Idle income while the player is online: catsguaji fish every 5 s, as the hall's estimate adds them.
        private void IdleIncome(Session s, Player p)
        {
            After(5, () =>
            {
                if (!s.Closed && s.Player == p)
                {
                    p.yugan += p.catsguaji * (p.accstate == 1 ? 2 : 1);
                    IdleIncome(s, p);
                }
            });
        }

        private object HeartBeat(Session s, string body)
        {
            return new HeartBeatS2C { heartbeat = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
        }

        // Both forms carry userID: LoginMsgC2S (type 0) and the SDK's SDK_UserInfoBackMsg JSON (type 1).
        private object Login(Session s, string body)
        {
            string userId = Read<LoginMsgC2S>(body).userID;
            Player p;
            if (userId == null || !Players.TryGetValue(userId, out p))
            {
                return new LoginMsgS2C { code = 1, msg = "用户不存在" };
            }
            bool session = s.Player != p;
            if (session)
            {
                IdleIncome(s, p);
            }
            s.Player = p;
            RedPoints(p);
            LoginMsgS2C reply = p.To<LoginMsgS2C>();
            reply.code = 0;
            s.OfflineAward = p.offlineaward;
            p.offlineaward = 0;     // paid once: yugan already holds it
            if (session)
            {
                HallLogin(s, p, reply);
            }
            return reply;
        }

        // Sent after every ad; the ad that doubles the offline award grants it once more (the hall flies it in).
        private object AdWatched(Session s, string body)
        {
            if (Read<AdsInfo>(body).addesc == (int)AdsUseId.OfflineRewardDouble)
            {
                s.Player.yugan += s.OfflineAward;
                s.OfflineAward = 0;
            }
            TaskProgress(s, 4);
            return null;
        }

        private object PersonMsg(Session s, string body)
        {
            RedPoints(s.Player);
            return s.Player.To<PersonMsgS2C>();
        }
    }
}
