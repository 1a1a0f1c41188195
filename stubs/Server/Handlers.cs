// Stand-in for the game server: the replies, one handler per request number.
using System;
using Newtonsoft.Json;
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
        }

        private static T Read<T>(string body)
        {
            return JsonConvert.DeserializeObject<T>(body);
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
