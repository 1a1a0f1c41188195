/// <summary>
/// Petting reward by cat level: three reward icon ids and their amounts.
/// </summary>
[System.Serializable]
public class TouchCatMessage
{
    /// <summary>
    /// 猫咪等级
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
}
