// Stand-in for the game server: friends (the players this player invited) and the share page's figures.
using System;
using System.Collections.Generic;
using System.Linq;
using Platform.Net;

namespace Server
{
    public partial class Player
    {
        public string invitedby;        // loginid of the player who invited this one
        public float settlement;        // what this friend has earned its inviter
        public double logouttime;       // server clock (Now) of the last logout; a seed's is seconds before the start
        public double yday, allwages, activewages;  // the share page's wages: yesterday, in all, from active friends
        public int invitewages;
        public List<string> marqueelist = new List<string>();
    }

    public partial class GameServer
    {
        private void RegisterFriends()
        {
            handlers[(int)MsgNoC2S.C2S_FRIEND] = FriendList;
            handlers[(int)MsgNoC2S.C2S_SHARE] = Share;
        }

        private List<Player> Friends(Player p)
        {
            return Players.Values.Where(f => f.invitedby == p.loginid).ToList();
        }

        // lastlogouttime: "0" while the friend is logged in, else unix seconds of the last logout.
        private object FriendList(Session s, string body)
        {
            long unixNow = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            List<Session> open;
            lock (sessions)
            {
                open = sessions.Where(x => !x.Closed).ToList();
            }
            return new FriendListS2C
            {
                code = 1,
                data = Friends(s.Player).Select(f => new FriendMsg
                {
                    userid = f.loginid,
                    nickname = f.nickname,
                    level = f.pleve,
                    icon = f.icon ?? "",
                    settlement = f.settlement,
                    lastlogouttime = open.Any(x => x.Player == f) ? "0" : (unixNow - (long)(Now - f.logouttime)).ToString()
                }).ToList()
            };
        }

        private object Share(Session s, string body)
        {
            ShareMsg data = s.Player.To<ShareMsg>();
            data.invitecount = Friends(s.Player).Count;
            return new ShareS2C { code = 1, data = data };
        }
    }
}
