// Stand-in for the game server: daily tasks and achievements, the task-complete push and its share bonus, daily sign-in.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Platform.Net;

namespace Server
{
    public partial class Player
    {
        public List<TaskMsgData> tasks = new List<TaskMsgData>();    // daily tasks (tasktype 0) and achievements
        public int taskday;                 // the day the daily tasks are for (0: the seed's are today's)
        public TaskMsgData lastclaimed;     // the daily task just claimed, which an ad may double once
        public TaskCompleteTipsReward sharewages;   // the bonus the last completed achievement's share grants once
        public int signdays;                // days signed in a row (0-7), the index of the next prize
        public int signday;                 // the day last signed
        public bool signdoubled;            // today's prize doubled by an ad
    }

    public partial class GameServer
    {
        // The seven days' sign-in prizes: resource id (20001 fish, 20002 coins, 20003 exp) and count.
        private static readonly int[,] SignPrizes = { { 20001, 500 }, { 20002, 10 }, { 20001, 1000 }, { 20003, 50 }, { 20001, 2000 }, { 20002, 30 }, { 20001, 5000 } };

        private void RegisterTasks()
        {
            handlers[(int)MsgNoC2S.C2S_TASKMSG] = (s, body) => new TaskMsgS2C { code = 1, data = DailyTasks(s.Player).ToArray() };
            handlers[(int)MsgNoC2S.C2S_TASKOPERATEMSG] = TaskOperate;
            handlers[(int)MsgNoC2S.C2S_TASKOPERATEDOUBLEMSG] = TaskOperateDouble;
            handlers[(int)MsgNoC2S.C2S_TASKCOMPLTE_SHAREMSG] = TaskShare;
            handlers[(int)MsgNoC2S.C2S_SINEINMSG] = (s, body) => new SignMsgS2C { code = 1, data = SignList(s.Player) };
            handlers[(int)MsgNoC2S.C2S_SINEINOPERATE] = SignOperate;
            handlers[(int)MsgNoC2S.C2S_SINEINREWARDDOUBLE] = SignDouble;
        }

        private int Today
        {
            get { return (int)(DateTime.UtcNow.AddSeconds(skipped) - DateTime.UnixEpoch).TotalDays; }
        }

        // The player's tasks, the daily ones made afresh from M-每日任务表 when the day has turned.
        private List<TaskMsgData> DailyTasks(Player p)
        {
            if (p.taskday == 0 && p.tasks.Exists(t => t.tasktype == 0))
            {
                p.taskday = Today;
            }
            if (p.taskday != Today)
            {
                p.tasks.RemoveAll(t => t.tasktype == 0);
                foreach (JToken row in Table("DailyTaskTableSc"))
                {
                    p.tasks.Add(new TaskMsgData
                    {
                        id = (int)row["id"], taskid = (int)row["id"], userid = p.id, tasktype = 0, type = (int)row["type"],
                        target = (int)row["target"], taskdesc = (string)row["content"],
                        yugan = (int)row["yugan"], yugannum = (double)row["yugannum"], catbi = (int)row["coin"],
                        catbinum = (double)row["coinnum"], plerice = (int)row["exp"], plericenum = (double)row["expnum"],
                    });
                }
                p.taskday = Today;
            }
            return p.tasks;
        }

        // A task condition met once: the tasks of that type go one further; one that reaches its target is pushed.
        partial void TaskProgress(Session s, int type)
        {
            foreach (TaskMsgData task in DailyTasks(s.Player))
            {
                if (task.type != type || task.taskstatus != 0 || ++task.taskprogress < task.target)
                {
                    continue;
                }
                task.taskstatus = 1;
                s.Player.task = 1;
                TaskCompleteTipsReward wages = null;
                if (task.tasktype != 0)
                {
                    wages = new TaskCompleteTipsReward
                    {
                        yugan = task.yugan, yugannum = (int)task.yugannum, catbi = task.catbi, catbinum = (int)task.catbinum,
                        plerice = task.plerice, plericenum = (int)task.plericenum,
                    };
                    s.Player.sharewages = wages;
                }
                s.Send((int)MsgNoS2C.S2C_TASKCOMPLTETIPSMSG, new TaskCompleteTipsMsgS2C { code = 1, data = task, wages = wages });
            }
        }

        // The client names the task by its condition type and amounts: its completed task of those is claimed.
        private object TaskOperate(Session s, string body)
        {
            TaskOperateC2S msg = Read<TaskOperateC2S>(body);
            Player p = s.Player;
            TaskMsgData task = DailyTasks(p).Find(t => t.taskstatus == 1 && t.type == msg.type
                && t.yugannum == msg.yugannum && t.catbinum == msg.catbinum && t.plericenum == msg.plericenum);
            if (task == null)
            {
                return new TaskOperateS2C { data = 0 };
            }
            task.taskstatus = 2;
            p.task = p.tasks.Exists(t => t.taskstatus == 1) ? 1 : 0;
            p.lastclaimed = task.tasktype == 0 ? task : null;
            GrantTask(s, task);
            s.Send((int)MsgNoS2C.S2C_TASKMSG, new TaskMsgS2C { code = 1, data = p.tasks.ToArray() });
            return new TaskOperateS2C { data = 1 };
        }

        // An ad doubles the daily task just claimed, once.
        private object TaskOperateDouble(Session s, string body)
        {
            TaskMsgData task = s.Player.lastclaimed;
            if (task == null || task.type != Read<TaskOperateC2S>(body).type)
            {
                return new TaskOperateS2C { data = 0 };
            }
            s.Player.lastclaimed = null;
            PushPerson(s);      // the claim itself, which no fly-in carried: the popup went for the ad
            GrantTask(s, task);
            return new TaskOperateS2C { data = 1 };
        }

        // Exp first: a level-up pushes the totals, which must not hold the fish and coins the claim flies in.
        private void GrantTask(Session s, TaskMsgData task)
        {
            Grant(s, task.plerice, task.plericenum);
            Grant(s, task.yugan, task.yugannum);
            Grant(s, task.catbi, task.catbinum);
        }

        // Sharing a completed achievement grants its bonus once.
        private object TaskShare(Session s, string body)
        {
            TaskCompleteTipsReward wages = s.Player.sharewages;
            if (wages == null)
            {
                return new TaskCompleteTipsShareMsgS2C { code = 0 };
            }
            s.Player.sharewages = null;
            Grant(s, wages.yugan, wages.yugannum);
            Grant(s, wages.catbi, wages.catbinum);
            Grant(s, wages.plerice, wages.plericenum);
            PushPerson(s);      // the bonus popup only redraws the hall's counts
            return new TaskCompleteTipsShareMsgS2C { code = 1, data = wages };
        }

        // The seven days, continueDays signed in a row (a missed day or a full week starts again), status 2 once signed today.
        private SignMsgData SignList(Player p)
        {
            if (p.signday < Today - 1 || (p.signdays == 7 && p.signday != Today))
            {
                p.signdays = 0;
            }
            SignPrizeListData[] prizes = new SignPrizeListData[7];
            for (int i = 0; i < 7; i++)
            {
                prizes[i] = SignPrize(i);
            }
            return new SignMsgData { continueDays = p.signdays, status = p.signday == Today ? 2 : 0, prizelist = prizes };
        }

        private static SignPrizeListData SignPrize(int day)
        {
            return new SignPrizeListData { prizeid = SignPrizes[day, 0].ToString(), prizecount = SignPrizes[day, 1], signdays = day + 1 };
        }

        private object SignOperate(Session s, string body)
        {
            Player p = s.Player;
            SignMsgData list = SignList(p);
            if (list.status == 2)
            {
                return new SignMsgS2C { code = 1, data = new SignMsgData { status = 2 } };
            }
            SignPrizeListData prize = SignPrize(list.continueDays);
            p.signdays = list.continueDays + 1;
            p.signday = Today;
            p.signdoubled = false;
            p.sign = 0;
            Grant(s, int.Parse(prize.prizeid), prize.prizecount);
            return new SignMsgS2C { code = 1, data = new SignMsgData { status = 1, continueDays = p.signdays, prizelist = new[] { prize } } };
        }

        // An ad doubles today's prize once.
        private object SignDouble(Session s, string body)
        {
            Player p = s.Player;
            if (p.signday != Today || p.signdoubled || Read<SignDoubleRewardC2S>(body).continueDays != p.signdays)
            {
                return new SignMsgS2C { code = 0 };
            }
            p.signdoubled = true;
            PushPerson(s);      // the sign-in's prize, which no fly-in carried: the popup went for the ad
            SignPrizeListData prize = SignPrize(p.signdays - 1);
            Grant(s, int.Parse(prize.prizeid), prize.prizecount);
            return new SignMsgS2C { code = 200, data = new SignMsgData { status = 1, continueDays = p.signdays, prizelist = new[] { prize } } };
        }
    }
}
