/*
 * Shows stacked toast messages. Setting TipStr hands the string to SendTip, which reuses a hidden
 * MessageItem from the pool list or clones the template. It pushes every visible item up 100 units
 * and then shows the new one. A repeating timer fades active items, and an item that reaches zero
 * alpha hides itself and returns to the pool. If the view root is inactive when the timer fires,
 * the timer pauses and all active items are pooled until OnShow resumes it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class TipView : UIView
{
    public string TipStr
    {
        get { return tipStr; }
        set
        {
            tipStr = value;
            tipText.text = this.TipStr;
            SendTip(tipStr);
        }
    }

    private List<MessageItem> activeMessageList = new List<MessageItem>();
    private List<MessageItem> receiveMessageList = new List<MessageItem>();
    private CanvasGroup messageItem;

    private Text tipText;
    private CanvasGroup canvasGroup;
    private object syncRoot = new object();

    private int timeId;

    private string tipStr;
    private int updateTimer;
    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Common/TipView");
        tipText = viewRoot.transform.Find("panel/Message/Text").GetComponent<Text>();
        messageItem = viewRoot.transform.Find("panel/Message").GetComponent<CanvasGroup>();
        canvasGroup = messageItem.GetComponent<CanvasGroup>();
        activeMessageList = new List<MessageItem>();
        receiveMessageList = new List<MessageItem>();
        // update always advances fades by 0.05 s per call, so fade speed depends on this callback
        // firing at that interval.
        updateTimer = Utils.Timer.Instance.AddTimer(0.05f, 0, 0.05f, update);
        Utils.Timer.Instance.SetFixTimer(updateTimer);
    }

    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Common/TipView");
    }


    public override void OnDestroy()
    {
        base.OnDestroy();
        if (activeMessageList != null)
        {
            activeMessageList.Clear();
        }
        if (receiveMessageList != null)
        {
            receiveMessageList.Clear();
        }
        Utils.Timer.Instance.CancelTimer(updateTimer);
    }

    public override void OnShow()
    {
        base.OnShow();
        Utils.Timer.Instance.RecoverTimer(updateTimer);
    }
    void update()
    {
        // Once the view is hidden, fading stops and every visible toast is hidden and returned to
        // the pool for reuse.
        if (!viewRoot.activeSelf)
        {
            Utils.Timer.Instance.PauseTimer(updateTimer);
            while (activeMessageList.Count > 0)
            {
                activeMessageList[0].item.SetActive(false);
                receiveMessageList.Add(activeMessageList[0]);
                activeMessageList.RemoveAt(0);
            }
        }
        else
        {
            if (activeMessageList.Count <= 0) return;
            // Backwards, as a message that fades out removes itself from the list.
            for (int i = activeMessageList.Count - 1; i >= 0; i--)
            {
                activeMessageList[i].update(0.05f);
            }
        }

    }



    void HideView()
    {
        canvasGroup.DOFade(0, 0.2f);
        Utils.Timer.Instance.CancelTimer(timeId);
        UIManager.Instance.HideUI(UIViewID.TIP_VIEW);
    }

    /// <summary>
    /// New items get maxTime 2, so fadePerSecond is 0.5 and each 0.05 s tick lowers alpha by 0.025,
    /// hiding an item after 40 ticks.
    /// </summary>
    void SendTip(string str)
    {
        lock (syncRoot)
        {
            MessageItem message;
            if (receiveMessageList.Count > 0)
            {
                message = receiveMessageList[0];
                receiveMessageList.Remove(message);
            }
            else
            {
                message = new MessageItem(2, messageItem, activeMessageList, receiveMessageList);
            }

            if (message == null) return;

            message.txt = str;

            for (int i = 0; i < activeMessageList.Count; i++)
            {
                activeMessageList[i].move();
            }
            message.Show();
            activeMessageList.Add(message);
        }

    }

}

/// <summary>
/// One cloned toast; it shares TipView's active and pool lists and moves itself between them.
/// </summary>
public class MessageItem
{
    public GameObject item { get; set; }

    public string txt
    {
        get { return text.text; }
        // Writes the string to both the child Text and a Text on the clone's root.
        set { text.text = itemText.text = value; }
    }

    public float alphaValue
    {
        get { return group.alpha; }
        // At zero or below, the item hides, resets alpha to 1 for reuse and moves from the active
        // list to the pool.
        set
        {
            group.alpha = value;
            if (group.alpha <= 0)
            {
                item.SetActive(false);
                group.alpha = 1;
                activeMessageList.Remove(this);
                receiveMessageList.Add(this);
            }
        }
    }

    private List<MessageItem> receiveMessageList;
    private List<MessageItem> activeMessageList;

    private float fadePerSecond;
    private Text text;
    private Text itemText;
    public CanvasGroup group;
    Tweener tweener;
    public MessageItem(float maxTime, CanvasGroup group, List<MessageItem> activeMessageList, List<MessageItem> receiveMessageList)
    {
        GameObject item = MonoBehaviour.Instantiate<GameObject>(group.gameObject, group.transform.parent);
        item.SetActive(false);
        this.item = item;
        text = item.transform.Find("Text").GetComponent<Text>();
        itemText = item.GetComponent<Text>();
        fadePerSecond = 1 / maxTime;
        this.group = item.GetComponent<CanvasGroup>();
        this.activeMessageList = activeMessageList;
        this.receiveMessageList = receiveMessageList;
    }


    /// <summary>
    /// Kills any running move tween from a previous use, restores full alpha and returns the clone
    /// to its parent's origin.
    /// </summary>
    public void Show()
    {
        if (tweener != null)
        {
            tweener.Kill();
        }
        alphaValue = 1;
        group.transform.localPosition = Vector3.zero;
        group.gameObject.SetActive(true);
    }

    public void update(float time)
    {
        if (!item.activeSelf) return;
        alphaValue -= fadePerSecond * time;
    }

    public void move()
    {
        // Tweens up 100 units from the current y over 0.2 s; the tweener is kept so Show can stop
        // it when the item is reused.
        tweener = item.transform.DOLocalMoveY(group.transform.localPosition.y + 100, 0.2f).OnComplete(() => { });
    }
}
