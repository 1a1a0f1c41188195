/*
 * RedPointInfo carries badge counts per feature, with -1 meaning "no value". When RefreshRedPoint
 * merges counts, -1 leaves the stored field unchanged; 0 or less hides a badge and a positive
 * count shows it. FunctionModuleManager matches the hall's feature buttons to the player's level
 * and badges. RefreshFunctionModule hides the task, lottery and sign buttons, then shows those
 * ResourcesMgr reports unlocked for the current level. UnLockFunction plays a fly-in tween for the
 * module found for this level, and the tween ends by running that refresh. RefreshRedPoint merges
 * counts into the shared GlobalData.redPointInfo and toggles each button's first child as its
 * badge. OnEnable reruns it with the stored values.
 */
using System.Collections.Generic;
using DG.Tweening;
using PureMVC.Interfaces;
using UnityEngine;
using UnityEngine.UI;
using Platform.Utils;

/// <summary>
/// 红点相关信息类 
/// </summary>
public class RedPointInfo
{
    //任务
    public int task = -1;
    //抽奖
    public int lottery = -1;
    //签到
    public int sign = -1;
    //邮件
    public int mail = -1;
    //喵币
    public int cat = -1;
    //背包
    public int desposit = -1;
    //兼职
    public int ptjob = -1;
}
/// <summary>
/// 功能模块管理
/// </summary>
public class FunctionModuleManager : MonoBehaviour
{
    /// <summary>
    /// 红点相关信息
    /// </summary>
    private RedPointInfo info
    {
        // Backed by GlobalData.redPointInfo, so badge state is shared through that field and
        // outlives this component being disabled.
        get { return GlobalData.redPointInfo; }
        set { GlobalData.redPointInfo = value; }
    }

    //任务
    public Transform transTaskBtn;
    //抽奖
    public Transform transLuckyBtn;
    //签到
    public Transform transSignBtn;
    //邮件
    public Transform transMailBtn;
    //喵币
    public Transform transCatBtn;
    //背包
    public Transform transPersonBtn;
    //兼职
    public Transform transWorkBtn;

    /// <summary>
    /// 功能图标 
    /// </summary>
    private RectTransform functionIconRect;
    /// <summary>
    /// 遮罩 
    /// </summary>
    private Transform transMask;

    void OnEnable()
    {
        RefreshRedPoint();
    }

    private void Awake()
    {
        // The flying icon and the mask start hidden and are shown only while UnLockTween runs.
        functionIconRect = transform.Find("funcIcon").GetComponent<RectTransform>();
        functionIconRect.gameObject.SetActive(false);
        transMask = transform.Find("mask");
        transMask.gameObject.SetActive(false);
    }

    /// <summary>
    /// 根据等级刷新功能界面
    /// </summary>
    public void RefreshFunctionModule()
    {
        // Only these three buttons are gated by level; the mail, cat, person and work buttons keep
        // whatever state they already have.
        transTaskBtn.transform.gameObject.SetActive(false);
        transLuckyBtn.transform.gameObject.SetActive(false);
        transSignBtn.transform.gameObject.SetActive(false);

        List<FunctionalModuleMessage> functionalModules = ResourcesMgr.Instance.GetUnlockFunctionalListByGrade(GlobalData.playerLevel);
        foreach (var functionalMsg in functionalModules)
        {
            // Ids other than the three mapped in GetFunctionIconByID give null and are skipped.
            Transform icon = GetFunctionIconByID(functionalMsg.moduleid.ToString());
            if (icon != null)
            {
                icon.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 解锁功能模块
    /// </summary>
    public void UnLockFunction()
    {
        // Looked up with the current level as a string; a null result means no animation plays.
        FunctionalModuleMessage functionalModuleMsg = ResourcesMgr.Instance.GetFunctionalModuleByGrade(GlobalData.playerLevel.ToString());
        if (functionalModuleMsg != null)
        {
            UnLockTween(functionalModuleMsg.moduleid.ToString());
        }
    }

    /// <summary>
    /// 解锁动画
    /// </summary>
    private void UnLockTween(string id)
    {
        Transform trans = GetFunctionIconByID(id);
        if (trans == null)
        {
            return;
        }
        // Timeline: the mask turns on and the icon copies the target button's sprite. The icon
        // starts at local zero with scale 0 and grows to 1.2 over 0.5 s. It settles to 1.0 between
        // 0.5 s and 0.65 s, then flies to the button's world position between 0.65 s and 1.25 s.
        transMask.gameObject.SetActive(true);
        functionIconRect.GetComponent<Image>().sprite = trans.GetComponent<Image>().sprite;
        functionIconRect.localPosition = Vector3.zero;
        functionIconRect.transform.localScale = Vector3.zero;
        functionIconRect.gameObject.SetActive(true);
        float time = 0.5f;
        ///弹性
        functionIconRect.DOScale(1.2f, time);
        ///还原弹力
        functionIconRect.DOScale(1.0f, 0.15f).SetDelay(time);
        functionIconRect.DOMove(trans.position, 0.6f).SetDelay(0.65f).OnComplete(() =>
        {
            // At the end the mask and the flying copy are hidden, and RefreshFunctionModule shows
            // the real button. Reaching level 2 while GlobalData.isCommit is false also raises
            // MEDI_SHOW_PACKAGE.
            transMask.gameObject.SetActive(false);
            functionIconRect.gameObject.SetActive(false);
            RefreshFunctionModule();
            if (GlobalData.playerLevel == 2 && !GlobalData.isCommit)
            {
                ApplicationFacade.Instance.SendNotification(NotificationConstant.MEDI_SHOW_PACKAGE);
            }
        });
    }

    /// <summary>
    /// 获取功能图标通过Id
    /// </summary>
    /// <param name="id"></param>
    private Transform GetFunctionIconByID(string id)
    {
        Transform trans = null;
        // The id arrives as a string and is parsed back to int, so a non-numeric id throws
        // FormatException.
        switch (int.Parse(id))
        {
            case FuntionModuleId.dailyTask:
                trans = transTaskBtn;
                break;
            case FuntionModuleId.dailySign:
                trans = transSignBtn;
                break;
            case FuntionModuleId.lottery:
                trans = transLuckyBtn;
                break;
        }

        return trans;
    }

    /// <summary>
    /// 刷新红点 
    /// </summary>
    public void RefreshRedPoint(RedPointInfo _info = null)
    {
        // Example: with a stored task of 3, an incoming task of -1 keeps 3 and the badge stays on.
        // An incoming task of 0 overwrites it and hides the badge.
        if (_info != null)
        {
            if (_info.task != -1)
            {
                info.task = _info.task;
            }
            if (_info.lottery != -1)
            {
                info.lottery = _info.lottery;
            }
            if (_info.sign != -1)
            {
                info.sign = _info.sign;
            }
            if (_info.mail != -1)
            {
                info.mail = _info.mail;
            }
            if (_info.cat != -1)
            {
                info.cat = _info.cat;
            }
            if (_info.desposit != -1)
            {
                info.desposit = _info.desposit;
            }
            if (_info.ptjob != -1)
            {
                info.ptjob = _info.ptjob;
            }
        }
        if (info != null)
        {
            // Each button's first child must be its badge object for these toggles to work.
            transTaskBtn.GetChild(0).gameObject.SetActive(info.task > 0); // 刷新任务红点
            transLuckyBtn.GetChild(0).gameObject.SetActive(info.lottery > 0); // 刷新幸运之星红点
            transSignBtn.GetChild(0).gameObject.SetActive(info.sign > 0); // 刷新签到红点
            transMailBtn.GetChild(0).gameObject.SetActive(info.mail > 0); // 刷新邮箱红点
            transCatBtn.GetChild(0).gameObject.SetActive(info.cat > 0); // 刷新喵币红点
            transWorkBtn.GetChild(0).gameObject.SetActive(info.ptjob > 0); // 刷新兼职红点
            transPersonBtn.GetChild(0).gameObject.SetActive(info.desposit > 0); // 刷新背包红点
        }
    }
}
