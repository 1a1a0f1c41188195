// Host example: what the mail, task and sign-in prefabs hold beyond what their code looks up.
using System.Collections.Generic;
using UnityEngine;

public static partial class Program
{
    static void RegisterMailPrefabs()
    {
        // A mail row's background: unread, then read.
        Resources.PrefabBuilders["Prefab/UI/Hall/MailView"] = prefab =>
        {
            prefab.transform.Find("mailItem").gameObject.AddComponent<MailItem>().bgSprites = Sprites("Texture/Mail/mailItem_", 2);
            Hide(prefab.transform, "mailDetailMsgMask", "mailDetailMsgMask/background/rewardItems/item_1");
        };
        // Each tab's red dot is its first child.
        Resources.PrefabBuilders["Prefab/UI/Task/TaskView"] = prefab =>
        {
            foreach (string tab in new[] { "taskBtn", "yAchieveBtn", "mAchieveBtn" })
            {
                RedPointed(prefab.transform, tab);
            }
            prefab.transform.Find("panel/TaskViewItem").gameObject.AddComponent<TaskViewItem>();
        };
        // Seven days, each with its backgrounds (by SignViewItemState) and reward icons (fish, coins, exp); the claim
        // animation's clip plays its sound, then reports the end by event.
        Resources.PrefabBuilders["Prefab/UI/Hall/SignView"] = prefab =>
        {
            Transform days = prefab.transform.Find("bg/dailyItems");
            for (int i = 1; i <= 7; i++)
            {
                SignViewItemData day = days.Find("day" + i).gameObject.AddComponent<SignViewItemData>();
                day.signBgList = Sprites("Texture/Sign/signBg_", 3);
                day.rewardIconList = Sprites("Texture/Sign/reward_", 3);
                Hide(day.transform, "signed");
            }
            GameObject anim = prefab.transform.Find("bg/signAnim").gameObject;
            anim.AddComponent<SignViewAnimation>();
            AnimationClip clip = new AnimationClip();
            clip.AddEvent(new AnimationEvent { functionName = "PlayAudio", time = 0.1f });
            clip.AddEvent(new AnimationEvent { functionName = "OnComplete", time = 1f });
            anim.AddComponent<Animation>().clip = clip;
            Hide(prefab.transform, "bg/signAnim", "bg/signedBtn");
        };
    }

    static List<Sprite> Sprites(string path, int count)
    {
        List<Sprite> sprites = new List<Sprite>();
        for (int i = 0; i < count; i++)
        {
            sprites.Add(Resources.Load<Sprite>(path + i));
        }
        return sprites;
    }
}
