using UnityEngine;
/// <summary>
/// One feature with its unlock level and linked main screen feature.
/// </summary>
[System.Serializable]
public class FunctionalModuleMessage
{
    /// <summary>
    /// 功能ID
    /// </summary>
    public int moduleid;

    /// <summary>
    /// 功能名称
    /// </summary>
    public string modulename;

    /// <summary>
    /// 解锁等级
    /// </summary>
    public int unlocklevel;

    /// <summary>
    /// 功能类型
    /// </summary>
    public string type;

    /// <summary>
    /// 功能描述
    /// </summary>
    public string content;

    /// <summary>
    /// 主界面功能ID
    /// </summary>
    public int functionid;
}
