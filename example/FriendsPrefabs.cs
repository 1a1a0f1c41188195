// Host example: the friends view's and the share page's prefab parts (engine assets, not written: blank parts).
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    static void RegisterFriendsPrefabs()
    {
        // The no-friends panel shows only for an empty list; the row template only through its clones.
        Resources.PrefabBuilders["Prefab/UI/Hall/FriendView"] = prefab =>
            Hide(prefab.transform, "NoFriendView", "friendItem");
        // The figures keep their number between "> " and " </size>"; the invite bar holds its fill, then the
        // milestones of 1, 3, 5, 10, 15 and 20 invites.
        Resources.PrefabBuilders["Prefab/UI/Hall/ShareView"] = prefab =>
        {
            Transform middle = prefab.transform.Find("bg/content/middleBar");
            foreach (string figure in new[] { "total/last", "total/total", "centerBg/inviteBg/rewardTotal", "centerBg/rewardBg/rewardTotal" })
            {
                middle.Find(figure).GetComponent<Text>().text = "<size=40> 0 </size>元";
            }
            middle.Find("centerBg/inviteBg/inviteTotal").GetComponent<Text>().text = "<size=40> 0 </size>人";
            Transform bar = middle.Find("centerBg/inviteBg/progressBar");
            bar.Find("progress").GetComponent<Image>();
            foreach (int invites in new[] { 1, 3, 5, 10, 15, 20 })
            {
                Transform milestone = bar.Find("invite" + invites);
                milestone.GetComponent<Image>();
                milestone.Find("icon");
                milestone.Find("num01").GetComponent<Text>();
                milestone.Find("num02").GetComponent<Text>();
            }
        };
    }
}
