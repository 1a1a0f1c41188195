/*
 * Holds the daily task rows as a plain list of DailyTaskMessage entries.
 */
using System.Collections.Generic;
public class DailyTaskTable 
{
    public List<DailyTaskMessage> DataList;
}
