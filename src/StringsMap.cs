using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

/// <summary>
/// A text table of strings by key, one "KEY&lt;tab&gt;text" a line ('#' starts a comment line;
/// "\n" in a text is a line break). The path is a resource path with '&amp;' between folders.
/// </summary>
public class StringsMap
{
    private Dictionary<string, string> mStrings = new Dictionary<string, string>();

    public int Count
    {
        get { return mStrings.Count; }
    }

    public bool LoadData(string path)
    {
        mStrings.Clear();
        TextAsset ta = BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
        if (ta == null)
        {
            return false;
        }

        string[] lines = ta.text.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            if (line.Length == 0 || line[0] == '#')
                continue;

            int tab = line.IndexOf('\t');
            if (tab <= 0)
                continue;

            string key = line.Substring(0, tab).Trim();
            string text = line.Substring(tab + 1).Replace("\\n", "\n");
            // a key given twice keeps its last text
            mStrings[key] = text;
        }
        return true;
    }

    /// <summary>
    /// The text of key, or null when the table has none.
    /// </summary>
    public string GetString(string key)
    {
        string text;
        if (key != null && mStrings.TryGetValue(key, out text))
        {
            return text;
        }
        return null;
    }
}
