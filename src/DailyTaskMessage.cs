using UnityEngine;
/// <summary>
/// One daily task: three reward type and amount pairs and a completion target.
/// </summary>
[System.Serializable]
public class DailyTaskMessage
{
    /// <summary>
    /// 唯一id
    /// </summary>
    public int id;

    /// <summary>
    /// 任务类型
    /// </summary>
    public int type;

    /// <summary>
    /// 任务内容
    /// </summary>
    public string content;

    /// <summary>
    /// 可领取的最大次数
    /// </summary>
    public string maxgrade;

    /// <summary>
    /// 奖励类型
    /// </summary>
    public int yugan;

    /// <summary>
    /// 奖励数量
    /// </summary>
    public double yugannum;

    /// <summary>
    /// 奖励类型
    /// </summary>
    public int coin;

    /// <summary>
    /// 奖励数量
    /// </summary>
    public int coinnum;

    /// <summary>
    /// 奖励类型
    /// </summary>
    public int exp;

    /// <summary>
    /// 奖励数量
    /// </summary>
    public int expnum;

    /// <summary>
    /// 完成条件数量
    /// </summary>
    public int target;
}
