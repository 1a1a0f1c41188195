// Stand-in for the game server: the player's mail (list, read, claim an attachment, delete).
using System.Collections.Generic;
using Platform.Net;

namespace Server
{
    public partial class Player
    {
        public List<MailMsgItemData> mails = new List<MailMsgItemData>();
    }

    public partial class GameServer
    {
        private void RegisterMail()
        {
            handlers[(int)MsgNoC2S.C2S_MAIL] = (s, body) => new MailMsgS2C { data = s.Player.mails };
            handlers[(int)MsgNoC2S.C2S_READMAIL] = ReadMail;
            handlers[(int)MsgNoC2S.C2S_GETMAILREWARD] = GetMailReward;
        }

        private object ReadMail(Session s, string body)
        {
            MailMsgItemData mail = s.Player.mails.Find(m => m.id == Read<ReadMailMsgC2S>(body).mailid);
            if (mail == null)
            {
                return new ReadMailMsgS2C { code = 0 };
            }
            mail.state = 1;
            return new ReadMailMsgS2C { code = 1, data = mail };
        }

        // Type 1 claims the awards ("id-amount": 20001 fish, 20002 coins, 20003 exp) once; type 2 deletes the mail.
        private object GetMailReward(Session s, string body)
        {
            GetMailRewardC2S msg = Read<GetMailRewardC2S>(body);
            Player p = s.Player;
            MailMsgItemData mail = p.mails.Find(m => m.id == msg.mailid);
            if (mail == null || (msg.type == 1 && mail.isreceive == 1))
            {
                return new GetMailRewardS2C { code = 0, data = new MailMsgItemData { id = msg.mailid, type = msg.type } };
            }
            if (msg.type == 2)
            {
                p.mails.Remove(mail);
            }
            else
            {
                foreach (string award in mail.award)
                {
                    string[] idAmount = award.Split('-');
                    Grant(s, int.Parse(idAmount[0]), double.Parse(idAmount[1], System.Globalization.CultureInfo.InvariantCulture));
                }
                mail.isreceive = 1;
                PushPerson(s);      // the reward popup flies nothing in
            }
            mail.type = msg.type;
            return new GetMailRewardS2C { code = 1, data = mail };
        }

        // A reward by resource id: 20001 fish, 20002 coins, 20003 exp.
        private void Grant(Session s, int id, double amount)
        {
            switch (id)
            {
                case 20001: s.Player.yugan += amount; break;
                case 20002: s.Player.catbi += (int)amount; break;
                case 20003: GainExp(s, amount); break;
            }
        }
    }
}
