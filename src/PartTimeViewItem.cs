/*
 * Shows one row of the part-time list: a task's required cat features, its rewards, its
 * description and its timing. The row also decides whether a chosen set of cats meets the task.
 * SetData is the entry point: it finds the child widgets on first use, stores the task in
 * currentPartTimeData and redraws everything. RefreshData and ResetRequestItemNum reuse the stored
 * task, so SetData must be called first. SetRequestItemNum scores a cat selection against the task
 * and sets allowStartWork, which SetData clears on every redraw.
 */
using Platform;
using Platform.Net;
using Platform.Utils;
using UnityEngine;
using UnityEngine.UI;

public class PartTimeViewItem : MonoBehaviour
{
    // 要求
    private Transform requestItem01_trans;
    private Image requestItem01_icon;
    private Text requestItem01_num;
    private Transform requestItem02_trans;
    private Image requestItem02_icon;
    private Text requestItem02_num;
    // 奖励
    private Transform rewardItem01_trans;
    private Image rewardItem01_icon;
    private Text rewardItem01_num;
    private Transform rewardItem02_trans;
    private Image rewardItem02_icon;
    private Text rewardItem02_num;
    //内容
    private Text content;
    private Text state;
    private Transform completeBtn;
    private Transform mask;
    public Button bgBtn;
    private Image bgNormal;
    private Image bgComplete;

    public Button resetBtn;	public PartTimeData currentPartTimeData;

    /// <summary>
    /// Guards InitComp so the Find lookups run only once per row instance.
    /// </summary>
    private bool hasInit = false;

    /// <summary>
    /// True only after SetRequestItemNum finds every shown requirement met; any SetData sets it
    /// back to false.
    /// </summary>
    public bool allowStartWork = false;

    private void InitComp()
    {
        if (this.hasInit) return;
        this.hasInit = true;
        this.requestItem01_trans = this.transform.Find("requestItem01");
        this.requestItem01_icon = this.requestItem01_trans.Find("icon").GetComponent<Image>();
        this.requestItem01_num = this.requestItem01_trans.Find("num").GetComponent<Text>();
        this.requestItem02_trans = this.transform.Find("requestItem02");
        this.requestItem02_icon = this.requestItem02_trans.Find("icon").GetComponent<Image>();
        this.requestItem02_num = this.requestItem02_trans.Find("num").GetComponent<Text>();
        this.rewardItem01_trans = this.transform.Find("rewardItem01");
        this.rewardItem01_icon = this.rewardItem01_trans.Find("icon").GetComponent<Image>();
        this.rewardItem01_num = this.rewardItem01_trans.Find("num").GetComponent<Text>();
        this.rewardItem02_trans = this.transform.Find("rewardItem02");
        this.rewardItem02_icon = this.rewardItem02_trans.Find("icon").GetComponent<Image>();
        this.rewardItem02_num = this.rewardItem02_trans.Find("num").GetComponent<Text>();
        this.content = this.transform.Find("content").GetComponent<Text>();
        this.state = this.transform.Find("state").GetComponent<Text>();
        this.mask = this.transform.Find("mask");
        this.completeBtn = this.transform.Find("complete");
        this.bgBtn = this.transform.Find("bg").GetComponent<Button>();
        this.bgNormal = this.transform.Find("bg/bgNormal").GetComponent<Image>();
        this.bgComplete = this.transform.Find("bg/bgComplete").GetComponent<Image>();
        this.resetBtn = this.transform.Find("resetBtn").GetComponent<Button>();
    }

    /// <summary>
    /// Restores the plain required counts and drops the have/need colouring written by
    /// SetRequestItemNum; allowStartWork is left unchanged.
    /// </summary>
    public void ResetRequestItemNum()
    {
        requestItem01_num.text = currentPartTimeData.recount1.ToString();
        requestItem02_num.text = currentPartTimeData.recount2.ToString();
    }

    /// <summary>
    /// Sums starlevel per feature across the non-null cats, rather than counting cats, and compares
    /// each sum with the task's required count. Example: two cats of feature 3 with starlevel 2 and
    /// 1 give 3, so a requirement of feature 3 with recount1 = 3 shows 3/3 and counts as met.
    /// </summary>
    public void SetRequestItemNum(CatMessage[] catArray)
    {
        // 统计猫的基因
        System.Collections.Generic.Dictionary<int, int> describeDic = new System.Collections.Generic.Dictionary<int, int>();
        for (int i = 0; i < catArray.Length; i++)
        {
            if (catArray[i] != null)
            {
                int count = 0;
                if (describeDic.TryGetValue(catArray[i].feature, out count))
                {
                    describeDic[catArray[i].feature] = count + catArray[i].starlevel;
                }
                else
                {
                    describeDic.Add(catArray[i].feature, catArray[i].starlevel);
                }
            }
        }

        // If no selected cat has the feature, count1 stays 0, which fails unless recount1 is 0 or
        // less.
        int count1 = 0;
        describeDic.TryGetValue(currentPartTimeData.refeature1, out count1);
        string numColor1 = "#06435D";
        if (count1 >= currentPartTimeData.recount1)
        {
            allowStartWork = true;
            numColor1 = "#00C805";
        }
        else
        {
            allowStartWork = false;
        }
        // The rich-text color tag wraps "have/need", so the label's colour shows whether this
        // requirement is met.
        requestItem01_num.text = "<color=" + numColor1 + ">" + count1 + "/" + currentPartTimeData.recount1.ToString() +
                                 "</color>";

        int count2 = 0;
        // The second requirement is checked only when recount2 is positive; otherwise its label is
        // left untouched and it cannot clear allowStartWork.
        if (currentPartTimeData.recount2 > 0)
        {
            describeDic.TryGetValue(currentPartTimeData.refeature2, out count2);
            string numColor2 = "#06435D";
            if (count2 >= currentPartTimeData.recount2)
            {
                numColor2 = "#00C805";
            }
            else
            {
                // This branch only ever clears the flag, so both requirements must pass before
                // work is allowed.
                allowStartWork = false;
            }

            requestItem02_num.text = "<color=" + numColor2 + ">" + count2 + "/" +
                                     currentPartTimeData.recount2.ToString() + "</color>";
        }
    }

    /// <summary>
    /// Redraws from the stored task; currentPartTimeData must have been set by an earlier SetData.
    /// </summary>
    public void RefreshData()
    {
        SetData(currentPartTimeData);
    }

    public void SetData(PartTimeData goalData)
    {
        InitComp();

        // Cleared on every redraw, so SetRequestItemNum must run again before work is allowed.
        allowStartWork = false;
        currentPartTimeData = goalData;
        requestItem01_icon.sprite =
            ResourcesMgr.Instance.GetCatFeatureIcon(goalData.refeature1.ToString());
        requestItem01_num.text = goalData.recount1.ToString();
        // The second request slot and the second reward slot are hidden when their counts are zero
        // or less, so single-requirement and single-reward tasks show one slot each.
        if (goalData.recount2 > 0)
        {
            requestItem02_trans.gameObject.SetActive(true);
            requestItem02_icon.sprite =
                ResourcesMgr.Instance.GetCatFeatureIcon(goalData.refeature2.ToString());
            requestItem02_num.text = goalData.recount2.ToString();
        }
        else
        {
            requestItem02_trans.gameObject.SetActive(false);
        }

        rewardItem01_icon.sprite = GetRewardIcon(goalData.wages1);
        rewardItem01_num.text = goalData.wagescount1.ToString();
        if (goalData.wagescount2 > 0)
        {
            rewardItem02_trans.gameObject.SetActive(true);
            rewardItem02_icon.sprite = GetRewardIcon(goalData.wages2);
            rewardItem02_num.text = goalData.wagescount2.ToString();
        }
        else
        {
            rewardItem02_trans.gameObject.SetActive(false);
        }

        content.text = goalData.content;
        state.text = GetPartTimeItemStateText(goalData.state);

        if (goalData.state == (int)PartTimeActiveState.Complete)
        {
            // The button image copies its sprite from the bgComplete or bgNormal child, so both
            // looks come from the prefab.
            bgBtn.image.sprite = bgComplete.sprite;
            completeBtn.gameObject.SetActive(true);
        }
        else
        {
            bgBtn.image.sprite = bgNormal.sprite;
            completeBtn.gameObject.SetActive(false);
        }

        // Every branch writes state.text. Not-started and failed tasks show the total duration.
        // Running tasks show the remaining time with the mask and reset button. Any other state,
        // including Complete, gets an empty label.
        if (goalData.state == (int) PartTimeActiveState.NotStart || goalData.state == (int) PartTimeActiveState.Failed)
        {
            state.text = "<color=#06435d>需要 " + GetTimeBySecond(goalData.duration) + "</color>";
            mask.gameObject.SetActive(false);
            resetBtn.gameObject.SetActive(false);
        }
        else if (goalData.state == (int) PartTimeActiveState.Doing)
        {
            state.text = "<color=#f6ff00>剩余 " + GetTimeBySecond(goalData.resttime) + "</color>";
            mask.gameObject.SetActive(true);
            resetBtn.gameObject.SetActive(true);
        }
        else
        {
            state.text = "";
            mask.gameObject.SetActive(false);
            resetBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Loads Icon/RewardIcon/&lt;id&gt; from Resources; if no such asset exists the sprite is null.
    /// </summary>
    private Sprite GetRewardIcon(int _iconId)
    {
        return Resources.Load<Sprite>("Icon/RewardIcon/" + _iconId);
    }

    /// <summary>
    /// Any state value not listed maps to an empty string.
    /// </summary>
    private string GetPartTimeItemStateText(int _state)
    {
        var _strState = "";
        if (_state == (int) PartTimeActiveState.NotStart)
        {
            _strState = "未开始";
        }
        else if (_state == (int) PartTimeActiveState.Doing)
        {
            _strState = "打工中";
        }
        else if (_state == (int) PartTimeActiveState.Complete)
        {
            _strState = "已完成";
        }
        else if (_state == (int) PartTimeActiveState.Failed)
        {
            _strState = "未完成";
        }

        return _strState;
    }

    /// <summary>
    /// Formats whole hours and minutes and drops the leftover seconds. Example: 3725 gives min 62
    /// and sec 5, then hour 1 and min 2, so "1小时2分钟". 7200 gives "2小时". Anything under 60,
    /// negatives included, gives "&lt;1分钟".
    /// </summary>
    private string GetTimeBySecond(int _second)
    {
        int hour = 0;
        int min = 0;
        int sec = _second;

        if (sec >= 60)
        {
            min = sec / 60;
            sec = sec % 60;
        }

        if (min >= 60)
        {
            hour = min / 60;
            min = min % 60;
        }

        if (hour > 0 && min > 0)
        {
            return hour + "小时" + min + "分钟";
        }
        else if (hour > 0)
        {
            return hour + "小时";
        }
        else if (min > 0)
        {
            return min + "分钟";
        }
        else
        {
            return "<1分钟";
        }
    }
}
