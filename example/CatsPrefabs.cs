// Host example: what the cat prefabs hold beyond what their code looks up.
using System;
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
        // The bathing panel: its hand (a trigger box) follows the finger dragged over two areas of the cat, in screen
        // points as the overlay canvas has them.
        Resources.PrefabBuilders["Prefab/UI/Hall/InteractiveView"] = prefab =>
        {
            Transform handArea = prefab.transform.Find("handArea");
            HandButton hand = handArea.gameObject.AddComponent<HandButton>();
            hand.target = handArea.Find("hand");
            hand.target.gameObject.AddComponent<Hand>();
            TriggerBox(hand.target, 40);
            hand.areaParent = Node(handArea, "areas", 0, 0);
            for (int i = 1; i <= 2; i++)
            {
                hand.AreaList.Add(TriggerBox(Node(hand.areaParent, "area" + i, 150 + 200 * i, 600), 100).gameObject);
            }
        };
        // The hall's upgrade button is held to upgrade; it redraws the top bar's fish and rate.
        Action<GameObject> hall = Resources.PrefabBuilders["Prefab/UI/Hall/HallView"];
        Resources.PrefabBuilders["Prefab/UI/Hall/HallView"] = prefab =>
        {
            hall(prefab);
            AccButtonState upgrade = prefab.transform.Find("UpgradeBtn").gameObject.AddComponent<AccButtonState>();
            upgrade.top_fishObj = prefab.transform.Find("TopBg/FishItem/Text").gameObject;
            upgrade.top_fishSpeedObj = prefab.transform.Find("TopBg/accelerateText/Text").gameObject;
        };
        // The head guide: a button over the screen and five steps, each with its text, a tip and a hand shown when
        // the text is written; the second step's head button leads to the profile.
        Resources.PrefabBuilders["Prefab/UI/Hall/GuideHeadView"] = prefab =>
        {
            prefab.AddComponent<Button>();
            for (int i = 1; i <= 5; i++)
            {
                Transform step = prefab.transform.Find("step" + i);
                step.Find("desBg/des").gameObject.AddComponent<Text>();
                Hide(step, "tips", "hand");
            }
            prefab.transform.Find("step2/headBtn").gameObject.AddComponent<Button>();
        };
    }

    static Transform TriggerBox(Transform node, float size)
    {
        BoxCollider2D box = node.gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(size, size);
        return node;
    }
}
