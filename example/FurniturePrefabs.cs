// Host example: the furniture views' prefab parts (tabs, sort toggles, the lists' ScrollControl, the shop's popups) and what they keep hidden.
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    static void RegisterFurniturePrefabs()
    {
        Resources.PrefabBuilders["Prefab/UI/Hall/ArrangementFurnitureView"] = prefab =>
        {
            // Six tabs, type1 to type6, are built under chooseBtns; the HandBook below gets four
            // the same way.
            Tabs(prefab.transform.Find("background/chooseBtns"), 6);
            prefab.transform.Find("background/UIScrollControl").gameObject.AddComponent<ScrollControl>();
            Transform sort = prefab.transform.Find("background/SortToggleGroup");
            ToggleGroup group = sort.gameObject.AddComponent<ToggleGroup>();
            // Three sort toggles, Toggle0 to Toggle2, are made as new children and joined to one
            // ToggleGroup.
            for (int i = 0; i < 3; i++)
            {
                Toggle toggle = Node(sort, "Toggle" + i, 0, 0).gameObject.AddComponent<Toggle>();
                // Only Toggle0 starts on; Toggle1 and Toggle2 start off.
                toggle.isOn = i == 0;
                toggle.group = group;
            }
        };
        Resources.PrefabBuilders["Prefab/UI/Hall/GetFurnitureView"] = prefab =>
        {
            Tabs(prefab.transform.Find("background/UiScrollControl/BottomBtnList"), 6);
            prefab.transform.Find("background/UiScrollControl").gameObject.AddComponent<ScrollControl>();
            // Each popup gets its behaviour added first, then its object is hidden until its code
            // shows it.
            prefab.transform.Find("furnitureMsgView").gameObject.AddComponent<FurnitureMsgView>().gameObject.SetActive(false);
            prefab.transform.Find("themeMsgView").gameObject.AddComponent<ThemeMsgView>().gameObject.SetActive(false);
        };
        Resources.PrefabBuilders["Prefab/UI/Hall/HandBook"] = prefab => Tabs(prefab.transform.Find("panel/Buttons"), 4);
    }

    // Tab buttons type1..typeN, each with the Image that marks the chosen one.
    static void Tabs(Transform parent, int count)
    {
        // The count starts at 1, so a count of 6 makes type1 through type6 and never type0.
        for (int i = 1; i <= count; i++)
        {
            // Node makes a new child at local 0,0 rather than looking one up, so the tab's button
            // and Image are fresh objects.
            Transform tab = Node(parent, "type" + i, 0, 0);
            tab.gameObject.AddComponent<Button>();
            Node(tab, "Image", 0, 0).gameObject.AddComponent<Image>();
        }
    }
}
