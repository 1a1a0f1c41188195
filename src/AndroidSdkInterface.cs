using System;
using UnityEngine;

/// <summary>
/// Android twin of Platform.Utils.IOSSdkInterface: each call goes to the same-named method of the
/// Unity activity through the Java bridge; the SDK answers later through SDKManage's callbacks.
/// </summary>
public static class AndroidSdkInterface
{
    private static void CallSdk(string method, params object[] args)
    {
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call(method, args);
    }

    public static void gameLogin() { CallSdk("gameLogin"); }

    public static void gameLogout() { CallSdk("gameLogout"); }

    public static void gameLoaded() { CallSdk("gameLoaded"); }

    public static void getLogoImg() { CallSdk("getLogoImg"); }

    public static void getUserInfo() { CallSdk("getUserInfo"); }

    public static void bindWechat() { CallSdk("bindWechat"); }

    public static void bindPhone() { CallSdk("bindPhone"); }

    public static void fetchLinksSuffix() { CallSdk("fetchLinksSuffix"); }

    public static void GameDataManager(string msg) { CallSdk("GameDataManager", msg); }

    /// <summary>
    /// Records which slot asked for the ad; watchAdsBack and the mediators read it.
    /// </summary>
    public static void watchAds(AdsUseId id, int adsType)
    {
        GlobalData.currentAdsID = id;
        CallSdk("watchAds", adsType.ToString());
    }

    public static void drawResources(int resource, string orderid, int time, int sid, int uid)
    {
        CallSdk("drawResources", resource.ToString(), orderid, time.ToString(), sid.ToString(), uid.ToString());
    }

    public static void shareToWechat(Texture2D tex) { CallSdk("shareToWechat", Convert.ToBase64String(tex.EncodeToPNG())); }

    public static void shareToQQ(Texture2D tex) { CallSdk("shareToQQ", Convert.ToBase64String(tex.EncodeToPNG())); }
}
