using System.Collections.Generic;
/// <summary>
/// Plain holder of the resource rows.
/// </summary>
public class GetResTable 
{
    public List<GetResMessage> DataList;
}
