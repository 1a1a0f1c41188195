// Stand-in for the game server: the profile's requests (log out, feedback, the debug data edit, and the
// exchange of cat coins with its rule text and application records).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Platform.Net;

namespace Server
{
    public partial class Player
    {
        public List<QuestionMsgC2S> feedbacks = new List<QuestionMsgC2S>();
        public List<PersonApplyRecordMsg> applications = new List<PersonApplyRecordMsg>();
    }

    public partial class GameServer
    {
        // Exchange rows (resource amounts) offered at a special price, and the rule text under the list.
        public string Discounts { get; set; } = "10";
        public string ApplyRule { get; set; } = "每天可申请一次兑换，申请后1-3个工作日内到账。";

        private void RegisterProfile()
        {
            handlers[(int)MsgNoC2S.C2S_QUITGAME] = QuitGame;
            handlers[(int)MsgNoC2S.C2S_FEEDBACKOPERATE] = Feedback;
            handlers[1001] = EditData;
            handlers[(int)MsgNoC2S.C2S_PERSONAPPLYLISTMSG] = ApplyList;
            handlers[(int)MsgNoC2S.C2S_PERSONAPPLYOPERATETIPSMSG] = (s, body) => new PersonApplyOperateTipsS2C { data = ApplyRule };
            handlers[(int)MsgNoC2S.C2S_PERSONAPPLYREQUESTMSG] = ApplyRequest;
            handlers[(int)MsgNoC2S.C2S_PERSONAPPLYRECORDMSG] = (s, body) => new PersonApplyRecordS2C { data = s.Player.applications.ToArray() };
        }

        // Unix seconds on the server's clock (Skip moves it on too).
        private long UnixNow
        {
            get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + (long)skipped; }
        }

        // The session's player ends: its idle income and scheduled work stop.
        private object QuitGame(Session s, string body)
        {
            QuitGameS2C reply = new QuitGameS2C { userid = s.Player.loginid, code = 1 };
            s.Player = null;
            return reply;
        }

        private object Feedback(Session s, string body)
        {
            QuestionMsgC2S question = Read<QuestionMsgC2S>(body);
            if (string.IsNullOrWhiteSpace(question.content))
            {
                return new SignMsgS2C { code = 0, data = new SignMsgData { status = 0 }, msg = "反馈内容不能为空" };
            }
            s.Player.feedbacks.Add(question);
            return new SignMsgS2C { code = 1, data = new SignMsgData { status = 1 } };
        }

        // Debug edit: level (a row of R-人物等级表), total experience, fish and coins set as typed.
        private object EditData(Session s, string body)
        {
            EditDataC2S edit = Read<EditDataC2S>(body);
            Player p = s.Player;
            bool levelKnown = Table("LevelTableSc").Any(row => (int)row["level"] == edit.level);
            if (!levelKnown || edit.experience < 0 || edit.yugan < 0 || edit.coin < 0)
            {
                return new EditDataS2C { code = 0 };
            }
            p.pleve = edit.level;
            p.plerice = edit.experience;
            p.yugan = edit.yugan;
            p.catbi = edit.coin;
            ActivateCats(s);
            PushPerson(s);
            UserUpgradeData data = p.To<UserUpgradeData>();
            data.experience = p.plerice;
            return new EditDataS2C { code = 1, data = data };
        }

        // The rows of M-目标条件表: a resource amount and its price in cat coins.
        private object ApplyList(Session s, string body)
        {
            PersonApplyListMsg[] rows = Table("GetResTableSc")
                .Select((row, i) => new PersonApplyListMsg { id = i + 1, resource = (int)row["resource"], needs = (int)row["needs"], userid = s.Player.loginid })
                .ToArray();
            return new PersonApplyListS2C { data = rows, discounts = Discounts };
        }

        // One application a day; the server's price is taken from the coins and the application waits (status 1).
        private object ApplyRequest(Session s, string body)
        {
            PersonApplyRequestC2S request = Read<PersonApplyRequestC2S>(body);
            Player p = s.Player;
            JToken row = Table("GetResTableSc").FirstOrDefault(r => (int)r["resource"] == request.resource);
            long now = UnixNow;
            if (row == null)
            {
                return new PersonApplyRequestS2C { code = 2 };
            }
            if (p.applications.Any(a => a.applytime / 86400 == now / 86400))
            {
                return new PersonApplyRequestS2C { code = -1 };
            }
            int needs = (int)row["needs"];
            if (p.catbi < needs)
            {
                return new PersonApplyRequestS2C { code = 0 };
            }
            p.catbi -= needs;
            int id = p.applications.Count + 1;
            p.applications.Add(new PersonApplyRecordMsg { id = id, resource = request.resource, applytime = (int)now, userid = p.loginid, status = 1 });
            PushPerson(s);
            return new PersonApplyRequestS2C { code = 1, orderid = p.loginid + "-" + id, time = (int)now, sid = Decenter, uid = p.id };
        }
    }
}
