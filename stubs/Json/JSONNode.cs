// Stand-in for SimpleJSON's JSONNode (only Parse is used): the parse is handed to Newtonsoft.Json.
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public class JSONNode
    {
        private readonly JToken token;

        private JSONNode(JToken token)
        {
            this.token = token;
        }

        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JToken.Parse(aJSON));
        }

        public override string ToString()
        {
            return token.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
