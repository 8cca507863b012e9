/*
 * Represents an emoticon inside chat text. In the input box it shows as a localized "[...]" label,
 * while GetText emits the raw code between "*#img=" and "#*" instead of link markup, so
 * GetLinkText turns the label into that marker. ReplaceEmotionMark does the reverse on received
 * text, turning each marker back into its label.
 */
using UnityEngine;

public class UEEmotionItem : UEEditItemBase
{
    public const string CHAT_INPUT_EMOTION_FORMAT = "[{0}]";
    public const string CHAT_EMOTION_START = "*#img=";
    public const string CHAT_EMOTION_END = "#*";

    private string mIndexStr;

    /// <summary>
    /// Raw emotion code exactly as given to Name; name holds only its display label.
    /// </summary>
    public string emotion;

    public UEEmotionItem()
        : base(UEEditItemType.Emotion)
    {
    }

    public override string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                // An empty value leaves name as it was, while emotion is still overwritten.
                this.name = UEEmotionItem.ChangeShowFomat(value);
            }
            this.emotion = value;
        }
    }

    public override string GetText()
    {
        return "*#img=" + this.emotion + "#*";
    }

    public override void DoLink()
    {
        throw new System.Exception("The method or operation is not implemented.");
    }

    /// <summary>
    /// Uses the part before the first "_", upper-cased, as a string key: "smile_2" looks up
    /// "CHAT_EMOTION_SMILE" and returns that text in brackets.
    /// </summary>
    public static string ChangeShowFomat(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }
        string[] array = str.Split(new char[]
        {
            '_'
        });
        if (array != null && array.Length > 0)
        {
            return string.Format("[{0}]", UEGlobal.GetString("CHAT_EMOTION_" + array[0].ToUpper()));
        }
        return string.Format("[{0}]", str);
    }

    public static string ReplaceEmotionMark(string str)
    {
        string result = str;
        string startMark = "*#img=";
        string endMark = "#*";
        int searchFrom = 0;
        int startIndex;
        int endIndex;

        do
        {
            startIndex = result.IndexOf(startMark, searchFrom);
            if (startIndex >= 0)
            {
                endIndex = result.IndexOf(endMark, startIndex);
            }
            else
            {
                endIndex = -1;
            }

            if (startIndex >= 0 && endIndex > startIndex)
            {
                // For "a*#img=smile_1#*b", startIndex is 1 and endIndex is 14, so mark is the 15
                // characters "*#img=smile_1#*" and the inner code is "smile_1".
                string mark = result.Substring(startIndex, endIndex - startIndex + endMark.Length);
                string display = null;
                if (!string.IsNullOrEmpty(mark))
                {
                    display = mark.Substring("*#img=".Length, mark.Length - "*#img=".Length - "#*".Length);
                    display = UEEmotionItem.ChangeShowFomat(display);
                }
                if (!string.IsNullOrEmpty(display))
                {
                    // Replace swaps every identical marker in the string at once; the search then
                    // resumes just after the inserted label.
                    result = result.Replace(mark, display);
                    searchFrom = startIndex + display.Length;
                }
                else
                {
                    searchFrom = startIndex + mark.Length;
                }
            }
            else
            {
                startIndex = -1;
            }
        } while (startIndex >= 0);

        return result;
    }
}
