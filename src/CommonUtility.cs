using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using BelraVex;

/// <summary>
/// Small helpers for text, dates and resources.
/// </summary>
public static class CommonUtility
{
    /// <summary>
    /// Reads a fixed-width UTF-16 field of byteLength bytes; the text ends at the first NUL.
    /// </summary>
    public static string ReadUnicodeString(BinaryReader br, int byteLength)
    {
        byte[] bytes = br.ReadBytes(byteLength);
        string text = Encoding.Unicode.GetString(bytes);
        int end = text.IndexOf('\0');
        return end >= 0 ? text.Substring(0, end) : text;
    }

    /// <summary>
    /// The items joined with ", " (for logs); "null" for a null list.
    /// </summary>
    public static string ConvertListToString(IEnumerable list)
    {
        if (list == null)
        {
            return "null";
        }
        StringBuilder sb = new StringBuilder();
        foreach (object item in list)
        {
            if (sb.Length > 0)
            {
                sb.Append(", ");
            }
            sb.Append(item);
        }
        return sb.ToString();
    }

    public static bool ContainsAnyChar(string text, string chars)
    {
        return !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(chars) && text.IndexOfAny(chars.ToCharArray()) >= 0;
    }

    public static bool ContainsAnyString(string text, string[] strings)
    {
        if (string.IsNullOrEmpty(text) || strings == null)
        {
            return false;
        }
        for (int i = 0; i < strings.Length; ++i)
        {
            if (!string.IsNullOrEmpty(strings[i]) && text.Contains(strings[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Less than zero when a is earlier than b, zero when equal, greater than zero when later.
    /// </summary>
    public static int CompareDateTime(DateTime a, DateTime b)
    {
        return DateTime.Compare(a, b);
    }

    /// <summary>
    /// Parses a date and time such as "2018-05-01 10:00:00" (invariant culture); DateTime.MinValue
    /// when the text is empty or not a date, logged when logError is true.
    /// </summary>
    public static DateTime ConverStringToDateTime(string text, bool logError)
    {
        DateTime result;
        if (!string.IsNullOrEmpty(text) && DateTime.TryParse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
        {
            return result;
        }
        if (logError)
        {
            UELogMan.LogError("ConverStringToDateTime: not a date: " + text);
        }
        return DateTime.MinValue;
    }

    /// <summary>
    /// Loads an asset at once through the resource manager; a missing asset is logged when
    /// logMissing is true.
    /// </summary>
    public static object GetAsset(string path, bool logMissing)
    {
        object asset = BelraVexRoot.ResMgr.GetAsset(path);
        if (asset == null && logMissing)
        {
            UELogMan.LogError("GetAsset: cannot find " + path);
        }
        return asset;
    }

    /// <summary>
    /// "1" or "true" (any case).
    /// </summary>
    public static bool GetBool(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        text = text.Trim();
        return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
    }

    public static int GetInt(string text, bool logError)
    {
        int result;
        if (!string.IsNullOrEmpty(text) && int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        if (logError)
        {
            UELogMan.LogError("GetInt: not an int: " + text);
        }
        return 0;
    }

    /// <summary>
    /// "x,y"; missing or bad parts are 0.
    /// </summary>
    public static Vector2 GetVector(string text, bool logError)
    {
        Vector2 v = Vector2.zero;
        if (string.IsNullOrEmpty(text))
        {
            if (logError)
            {
                UELogMan.LogError("GetVector: empty text");
            }
            return v;
        }
        string[] parts = text.Split(',');
        float f;
        if (parts.Length > 0 && float.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out f))
        {
            v.x = f;
        }
        if (parts.Length > 1 && float.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out f))
        {
            v.y = f;
        }
        return v;
    }

    /// <summary>
    /// The last segment of a path ('&amp;', '/' or '\' between folders) without its extension.
    /// </summary>
    public static string GetFileName(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return string.Empty;
        }
        int slash = path.LastIndexOfAny(new char[] { '&', '/', '\\' });
        string name = slash >= 0 ? path.Substring(slash + 1) : path;
        int dot = name.LastIndexOf('.');
        return dot > 0 ? name.Substring(0, dot) : name;
    }

    /// <summary>
    /// An ASCII letter or digit.
    /// </summary>
    public static bool IsLetterOrNum(char c)
    {
        return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9');
    }
}
