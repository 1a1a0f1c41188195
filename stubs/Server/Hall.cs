// Stand-in for the game server: the hall's own jobs (speed boost, free fish, litter, gift box, lucky cat).
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Platform.Net;

namespace Server
{
    public partial class Player
    {
        [JsonIgnore] public double boostEnd;                // server clock when the speed boost ends
        [JsonIgnore] public double giveaway;                // free fish offered, kept for the claim
        [JsonIgnore] public int gift, giftClaimed;          // gift box coins pending, and the last claimed (for its double)
        [JsonIgnore] public LuckyCatRequestDataS2C luckycat; // lucky cat reward pending
    }

    public partial class GameServer
    {
        // The client counts the boost down from 300 s; a gift comes a while after login and after each claim.
        private const int BoostSeconds = 300, FirstGiftSeconds = 20, NextGiftSeconds = 60;

        private void RegisterHall()
        {
            handlers[(int)MsgNoC2S.C2S_QUICK] = Quick;
            handlers[(int)MsgNoC2S.C2S_COINGIVEAWAY] = CoinGiveAway;
            handlers[(int)MsgNoC2S.C2S_GETCOIN] = GetCoin;
            handlers[(int)MsgNoC2S.C2S_WASTERCLEAR] = WasterClear;
            handlers[(int)MsgNoC2S.C2S_GETGIFTREWARD] = GiftReward;
            handlers[(int)MsgNoC2S.C2S_GETGIFTREWARDDOUBLE] = GiftRewardDouble;
            handlers[(int)MsgNoC2S.C2S_LUCKYCATGETREWARD] = LuckyCatReward;
            handlers[(int)MsgNoC2S.C2S_LUCKYCATGUIDE] = (s, body) =>
            {
                s.Player.luckycatguide = 1;
                return null;
            };
        }

        // A login: a boost left running goes on (or has ended), a gift comes later, a lucky cat waits.
        private void HallLogin(Session s, Player p, LoginMsgS2C reply)
        {
            if (p.accstate == 1 && p.boostEnd == 0)
            {
                p.boostEnd = Now + p.accresttime;
            }
            double left = p.boostEnd - Now;
            if (p.accstate == 1 && left > 0)
            {
                reply.accresttime = p.accresttime = (int)Math.Ceiling(left);
                reply.catsguaji = p.catsguaji * 2;
                EndBoost(s, p, left);
            }
            else
            {
                reply.accstate = p.accstate = 0;
                reply.accresttime = p.accresttime = 0;
            }
            NextGift(s, p, FirstGiftSeconds);
            if (p.luckycat == null)
            {
                p.luckycat = LuckyCat(p);
            }
        }

        // Speed boost by ad: idle income doubles for 300 s; S2C_QUICK with the normal rate ends it.
        private object Quick(Session s, string body)
        {
            Player p = s.Player;
            p.accstate = 1;
            p.accresttime = BoostSeconds;
            p.boostEnd = Now + BoostSeconds;
            EndBoost(s, p, BoostSeconds);
            return new QuilkMsgS2C { data = new QuilkData { catsguaji = p.catsguaji * 2 } };
        }

        private void EndBoost(Session s, Player p, double seconds)
        {
            double end = p.boostEnd;
            After(seconds, () =>
            {
                if (p.boostEnd != end)
                {
                    return;     // a later boost replaced this one
                }
                p.accstate = 0;
                p.accresttime = 0;
                if (!s.Closed && s.Player == p)
                {
                    s.Send((int)MsgNoS2C.S2C_QUICK, new QuilkMsgS2C { data = new QuilkData { catsguaji = p.catsguaji } });
                }
            });
        }

        // Free fish by ad: the offer (the cheapest upgrade of an owned cat, as the hall shows it) is kept until the ad is watched.
        private object CoinGiveAway(Session s, string body)
        {
            JArray upgrades = Table("UpgradeTableSc");
            s.Player.giveaway = s.Player.catdata.Where(c => c.state == 1)
                .SelectMany(c => upgrades.Where(r => (int)r["catid"] == c.catid && (int)r["catlevel"] == c.catlevel))
                .Select(r => double.Parse((string)r["upconsumecount"])).DefaultIfEmpty(0).Min();
            return new GiveAwayData { code = 1, data = new RewardItem { yugan = 20001, yugannum = s.Player.giveaway } };
        }

        private object GetCoin(Session s, string body)
        {
            Player p = s.Player;
            if (p.giveaway <= 0)
            {
                return new GetCodeMsgS2C { code = 0 };
            }
            p.yugan += p.giveaway;
            p.giveaway = 0;
            return new GetCodeMsgS2C { code = 1 };
        }

        // Litter: the fish of L-垃圾清理表 for the player's level (the last row below it past the table's end).
        private object WasterClear(Session s, string body)
        {
            Player p = s.Player;
            JToken row = Table("WasterCleanTableSc").Where(r => (int)r["level"] <= p.pleve).OrderBy(r => (int)r["level"]).Last();
            double fish = (double)row["yugannum"];
            p.yugan += fish;
            p.rubbish = Math.Max(0, p.rubbish - 1);
            TaskProgress(s, 3);
            return new WasterInfo { times = p.rubbish, code = 1, data = new RewardItem { yugan = 20001, yugannum = fish } };
        }

        // Gift box: pushed when one is pending; a claim of the pending coins adds them, its double adds them again.
        private void NextGift(Session s, Player p, double seconds)
        {
            After(seconds, () =>
            {
                if (s.Closed || s.Player != p)
                {
                    return;
                }
                if (p.gift == 0)
                {
                    p.gift = 10 * p.pleve;
                }
                s.Send((int)MsgNoS2C.S2C_GIFT, new GiftNumber { coinnum = p.gift });
            });
        }

        private object GiftReward(Session s, string body)
        {
            Player p = s.Player;
            if (p.gift <= 0 || Read<RequestGiftReward>(body).coinnum != p.gift)
            {
                return new RequestGiftRewardBack { code = 0 };
            }
            p.catbi += p.gift;
            p.giftClaimed = p.gift;
            p.gift = 0;
            NextGift(s, p, NextGiftSeconds);
            return new RequestGiftRewardBack { code = 1 };
        }

        private object GiftRewardDouble(Session s, string body)
        {
            Player p = s.Player;
            if (p.giftClaimed <= 0 || Read<RequestGiftReward>(body).coinnum != p.giftClaimed)
            {
                return new RequestGiftRewardBack { code = 0 };
            }
            p.catbi += p.giftClaimed;
            p.giftClaimed = 0;
            return new RequestGiftRewardBack { code = 1 };
        }

        // Lucky cat: the pending reward is pushed to the hall, granted once on the claim, then a new one waits.
        private void PushLuckyCat(Session s)
        {
            if (s.Player.luckycat != null)
            {
                s.Send((int)MsgNoS2C.S2C_LUCKYCATDATA, new LuckyCatRequestS2C { code = 1, data = s.Player.luckycat });
            }
        }

        // Coins by the player's level (ids: the icons of fish, coins and exp).
        private static LuckyCatRequestDataS2C LuckyCat(Player p)
        {
            return new LuckyCatRequestDataS2C { yugan = 20001, catbi = 20002, catbinum = 20 * p.pleve, plerice = 20003 };
        }

        private object LuckyCatReward(Session s, string body)
        {
            Player p = s.Player;
            LuckyCatRequestDataS2C reward = p.luckycat;
            if (reward != null)
            {
                p.yugan += reward.yugannum;
                p.catbi += (int)reward.catbinum;
                if (reward.plericenum > 0)
                {
                    GainExp(s, reward.plericenum);
                }
            }
            s.Send((int)MsgNoS2C.S2C_LUCKYCATGETREWARD, new GetCodeMsgS2C { code = reward == null ? 0 : 1 });
            p.luckycat = LuckyCat(p);
            PushLuckyCat(s);
            return null;
        }
    }
}
