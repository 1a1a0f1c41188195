using System.Collections.Generic;
/// <summary>
/// Plain holder of the cat upgrade rows.
/// </summary>
public class UpgradeTable 
{
    public List<UpgradeMessage> DataList;
}
