// Stand-in for the game server: one player's state, kept in memory (field names are the wire names of LoginMsgS2C/PersonMsgS2C).
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Platform.Net;

namespace Server
{
    public partial class Player
    {
        public string loginid;          // user id
        public int id;
        public string nickname;
        public string icon;
        public int pleve;               // level
        public int plerice;             // exp
        public double yugan;            // fish, offlineaward included
        public int catbi;               // cat coins
        public int housecount;
        public int accstate;
        public int accresttime;
        public int isnewuser;
        public int catsguaji;           // idle fish per 5 s
        public double offlineaward;
        public int task, lottery, sign, mail, cat, desposit, ptjob;   // red points
        public int rubbish;
        public int luckycatguide;
        public int parttimeguide;
        public int furniturefund;
        public int comfortnum;
        public string feedbacktitle;
        public string ptrefreshstore;
        public int ptrefreshcount;
        public List<CatMessage> catdata = new List<CatMessage>();

        // cats owned (state 0 is a locked cat)
        public int catcount { get { return catdata.Count(c => c.state != 0); } }

        // A reply of type T filled from the fields of the same name.
        public T To<T>()
        {
            return JObject.FromObject(this).ToObject<T>();
        }
    }
}
