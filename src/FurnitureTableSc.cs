using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Asset form of the furniture rows.
/// </summary>
public class FurnitureTableSc : ScriptableObject
{
    public List<FurnitureMessage> DataList;
}
