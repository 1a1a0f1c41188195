using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Asset form of the guide rows.
/// </summary>
public class GuideTableSc : ScriptableObject
{
    public List<GuideMessage> DataList;
}
