/// <summary>
/// Reward for clearing one litter pile, by player level.
/// </summary>
[System.Serializable]
public class WasterCleanMessage
{
    /// <summary>
    /// 等级
    /// </summary>
    public int level;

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
    public int exp;

    /// <summary>
    /// 奖励数量
    /// </summary>
    public int expnum;
}
