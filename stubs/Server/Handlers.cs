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
            handlers[(int)MsgNoC2S.C2S_ADSSTATISTICS] = (s, body) => null;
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
        private static void PushPerson(Session s)
        {
            s.Send((int)MsgNoS2C.S2C_PERSONMSG, s.Player.To<PersonMsgS2C>());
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
            if (s.Player != p)
            {
                IdleIncome(s, p);
            }
            s.Player = p;
            LoginMsgS2C reply = p.To<LoginMsgS2C>();
            reply.code = 0;
            p.offlineaward = 0;     // paid once: yugan already holds it
            return reply;
        }

        private object PersonMsg(Session s, string body)
        {
            return s.Player.To<PersonMsgS2C>();
        }
    }
}
