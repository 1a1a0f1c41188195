using System.Collections.Generic;
/// <summary>
/// Plain holder of the furniture rows.
/// </summary>
public class FurnitureTable 
{
    public List<FurnitureMessage> DataList;
}
