/*
 * Runs the share panel. On show it asks ShareViewProxy for share data and starts a notice marquee
 * coroutine on GameMgr. The MEDI_REFRESHSHAREVIEW reply fills the reward labels, sets the invite
 * progress and swaps in the notice list that the marquee reads on each cycle. The coroutine is not
 * tied to the view, so it is stopped explicitly on every new show, on back and when the mediator
 * is removed, which keeps at most one running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine.UI;
using Platform.Net;
using System.Text.RegularExpressions;
using DG.Tweening;

public class ShareViewMediator : Mediator, IMediator
{
    ShareViewProxy _proxy;
    /// <summary>
    /// Handle of the running marquee, or null when none is running.
    /// </summary>
    Coroutine notifyCoroutine;
    /// <summary>
    /// Notice lines for the marquee. The list is replaced whole on each refresh and read again on
    /// every cycle.
    /// </summary>
    public List<string> notifyContentList = new List<string>();
    public ShareViewMediator(string mediatorName, object viewComponent)
        : base(mediatorName, viewComponent)
    {
    }

    public ShareView View
    {
        get
        {
            return (ShareView)this.ViewComponent;
        }
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> attentionList = new List<string>();

        attentionList.Add("MEDI_REFRESHSHAREVIEW");
        return attentionList;
    }

    public override void HandleNotification(INotification _dataGet)
    {
        switch (_dataGet.Name)
        {
            case "MEDI_REFRESHSHAREVIEW":
                ShareS2C shareData = (ShareS2C)_dataGet.Body;

                ReplaceStringValue(View.text_lastDayReward, shareData.data.yday);
                ReplaceStringValue(View.text_totalReward,   shareData.data.allwages);
                ReplaceStringValue(View.text_inviteReward,   shareData.data.invitewages);
                ReplaceStringValue(View.text_inviteNum, shareData.data.invitecount);
                ReplaceStringValue(View.text_activityReward, shareData.data.activewages);

                View.progressComp.Init((int)shareData.data.invitecount);

                // The marquee picks up the new list on its next cycle.
                notifyContentList = shareData.data.marqueelist;
               
                break;
        }
    }

    /// <summary>
    /// Replaces the number inside a size tag in the label's current text and keeps the markup
    /// around it. Example: "&lt;size=30&gt; 0 &lt;/size&gt;" with 12 becomes "&lt;size=30&gt; 12
    /// &lt;/size&gt;". Every match in the text is replaced, and text without the pattern is left
    /// unchanged.
    /// </summary>
    void ReplaceStringValue(Text comp, double num)
    {
        string content = comp.text;

        Regex valueRegex = new Regex("(?<=> ).*?(?= </size>)");
        comp.text = valueRegex.Replace(content, num.ToString());
    }

    public override void OnRegister()
    {
        base.OnRegister();

        _proxy = Facade.RetrieveProxy("SHAREVIEW_PROXY") as ShareViewProxy;

        View.ButtonAddListening(View.backBtn, OnBackBtnClick);
        View.ButtonAddListening(View.shareWBtn, OnWShareBtnClick);
        View.ButtonAddListening(View.shareQBtn, OnQShareBtnClick);
        View.ButtonAddListening(View.btn_friend, OnFriendBtnClick);

        // Each label shows 0 until the first refresh arrives.
        ReplaceStringValue(View.text_lastDayReward, 0);
        ReplaceStringValue(View.text_totalReward, 0);
        ReplaceStringValue(View.text_inviteReward, 0);
        ReplaceStringValue(View.text_inviteNum, 0);
        ReplaceStringValue(View.text_activityReward, 0);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        StopNotify();
    }

    /// <summary>
    /// Called by the view each time it is shown. Stopping first keeps a second coroutine from
    /// running beside the old one.
    /// </summary>
    internal void OnShow()
    {
        _proxy.GetShareViewInfo();
        StopNotify();
        notifyCoroutine = GameMgr.Instance.StartCoroutine(StartNotify());
    }

    void StopNotify()
    {
        if (notifyCoroutine != null)
        {
            GameMgr.Instance.StopCoroutine(notifyCoroutine);
            notifyCoroutine = null;
        }
    }

    public void OnWShareBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.SHAREDETAIL_VIEW);
        SendNotification("USE_SHARE_DETAIL_VIEW", new ShareDetailViewData { actionCallBack = () => { }, shareType = (int)Utils.Tools.ShareType.WX });
    }

    public void OnQShareBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.SHAREDETAIL_VIEW);
        SendNotification("USE_SHARE_DETAIL_VIEW", new ShareDetailViewData { actionCallBack = () => { }, shareType = (int)Utils.Tools.ShareType.QQ });
    }

    void OnBackBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.SHARE_VIEW);
        StopNotify();
    }

    void OnFriendBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.FRIEND_VIEW);
    }

    /// <summary>
    /// Endless marquee loop that waits 1 s before the first notice and 3 s between later ones. Each
    /// cycle slides the current text up by the label height over 0.8 s, jumps it below the label,
    /// swaps in the new line and slides it back to its start. The old line leaves upward and the
    /// new one enters from below.
    /// </summary>
    IEnumerator StartNotify()
    {
        float NotifyRectHeight = View.text_notify.GetComponent<RectTransform>().sizeDelta.y; // 运动距离
        float cacheX = View.text_notify.transform.localPosition.x;   // 目标位置
        int cacheIndex = 0;
        int delayTime = 1;      // 延时
        float scrollTime = 0.8f;  // 一次恢复的速度
        string msg = "";

        while (true)
        {
            yield return new WaitForSeconds(delayTime);
            // Applies from the second cycle on.
            delayTime = 3;

            if (notifyContentList.Count > 0)
            {
                // A refresh may have left a shorter list than the saved index.
                cacheIndex %= notifyContentList.Count;
                msg = notifyContentList[cacheIndex];

                // 回到开始位置
                View.text_notify.transform.localPosition = new Vector3(cacheX, 0, 0);

                View.text_notify.transform.DOKill();

                // The text only changes after the upward slide has finished.
                View.text_notify.transform.DOLocalMove(new Vector3(cacheX, NotifyRectHeight, 0), scrollTime).OnComplete(() =>
                {
                    // 回到开始位置
                    View.text_notify.transform.localPosition = new Vector3(cacheX, -NotifyRectHeight, 0);
                    View.text_notify.text = msg;
                    View.text_notify.transform.DOKill();
                });

                // The extra 0.01 s lets the upward tween's OnComplete run before the return slide
                // starts.
                yield return new WaitForSeconds(scrollTime + 0.01f);
                View.text_notify.transform.DOLocalMove(new Vector3(cacheX, 0, 0), scrollTime);

                // 公告条数大于1条
                if (notifyContentList.Count > 1)
                {
                    // With two or more lines, random indices are drawn until one differs from the
                    // current index; with one line the else branch keeps the index at 0. Example:
                    // with 3 lines at index 1, the next index is 0 or 2.
                    int nextIndex = cacheIndex;
                    // 取一个不一样人的
                    while (cacheIndex == nextIndex)
                    {
                        nextIndex = Random.Range(0, notifyContentList.Count);    // 取一个不一样人的
                    }
                    cacheIndex = nextIndex;
                }
                // 下一个公告
                else
                {
                    cacheIndex++;
                    cacheIndex = cacheIndex > notifyContentList.Count - 1 ? 0 : cacheIndex;
                }
            }
        }
    }
}
