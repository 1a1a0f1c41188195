/*
 * A hold-to-upgrade button. A press upgrades the active cat whose next level costs the fewest
 * fish, and while the press lasts two timers keep upgrading more cats per tick, more of them the
 * longer it is held. Upgrades apply locally at once: they deduct GlobalData.fishCountTotal, raise
 * the shared cat level and refresh the fish and speed labels, while needUpgradeCatDic collects
 * each touched cat's final level. Releasing cancels the timers, resets the hold time and sends the
 * collected levels to the server in one message. Start must run first, since it resolves the
 * animators, labels and hallProxy used everywhere else.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using UnityEngine.EventSystems;
using Platform.Net;
using Platform.Utils;
using PureMVC.Interfaces;

public class AccButtonState :MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    /// <summary>
    /// These timer ids are kept so OnPointerUp can cancel the hold counter, the per-tick upgrade
    /// loop and the animation burst.
    /// </summary>
    private int pointDownTotalTimeId;
    private int perSecondUpgradeTimeId;
    private int animationTimeId;
    /// <summary>
    /// Incremented by the press timer and reset to 0 on release; it sets how many cats each tick
    /// upgrades.
    /// </summary>
    private float totalTime;
    private Dictionary<int, double> catUpgradeConsumeDic = new Dictionary<int, double>();
    /// <summary>
    /// Maps a cat id to the last level reached during the current press, so repeated upgrades of
    /// one cat leave a single entry holding its final level.
    /// </summary>
    private Dictionary<int, int> needUpgradeCatDic =new Dictionary<int, int>();
    private List<CatMessage> catMessageDataList;
    private List<string> catUpgradeMsgList=new List<string>();
    private HallProxy hallProxy;
    private int perSecondCatNumber = 0;
    private Text upgradeNeedFishText;//每次升级需要的鱼干
    private Animator upgradeAnimator;
    public GameObject top_fishObj;
    private Animator top_fishAni;
    private Text top_fishText;
    public GameObject top_fishSpeedObj;
    private Animator top_fishSpeedAni;
    private Text top_fishSpeedText;

    #region 初始化
    void Start()
    {
        upgradeAnimator = transform.Find("Upgrade_button").GetComponent<Animator>();
        upgradeNeedFishText = transform.Find("FishIcon/Text").GetComponent<Text>();

        hallProxy = ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY") as HallProxy;
        top_fishAni = top_fishObj.GetComponent<Animator>();
        top_fishText = top_fishObj.GetComponent<Text>();

        top_fishSpeedAni = top_fishSpeedObj.GetComponent<Animator>();
        top_fishSpeedText = top_fishSpeedObj.GetComponent<Text>();

    }
    #endregion
    #region 按下升级按钮
    public void OnPointerDown(PointerEventData eventData)
    {
        int catIndex = GetLowUpgradeId();//获取可以升级的猫咪id 
        // int.MaxValue means no active cat below level 300 is left (see GetLowUpgradeId), so
        // nothing is scheduled.
        if (catIndex == int.MaxValue)
        {
            ((TipView)UIManager.Instance.ShowUI(UIViewID.TIP_VIEW)).TipStr = "猫咪已达到最高等级！";
            return;
        }

        // The press is refused up front when even the cheapest upgrade costs more than the fish
        // held; an equal cost passes here, but FindCatsUpgrade needs strictly less.
        if (GetUpgradeCatNeedFish(catMessageDataList[catIndex].catid, catMessageDataList[catIndex].catlevel) > GlobalData.fishCountTotal)
        {
            ((GetCatCoinView)(UIManager.Instance.ShowUI(UIViewID.GETCATCOIN_VIEW))).SetWatchType(AdsUseId.InsufficientRes, GetFishType.COIN_INSUFFICIENT);
            return;
        }

        // Counter timer: each callback adds one to totalTime, which the second timer reads to
        // scale the upgrade rate.
        pointDownTotalTimeId = Timer.Instance.AddTimer(1, 0, 0, () =>
        {
            totalTime++;
        });
        perSecondUpgradeTimeId = Timer.Instance.AddTimer(1, 0, 1, () =>
        {
            // Nothing is upgraded until the counter has fired at least once.
            if (totalTime < 1)
            {
                return;
            }
            // Examples: totalTime 1 gives 1 cat, 2 gives 3, 3 gives 4 (4.995 truncated), and 4
            // gives 6, which the next line caps at 5.
            perSecondCatNumber = (int)(1.665f * totalTime);
            perSecondCatNumber = perSecondCatNumber > 5 ? 5 : perSecondCatNumber;
            int number = FindCatsUpgrade(perSecondCatNumber); //每秒可升级的猫的数量
            if (number != 0)
            {
                top_fishSpeedText.text = Tools.UnitConversion(GetFishSpeed(), 2) + "/秒";
                top_fishSpeedAni.SetTrigger("play");
                top_fishText.text = Tools.UnitConversion(GlobalData.fishCountTotal, 2);
                top_fishAni.SetTrigger("play");
                // Spreads the button animation over the upgrades just made: 4 upgrades give a
                // duration of 0.25.
                float duration = 1.0f / number;
                animationTimeId = Timer.Instance.AddTimer(duration, number, 0f, () =>
                 {
                     upgradeAnimator.SetTrigger("play");
                 });
            }
        });

        //按下的时间刷新
        upgradeAnimator.SetTrigger("play");
        // The press itself upgrades one cat right away, so a short tap still counts before any
        // timer fires.
        FindCatsUpgrade(1);
        top_fishSpeedAni.SetTrigger("play");
        top_fishSpeedText.text = Tools.UnitConversion(GetFishSpeed(), 2) + "/秒";
    }
    #endregion
    #region 获取鱼干速度
    /// <summary>
    /// 获取鱼干速度
    /// </summary>
    /// <returns></returns>
    private double GetFishSpeed()
    {
        catMessageDataList = new List<CatMessage>(hallProxy.catMessageDataList);//排序过的猫咪数据
        double fishSpeed = 0;
        for (int cat = 0; cat < catMessageDataList.Count; cat++)
        {
            if (catMessageDataList[cat].state == 1)
            {
                // Each active cat adds guaji scaled by cleanliness as a percent; for example,
                // guaji 200 with cleanliness 50 adds 100.
                fishSpeed += ResourcesMgr.Instance.GetUpgradeMessage(catMessageDataList[cat].catid, catMessageDataList[cat].catlevel).guaji * catMessageDataList[cat].cleanliness * 0.01d;
            }
        }
        // The result is at least 1 and never below the stored GlobalData.fishAddCountPerFive, so
        // the shown speed only rises: a sum of 0.4 becomes 1, and a sum of 80 with 100 stored
        // stays 100.
        fishSpeed = fishSpeed < 1 ? 1 : fishSpeed;
        fishSpeed = fishSpeed > GlobalData.fishAddCountPerFive ? fishSpeed : GlobalData.fishAddCountPerFive;
        GlobalData.fishAddCountPerFive = fishSpeed;//每五秒产生的猫咪数据
        return fishSpeed;
    }
    #endregion
    #region 抬起按钮
    public void OnPointerUp(PointerEventData eventData)
    {
        Timer.Instance.CancelTimer(pointDownTotalTimeId);
        Timer.Instance.CancelTimer(perSecondUpgradeTimeId);
        Timer.Instance.CancelTimer(animationTimeId);
        totalTime = 0;
        // Sending only on release batches a whole hold into one message.
        SendToSever();
    }
    #endregion
    #region 寻找可以升级的猫(本地)
    private double GetUpgradeCatNeedFish(int catId, int catLevel)
    {
        // upconsumecount is a string; double.Parse throws FormatException if it is not numeric.
        return double.Parse(ResourcesMgr.Instance.GetUpgradeMessage(catId, catLevel).upconsumecount);//升级所需的鱼干
    }
    /// <summary>
    /// 寻找可以升级的猫(本地) [返回可以升级的猫]
    /// </summary>
    private int FindCatsUpgrade(int catNumber)
    {
        // Raising catlevel through the list indexer requires CatMessage to be a class, so this
        // copy shares hallProxy's objects; each upgrade changes them, and the next GetLowUpgradeId
        // pass picks the new cheapest cat.
        catMessageDataList = new List<CatMessage>(hallProxy.catMessageDataList);//排序过的猫咪数据
        bool isCan = true;
        int returnCatNumber = 0;
        while (isCan)
        {
            int catIndex = GetLowUpgradeId();
            // Ends the loop when no cat qualifies or the chosen cat is at level 300 or above,
            // returning how many were upgraded so far.
            if (catIndex == int.MaxValue || catMessageDataList[catIndex].catlevel >= 300)
            {
                return returnCatNumber;
            }
            // The cost label shows the price of the next cat in line on each pass, even when that
            // upgrade is then refused.
            upgradeNeedFishText.text = Tools.UnitConversion(GetUpgradeCatNeedFish(catMessageDataList[catIndex].catid, catMessageDataList[catIndex].catlevel), 2);
            // The cost must be strictly below the fish total; for example, a cost of 500 with
            // exactly 500 fish is refused.
            if (GetUpgradeCatNeedFish(catMessageDataList[catIndex].catid, catMessageDataList[catIndex].catlevel) < GlobalData.fishCountTotal)
            {
                GlobalData.fishCountTotal -= GetUpgradeCatNeedFish(catMessageDataList[catIndex].catid, catMessageDataList[catIndex].catlevel);
                catMessageDataList[catIndex].catlevel++;
                CatModelManager.Instance.UpgradeCatItem(catMessageDataList[catIndex].catid, catMessageDataList[catIndex].guaji, true);

                // Overwriting keeps only the newest level per cat id.
                if (!needUpgradeCatDic.ContainsKey(catMessageDataList[catIndex].catid))
                {
                    needUpgradeCatDic.Add(catMessageDataList[catIndex].catid, catMessageDataList[catIndex].catlevel);
                }
                else
                {
                    needUpgradeCatDic[catMessageDataList[catIndex].catid] = catMessageDataList[catIndex].catlevel;
                }
                returnCatNumber++;

                // Example: catNumber 3 stops after the third upgrade and plays the upgrade sound
                // once for the batch; a loop ended by too few fish plays no sound.
                if (returnCatNumber >= catNumber)
                {
                    isCan = false;
                    GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/playerUpgrade"));
                }
            }
            else
            {
                isCan = false;
                // Keeps the coin view from being opened again each tick while it is already the
                // current view.
                if (UIManager.Instance.CurrentOpenUIViewID != UIViewID.GETCATCOIN_VIEW)
                {
                    ((GetCatCoinView)(UIManager.Instance.ShowUI(UIViewID.GETCATCOIN_VIEW))).SetWatchType(AdsUseId.InsufficientRes, GetFishType.COIN_INSUFFICIENT);
                }
            }
        }
        return returnCatNumber;
    }
    #endregion
    #region 将数据传给服务器
    /// <summary>
    /// 将数据传给服务器
    /// </summary>
    private void SendToSever()
    {
        catUpgradeMsgList.Clear();
        foreach (KeyValuePair<int, int> item in needUpgradeCatDic)//字典进行遍历
        {
            // Each entry has the form id-level; for example, cat 12 at level 45 gives 12-45.
            catUpgradeMsgList.Add(string.Format("{0}-{1}", item.Key, item.Value));
        }
        //为空则不发送
        if (catUpgradeMsgList.Count == 0)
        {
            return;
        }
        LevelUpCatC2S msg = new LevelUpCatC2S
        {
            userid = GlobalData.UserName,
            catidList = catUpgradeMsgList
        };
        // The dictionaries are cleared only after a send, so a sent batch is not repeated on the
        // next release.
        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_LEVELUPCATMSG.GetHashCode(), msg);
        catUpgradeConsumeDic.Clear();
        needUpgradeCatDic.Clear();
    }
    #endregion

    #region 获取当前最低等级的猫咪(目前是直接找鱼干少的猫咪)
    /// <summary>
    /// 获取当前最低等级的猫咪(目前是直接找鱼干少的猫咪)
    /// </summary>
    /// <returns>猫咪的索引</returns>
    private int GetLowUpgradeId()
    {
        catMessageDataList = new List<CatMessage>(hallProxy.catMessageDataList);//排序过的猫咪数据
        if (catMessageDataList.Count == 0)
        {
            // An empty list only logs; the loop then finds nothing and int.MaxValue is returned.
            Debug.LogError("获取最低等级猫咪失败，请检查数据是否出错");
        }
        int catIndex = -1;
        double lowestNeedFish = double.MaxValue;
        bool isFull = true;
        for (int i = 0; i < catMessageDataList.Count; i++)
        {
            // Only cats with state 1 and a level other than exactly 300 compete. Because the
            // comparison is >=, a later cat with the same cost replaces an earlier one, so ties go
            // to the highest index.
            if (catMessageDataList[i].catlevel != 300 && catMessageDataList[i].state == 1 && lowestNeedFish >= GetUpgradeCatNeedFish(catMessageDataList[i].catid, catMessageDataList[i].catlevel))
            {
                lowestNeedFish = GetUpgradeCatNeedFish(catMessageDataList[i].catid, catMessageDataList[i].catlevel);
                catIndex = i;
                isFull = false;
            }
        }
        if (isFull)//已经升级满猫咪
        {
            return int.MaxValue;
        }
        return catIndex;
    }
    #endregion







}
