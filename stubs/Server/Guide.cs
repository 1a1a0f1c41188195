// Stand-in for the game server: the new-user guide's end, the level-ups that experience brings (R-人物等级表)
// and their share reward.
using System.Linq;
using Platform.Net;

namespace Server
{
    public partial class Player
    {
        public TaskCompleteTipsReward upgradewages;   // the last level-up's share reward, until it is taken
    }

    public partial class GameServer
    {
        private void RegisterGuide()
        {
            handlers[(int)MsgNoC2S.C2S_USERUPGRADEMSG] = GuideDone;
            handlers[(int)MsgNoC2S.C2S_UPGRADE_SHARE_REWARDMSG] = UpgradeShare;
        }

        // The guide's last step: the player reaches level 2 (the level-up push answers) and is no longer new.
        private object GuideDone(Session s, string body)
        {
            Player p = s.Player;
            if (p.isnewuser == 1)
            {
                p.isnewuser = 0;
                GainExp(s, System.Math.Max(0, int.Parse((string)Table("LevelTableSc")[0]["fitexp"]) - p.plerice));
                p.yugan += 10000;   // the guide's gift, flown in by the client
            }
            return null;
        }

        // Level = 1 + the levels whose cumulative fitexp is reached.
        partial void LevelCheck(Session s)
        {
            Player p = s.Player;
            int level = 1 + Table("LevelTableSc").Count(row => p.plerice >= int.Parse((string)row["fitexp"]));
            if (level <= p.pleve)
            {
                return;
            }
            p.pleve = level;
            p.upgradewages = new TaskCompleteTipsReward { yugan = 20001, catbi = 20002, catbinum = 10 * level, plerice = 20003 };
            s.Send((int)MsgNoS2C.S2C_USERUPGRADEMSG, new UserUpgradeMsgS2C
            {
                data = new UserUpgradeData { loginid = p.loginid, pleve = level.ToString(), yugan = (int)p.yugan, experience = p.plerice },
                wages = p.upgradewages,
            });
            PushPerson(s);
            ActivateCats(s);
        }

        // Sharing the level-up card: its wages once (flown in by the reward popup).
        private object UpgradeShare(Session s, string body)
        {
            TaskCompleteTipsReward wages = s.Player.upgradewages;
            if (wages == null)
            {
                return new TaskCompleteTipsShareMsgS2C { code = 0 };
            }
            s.Player.upgradewages = null;
            s.Player.yugan += wages.yugannum;
            s.Player.catbi += wages.catbinum;
            GainExp(s, wages.plericenum);
            return new TaskCompleteTipsShareMsgS2C { code = 1, data = wages };
        }
    }
}
