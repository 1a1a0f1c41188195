/*
 * Extracts downloaded zip bytes into a folder named after zipId under persistentDataPath,
 * overwriting existing files. It returns true on success; any exception is logged and gives false.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Unpacks a downloaded zip under Application.persistentDataPath/&lt;zipId&gt;/.
/// </summary>
public static class ZipUtility
{
    public static bool SaveZip(string zipId, byte[] zipBytes, UnityAction<float> progress)
    {
        try
        {
            string dir = Path.Combine(Application.persistentDataPath, zipId);
            // The arguments are: always overwrite, no confirm delegate, no file or folder filters,
            // keep extraction times instead of the entry dates, and let FastZip close the
            // MemoryStream.
            new FastZip().ExtractZip(new MemoryStream(zipBytes), dir, FastZip.Overwrite.Always, null, null, null, false, true);
            if (progress != null)
            {
                // Progress is reported once, as 1, after extraction; failures report nothing.
                progress(1f);
            }
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return false;
        }
    }
}
