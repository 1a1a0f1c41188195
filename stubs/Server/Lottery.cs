// Stand-in for the game server: the lottery machine, ten free draws a period, more by ad, a prize doubled by ad.
using System;
using Platform.Net;

namespace Server
{
    public partial class Player
    {
        public int lotterytimes = 10;       // free draws left
        public double lotterystart;         // server clock when the period of the first used draw began
        public int lotterydraws;            // draws made: the prize's kind follows it
        public TurnRequestDataS2C lotteryprize;     // the last prize, until it is doubled
    }

    public partial class GameServer
    {
        // Seconds until the used free draws come back.
        public double LotteryPeriod { get; set; } = 4 * 3600;

        private void RegisterLottery()
        {
            handlers[(int)MsgNoC2S.C2S_LOTTERDATE] = (s, body) => LotteryDate(s.Player);
            handlers[(int)MsgNoC2S.C2S_LOTTERREQUEST] = (s, body) =>
            {
                Player p = s.Player;
                LotteryDate(p);
                if (p.lotterytimes == 0)
                {
                    return new TurnRequestS2C { code = 0 };     // the client offers an ad
                }
                if (p.lotterytimes == 10)
                {
                    p.lotterystart = Now;
                }
                p.lotterytimes--;
                return Draw(s);
            };
            handlers[(int)MsgNoC2S.C2S_LOTTERREQUESTADS] = (s, body) => Draw(s);
            handlers[(int)MsgNoC2S.C2S_LOTTERREWARDDOUBLE] = LotteryDouble;
        }

        // The free draws (back to ten once the period is over), the start of the period (ms) and its length (s).
        private ActivitiesPlayMsgS2C LotteryDate(Player p)
        {
            if (p.lotterytimes < 10 && Now - p.lotterystart >= LotteryPeriod)
            {
                p.lotterytimes = 10;
            }
            return new ActivitiesPlayMsgS2C
            {
                times = p.lotterytimes,
                time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - (Now - p.lotterystart) * 1000,
                tiemdifference = (int)LotteryPeriod,
                userid = p.loginid,
            };
        }

        // One prize, exp, fish or coins in turn, growing with the level; the client flies it in.
        private object Draw(Session s)
        {
            Player p = s.Player;
            TurnRequestDataS2C prize = new TurnRequestDataS2C { condation = 1, maxnum = 10, yugan = 20001, catbi = 20002, plerice = 20003 };
            switch (p.lotterydraws++ % 3)
            {
                case 0: prize.plericenum = 20 * p.pleve; break;
                case 1: prize.yugannum = 200 * p.pleve; break;
                default: prize.catbinum = 10 * p.pleve; break;
            }
            p.lotteryprize = prize;
            Grant(s, prize);
            s.Send((int)MsgNoS2C.S2C_LOTTERDATE, LotteryDate(p));   // the view shows the count from it
            return new TurnRequestS2C { code = 1, data = prize };
        }

        private void Grant(Session s, TurnRequestDataS2C prize)
        {
            GainExp(s, prize.plericenum);     // first: a level-up's push must not hold the prize that flies in
            s.Player.yugan += prize.yugannum;
            s.Player.catbi += (int)prize.catbinum;
        }

        // The last prize once more. The doubled popup flies in one prize: the hall gets the first from the push.
        private object LotteryDouble(Session s, string body)
        {
            TurnRequestDataS2C prize = s.Player.lotteryprize;
            if (prize == null)
            {
                return new TurnRequestS2C { code = 0 };
            }
            s.Player.lotteryprize = null;
            PushPerson(s);
            Grant(s, prize);
            return new TurnRequestS2C { code = 1, data = prize };
        }
    }
}
