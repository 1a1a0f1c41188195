/*
 * Stores the same DailyTaskMessage rows as a Unity ScriptableObject asset.
 */
using System.Collections.Generic;
using UnityEngine;
public class DailyTaskTableSc : ScriptableObject
{
    public List<DailyTaskMessage> DataList;
}
