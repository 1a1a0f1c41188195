// Host example: what the profile's prefabs hold beyond what their code looks up.
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    static void RegisterProfilePrefabs()
    {
        // The unit the exchange rows and their dialog append, kept on a hidden label; the list's row template starts hidden.
        Resources.PrefabBuilders["Prefab/UI/Hall/PersonMessageView"] = prefab =>
        {
            Unit(prefab.transform);
            Hide(prefab.transform, "background/MiddleView/list/ScrollView/Viewport/Content/item");
        };
        Resources.PrefabBuilders["Prefab/UI/Hall/PersonApplyView"] = prefab =>
        {
            Unit(prefab.transform);
            Hide(prefab.transform, "background/PersonApplyItem");
        };
    }

    static void Unit(Transform view)
    {
        view.Find("word").gameObject.AddComponent<Text>().text = "元";
        Hide(view, "word");
    }
}
