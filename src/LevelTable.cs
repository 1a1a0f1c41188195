using System.Collections.Generic;
/// <summary>
/// Plain holder of the player level rows.
/// </summary>
public class LevelTable 
{
    public List<LevelMessage> DataList;
}
