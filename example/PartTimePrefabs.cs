// Host example: what the part-time prefabs hold: the list's row templates first, the guide's steps.
using UnityEngine;

public static partial class Program
{
    static void RegisterPartTimePrefabs()
    {
        // Scroll content: child 0 the job row, child 1 the select panel; the cat picker's child 0 its row.
        Resources.PrefabBuilders["Prefab/UI/Task/PartTimeView"] = prefab =>
        {
            Transform content = prefab.transform.Find("partTimeList/ScrollView/Viewport/Content");
            content.Find("item").gameObject.AddComponent<PartTimeViewItem>();
            content.Find("selectItem").gameObject.AddComponent<PartTimeSelectItem>();
            prefab.transform.Find("selectCatList/bg/ScrollView/Viewport/Content/item");
        };
        // The part-time guide: five steps (guide rows 15-19); the third leads to the list with its btn.
        Resources.PrefabBuilders["Prefab/UI/Hall/GuidePartTimeView"] = prefab =>
        {
            for (int i = 1; i <= 5; i++)
            {
                Hide(prefab.transform.Find("step" + i), "tips", "hand");
            }
            prefab.transform.Find("step3/btn");
        };
    }
}
