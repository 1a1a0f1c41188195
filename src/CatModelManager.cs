/*
 * Creates, places and updates the cat models shown on the main map. Models live in catModelDic,
 * keyed by cat id, which Start seeds with the scene's InitCatModelItem under id 10001.
 * CreatCatModel returns an existing entry or instantiates catItemPrefab under this object, and
 * every other method works through that dictionary. InitGameView starts a coroutine on GameMgr
 * that places active cats one at a time and then sends SHOW_OFFLINE_VIEW. Separately, a one-second
 * timer counts down a random 60–180 seconds and then flags a random cat for stroking. The
 * dictionary only exists after Start, and only some methods check it for null.
 */
using Platform.Net;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utils;

/***
 * 小猫按摆好的位置创建小猫得基本模型
 */

public class CatModelManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, before Start builds the dictionary.
    /// </summary>
    private static CatModelManager instance;
    public static CatModelManager Instance { get { return instance; } }
    public GameObject catItemPrefab;//动态生成
    public CatModelItem InitCatModelItem;
    private Dictionary<int, CatModelItem> catModelDic;
    private readonly float min_posX = -5.5f;
    private readonly float max_posX = 5.5f;
    private readonly float min_posY = -4f;
    private readonly float max_posY = 2.5f;

    /// <summary>
    /// Seconds left before the next cat is flagged for stroking; each timer tick takes one off.
    /// </summary>
    private int strokingRefreshTime = 0;
    /// <summary>
    /// 抚摸按钮显示时间
    /// </summary>
    private int strokingTimerId;
    /// <summary>
    /// Integer Random.Range excludes its upper bound, so minTime and maxTime give a countdown of 60
    /// to 180 seconds.
    /// </summary>
    private int minTime = 60;
    private int maxTime = 181;

    /// <summary>
    /// 创建小猫的时候提前放好的位置
    /// </summary>
    public List<GameObject> pos_1;
    public List<GameObject> pos_2;
    public List<GameObject> pos_3;

    /// <summary>
    /// 小猫的位置数据(暂时没想到更好的方式做小猫不重叠，只能暂时用这个每次登录主界面时生成的)
    /// </summary>
    private List<Vector2> spaceVec;
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 小猫可以生成的位置（地图切换的时候要重新获取）
    /// </summary>
    private List<GameObject> currentPosObjList;
    // Start is called before the first frame update
    void Start()
    {
        strokingRefreshTime = UnityEngine.Random.Range(minTime, maxTime);//第一次登录的时候随机挑选一个小猫显示抚摸按钮
        // The returned id is kept so OnDestroy can cancel this callback.
        strokingTimerId = Timer.Instance.AddTimer(1.0f, 0, 1.0f, strokingTimeUpdate);//创建计时器，开始计时

        // Pre-placed scene cat: id 10001 is found here, so CreatCatModel never instantiates a
        // prefab for it.
        catModelDic = new Dictionary<int, CatModelItem>() { { 10001, InitCatModelItem } };
    }

    private void OnDestroy()
    {
        // Stops the timer from calling strokingTimeUpdate on a destroyed component.
        Timer.Instance.CancelTimer(strokingTimerId);
    }

    /// <summary>
    /// 抚摸按钮刷新
    /// </summary>
    private void strokingTimeUpdate()
    {
        // Decrement first, then test. From 1 the count drops to 0 and a cat is picked on this same
        // tick; a value already at 0 also triggers a pick.
        if (strokingRefreshTime > 0)
        {
            strokingRefreshTime--;
        }

        if (strokingRefreshTime <= 0)
        {
            // The countdown restarts before the empty check, so with no cats it keeps cycling
            // without flagging anything.
            strokingRefreshTime = UnityEngine.Random.Range(minTime, maxTime);//重新计时
            List<CatModelItem> _catlist = new List<CatModelItem>(catModelDic.Values);
            if (_catlist.Count < 1) return;
            int randomIndex = UnityEngine.Random.Range(0, _catlist.Count);//暂时的随机方法
            // A cat that is already flagged can be picked again.
            _catlist[randomIndex].IsStrokig = true;
        }
    }


    /// <summary>
    /// 登录时第一次初始化游戏主界面
    /// </summary>
    public void InitGameView(List<CatMessage> catdataList)
    {
        spaceVec = new List<Vector2> { };
        if (spaceVec.Count == 0)
        {
            spaceVec = new List<Vector2>();
        }

        // spaceVec restarts with only Vector2.zero on every call.
        spaceVec.Add(Vector2.zero);

        // With a null list, spaceVec is still reset, but no cats are created and SHOW_OFFLINE_VIEW
        // is not sent.
        if (catdataList == null) return;
        //暂时每次都重新生成一下小猫信息
        GameMgr.Instance.StartCoroutine(CreateCatModel(catdataList));
    }


    /// <summary>
    /// 初始化小猫信息
    /// </summary>
    /// <param name="catdataList"></param>
    /// <returns></returns>
    IEnumerator CreateCatModel(List<CatMessage> catdataList)
    {
        // The 0.1 s wait runs after every entry, active or not. For example, 5 entries take about
        // 0.5 s before the notification goes out.
        for (int i = 0; i < catdataList.Count; i++)
        {
            //只生成已经激活的小猫

            if (catdataList[i].state == 1)
            {
                // Ids already in the dictionary reuse that model, so a repeated catid only
                // repositions it and resets its reward.
                CatModelItem cm = CreatCatModel(catdataList[i].catid);
                cm.SetRewardNum(catdataList[i].guaji);//设置当前吸猫的金豆奖励 1 代表激活
                cm.transform.position = GridControl.Instance.GetCatSpaceLocal();
                cm.gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(.1f);
        }
        //小猫生成完成，开始计算离线奖励
        ApplicationFacade.Instance.SendNotification("SHOW_OFFLINE_VIEW");
    }

    /// <summary>
    /// 获取可随机生成小猫得位置
    /// </summary>
    /// <returns></returns>
    public Vector2 GetCatPos()
    {
        // Theme ids 21001, 21002 and 21003 pick pos_1, pos_2 and pos_3. Any other id keeps
        // whatever list the previous call chose.
        int themeID = MapManager.Instance.GetCurrentThmeID();
        if (themeID == 21001)
        {
            currentPosObjList = pos_1;
        }
        else if (themeID == 21002)
        {
            currentPosObjList = pos_2;
        }
        else if (themeID == 21003)
        {
            currentPosObjList = pos_3;
        }
        // Returns the world position of a random point in the chosen list; the index is in [0,
        // Count).
        return currentPosObjList[UnityEngine.Random.Range(0, currentPosObjList.Count)].transform.position;
    }

    /// <summary>
    /// 创建小猫得基础模型
    /// </summary>
    /// <param name="catid"></param>
    private CatModelItem CreatCatModel(int catid)
    {
        // A cached model is returned as is; InitCatModel runs only once per id.
        if (catModelDic.ContainsKey(catid))
        {
            return catModelDic[catid];
        }
        else
        {
            // Passing false keeps the prefab's local transform under this object.
            GameObject catObj = Instantiate(catItemPrefab, transform, false);
            CatModelItem cat = catObj.GetComponent<CatModelItem>();
            // The model is initialized before it is added, so other methods never see an
            // uninitialized entry.
            cat.InitCatModel(catid);
            catModelDic.Add(catid, cat);
            return cat;
        }
    }


    /// <summary>
    /// 小猫得激活（在购买猫的时候）
    /// </summary>
    /// <param name="catId"></param>
    /// <param name="rewardNum"></param>
    public void ActivationCatModel(int catId, double rewardNum)
    {
        // Does nothing until Start has created the dictionary.
        if (catModelDic == null) return;
        CatModelItem cat;
        if (!catModelDic.ContainsKey(catId))
        {
            cat = CreatCatModel(catId);
        }
        else
        {
            cat = catModelDic[catId];
        }

        // Bought cats use a random theme point from GetCatPos, whereas login placement uses
        // GridControl.
        Vector2 Pos = CatModelManager.Instance.GetCatPos();
        cat.ActivationCat(Pos);
        cat.SetRewardNum(rewardNum);
        cat.gameObject.SetActive(true);

    }

    /// <summary>
    /// 小猫奖励金额刷新
    /// </summary>
    /// <param name="catMessages"></param>
    public void RefreshCatModel(List<CatMessage> catMessages)
    {
        if (catModelDic == null) return;
        for (int i = 0; i < catMessages.Count; i++)
        {
            // Only active cats that already have a model are updated; nothing is created here.
            if (catMessages[i].state == 1 && catModelDic.ContainsKey(catMessages[i].catid))
            {
                catModelDic[catMessages[i].catid].SetRewardNum(catMessages[i].guaji);
            }
        }
    }

    /// <summary>
    /// 地图切换后小猫要重新放置
    /// </summary>
    public void ChangeMapSetCatPos()
    {
        if (catModelDic == null) return;

        // Each cat draws its own random point. Only transforms change, so enumerating the
        // dictionary is not disturbed.
        foreach (KeyValuePair<int, CatModelItem> item in catModelDic)
        {
            item.Value.transform.position = GetCatPos();
        }
    }

    /// <summary>
    /// 新手引导的时候，如果猫是未土豪猫就创建出来加入地图中
    /// </summary>
    public void GuideInitOneCat(int catId = 10001)
    {
        // Creates or fetches the model and keeps it hidden; ActivationCatModel later positions and
        // shows it.
        CatModelItem cat = CreatCatModel(catId);
        cat.gameObject.SetActive(false);
    }
    /// <summary>
    /// 小猫的升级播放动效
    /// </summary>
    /// <param name="catId"></param>
    /// <param name="fishSpeed"></param>
    /// <param name="isPlayAni"></param>
    public void UpgradeCatItem(int catId, double fishSpeed, bool isPlayAni = false)//升级
    {
        // Unknown ids are ignored.
        if (!catModelDic.ContainsKey(catId))
        {
            return;
        }
        catModelDic[catId].UpgradeCat(fishSpeed, isPlayAni);
    }

    /// <summary>
    /// Applies to every model in the dictionary, including hidden ones.
    /// </summary>
    public void SetItemsPopText(bool isDouble)
    {
        foreach (var cat in catModelDic.Values)
        {
            cat.SetDoubleReward(isDouble);
        }
    }

    /// <summary>
    /// 显示或隐藏当前的所有小猫
    /// </summary>
    public void SetAllCatVisible(bool isVisible)
    {
        foreach (var item in catModelDic.Values)
        {
            // Showing reactivates each cat at a GridControl position; hiding goes through
            // CancelActivationCat.
            if (isVisible)
            {
                item.ActivationCat(GridControl.Instance.GetCatSpaceLocal());
            }
            else
                item.CancelActivationCat();
        }
    }

}
