using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Asset form of the resource rows.
/// </summary>
public class GetResTableSc : ScriptableObject
{
    public List<GetResMessage> DataList;
}
