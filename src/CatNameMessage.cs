using UnityEngine;

/// <summary>
/// One row per cat with its unlock level and linked module.
/// </summary>
[System.Serializable]
public class CatNameMessage
{
    /// <summary>
    /// 小猫ID
    /// </summary>
    public int catid;
    /// <summary>
    /// 猫名称
    /// </summary>
    public string catname;

    /// <summary>
    /// 小猫解锁等级
    /// </summary>
    public int unlocklevel;

    /// <summary>
    /// 关联功能模块
    /// </summary>
    public int featureid;

}
