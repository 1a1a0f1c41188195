// Stand-in for the phone SDK (sign-in, ads, sharing, binding, pay-out): takes the calls that reach the
// Java bridge and answers on a later frame through SDKManage's callbacks by name, as UnitySendMessage does.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Stubs.Sdk
{
    public static class PhoneSdk
    {
        // The object that carries SDKManage.
        public static string ReceiverName = "GameMgr";
        // The signed-in user (UserId is the server stand-in's seed player).
        public static string UserId = "abc123";
        public static string Token = "stub-token";
        public static string NickName = "喵喵店长";
        public static string Channel = "10000";
        public static string PhoneSys = "Android 10";
        public static string PhoneBand = "StubPhone";
        public static int IsPhoneX = 0;
        // Bound accounts; bindWechat / bindPhone set the flags.
        public static string WechatName = "微信用户";
        public static string PhoneNumber = "13800000000";
        public static bool WechatBound;
        public static bool PhoneBound;
        public static string LinksSuffix = "?from=stub";
        // 8046 reports a watched ad; any other code a failed one.
        public static int AdCode = 8046;
        // 1 accepts a pay-out; -1 asks for WeChat binding first.
        public static int DrawStatus = 1;
        // Every call received, as "method arg arg...".
        public static readonly List<string> Calls = new List<string>();

        static readonly Queue<Answer> answers = new Queue<Answer>();
        static Pump pump;

        struct Answer
        {
            public int frame;
            public string callback;
            public string arg;
        }

        public static void Install()
        {
            AndroidJavaObject.JavaSide = OnCall;
        }

        static void OnCall(string className, string method, object[] args)
        {
            Calls.Add(args.Length == 0 ? method : method + " " + string.Join(" ", args));
            switch (method)
            {
                case "gameLogin":
                    Reply("gameLoginBack", UserJson());
                    break;
                case "getUserInfo":
                    Reply("getUserInfoBack", UserJson());
                    break;
                case "getLogoImg":
                    Reply("SetLoginTitle", Convert.ToBase64String(new Texture2D(2, 2).EncodeToPNG()));
                    break;
                case "fetchLinksSuffix":
                    Reply("fetchLinksSuffixBack", LinksSuffix);
                    break;
                case "watchAds":
                    // The spinner shows while the video loads and hides when it plays; the result comes after.
                    Reply("waitWatchAds", "true");
                    Reply("waitWatchAds", "false");
                    Reply("watchAdsBack", JsonConvert.SerializeObject(new { adCode = AdCode, type = int.Parse((string)args[0]) }));
                    break;
                case "bindWechat":
                    WechatBound = true;
                    Reply("bindWechatBack", Result(1, "绑定成功"));
                    break;
                case "bindPhone":
                    PhoneBound = true;
                    Reply("bindPhoneBack", Result(1, "绑定成功"));
                    break;
                case "shareToWechat":
                    Reply("shareToWechatBack", Result(1, "微信分享成功"));
                    break;
                case "shareToQQ":
                    Reply("shareToQQBack", Result(1, "QQ分享成功"));
                    break;
                case "drawResources":
                    Reply("drawResourcesBack", Result(DrawStatus, DrawStatus == 1 ? "申请已提交" : "请先绑定微信"));
                    break;
                // gameLoaded, gameLogout, GameDataManager: taken, no answer.
            }
        }

        static string Result(int status, string msg) => JsonConvert.SerializeObject(new { status, msg });

        static string UserJson() => JsonConvert.SerializeObject(new
        {
            userID = UserId,
            token = Token,
            bindw = WechatBound ? "1" : "0",
            nickname = NickName,
            wname = WechatBound ? WechatName : "",
            headimg = "",
            phone = PhoneBound ? PhoneNumber : "",
            isPhoneX = IsPhoneX,
            channel = Channel,
            phonesys = PhoneSys,
            phoneband = PhoneBand
        });

        // Queued for the main thread; the pump (made on first use) sends one answer a frame.
        static void Reply(string callback, string arg)
        {
            if (!pump)
            {
                var go = new GameObject("PhoneSdk");
                UnityEngine.Object.DontDestroyOnLoad(go);
                pump = go.AddComponent<Pump>();
            }
            answers.Enqueue(new Answer { frame = Time.frameCount, callback = callback, arg = arg });
        }

        sealed class Pump : MonoBehaviour
        {
            void Update()
            {
                if (answers.Count == 0 || answers.Peek().frame >= Time.frameCount) return;
                Answer a = answers.Dequeue();
                GameObject receiver = GameObject.Find(ReceiverName);
                if (receiver == null) Debug.LogError("UnitySendMessage: object " + ReceiverName + " not found!");
                else receiver.SendMessage(a.callback, a.arg);
            }
        }
    }
}
