/*
 * Fills one task row from a TaskMsgData: description, "progress/target" text, three reward slots
 * that appear only for positive amounts, and a claim button whose state follows taskstatus. A
 * reused row can be filled again, since the click handler is replaced each time.
 */
using Platform.Net;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utils;

/// <summary>
/// One task row: description, progress, rewards, and the claim button (active when taskstatus is
/// 1 = complete; 2 = already claimed).
/// </summary>
public class TaskViewItem : MonoBehaviour
{
    public void InitTaskViewItem(TaskMsgData data, UnityAction onGetReward)
    {
        transform.Find("desc").GetComponent<Text>().text = data.taskdesc;
        transform.Find("progress").GetComponent<Text>().text = string.Format("{0}/{1}", data.taskprogress, data.target);
        SetReward("rewards/yugan", data.yugannum);
        SetReward("rewards/catbi", data.catbinum);
        SetReward("rewards/plerice", data.plericenum);

        Button getBtn = transform.Find("getBtn").GetComponent<Button>();
        // taskstatus 1 makes the button clickable; 2 hides it and shows "finished"; any other
        // value, such as 0, leaves it visible but greyed out.
        getBtn.interactable = data.taskstatus == 1;
        getBtn.gameObject.SetActive(data.taskstatus != 2);
        transform.Find("finished").gameObject.SetActive(data.taskstatus == 2);
        // Clearing first keeps a refilled row from firing the earlier task's handler as well;
        // listeners set in the Inspector are not removed by this call.
        getBtn.onClick.RemoveAllListeners();
        getBtn.onClick.AddListener(onGetReward);
    }

    private void SetReward(string path, double num)
    {
        Transform reward = transform.Find(path);
        // A zero or negative amount hides the slot, but its text is still written.
        reward.gameObject.SetActive(num > 0);
        reward.Find("num").GetComponent<Text>().text = Tools.UnitConversion(num);
    }
}
