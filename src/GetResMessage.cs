using UnityEngine;
/// <summary>
/// One way of gaining a resource, its type, item and owning feature.
/// </summary>
[System.Serializable]
public class GetResMessage
{
    /// <summary>
    /// 获取资源的方式
    /// </summary>
    public int resource;

    /// <summary>
    /// 资源类型
    /// </summary>
    public int type;

    /// <summary>
    /// 资源物品id
    /// </summary>
    public int resourceid;

    /// <summary>
    /// 资源归属功能
    /// </summary>
    public int needs;
}
