/*
 * Handlers for results that arrive as single strings: login, ad viewing, resource claims, WeChat
 * and phone binding, shares, user info, a loading spinner, a login logo and a server address. Most
 * parse JSON with JsonUtility, then update GlobalData, send a network message, show a tip or
 * dialog, or raise a PureMVC notification through ApplicationFacade.
 */
using Platform;
using Platform.Net;
using PureMVC.Interfaces;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Utils;
public class SDKManage : MonoBehaviour
{

    #region 用户登录回调
    /// <summary>
    /// //用户登录
    /// </summary>
    /// <param name="data"></param>
    private void gameLoginBack(string data)
    {

        // The raw JSON is kept in CustomData.Token, and the same string is parsed below.
        CustomData.Token = data;  //json数据串
        SDK_UserInfoBackMsg msg = JsonUtility.FromJson<SDK_UserInfoBackMsg>(CustomData.Token);

        // Only isPhoneX equal to 1 sets the flag; any other value clears it.
        GlobalData.isIphoneX = msg.isPhoneX == 1 ? true : false;

        GlobalData.UserName = msg.userID;
        GlobalData.channel = msg.channel;
        GlobalData.phonesys = msg.phonesys;
        GlobalData.phoneband = msg.phoneband;

        //进入游戏账号
        ApplicationFacade.Instance.SendNotification(NotificationConstant.MEDI_LOGIN_TOKENBACK);
    }
    #endregion
    #region 观看广告结果返回
    /// <summary>
    /// 观看广告结果返回
    /// </summary>
    /// <param name="str"></param>
    private void watchAdsBack(string str)
    {
        SDK_watchAds msg = JsonUtility.FromJson<SDK_watchAds>(str);
        // Success needs both adCode 8046 and type AD_ASSIST; any other combination clears
        // currentAdsID to NONE and shows a failure tip.
        if (msg.adCode == 8046&&msg.type==GameAdsType.AD_ASSIST)
        {
            AdsInfo adInfo = new AdsInfo
            {
                userid = GlobalData.UserName,
                adid = msg.type,
                addesc = (int)GlobalData.currentAdsID
            };

            // The statistics message carries currentAdsID as an int and is sent before the success
            // notification, while currentAdsID is still set.
            NetMgr.Instance.SendBuff<AdsInfo>(MsgNoC2S.C2S_ADSSTATISTICS.GetHashCode(), adInfo, 0, true);
            Debug.LogError("看广告成功返回======="+GlobalData.currentAdsID);
            ApplicationFacade.Instance.SendNotification(NotificationConstant.MEDI_SUCCESS_WATCHADS);
        }
        else
        {
            GlobalData.currentAdsID = AdsUseId.NONE;
            ((TipView)UIManager.Instance.ShowUI(UIViewID.TIP_VIEW)).TipStr = "广告观看失败";
        }
    }
    #endregion
    #region 领取藤条奖励回调
    /// <summary>
    /// 领取藤条奖励回调
    /// </summary>
    /// <param name="str"></param>
    private void drawResourcesBack(string str)
    {
        SDK_getCoin msg = JsonUtility.FromJson<SDK_getCoin>(str);
        string title = "";
        string content = "";
        // Status 1 shows fixed success texts and posts a COMMON_ADDCOIN item with value 0; any
        // other status shows the server's msg as the content.
        if (msg.status == 1)
        {
            title = "申请成功";
            content = "我们将尽快为您处理";
            CoinItem item = new CoinItem { type = CatCoinType.CATBI, value = 0 };
            ApplicationFacade.Instance.SendNotification(NotificationConstant.COMMON_ADDCOIN, item);
        }
        else
        {
            title = "申请失败";
            content = msg.msg;
        }
        GameMgr.Instance.ShowMsgDialogView(DialogType.ALERT, title, content, () =>
        {
            // The alert's callback starts WeChat binding only when status is -1.
            if (msg.status == -1)
            {
                AndroidSdkInterface.bindWechat();
            }
        }, null, null);
        // The loading view is hidden whatever the status.
        UIManager.Instance.HideUI(UIViewID.COMMONLOAD_VIEW);
    } 
    #endregion
    #region 绑定微信回调
    /// <summary>
    /// 绑定微信回调
    /// </summary>
    /// <param name="str"></param>
    private void bindWechatBack(string str)
    {
        SDK_BackMsg msg = JsonUtility.FromJson<SDK_BackMsg>(str);
        string tipText = "";
        // On failure the tip shows msg.msg; only status 1 raises SDK_BIND_INFO_RESULT_MSG.
        if (msg.status == 1)
        {
            tipText = "绑定成功";
            ApplicationFacade.Instance.SendNotification(NotificationConstant.SDK_BIND_INFO_RESULT_MSG);
        }
        else
        {
            tipText = "绑定失败";
            tipText = msg.msg;
        }
        ((TipView)UIManager.Instance.ShowUI(UIViewID.TIP_VIEW)).TipStr = tipText;
    }
    #endregion
    #region 绑定手机号回调
    /// <summary>
    /// 绑定手机号回调
    /// </summary>
    /// <param name="str"></param>
    private void bindPhoneBack(string str)
    {
        SDK_BackMsg msg = JsonUtility.FromJson<SDK_BackMsg>(str);
        string tipText = "";
        // Works like bindWechatBack: status 1 notifies listeners, and any other status shows
        // msg.msg.
        if (msg.status == 1)
        {
            tipText = "绑定成功！";
            ApplicationFacade.Instance.SendNotification(NotificationConstant.SDK_BIND_INFO_RESULT_MSG);
        }
        else
        {
            tipText = "绑定失败！";
            tipText = msg.msg;
        }
        ((TipView)UIManager.Instance.ShowUI(UIViewID.TIP_VIEW)).TipStr = tipText;
    }
    #endregion
    #region 通知服务器重新分享回调 分享到微信
    /// <summary>
    /// 通知服务器重新分享回调 分享到微信
    /// </summary>
    /// <param name="str"></param>
    private void shareToWechatBack(string str)
    {
        // The server's msg is shown whatever its status; shareToQQBack below works the same way.
        SDK_BackMsg msg = JsonUtility.FromJson<SDK_BackMsg>(str);
        ((TipView)UIManager.Instance.ShowUI(UIViewID.TIP_VIEW)).TipStr = msg.msg;
    }
    #endregion
    #region 通知服务器重新分享回调 分享到QQ
    /// <summary>
    /// 通知服务器重新分享回调 分享到QQ
    /// </summary>
    /// <param name="str"></param>
    private void shareToQQBack(string str)
    {
        SDK_BackMsg msg = JsonUtility.FromJson<SDK_BackMsg>(str);
        ((TipView)UIManager.Instance.ShowUI(UIViewID.TIP_VIEW)).TipStr = msg.msg;
    }
    #endregion
    #region 用户登出
    /// <summary>
    /// 用户登出
    /// </summary>
    /// <param name="str"></param>
    private void gameLogout(string str)
    {
    }
    #endregion
    #region 获取用户信息回调
    /// <summary>
    /// 获取用户信息回调
    /// </summary>
    /// <param name="str"></param>
    private void getUserInfoBack(string str)
    {
        SDK_UserInfoBackMsg msg = JsonUtility.FromJson<SDK_UserInfoBackMsg>(str);
        // The parsed object itself is sent as the notification body.
        ApplicationFacade.Instance.SendNotification(NotificationConstant.SDK_GET_USER_INFO_MSG, msg);
    }
    #endregion

    #region 展示观看广告的菊花状态
    /// <summary>
    /// 展示观看广告的菊花状态
    /// True表示播放视频，False表示隐藏
    /// </summary>
    /// <param name="WaitStr"></param>
    private void waitWatchAds(string WaitStr)
    {
        // Only the exact string "true" shows the loading view; any other value, including "True",
        // hides it.
        if (WaitStr == "true")
        {
            UIManager.Instance.ShowUI(UIViewID.COMMONLOAD_VIEW); 
        }
        else
        {
            UIManager.Instance.HideUI(UIViewID.COMMONLOAD_VIEW);
        }
    }
    #endregion

    #region 登录的logo
    /// <summary>
    /// 登录的logo
    /// 传入base64的logo图片
    /// </summary>
    /// <param name="imgBase64"></param>
    private void SetLoginTitle(string imgBase64)
    {
        // Convert.FromBase64String throws FormatException on input that is not valid Base64.
        byte[] imgBytes = Convert.FromBase64String(imgBase64);
        Texture2D tx = new Texture2D(213, 90);
        // LoadImage resizes the texture to the decoded image, so the sprite rect below reads width
        // and height after loading rather than using 213 by 90.
        tx.LoadImage(imgBytes);
        GameMgr.Instance.LoginTitle = Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), new Vector2(.5f, .5f));
        // Listeners are notified only after GameMgr.Instance.LoginTitle holds the new sprite.
        ApplicationFacade.Instance.SendNotification(NotificationConstant.MEDI_LOGIN_SETTITLE);
    }
    #endregion 

    /// <summary>
    /// 获取用户服务器
    /// </summary>
    /// <param name="addressStr"></param>
    private void fetchLinksSuffixBack(string addressStr)
    {
        // An empty string leaves the previous address in place; null is not excluded by this check
        // and is stored.
        if (addressStr != "")
        {
            GlobalData.appSDKAddress = addressStr;
        }
    }
}
