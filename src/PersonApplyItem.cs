/*
 * Fills one application record row. RefreshItem looks up its child texts and markers through Init
 * while isInit is false, sets the three texts, and shows either the success marker or the wait
 * marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class PersonApplyItem : MonoBehaviour
{
    Text title;
    Text applyTime;
    Text sendTime;
    Transform wait;
    Transform success;
    bool isInit = false;

    void Init()
    {
        title = transform.Find("title").GetComponent<Text>();
        applyTime = transform.Find("applyTime").GetComponent<Text>();
        sendTime = transform.Find("sendTime").GetComponent<Text>();
        wait = transform.Find("wait");
        success = transform.Find("success");
    }

    public void RefreshItem(string titleStr, string applyTimeStr, string sendTimeStr, bool isSuccess)
    {
        if (!isInit)
        {
            Init();
        }
        title.text = titleStr;
        applyTime.text = applyTimeStr;
        sendTime.text = sendTimeStr;
        success.gameObject.SetActive(isSuccess);
        // Derived from success, so exactly one of the two markers is active.
        wait.gameObject.SetActive(!success.gameObject.activeSelf);
    }
}
