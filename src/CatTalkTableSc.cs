/*
 * Stores the same CatTalkMessage rows as a Unity ScriptableObject asset.
 */
using System.Collections.Generic;
using UnityEngine;
public class CatTalkTableSc : ScriptableObject
{
    public List<CatTalkMessage> DataList;
}
