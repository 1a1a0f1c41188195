// Stand-in for the game server: the furniture a player owns (one entry per copy, with its place in the room),
// the room's layout as the client saves it, and the furniture shop paid from the decoration fund.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Platform.Net;

namespace Server
{
    public partial class Player
    {
        public List<int> owned;         // seed: the furnitureid of each owned copy; none given: the base items and theme 21001
        public List<ArrangementFurnitureItemData> furniture;
    }

    public partial class GameServer
    {
        private void RegisterFurniture()
        {
            handlers[(int)MsgNoC2S.C2S_GETARRAGEMENTFURNITUREDATA] = (s, body) =>
            {
                PushLuckyCat(s);    // HallMgr.Start asks for the room: the hall has loaded
                return Arrangement(s.Player);
            };
            handlers[(int)MsgNoC2S.C2S_FRESHARRAGEMENTFURNITUREINFO] = SaveArrangement;
            handlers[(int)MsgNoC2S.C2S_FURNITUREVIEWMSG] = (s, body) => HaveFurniture(s.Player);
            handlers[(int)MsgNoC2S.C2S_GETFURNITUREMSG] = BuyFurniture;
        }

        // The player's copies, made on first use from the seed: the base wallpaper and floor are in use.
        private List<ArrangementFurnitureItemData> Furniture(Player p)
        {
            if (p.furniture == null)
            {
                p.furniture = new List<ArrangementFurnitureItemData>();
                List<int> seed = p.owned ?? Table("FurnitureTableSc").Where(r => (int)r["topicid"] == 21001 || (int)r["beuse"] == 1)
                    .SelectMany(r => Enumerable.Repeat((int)r["furnitureid"], (int)r["number"])).ToList();
                foreach (int furnitureid in seed)
                {
                    AddCopy(p, furnitureid).status = furnitureid == 22001 || furnitureid == 22002 ? 1 : 0;
                }
                GrantThemes(p);
            }
            return p.furniture;
        }

        private ArrangementFurnitureItemData AddCopy(Player p, int furnitureid)
        {
            JToken row = Table("FurnitureTableSc").First(r => (int)r["furnitureid"] == furnitureid);
            ArrangementFurnitureItemData copy = new ArrangementFurnitureItemData
            {
                id = p.furniture.Count == 0 ? 1 : p.furniture.Max(f => f.id) + 1,
                furnitureid = furnitureid,
                type = (int)row["type"],
                topicid = (int)row["topicid"],
                place = "",
                userid = p.loginid,
            };
            p.furniture.Add(copy);
            return copy;
        }

        // A theme (its furnitureid is the pieces' topicid) comes with the last of its pieces, each owned up to its number.
        private void GrantThemes(Player p)
        {
            foreach (JToken theme in Table("FurnitureTableSc").Where(r => (int)r["type"] == 1))
            {
                int id = (int)theme["furnitureid"];
                if (p.furniture.All(f => f.furnitureid != id)
                    && Table("FurnitureTableSc").Where(r => (int)r["topicid"] == id).All(r => Owned(p, (int)r["furnitureid"]) >= (int)r["number"]))
                {
                    AddCopy(p, id);
                }
            }
        }

        private int Owned(Player p, int furnitureid)
        {
            return Furniture(p).Count(f => f.furnitureid == furnitureid);
        }

        private object Arrangement(Player p)
        {
            return new ArrangementFurnitureDateArryBackS2C { code = 1, data = Furniture(p), msg = "" };
        }

        private object HaveFurniture(Player p)
        {
            return new GetHaveFurnitureDataS2C
            {
                code = 1,
                data = Table("FurnitureTableSc").Select(r => new HaveFurnituresMsg
                {
                    furnitureid = (int)r["furnitureid"],
                    totalnumber = (int)r["number"],
                    havenumber = Owned(p, (int)r["furnitureid"]),
                }).ToList(),
            };
        }

        // The layout: status, place and direction of each copy named by id.
        private object SaveArrangement(Session s, string body)
        {
            foreach (ArrangementFurnitureItemData change in Read<ArrangementRefreshFurnitureC2S>(body).decorateds)
            {
                ArrangementFurnitureItemData copy = Furniture(s.Player).FirstOrDefault(f => f.id == change.id);
                if (copy != null)
                {
                    copy.status = change.status;
                    copy.place = change.place;
                    copy.direction = change.direction;
                }
            }
            return new ArrangementRefreshFurnitureS2C { code = 1, data = "", msg = "" };
        }

        // One furnitureid per unit; the price of a unit is the second value of gainneed [[1,p]].
        private object BuyFurniture(Session s, string body)
        {
            Player p = s.Player;
            List<int> units = Read<GetFurnitureC2S>(body).data;
            int price = 0;
            foreach (IGrouping<int, int> kind in units.GroupBy(id => id))
            {
                JToken row = Table("FurnitureTableSc").FirstOrDefault(r => (int)r["furnitureid"] == kind.Key);
                if (row == null || Owned(p, kind.Key) + kind.Count() > (int)row["number"])
                {
                    return new GetFurnitureS2C { code = 0, msg = "超出可拥有数量", data = units };
                }
                price += kind.Count() * (int)JArray.Parse((string)row["gainneed"])[0][1];
            }
            if (price > p.furniturefund)
            {
                return new GetFurnitureS2C { code = 0, msg = "装修基金不足", data = units };
            }
            p.furniturefund -= price;
            foreach (int furnitureid in units)
            {
                AddCopy(p, furnitureid);
            }
            GrantThemes(p);
            s.Send((int)MsgNoS2C.S2C_FURNITUREVIEWMSG, HaveFurniture(p));
            s.Send((int)MsgNoS2C.S2C_GETARRAGEMENTFURNITUREDATA, Arrangement(p));
            PushPerson(s);
            return new GetFurnitureS2C { code = 1, msg = "", data = units };
        }
    }
}
