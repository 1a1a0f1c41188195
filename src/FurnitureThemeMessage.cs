using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// One theme with its list of furniture placements.
/// </summary>
[System.Serializable]
public class ThemeMessage
{
    /// <summary>
    /// 主题ID
    /// </summary>
    public int ThemeId;
    /// <summary>
    /// 主题方案数据
    /// </summary>
    public List<ThemeData> data;
}
/// <summary>
/// One furniture placed by a theme: where, facing and type.
/// </summary>
[System.Serializable]
public class ThemeData
{
    /// <summary>
    /// 家具ID
    /// </summary>
    public int furnitureId;
    /// <summary>
    /// 家具放置地点
    /// </summary>
    public string place;
    /// <summary>
    /// 家具朝向
    /// </summary>
    public int direction;
    /// <summary>
    /// 家具类型
    /// </summary>
    public int type;
}
