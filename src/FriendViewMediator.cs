/*
 * Drives the friend screen. OnRegister binds the back, share and more buttons and fetches the
 * HallProxy that holds the friend list. On MEDI_FRIENDLIST_VIEW, InitFriendView sorts the proxy's
 * list in place. It then either shows the no-friend panel or gives the scroll control the row
 * count and a callback that asks FriendItem to draw each row. Both share buttons open the share
 * detail view and send it a ShareDetailViewData; only shareType and the callback differ between
 * them.
 */
using System.Collections.Generic;
using Platform.Net;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 好友界面
/// </summary>
public class FriendViewMediator : Mediator, IMediator
{
    public FriendView View
    {
        get { return (FriendView)ViewComponent; }
    }

    private HallProxy hallProxy;
    public FriendViewMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        View.ButtonAddListening(View.btnBack,OnBackBtnClick);
        View.ButtonAddListening(View.QShareBtn,OnQQShareBtnClick);
        View.ButtonAddListening(View.WShareBtn,OnWechatShareBtnClick);
        View.ButtonAddListening(View.AbountMoreBtn,OnAbountMoreBtnClick);
        hallProxy = ApplicationFacade.Instance.RetrieveProxy(Proxys.HALL_PROXY) as HallProxy;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notificationList = new List<string>();
        notificationList.Add(NotificationConstant.MEDI_FRIENDLIST_VIEW);
        return notificationList;
    }

    public override void HandleNotification(INotification notification)
    {
        string viewEvent = notification.Name;
        switch (viewEvent)
        {
            case NotificationConstant.MEDI_FRIENDLIST_VIEW:
                InitFriendView();
                break;
        }
    }
    
    public void OnWechatShareBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.SHAREDETAIL_VIEW);
        // shareType 2; the callback shows a tip view reading 分享成功 when the share view invokes it.
        ApplicationFacade.Instance.SendNotification(NotificationConstant.USE_SHARE_DETAIL_VIEW, new ShareDetailViewData
        {
            actionCallBack=()=>
            {
                var tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
                tipView.TipStr = "分享成功";
            },
            shareType = 2
        });
    }
    public void OnQQShareBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.SHAREDETAIL_VIEW);
        // shareType 1, with a callback that does nothing.
        ApplicationFacade.Instance.SendNotification(NotificationConstant.USE_SHARE_DETAIL_VIEW, new ShareDetailViewData
        {
            actionCallBack =()=>
            {
                ///分享回调
            },
            shareType = 1
        });
    }

    private void OnAbountMoreBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.SHARE_VIEW);
    }

    private void OnBackBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.FRIEND_VIEW);
    }
    

    private void SortFriendData(List<FriendMsg> friendMsgs)
    {
        
    }

    private void InitFriendView()
    {
        // This is the proxy's own list, so the sort below also reorders it for every other reader
        // of hallProxy.friendMsgList.
        List<FriendMsg> friendMsgs = hallProxy.friendMsgList;
        ///对好友列表进行排序
        friendMsgs.Sort((FriendMsg a, FriendMsg b) =>
        {
            // A friend without a logout time goes after one with it; the others keep no particular order.
            if (a.lastlogouttime == "" && b.lastlogouttime != "")
            {
                return 1;
            }
            else if (b.lastlogouttime == "" && a.lastlogouttime != "")
            {
                return -1;
            }
            else
            { 
                return 0;
            }
        });
        // With an empty list only the no-friend panel is shown, and the scroll control is not
        // called.
        if (friendMsgs.Count == 0)
        {
            View.NofriendViewObj.SetActive(true);
            return;
        }
        View.NofriendViewObj.SetActive(false);
        View.Scroll_rect.OpenControl(View.FriendItemPrefab.gameObject, friendMsgs.Count, 180f, (index, obj) =>
        {
            // The callback indexes friendMsgs on each call, so each row reads the list as it
            // stands when that row is filled.
            obj.GetComponent<FriendItem>().SetItemView(friendMsgs[index]);
        }, 0f);
    }
}
