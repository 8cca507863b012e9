using System;
using System.Globalization;
using System.Text;
using BelraVex;

/// <summary>
/// A text file of settings on disk ("Key:Value" lines), read whole through Reader.
/// </summary>
public class UEEditTextFile : UETextFile
{
    public UEEditTextFile(Encoding encode)
        : base(encode)
    {
    }

    /// <summary>
    /// Parses a setting value: numbers in invariant culture; a bool is true/false or a number
    /// (nonzero is true). A value that does not parse is logged and gives default(T).
    /// </summary>
    public static T ParseValueByStr<T>(string str)
    {
        string s = str == null ? string.Empty : str.Trim();
        try
        {
            if (typeof(T) == typeof(bool))
            {
                bool b;
                if (bool.TryParse(s, out b))
                {
                    return (T)(object)b;
                }
                return (T)(object)(double.Parse(s, CultureInfo.InvariantCulture) != 0);
            }
            return (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            UELogMan.LogError("ParseValueByStr: cannot read \"" + str + "\" as " + typeof(T).Name);
            return default(T);
        }
    }
}
