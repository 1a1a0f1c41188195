/// <summary>
/// One guide line; the row index is the guide step (0-7 new user guide, 10+ head guide, 15+ part-time guide).
/// </summary>
[System.Serializable]
public class GuideMessage
{
    /// <summary>
    /// 编号
    /// </summary>
    public int id;

    /// <summary>
    /// 对话内容 ("\n" marks a line break)
    /// </summary>
    public string dialoguecontent;
}
