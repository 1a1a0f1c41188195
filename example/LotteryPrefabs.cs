// Host example: what the lottery machine's prefab keeps hidden until its code shows it.
using UnityEngine;

public static partial class Program
{
    static void RegisterLotteryPrefabs()
    {
        Resources.PrefabBuilders["Prefab/UI/Hall/ActivitiesPlayView"] = prefab =>
            Hide(prefab.transform, "GameObject/dialogs/RewardItem", "GameObject/dialogs", "GameObject/black_mask",
                "GameObject/eggAnim", "GameObject/mask", "GameObject/gashaponMachine/Tip");
    }
}
