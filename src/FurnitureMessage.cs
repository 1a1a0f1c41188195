using UnityEngine;
/// <summary>
/// One furniture row; id is unique while furnitureid names the kind.
/// </summary>
[System.Serializable]
public class FurnitureMessage
{
    /// <summary>
    /// 唯一ID
    /// </summary>
    public int id;
    /// <summary>
    /// 家具编号
    /// </summary>
    public int furnitureid;

    /// <summary>
    /// 名称
    /// </summary>
    public string name;

    /// <summary>
    /// 类型
    /// </summary>
    public int type;

    /// <summary>
    /// 主题ID
    /// </summary>
    public int topicid;
    /// <summary>
    /// 是否使用
    /// </summary>
    public int beuse;
    /// <summary>
    /// 该家具数量
    /// </summary>
    public int number;

    /// <summary>
    /// 获取条件
    /// </summary>
    public string gainneed;

    /// <summary>
    /// 舒适值
    /// </summary>
    public int comfortnum;

    /// <summary>
    /// 拥有数量
    /// </summary>
    public int havenumber;

    /// <summary>
    /// 朝向（仅对墙壁装饰生效
    /// </summary>
    public int direction;
    /// <summary>
    /// 放置位置
    /// </summary>
    public string place;
}
