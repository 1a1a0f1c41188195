// Host example: what the hall's own prefabs hold beyond what their code looks up.
using System;
using UnityEngine;

public static partial class Program
{
    static void RegisterHallPrefabs()
    {
        // The lucky cat walks in only when the server has a reward for it.
        Action<GameObject> hall = Resources.PrefabBuilders["Prefab/UI/Hall/HallView"];
        Resources.PrefabBuilders["Prefab/UI/Hall/HallView"] = prefab =>
        {
            hall(prefab);
            Hide(prefab.transform, "LuckyCatButton");
        };
    }
}
