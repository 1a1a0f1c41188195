using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Asset form of the petting rows.
/// </summary>
public class TouchCatTableSc : ScriptableObject
{
    public List<TouchCatMessage> DataList;
}
