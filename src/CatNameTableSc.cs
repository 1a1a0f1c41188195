/*
 * Stores the same CatNameMessage rows as a Unity ScriptableObject asset.
 */
using System.Collections.Generic;
using UnityEngine;
public class CatNameTableSc : ScriptableObject
{
    public List<CatNameMessage> DataList;
}
