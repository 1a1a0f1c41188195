/// <summary>
/// One row per cat and level: the cost of the next level, the cleaning cost and the idle output.
/// </summary>
[System.Serializable]
public class UpgradeMessage
{
    /// <summary>
    /// 小猫ID
    /// </summary>
    public int catid;

    /// <summary>
    /// 小猫等级
    /// </summary>
    public int catlevel;

    /// <summary>
    /// 升级消耗鱼干
    /// </summary>
    public string upconsumecount;

    /// <summary>
    /// 清洁消耗鱼干
    /// </summary>
    public double cleanconsumecount;

    /// <summary>
    /// 挂机收益(每秒)
    /// </summary>
    public double guaji;
}
