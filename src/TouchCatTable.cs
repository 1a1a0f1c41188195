using System.Collections.Generic;
/// <summary>
/// Plain holder of the petting rows.
/// </summary>
public class TouchCatTable 
{
    public List<TouchCatMessage> DataList;
}
