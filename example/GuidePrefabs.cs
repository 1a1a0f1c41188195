// Host example: what the prefabs of the guides, the level-up popup, the lottery and the part-time jobs hold.
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    static void RegisterGuidePrefabs()
    {
        // The new-user guide: its eight steps in order, then StopTextBtn; a step shows its Tips or Hand when its text is typed.
        Resources.PrefabBuilders["Prefab/UI/Hall/GuideView"] = prefab =>
        {
            for (int i = 0; i < 8; i++)
            {
                Transform step = prefab.transform.Find("Step" + i);
                Hide(step, "Tips", "Hand");
                step.gameObject.SetActive(false);
            }
            Hide(prefab.transform, "StopTextBtn");
        };
        // The level-up popup's tips: the cat's keeps its text up to "(", where the cat's name goes.
        Resources.PrefabBuilders["Prefab/UI/Hall/UpgradeView"] = prefab =>
        {
            prefab.transform.Find("background/content/lockTips/cat").gameObject.AddComponent<Text>().text = "解锁新猫咪()";
            prefab.transform.Find("background/content/lockTips/func").gameObject.AddComponent<Text>().text = "解锁新功能";
        };
    }
}
