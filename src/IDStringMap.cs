using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using BelraVex;

/// <summary>
/// A text table of strings by numeric id, one "ID&lt;tab&gt;text" a line ('#' starts a comment
/// line; "\n" in a text is a line break), read from a resource path ('&amp;' between folders).
/// </summary>
public class IDStringMap
{
    public enum StringFormat
    {
        UTF8,
        UNICODE,
    }

    Dictionary<uint, string> mStrings = new Dictionary<uint, string>();

    public int Count
    {
        get { return mStrings.Count; }
    }

    /// <summary>
    /// A UTF-8 text file.
    /// </summary>
    public bool LoadTextFile(string path)
    {
        return LoadData(path, StringFormat.UTF8);
    }

    /// <summary>
    /// UNICODE is UTF-16 little endian. False when the resource is missing.
    /// </summary>
    public bool LoadData(string path, StringFormat format)
    {
        mStrings.Clear();
        TextAsset asset = BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
        if (asset == null)
        {
            return false;
        }
        Encoding encoding = format == StringFormat.UNICODE ? Encoding.Unicode : Encoding.UTF8;
        string text = encoding.GetString(asset.bytes);
        BelraVexRoot.ResMgr.ReleaseAsset(path, true);
        Parse(text);
        return true;
    }

    /// <summary>
    /// Reads the lines of a table; a line without a numeric id is skipped, and a repeated id keeps
    /// its last text.
    /// </summary>
    public void Parse(string text)
    {
        // A byte order mark left by the decoder is not part of the first id.
        text = text.TrimStart('\uFEFF');
        string[] lines = text.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            if (line.Length == 0 || line[0] == '#')
            {
                continue;
            }
            int tab = line.IndexOf('\t');
            uint id;
            if (tab <= 0 || !uint.TryParse(line.Substring(0, tab).Trim(), out id))
            {
                continue;
            }
            mStrings[id] = line.Substring(tab + 1).Replace("\\n", "\n");
        }
    }

    /// <summary>
    /// The text of id, or an empty string when the table has none.
    /// </summary>
    public string GetStringByID(uint id)
    {
        string text;
        return mStrings.TryGetValue(id, out text) ? text : string.Empty;
    }
}
