/*
 * Declares the native calls a Unity iOS build makes into code linked into the app itself, since
 * each DllImport("__Internal") binds a static extern to a same-named native function. All return
 * void and take only strings. The class has no access modifier, so it is visible only inside this
 * assembly.
 */
using System.Runtime.InteropServices;
using UnityEngine;
namespace Platform.Utils
{
    class IOSSdkInterface
    {
        [DllImport("__Internal")]
        public static extern void gameLogin();
        [DllImport("__Internal")]
        public static extern void watchAds(string adsType = "4");
        [DllImport("__Internal")]
        public static extern void bindWechat();
        [DllImport("__Internal")]
        public static extern void bindPhone();
        [DllImport("__Internal")]
        public static extern void drawResources(string resources, string eventid, string time, string sid, string uid);
        [DllImport("__Internal")]
        public static extern void gameLogout();
        [DllImport("__Internal")]
        public static extern void shareToQQ(string imaBase64);
        [DllImport("__Internal")]
        public static extern void shareToWechat(string imaBase64);
        [DllImport("__Internal")]
        public static extern void getUserInfo();
        [DllImport("__Internal")]
        public static extern void GameDataManager(string msg);
        [DllImport("__Internal")]
        public static extern void fetchLinksSuffix();
    }
}
