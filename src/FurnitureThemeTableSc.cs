using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset form of the theme rows.
/// </summary>
public class FurnitureThemeTableSc : ScriptableObject
{
    public List<ThemeMessage> DataList;
}
