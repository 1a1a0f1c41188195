/*
 * Runs the hall scene's timed extras. On start it refreshes user info and requests furniture data,
 * and it sets up the cats, with different delays while the guide is showing. It then keeps two
 * self-rescheduling Invoke loops: one spawns pooled waste pieces and the other spawns a single
 * gift box, each at a free grid spot. Clicking waste sends a clear request and queues a
 * coin-effect callback, which WasterHander later runs in click order. Clicking the gift sends a
 * claim and opens a double-reward dialog whose confirm path goes through an ad and then a second,
 * doubled claim. StateSet hides or restores these objects and the cats when the furniture view
 * flag changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Utils;
using Platform.Utils;
using UnityEngine.Events;
using DG.Tweening;
using Platform.Net;
using UnityEngine.SceneManagement;

public class HallMgr : MonoBehaviour
{
    /// <summary>
    /// Set from outside through the HallView property; CreateWaste and CreateGift call
    /// ButtonAddListening on it, so it must be assigned before the first spawn wires a button.
    /// </summary>
    private HallView hallView;

    private LoginProxy loginProxy;
    private HallProxy hallProxy;

    //生成的障碍物列表
    List<GameObject> obstacleArry = new List<GameObject>();
    //垃圾点击回掉
    List<Action<double>> wasterHanderArry = new List<Action<double>>();

    //障碍物生成的最小时间
    int minTime = 10;
    //障碍物生成的最大时间
    int maxTime = 21;
    //礼物生成的最小时间
    int giftMinTime = 1;
    //礼物生成的最大时间
    int giftMaxTime = 5;
    //垃圾路径数组
    string[] wasterPathArry = { "WasteOne", "WasteTwo", "WasteThree" };

    //主页根节点
    Transform hallSceneRoot;
    //摄像机
    Camera camera;
    //礼物盒
    GameObject giftItem;

    public HallView HallView
    {
        get { return hallView; }
        set { this.hallView = value; }
    }
    public ParMove parMove;

    /// <summary>
    /// Both mediators receive this instance, and the names given here must match the ones OnDestroy
    /// removes.
    /// </summary>
    void Awake()
    {
        ApplicationFacade.Instance.RegisterMediator(new HallMediator("HALL_MEDIATOR", this));
        ApplicationFacade.Instance.RegisterMediator(new UpgradeMediator("USERUPGRADE_MEDIATOR", this));
    }

    /// <summary>
    /// Started through Invoke by its name string from Start, so renaming it breaks the call without
    /// a compile error; it reads loginProxy, which Start fills before scheduling it.
    /// </summary>
    private void DelayInitCatMode()
    {
        CatModelManager.Instance.InitGameView(loginProxy.catMessageList);
    }

    /// <summary>
    /// 请求装修家具数据
    /// </summary>
    private void GetFurnitureData()
    {
        GetArragementFurnitureDataC2S sendData = new GetArragementFurnitureDataC2S();
        sendData.userid = GlobalData.UserName;

        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_GETARRAGEMENTFURNITUREDATA.GetHashCode(), sendData);
    }

    /// <summary>
    /// Also started by name through Invoke, two seconds after the guide view opens.
    /// </summary>
    private void SetGuideCat()
    {
        CatModelManager.Instance.GuideInitOneCat(10001);
    }



    void SaveFurnitureData()
    {
        List<FurnitureMessage> tempList = ResourcesMgr.Instance.GetFurnitureMessages().FindAll(s => s.topicid == 21001);
    }

    // Use this for initialization
    void Start()
    {
        ApplicationFacade.Instance.SendNotification(NotificationConstant.MEDI_HALL_REFRESHUSERINFO);
        // Proxies are looked up here rather than in Awake; the as casts yield null if a registered
        // proxy has another type.
        loginProxy = ApplicationFacade.Instance.RetrieveProxy(Proxys.LOGIN_PROXY) as LoginProxy;
        hallProxy = ApplicationFacade.Instance.RetrieveProxy(Proxys.HALL_PROXY) as HallProxy;

        // In guide mode, cat setup and the furniture request both wait two seconds; otherwise
        // furniture is requested at once and cats follow after half a second.
        if (GlobalData.isShowGuideView)
        {
            UIManager.Instance.ShowUI(UIViewID.GUIDE_VIEW);
            Invoke("SetGuideCat", 2f);
            Invoke("GetFurnitureData", 2f);
        }
        else
        {
            GetFurnitureData();
            Invoke("DelayInitCatMode", 0.5f);
            CoinItem coin = new CoinItem();
            coin.type = CatCoinType.CATBI;
            coin.value = 0;
            ApplicationFacade.Instance.SendNotification(NotificationConstant.COMMON_ADDCOIN, coin);
            
        }
        ApplicationFacade.Instance.SendNotification(NotificationConstant.MEDI_REFREASH_UPGRADENEEDFISH);

        // Both objects are found by name and must exist when Start runs, because GameObject.Find
        // returns null otherwise and the member access throws. Random.Range with ints excludes the
        // max, so the first waste comes after 10 to 20 seconds and the first gift after 1 to 4.
        camera = GameObject.Find("Camera").GetComponent<Camera>();
        hallSceneRoot = GameObject.Find("hallScene").transform;

        //生成垃圾
        this.Invoke("CreateWaste", UnityEngine.Random.Range(minTime, maxTime));

        //生成礼物
        this.Invoke("CreateGift", UnityEngine.Random.Range(giftMinTime, giftMaxTime));
    }

    void OnDestroy()
    {
        ApplicationFacade.Instance.RemoveMediator("HALL_MEDIATOR");
        ApplicationFacade.Instance.RemoveMediator("USERUPGRADE_MEDIATOR");
        // The background is hidden only if UIManager still holds one at teardown.
        if (UIManager.Instance.Background != null)
        {
            UIManager.Instance.Background.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 生成垃圾
    /// </summary>
    void CreateWaste()
    {
        // Asks for a 0.6 by 0.6 footprint; a result of (0, 0, 1) is treated below as no free spot,
        // and then nothing spawns this round.
        Vector3 wastePoint = GridControl.Instance.GetSpaceLocal(new Vector2(0.6f, 0.6f));

        //如果周围垃圾生成数量小于5 且 有合适位置生成时,则创建垃圾 且 家具不在装修状态时
        if (obstacleArry.Count < 5 && wastePoint != new Vector3(0, 0, 1) && !FurnitureMagage.Instance.IsOnFurnitureView)
        {
            //得到垃圾生成路径
            string path = wasterPathArry[UnityEngine.Random.Range(0, 3)];
            // Range(0, 3) yields index 0, 1 or 2, picking one of the three prefab names.
            GameObject waste = ObjectPoolingManage.instance.GetObj(path, hallSceneRoot);
            waste.transform.position = wastePoint;

            Camera wasteCamera = waste.transform.Find("UI").GetComponent<Canvas>().worldCamera;
            Button btn = waste.transform.Find("UI/ClickBtn").GetComponent<Button>();
            // A null world camera marks an object being set up for the first time. An object that
            // already has a camera keeps the listener it got then, so wiring only here avoids
            // stacking several click handlers on one button.
            if (wasteCamera == null)
            {
                waste.transform.Find("UI").GetComponent<Canvas>().worldCamera = camera;
                HallView.ButtonAddListening(btn,
                    delegate
                    {
                        OnWasterClick(waste, btn);
                    });
            }
            // Re-enabled on every spawn because OnWasterClick turns it off to block repeated taps.
            btn.interactable = true;

            waste.SetActive(true);
            // The list count is what caps live waste at five pieces.
            obstacleArry.Add(waste);
        }
        // Rescheduled whether or not a piece spawned, so a full room or the open furniture view
        // only skips a round.
        this.Invoke("CreateWaste", UnityEngine.Random.Range(minTime, maxTime));
    }

    private void OnWasterClick(GameObject waster, Button button)
    {
        // Disabled first so a second tap during the half-second recycle delay does nothing.
        button.interactable = false;
        //垃圾被点击显示清理动画
        GameObject clean = ObjectPoolingManage.instance.GetObj("Clean", hallSceneRoot);
        // Example: waste at (2, 1, 0) puts the clean effect at (2.1, 1.6, 0).
        clean.transform.position = waster.transform.position + new Vector3(0.1f, 0.6f);
        clean.SetActive(true);

        ObjectPoolingManage.instance.RecyclingGameObject(waster, 0.5f);
        ObjectPoolingManage.instance.RecyclingGameObject(clean, 2f);

        // Removing it frees a slot under CreateWaste's five-piece cap.
        obstacleArry.Remove(waster);

        //清除垃圾发送的消息
        Platform.Net.MsgC2S wasterData = new Platform.Net.MsgC2S();
        wasterData.userid = GlobalData.UserName;
        NetMgr.Instance.SendBuff(Platform.Net.MsgNoC2S.C2S_WASTERCLEAR.GetHashCode(), wasterData);

        // The position is copied now because the object goes back to the pool after half a second
        // and may be moved before the queued callback runs.
        Vector3 pos = waster.transform.position;

        // Callbacks queue in click order and WasterHander takes them oldest first, so its calls
        // must arrive in the same order as the clear requests.
        wasterHanderArry.Add(delegate (double number)
        {
            WasterValue(pos, number);
        });
    }

    private void WasterValue(Vector3 point, double number)
    {
        // The stored world point is projected with the hall camera when the effect is shown, not
        // when the waste was clicked.
        Timer.Instance.AddTimer(0f, 1, 0.5f, delegate ()
        {
            CoinAnimatView view = UIManager.Instance.ShowUI(UIViewID.COINANIMAT_VIEW) as CoinAnimatView;
            var screenPoint = camera.WorldToScreenPoint(point);
            view.SetView(screenPoint, BonusType.YUGAN, number);
        });
    }

    /// <summary>
    /// Ignores the amount when nothing is queued. Example: two clicks queue A then B; the first
    /// call runs A with its number, the second runs B.
    /// </summary>
    public void WasterHander(double number)
    {
        if (wasterHanderArry.Count > 0)
        {
            Action<double> action = wasterHanderArry[0];
            wasterHanderArry.RemoveAt(0);
            action(number);
        }
    }


    /// <summary>
    /// Reads the furniture view flag itself, so call it after that flag has changed.
    /// </summary>
    public void StateSet()
    {
        if (FurnitureMagage.Instance.IsOnFurnitureView)
        {
            if (giftItem != null)
            {
                giftItem.SetActive(false);
            }
            // Null entries are skipped, not removed from the list.
            for (int i = 0, length = obstacleArry.Count; i < length; i++)
            {
                if (obstacleArry[i] == null)
                    continue;

                obstacleArry[i].SetActive(false);
            }
        }
        else
        {
            if (giftItem != null)
            {
                // On leaving the furniture view, the gift and each waste piece get a newly
                // requested free spot instead of their old positions.
                giftItem.transform.position = GridControl.Instance.GetSpaceLocal(new Vector2(2, 2));
                giftItem.SetActive(true);
            }
            for (int i = 0, length = obstacleArry.Count; i < length; i++)
            {
                if (obstacleArry[i] == null)
                    continue;

                obstacleArry[i].SetActive(true);
                obstacleArry[i].transform.position = GridControl.Instance.GetSpaceLocal(new Vector2(0.6f, 0.6f));
            }
        }
        CatModelManager.Instance.SetAllCatVisible(!FurnitureMagage.Instance.IsOnFurnitureView);
    }


    /// <summary>
    /// 生成礼物
    /// </summary>
    void CreateGift()
    {
        // Scheduled first so each early return below still keeps the gift loop running, every 1 to
        // 4 seconds.
        this.Invoke("CreateGift", UnityEngine.Random.Range(giftMinTime, giftMaxTime));

        // Only one gift exists at a time, and none while the reward number is zero or the
        // furniture view is open.
        if (giftItem != null || hallProxy.GiftRewardNumber == 0 || FurnitureMagage.Instance.IsOnFurnitureView)
        {
            return;
        }
        Vector3 giftPoint = GridControl.Instance.GetSpaceLocal(new Vector2(2, 2));
        if (giftPoint == new Vector3(0, 0, 1))
        {
            return;
        }
        GameObject giftObj = ObjectPoolingManage.instance.GetObj("giftEffect", hallSceneRoot);
        giftObj.transform.position = giftPoint;

        // Same first-setup test as for waste, with the canvas nested under giftEffect.
        Camera giftCamera = giftObj.transform.Find("giftEffect/UI").GetComponent<Canvas>().worldCamera;
        Button btn = giftObj.transform.Find("giftEffect/UI/ClickBtn").GetComponent<Button>();
        if (giftCamera == null)
        {
            giftObj.transform.Find("giftEffect/UI").GetComponent<Canvas>().worldCamera = camera;
            HallView.ButtonAddListening(btn,
                delegate
                {
                    OnGiftClick(giftObj, btn);
                });
        }
        btn.interactable = true;

        giftObj.SetActive(true);
        // Holding it in giftItem blocks further spawns until a click recycles it.
        giftItem = giftObj;
    }

    private void OnGiftClick(GameObject obj, Button button)
    {
        button.interactable = false;
        List<DoubleRewardItemData> rewardList = new List<DoubleRewardItemData>();

        int number = hallProxy.GiftRewardNumber;

        // A number below 1 just removes the box without sending any claim.
        if (number < 1)
        {
            Debug.Log("礼盒奖励为0");
            ObjectPoolingManage.instance.RecyclingGameObject(giftItem, 0.2f);
            giftItem = null;
            return;
        }

        RequestGiftReward requestData = new RequestGiftReward();
        requestData.userid = GlobalData.UserName;
        requestData.coinnum = number;

        // The base claim goes out here, before the player picks an option; the dialog buttons only
        // add an effect or a separate doubled claim.
        Platform.Net.NetMgr.Instance.SendBuff(Platform.Net.MsgNoC2S.C2S_GETGIFTREWARD.GetHashCode(), requestData);

        // Copied before the box is recycled 0.2 seconds later.
        Vector3 startPoint = obj.transform.position;

        rewardList.Add(new DoubleRewardItemData(20002, number));

        // Confirm leads to the ad path; cancel plays the plain coin effect for the base number.
        DoubleRewardMsgVO vo = new DoubleRewardMsgVO
        {
            IsDoubleRewardTitle = false,
            IsDoubleReward = true,
            confirmCallBack = delegate
            {
                WatchAds_GetGift(rewardList, startPoint);
            },
            cancelCallBack = delegate
            {
                GetGiftReward(number, startPoint);
            },
            rewardList = rewardList
        };

        GameMgr.Instance.ShowDoubleRewardView(vo);

        // Recycles giftItem, which is the clicked object here because only one gift exists at a
        // time.
        ObjectPoolingManage.instance.RecyclingGameObject(giftItem, 0.2f);
        giftItem = null;

    }

    /// <summary>
    /// 点击礼物盒打开爆币特效
    /// </summary>
    private void GetGiftReward(double number, Vector3 point)
    {

        CoinAnimatView view = UIManager.Instance.ShowUI(UIViewID.COINANIMAT_VIEW) as CoinAnimatView;
        var screenPoint = camera.WorldToScreenPoint(point);
        view.SetView(screenPoint, 2, number);
    }

    /// <summary>
    /// Sends a separate double-reward request with the same coin number as the base claim, then
    /// plays the effect with both shares, the base one not having flown in on this path.
    /// </summary>
    private void GetDoubleGiftReward(int number, Vector3 point)
    {
        RequestGiftReward requestData = new RequestGiftReward();
        requestData.userid = GlobalData.UserName;
        requestData.coinnum = number;

        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_GETGIFTREWARDDOUBLE.GetHashCode(), requestData);

        CoinAnimatView view = UIManager.Instance.ShowUI(UIViewID.COINANIMAT_VIEW) as CoinAnimatView;
        var screenPoint = camera.WorldToScreenPoint(point);
        view.SetView(screenPoint, 2, number * 2);
    }


    /// <summary>
    /// The callback that opens the second dialog is sent as a GiftAdsCallBack in a notification
    /// before the ad is requested.
    /// </summary>
    private void WatchAds_GetGift(List<DoubleRewardItemData> rewardList, Vector3 point)
    {
        GiftAdsCallBack adsCallBack = new GiftAdsCallBack();
        adsCallBack.callBack = delegate
        {
            GiftWatchAdsCallBack(rewardList, point);
        };

        ApplicationFacade.Instance.SendNotification(NotificationConstant.MEDI_HALL_GIFTADSBACK, adsCallBack);
        AndroidSdkInterface.watchAds(AdsUseId.GiftReward, GameAdsType.AD_ASSIST);
    }

    /// <summary>
    /// This second dialog has only a confirm action. Its first reward entry's num, cast to int, is
    /// the amount claimed again and shown doubled, so 30 becomes a 60-coin effect.
    /// </summary>
    private void GiftWatchAdsCallBack(List<DoubleRewardItemData> rewardList, Vector3 point)
    {
        DoubleRewardMsgVO vo = new DoubleRewardMsgVO
        {
            IsDoubleRewardTitle = true,
            IsDoubleReward = false,
            confirmCallBack = delegate
            {
                GetDoubleGiftReward((int)rewardList[0].num, point);
            },
            rewardList = rewardList
        };
        GameMgr.Instance.ShowDoubleRewardView(vo);
    }
}

/// <summary>
/// Wraps an Action so it can travel as a notification body.
/// </summary>
public class GiftAdsCallBack
{
    public Action callBack;
}
