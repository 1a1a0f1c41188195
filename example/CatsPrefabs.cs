// Host example: what the cat prefabs hold beyond what their code looks up.
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    static void RegisterCatsPrefabs()
    {
        // One slot per cat of the cat table, each a button with its CatMsgItem.
        Resources.PrefabBuilders["Prefab/UI/Hall/CatView"] = prefab =>
        {
            Transform content = prefab.transform.Find("background/Scroll View/Viewport/Content");
            for (int i = 1; i <= 6; i++)
            {
                GameObject slot = content.Find("catMsgItem" + i).gameObject;
                slot.AddComponent<Button>();
                slot.AddComponent<CatMsgItem>();
            }
        };
        Resources.PrefabBuilders["Prefab/UI/Hall/CatDetailView"] = prefab => Hide(prefab.transform, "renameView");
    }
}
