/*
 * Share panel shell. OnInit loads the prefab, binds the buttons, reward labels, notice text and
 * invite progress bar by hierarchy path, then registers ShareViewMediator under
 * "SHAREVIEW_MEDIATOR", which holds all of the behaviour. Each OnShow forwards to the mediator,
 * which requests fresh share data and restarts the scrolling notice. OnDestroy removes the
 * mediator.
 */
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class ShareView : UIView
{
    ShareViewMediator mediator;

    string prefabPath = "Prefab/UI/Hall/ShareView";
    public Button backBtn;
    public Button shareQBtn;
    public Button shareWBtn;

    /// <summary>
    /// Set to 0 invites at init. The mediator calls Init again with the invite count from each
    /// refresh.
    /// </summary>
    public ShareViewInviteProgress progressComp;
    public Text text_lastDayReward;
    public Text text_totalReward;
    public Text text_inviteReward;
    public Text text_inviteNum;
    public Text text_activityReward;

    public Text text_notify;
    public Button btn_friend;



    public override void OnInit()
    {
        viewRoot = LaunchUIView(prefabPath, null);

        backBtn = viewRoot.transform.Find("bg/content/backBtn").GetComponent<Button>();
        shareQBtn = viewRoot.transform.Find("bg/content/bottomBar/shareQBtn").GetComponent<Button>();
        shareWBtn = viewRoot.transform.Find("bg/content/bottomBar/shareWBtn").GetComponent<Button>();

        progressComp = viewRoot.transform.Find("bg/content/middleBar/centerBg/inviteBg/progressBar").GetComponent<ShareViewInviteProgress>();
        text_lastDayReward = viewRoot.transform.Find("bg/content/middleBar/total/last").GetComponent<Text>();
        text_totalReward = viewRoot.transform.Find("bg/content/middleBar/total/total").GetComponent<Text>();
        text_inviteReward = viewRoot.transform.Find("bg/content/middleBar/centerBg/inviteBg/rewardTotal").GetComponent<Text>();
        text_inviteNum = viewRoot.transform.Find("bg/content/middleBar/centerBg/inviteBg/inviteTotal").GetComponent<Text>();
        text_activityReward = viewRoot.transform.Find("bg/content/middleBar/centerBg/rewardBg/rewardTotal").GetComponent<Text>();
        text_notify = viewRoot.transform.Find("bg/content/notifyBg/Text").GetComponent<Text>();
        btn_friend = viewRoot.transform.Find("bg/content/middleBar/centerBg/rewardBg/listBtn").GetComponent<Button>();

        // Starts the bar at zero invites before any share data has arrived.
        progressComp.Init(0);

        // Registered only after every field is bound, because the mediator's OnRegister at once
        // attaches listeners and writes zeros into the reward labels.
        ApplicationFacade.Instance.RegisterMediator(new ShareViewMediator("SHAREVIEW_MEDIATOR", this));
        mediator = ApplicationFacade.Instance.RetrieveMediator("SHAREVIEW_MEDIATOR") as ShareViewMediator;

    }

    /// <summary>
    /// Depends on OnInit having run, since mediator is assigned there.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        mediator.OnShow();
    }

    public override void LoadUI()
    {
        this.viewRootCache = Resources.Load<GameObject>(prefabPath);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ApplicationFacade.Instance.RemoveMediator("SHAREVIEW_MEDIATOR");
    }
}
