using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Asset form of the player level rows.
/// </summary>
public class LevelTableSc : ScriptableObject
{
    public List<LevelMessage> DataList;
}
