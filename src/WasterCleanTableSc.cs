using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Asset form of the litter cleaning rows.
/// </summary>
public class WasterCleanTableSc : ScriptableObject
{
    public List<WasterCleanMessage> DataList;
}
