/*
 * Stores the same FunctionalModuleMessage rows as a Unity ScriptableObject asset.
 */
using System.Collections.Generic;
using UnityEngine;
public class FunctionalModuleTableSc : ScriptableObject
{
    public List<FunctionalModuleMessage> DataList;
}
