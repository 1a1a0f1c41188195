/*
 * Wraps Unity logging so that calls, including evaluation of their arguments, are removed at
 * compile time unless the EnableLog symbol is defined.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class LogExport
{
    //只有在含有EnableLog的情况下才执行语句
    [Conditional("EnableLog")]
    static public void Log(string str)
    {
        Debug.Log(str);
    }
    //只有在含有EnableLog的情况下才执行语句
    [Conditional("EnableLog")]
    static public void LogWarning(string str)
    {
        Debug.LogWarning(str);
    }
    [Conditional("EnableLog")]
    static public void LogError(string str)
    {
        Debug.LogError(str);
    }
}
