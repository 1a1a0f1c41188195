using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Asset form of the cat upgrade rows.
/// </summary>
public class UpgradeTableSc : ScriptableObject
{
    public List<UpgradeMessage> DataList;
}
