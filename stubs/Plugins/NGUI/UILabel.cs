// Replaces NGUI's UILabel: a text widget; keeps text, font settings and effects, and measures the printed text
// with plain per-character metrics (half the font size for narrow characters, the full size for wide ones).
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    // NGUI's inline markup: colours, [-], bold/italic/underline/strike, sub/sup, [c], links.
    private static readonly Regex msMarkup = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bius]|/?sub|/?sup|/?c|url=[^\]]*|/url)\]");

    [SerializeField] private string mText = "";
    [SerializeField] private int mFontSize = 16;
    [SerializeField] private FontStyle mFontStyle = FontStyle.Normal;
    [SerializeField] private UIFont mFont;
    [SerializeField] private Object mTrueTypeFont;
    [SerializeField] private Overflow mOverflow = Overflow.ShrinkContent;
    [SerializeField] private Effect mEffectStyle = Effect.None;
    [SerializeField] private Color mEffectColor = Color.black;
    [SerializeField] private Vector2 mEffectDistance = Vector2.one;
    [SerializeField] private Color mGradientTop = Color.white;
    [SerializeField] private Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
    [SerializeField] private int mSpacingX = 0;
    [SerializeField] private int mSpacingY = 0;
    [SerializeField] private int mMaxLineCount = 0;
    [SerializeField] private bool mEncoding = true;

    // One printed character: its index in the text without markup and its rectangle (from the top-left corner).
    private struct Glyph
    {
        public int index;
        public float x0;
        public float x1;
        public float y0;
        public float y1;
    }

    public string text
    {
        get { return mText; }
        set
        {
            string val = value ?? "";
            if (mText != val)
            {
                mText = val;
                MarkAsChanged();
                // Only the two resizing overflows act here. NGUI also shrinks the font for
                // ShrinkContent and cuts the text for ClampContent; this stub does neither.
                if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
                {
                    ResizeToText();
                }
            }
        }
    }

    /// <summary>
    /// The text as shown: markup removed when encoding is on.
    /// </summary>
    public string processedText
    {
        get { return mEncoding ? StripMarkup(mText) : mText; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            value = Mathf.Clamp(value, 0, 256);
            if (mFontSize != value)
            {
                mFontSize = value;
                MarkAsChanged();
            }
        }
    }

    public FontStyle fontStyle
    {
        get { return mFontStyle; }
        set { mFontStyle = value; MarkAsChanged(); }
    }

    public UIFont bitmapFont
    {
        get { return mFont; }
        set { mFont = value; MarkAsChanged(); }
    }

    /// <summary>
    /// The bitmap font or the dynamic font, whichever is set.
    /// </summary>
    public Object ambigiousFont
    {
        get { return mFont != null ? (Object)mFont : mTrueTypeFont; }
        set
        {
            UIFont bf = value as UIFont;
            if (bf != null)
            {
                mFont = bf;
                mTrueTypeFont = null;
            }
            else
            {
                mFont = null;
                mTrueTypeFont = value;
            }
            MarkAsChanged();
        }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set { mOverflow = value; MarkAsChanged(); }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set { mEffectStyle = value; MarkAsChanged(); }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; MarkAsChanged(); }
    }

    public Vector2 effectDistance
    {
        get { return mEffectDistance; }
        set { mEffectDistance = value; MarkAsChanged(); }
    }

    public Color gradientTop
    {
        get { return mGradientTop; }
        set { mGradientTop = value; MarkAsChanged(); }
    }

    public Color gradientBottom
    {
        get { return mGradientBottom; }
        set { mGradientBottom = value; MarkAsChanged(); }
    }

    public int spacingX
    {
        get { return mSpacingX; }
        set { mSpacingX = value; MarkAsChanged(); }
    }

    public int spacingY
    {
        get { return mSpacingY; }
        set { mSpacingY = value; MarkAsChanged(); }
    }

    public int maxLineCount
    {
        get { return mMaxLineCount; }
        set { mMaxLineCount = Mathf.Max(0, value); MarkAsChanged(); }
    }

    public bool multiLine
    {
        get { return mMaxLineCount != 1; }
        set { mMaxLineCount = value ? 0 : 1; MarkAsChanged(); }
    }

    public bool supportEncoding
    {
        get { return mEncoding; }
        set { mEncoding = value; MarkAsChanged(); }
    }

    /// <summary>
    /// Size of the printed text.
    /// </summary>
    public Vector2 printedSize
    {
        get
        {
            int lines;
            List<Glyph> glyphs = Layout(out lines);
            float w = 0f;
            for (int i = 0; i < glyphs.Count; i++)
            {
                w = Mathf.Max(w, glyphs[i].x1);
            }
            return new Vector2(w, lines * LineHeight() - (lines > 0 ? mSpacingY : 0));
        }
    }

    public void AssumeNaturalSize()
    {
        ResizeToText();
    }

    /// <summary>
    /// The link ([url=...]) under a world position, or null.
    /// </summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        if (string.IsNullOrEmpty(mText) || !mText.Contains("[url="))
        {
            return null;
        }
        Vector3 local = cachedTransform.InverseTransformPoint(worldPos);
        Vector3[] corners = localCorners;
        // Glyph rectangles run from the top-left corner, x to the right and y downward.
        float px = local.x - corners[1].x;
        float py = corners[1].y - local.y;
        int lines;
        List<Glyph> glyphs = Layout(out lines);
        for (int i = 0; i < glyphs.Count; i++)
        {
            Glyph g = glyphs[i];
            if (px >= g.x0 && px < g.x1 && py >= g.y0 && py < g.y1)
            {
                return UrlAtIndex(g.index);
            }
        }
        return null;
    }

    public string GetUrlAtPosition(Vector2 worldPos)
    {
        return GetUrlAtPosition(new Vector3(worldPos.x, worldPos.y, 0f));
    }

    // The url of the link that holds the character at that index of the processed text.
    private string UrlAtIndex(int index)
    {
        int plain = 0;
        string url = null;
        int pos = 0;
        while (pos < mText.Length)
        {
            Match m = msMarkup.Match(mText, pos);
            int end = m.Success ? m.Index : mText.Length;
            if (index < plain + (end - pos))
            {
                return url;
            }
            plain += end - pos;
            if (!m.Success)
            {
                break;
            }
            if (m.Value.StartsWith("[url="))
            {
                url = m.Value.Substring(5, m.Value.Length - 6);
            }
            else if (m.Value == "[/url]")
            {
                url = null;
            }
            pos = m.Index + m.Length;
        }
        return null;
    }

    public static string StripMarkup(string s)
    {
        return string.IsNullOrEmpty(s) ? s : msMarkup.Replace(s, "");
    }

    private float LineHeight()
    {
        return mFontSize + mSpacingY;
    }

    /// <summary>
    /// NGUI measures each character from the font. This stub uses fixed widths instead: at fontSize
    /// 16 and spacingX 2, 'a' takes 8 + 2 = 10 and a character at or above 0x2E80 takes 16 + 2 =
    /// 18. As a result, printedSize, wrapping and GetUrlAtPosition only approximate NGUI's layout.
    /// </summary>
    private float CharWidth(char c)
    {
        // CJK and other wide characters take the full font size.
        float w = c < 0x2E80 ? mFontSize * 0.5f : mFontSize;
        return w + mSpacingX;
    }

    // Places every printed character; wraps at the widget width unless the label resizes freely.
    // lines: how many lines the text takes (0 for no text).
    private List<Glyph> Layout(out int lines)
    {
        List<Glyph> glyphs = new List<Glyph>();
        string s = processedText ?? "";
        float lineHeight = LineHeight();
        bool wrap = mOverflow != Overflow.ResizeFreely && mWidth > 0;
        float x = 0f;
        int line = 0;
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if (c == '\n')
            {
                if (!multiLine)
                {
                    continue;
                }
                x = 0f;
                line++;
                if (mMaxLineCount > 0 && line >= mMaxLineCount)
                {
                    break;
                }
                continue;
            }
            float w = CharWidth(c);
            // This breaks before whichever character would pass the width, even inside a word,
            // whereas NGUI's wrapping breaks at spaces where it can. For example, at width 20 and
            // fontSize 16, two narrow characters fit (x reaches 16), and the third starts a new
            // line because 16 + 8 > 20.
            if (wrap && multiLine && x > 0f && x + w - mSpacingX > mWidth)
            {
                x = 0f;
                line++;
                if (mMaxLineCount > 0 && line >= mMaxLineCount)
                {
                    break;
                }
            }
            Glyph g = new Glyph();
            g.index = i;
            g.x0 = x;
            g.x1 = x + w - mSpacingX;
            g.y0 = line * lineHeight;
            g.y1 = g.y0 + mFontSize;
            glyphs.Add(g);
            x += w;
        }
        lines = s.Length > 0 ? Mathf.Min(line + 1, mMaxLineCount > 0 ? mMaxLineCount : int.MaxValue) : 0;
        return glyphs;
    }

    private void ResizeToText()
    {
        Vector2 size = printedSize;
        if (mOverflow == Overflow.ResizeHeight)
        {
            SetDimensions(mWidth, Mathf.CeilToInt(size.y));
        }
        else
        {
            SetDimensions(Mathf.CeilToInt(size.x), Mathf.CeilToInt(size.y));
        }
    }
}
