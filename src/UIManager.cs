/*
 * Keeps one UIView per UIViewID as a lazily created singleton, building each view on its first
 * ShowUI and tagging it with the scene active at that moment. showOrder lists the shown views from
 * bottom to top, so CurrentOpenUIViewID can find the topmost one still shown. ShowUI also moves
 * the view's root to the last sibling so it draws over the others. RemoveSceneUI has to run while
 * the scene being left is still active, because it matches each view's tag against the active
 * scene's name. Per-frame ticks go only to shown views.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 界面管理: one view per UIViewID, created on its first ShowUI, dropped when its scene is left.
/// </summary>
public class UIManager
{
    private static UIManager instance;
    public static UIManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// An entry exists from the first ShowUI of an id until RemoveSceneUI for its scene; before and
    /// after that, GetUIView returns null.
    /// </summary>
    private Dictionary<UIViewID, UIView> views = new Dictionary<UIViewID, UIView>();
    // Shown views, the last one is the top
    private List<UIViewID> showOrder = new List<UIViewID>();

    private GameObject uiRoot;
    /// <summary>
    /// The Start scene's "Canvas" the views are launched under (GameMgr keeps it across scenes).
    /// </summary>
    public GameObject UiRoot
    {
        get
        {
            if (uiRoot == null)
            {
                // The cached reference is tested with Unity's overloaded ==, so a destroyed Canvas
                // triggers a new search; GameObject.Find only sees active objects.
                uiRoot = GameObject.Find("Canvas");
            }
            return uiRoot;
        }
    }

    public Transform Background
    {
        get { return UiRoot.transform.Find("Background"); }
    }

    /// <summary>
    /// The top shown view, overlays aside; (UIViewID)(-1) when none is shown.
    /// </summary>
    public UIViewID CurrentOpenUIViewID
    {
        get
        {
            // Searches from the top down and skips views whose isShow is false. A view hidden
            // through its own OnHide rather than HideUI stays in showOrder, so with [HALL_VIEW,
            // TASK_VIEW] and the task view hidden this way, HALL_VIEW is returned.
            for (int i = showOrder.Count - 1; i >= 0; i--)
            {
                UIView view;
                if (views.TryGetValue(showOrder[i], out view) && view.isShow)
                {
                    return showOrder[i];
                }
            }
            return (UIViewID)(-1);
        }
    }

    public UIView ShowUI(UIViewID id)
    {
        UIView view;
        if (!views.TryGetValue(id, out view))
        {
            view = CreateView(id);
            // The tag is fixed at creation. A view first shown in the hall keeps the hall tag in
            // later scenes, so RemoveSceneUI only drops it when the hall is left.
            view.UISceneID = ActiveSceneID();
            views[id] = view;
            view.LoadUI();
            view.OnInit();
        }
        // Removing and then re-adding moves an already shown id to the top instead of listing it
        // twice.
        showOrder.Remove(id);
        // Toasts, the coin fly-in and the loading mask lie over the open view without becoming it
        // (nothing hides the first two).
        if (id != UIViewID.TIP_VIEW && id != UIViewID.COINANIMAT_VIEW && id != UIViewID.COMMONLOAD_VIEW)
        {
            showOrder.Add(id);
        }
        Transform root = view.viewRoot.transform;
        // Making the root the last child draws it over its siblings, but only within the parent it
        // was launched under.
        root.SetSiblingIndex(root.parent.childCount - 1);
        // OnShow runs again even if the view is already shown.
        view.OnShow();
        return view;
    }

    public void HideUI(UIViewID id)
    {
        UIView view;
        if (views.TryGetValue(id, out view))
        {
            // An id that was never created does nothing here. The entry stays in views, so a later
            // ShowUI reuses the same instance without another OnInit.
            showOrder.Remove(id);
            view.OnHide();
        }
    }

    public UIView GetUIView(UIViewID id)
    {
        UIView view;
        views.TryGetValue(id, out view);
        return view;
    }

    /// <summary>
    /// Called by the scene loader: the views of the active scene, which is being left, are removed and destroyed.
    /// </summary>
    public void RemoveSceneUI()
    {
        ESceneID leftScene = ActiveSceneID();
        // The ids are collected first because removing from a Dictionary while enumerating it
        // throws InvalidOperationException.
        List<UIViewID> ids = new List<UIViewID>();
        foreach (KeyValuePair<UIViewID, UIView> pair in views)
        {
            if (pair.Value.UISceneID == leftScene)
            {
                ids.Add(pair.Key);
            }
        }
        foreach (UIViewID id in ids)
        {
            UIView view = views[id];
            views.Remove(id);
            showOrder.Remove(id);
            // OnRemove runs before OnDestroy; the base OnDestroy clears isShow and destroys
            // viewRoot.
            view.OnRemove();
            view.OnDestroy();
        }
    }

    public void Update()
    {
        // Ticking over a copy lets a view's Update show or create other views without breaking
        // enumeration; views added during the loop are first ticked on the next frame.
        foreach (UIView view in new List<UIView>(views.Values))
        {
            if (view.isShow)
            {
                view.Update();
            }
        }
    }

    public void FixedUpdate()
    {
        foreach (UIView view in new List<UIView>(views.Values))
        {
            if (view.isShow)
            {
                view.FixedUpdate();
            }
        }
    }

    /// <summary>
    /// 加载头像: downloads the image at url into the RawImage.
    /// </summary>
    public void SetRawImageHeadIcon(RawImage image, string userId, string url, UnityAction callback = null)
    {
        // A null or empty url returns at once, and callback is not called.
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        // The coroutine runs on GameMgr, so it keeps going even if the row that owns the image is
        // destroyed.
        GameMgr.Instance.StartCoroutine(LoadHeadIcon(image, url, callback));
    }

    private IEnumerator LoadHeadIcon(RawImage image, string url, UnityAction callback)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        yield return request.SendWebRequest();
        // On a network or HTTP error, the texture is left unchanged and the callback never runs.
        if (request.isNetworkError || request.isHttpError)
        {
            Debug.Log("head icon: " + request.error);
            yield break;
        }
        // The 2x2 size is only initial; LoadImage resizes the texture to the decoded image.
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(request.downloadHandler.data);
        // The row may have been destroyed while downloading
        if (image != null)
        {
            image.texture = texture;
        }
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Panel pops in from zero scale.
    /// </summary>
    public void ShowDOTween(Transform target)
    {
        // Killing without completing stops a running pop or shrink first, so an earlier hide's
        // onDone does not fire after this show.
        target.DOKill();
        target.localScale = Vector3.zero;
        target.DOScale(Vector3.one, 0.3f);
    }

    /// <summary>
    /// Panel shrinks away, then onDone runs.
    /// </summary>
    public void HidenDOTween(Transform target, UnityAction onDone)
    {
        target.DOKill();
        // onDone is called through a lambda at completion, so it must not be null; a DOKill on the
        // same target before completion prevents it from running.
        target.DOScale(Vector3.zero, 0.3f).OnComplete(() => onDone());
    }

    private ESceneID ActiveSceneID()
    {
        // Only the login and hall names are matched; every other scene name counts as SCENE_START.
        switch (SceneManager.GetActiveScene().name)
        {
            case SceneName.LOGIN:
                return ESceneID.SCENE_LOGIN;
            case SceneName.HALL:
                return ESceneID.SCENE_HALL;
            default:
                return ESceneID.SCENE_START;
        }
    }

    private UIView CreateView(UIViewID id)
    {
        switch (id)
        {
            case UIViewID.LOGIN_VIEW: return new LoginView();
            case UIViewID.HALL_VIEW: return new HallView();
            case UIViewID.DIALOG_VIEW: return new DialogView();
            case UIViewID.ABOUTAPP_VIEW: return new AboutAppView();
            case UIViewID.BINDACCOUNT_VIEW: return new BindAccountView();
            case UIViewID.CAT_VIEW: return new CatView();
            case UIViewID.CATDETAIL_VIEW: return new CatDetailView();
            case UIViewID.PERSONAPPLY_VIEW: return new PersonApplyView();
            case UIViewID.FEEDBACK_VIEW: return new FeedBackView();
            case UIViewID.MAIL_VIEW: return new MailView();
            case UIViewID.PERSONMSG_VIEW: return new PersonMessageView();
            case UIViewID.SHARE_VIEW: return new ShareView();
            case UIViewID.SIGN_VIEW: return new SignView();
            case UIViewID.SETTING_VIEW: return new SettingView();
            case UIViewID.USERAGREEMENT_VIEW: return new UseragreementView();
            case UIViewID.TASK_VIEW: return new TaskView();
            case UIViewID.LOTTERY_VIEW: return new ActivitiesPlayView();
            case UIViewID.LUCKYCAT_VIEW: return new LuckyCatView();
            case UIViewID.UPGRADE_VIEW: return new UpgradeView();
            case UIViewID.TIP_VIEW: return new TipView();
            case UIViewID.GETCATCOIN_VIEW: return new GetCatCoinView();
            case UIViewID.INTERACTIVE_VIEW: return new InteractiveView();
            case UIViewID.DOUBLEREWARD_VIEW: return new DoubleRewardView();
            case UIViewID.GUIDE_VIEW: return new GuideView();
            case UIViewID.COINANIMAT_VIEW: return new CoinAnimatView();
            case UIViewID.TASKCOMPLETETIPS_VIEW: return new TaskCompleteTipsView();
            case UIViewID.SHAREDETAIL_VIEW: return new ShareDetailView();
            case UIViewID.COMMONLOAD_VIEW: return new CommonLoadView();
            case UIViewID.GUIDEHEAD_VIEW: return new GuideHeadView();
            case UIViewID.GUIDPARTIME_VIEW: return new GuidePartTimeView();
            case UIViewID.PARTTIME_VIEW: return new PartTimeView();
            case UIViewID.GETFURNITURE_VIEW: return new GetFurnitureView();
            case UIViewID.ARRAGEMENTFURNITURE_VIEW: return new ArrangementFurnitureView();
            case UIViewID.FRIEND_VIEW: return new FriendView();
            case UIViewID.HANDBOOK_VIEW: return new HandBookView();
            // Each new UIViewID needs a case here, or its first ShowUI throws.
            default: throw new System.ArgumentOutOfRangeException("id");
        }
    }
}
