using UnityEngine;
/// <summary>
/// One talk line by id.
/// </summary>
[System.Serializable]
public class CatTalkMessage
{
    /// <summary>
    /// 编号
    /// </summary>
    public int id;

    /// <summary>
    /// 对话内容
    /// </summary>
    public string content;
}
