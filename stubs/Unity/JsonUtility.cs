// Stand-in for UnityEngine.JsonUtility, done with Newtonsoft.Json over public fields (the Unity engine is not available here).
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        // Unity serializes public fields (and [SerializeField] ones), not properties.
        sealed class FieldsOnly : DefaultContractResolver
        {
            protected override System.Collections.Generic.List<System.Reflection.MemberInfo> GetSerializableMembers(System.Type objectType)
                => new System.Collections.Generic.List<System.Reflection.MemberInfo>(objectType.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public));
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

        public static string ToJson(object obj) => obj == null ? "" : JsonConvert.SerializeObject(obj, settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
    }
}
