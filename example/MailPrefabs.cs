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
