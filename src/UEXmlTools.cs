/*
 * Turns the attribute strings of a config element into typed values. Every reader goes through
 * GetAttr, which trims the text and gives null for an absent element or attribute, logging that
 * only when logMissing is set. The number readers then parse with the invariant culture and fall
 * back to 0, and they log any non-empty text that fails to parse whatever logMissing says.
 * GetVector3 builds on GetFloatArray and shares its splitting and per-item logging.
 */
using System;
using System.Globalization;
using System.Xml;
using UnityEngine;
using BelraVex;

/// <summary>
/// Reads values from the attributes of a config element. Numbers use the invariant culture;
/// arrays and vectors are comma separated ("1,2,3"). A missing or unreadable attribute gives 0,
/// an empty string or an empty array, and is logged when logMissing is true.
/// </summary>
public static class UEXmlTools
{
    static readonly char[] SEPARATORS = { ',' };

    static string GetAttr(XmlElement element, string name, bool logMissing)
    {
        // A null element counts as missing, and the log names the element only when there is one.
        if (element == null || !element.HasAttribute(name))
        {
            if (logMissing)
            {
                UELogMan.LogError("xml: missing attribute " + name + (element != null ? " in " + element.Name : string.Empty));
            }
            return null;
        }
        // Trimming means " 5 " reads as 5, and an all-blank attribute gives an empty string rather
        // than null.
        return element.GetAttribute(name).Trim();
    }

    public static string GetStr(XmlElement element, string name, bool logMissing = true)
    {
        string value = GetAttr(element, name, logMissing);
        return value ?? string.Empty;
    }

    public static int GetInt(XmlElement element, string name, bool logMissing = true)
    {
        string value = GetAttr(element, name, logMissing);
        int result;
        if (value != null && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        // A present but empty attribute returns 0 without a log; only non-empty text that fails to
        // parse, such as "3.5", is reported.
        if (value != null && value.Length > 0)
        {
            UELogMan.LogError("xml: " + name + " is not an int: " + value);
        }
        return 0;
    }

    public static uint GetUInt(XmlElement element, string name, bool logMissing = true)
    {
        string value = GetAttr(element, name, logMissing);
        uint result;
        // A negative value such as "-1" fails uint parsing, so it is logged and read as 0.
        if (value != null && uint.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        if (value != null && value.Length > 0)
        {
            UELogMan.LogError("xml: " + name + " is not an uint: " + value);
        }
        return 0;
    }

    public static float GetFloat(XmlElement element, string name, bool logMissing = true)
    {
        string value = GetAttr(element, name, logMissing);
        float result;
        // NumberStyles.Float allows a sign, a decimal point and an exponent but no thousands
        // separator, and the invariant culture keeps "1.5" meaning one and a half on any device
        // locale.
        if (value != null && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        if (value != null && value.Length > 0)
        {
            UELogMan.LogError("xml: " + name + " is not a float: " + value);
        }
        return 0.0f;
    }

    /// <summary>
    /// "1" or "true" (any case) is true.
    /// </summary>
    public static bool GetBool(XmlElement element, string name, bool logMissing = true)
    {
        string value = GetAttr(element, name, logMissing);
        if (string.IsNullOrEmpty(value))
        {
            return false;
        }
        // Only an exact "1" or "true" in any case counts, so "01" or "yes" read as false, and
        // nothing is logged for them.
        return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
    }

    public static int[] GetIntArray(XmlElement element, string name, bool logMissing = true)
    {
        string value = GetAttr(element, name, logMissing);
        if (string.IsNullOrEmpty(value))
        {
            return new int[0];
        }
        // Empty fields are dropped, so "1,,2" yields two items.
        string[] parts = value.Split(SEPARATORS, StringSplitOptions.RemoveEmptyEntries);
        int[] result = new int[parts.Length];
        for (int i = 0; i < parts.Length; ++i)
        {
            // A bad item is logged and left at 0, since TryParse writes 0 on failure; the array
            // keeps its length, so "1,x,3" gives {1,0,3}.
            if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result[i]))
            {
                UELogMan.LogError("xml: " + name + " item is not an int: " + parts[i]);
            }
        }
        return result;
    }

    public static float[] GetFloatArray(XmlElement element, string name, bool logMissing = true)
    {
        string value = GetAttr(element, name, logMissing);
        if (string.IsNullOrEmpty(value))
        {
            return new float[0];
        }
        string[] parts = value.Split(SEPARATORS, StringSplitOptions.RemoveEmptyEntries);
        float[] result = new float[parts.Length];
        for (int i = 0; i < parts.Length; ++i)
        {
            if (!float.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result[i]))
            {
                UELogMan.LogError("xml: " + name + " item is not a float: " + parts[i]);
            }
        }
        return result;
    }

    /// <summary>
    /// "x,y,z"; missing parts are 0.
    /// </summary>
    public static Vector3 GetVector3(XmlElement element, string name, bool logMissing = true)
    {
        float[] v = GetFloatArray(element, name, logMissing);
        // Only the first three items are used: "1,2" gives (1,2,0), and "1,2,3,4" ignores the 4.
        return new Vector3(v.Length > 0 ? v[0] : 0.0f, v.Length > 1 ? v[1] : 0.0f, v.Length > 2 ? v[2] : 0.0f);
    }
}
