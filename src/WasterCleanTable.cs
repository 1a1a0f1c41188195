using System.Collections.Generic;
/// <summary>
/// Plain holder of the litter cleaning rows.
/// </summary>
public class WasterCleanTable 
{
    public List<WasterCleanMessage> DataList;
}
