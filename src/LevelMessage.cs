/// <summary>
/// One player level; fitexp is the total exp needed to leave it.
/// </summary>
[System.Serializable]
public class LevelMessage
{
    /// <summary>
    /// 人物等级
    /// </summary>
    public int level;

    /// <summary>
    /// 累计经验
    /// </summary>
    public string fitexp;
}
