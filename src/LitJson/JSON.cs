/*
 * Forwards a JSON string to JSONNode.Parse and returns whatever node it builds.
 */
namespace LitJson
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }
}
