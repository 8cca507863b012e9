using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

/// <summary>
/// The local random-name generator: a first and a last name part, from the part lists beside the
/// language lists (one part a line), joined into a name that passes the role-name rules.
/// </summary>
public static class UIRandomname
{
    public const string FIRST_PARTS_PATH = "Config&Language&random_name_first";
    public const string LAST_PARTS_PATH = "Config&Language&random_name_last";
    private const int MAX_TRIES = 20;

    private static List<string> msFirstParts = null;
    private static List<string> msLastParts = null;

    /// <summary>
    /// A name of 2 to the longest allowed characters, without blanks and not a bad name; empty
    /// when the parts give none.
    /// </summary>
    public static string GetRandomName()
    {
        if (msFirstParts == null || msLastParts == null)
        {
            msFirstParts = LoadParts(FIRST_PARTS_PATH);
            msLastParts = LoadParts(LAST_PARTS_PATH);
        }
        if (msFirstParts.Count == 0 || msLastParts.Count == 0)
        {
            return string.Empty;
        }
        for (int i = 0; i < MAX_TRIES; i++)
        {
            string name = msFirstParts[UnityEngine.Random.Range(0, msFirstParts.Count)]
                + msLastParts[UnityEngine.Random.Range(0, msLastParts.Count)];
            if (name.Length > 1 && name.Length <= UEDistrictConf.GetMaxNameLen() && UEGlobal.CheckNameBadWords(name))
            {
                return name;
            }
        }
        return string.Empty;
    }

    private static List<string> LoadParts(string path)
    {
        List<string> parts = new List<string>();
        TextAsset ta = BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
        if (ta == null)
        {
            UELogMan.LogError("UIRandomname, name parts failed: " + path, LoggerFile.LF_DEFAULT);
            return parts;
        }
        string[] lines = ta.text.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < lines.Length; i++)
        {
            string part = lines[i].Trim();
            if (part.Length > 0)
            {
                parts.Add(part);
            }
        }
        return parts;
    }
}
