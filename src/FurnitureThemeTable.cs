using System.Collections.Generic;
/// <summary>
/// Plain holder of the theme rows.
/// </summary>
public class FurnitureThemeTable 
{
    public List<ThemeMessage> DataList;
}
