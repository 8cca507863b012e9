/*
 * Defines the common link item used in chat text and the string format it travels in. Each item
 * serializes to a content string "<type><color><name>", which subclasses extend with one more
 * "<a|b|...>" field. CreateContent caches that string in url, and GetText wraps it as
 * "[url=content][u]name[/u][/url]". On receipt, Unserialize extracts the content from the markup
 * with GetUrl, reads the leading type number, builds the matching subclass through CreateItem and
 * lets it parse its fields with UnserializeContent. DoLink is each subclass's click action.
 */
using System;
using System.Collections.Generic;

public abstract class UEEditItemBase
{
    public const string URL_FORMAT = "[url={0}][u]{1}[/u][/url]";
    /// <summary>
    /// Set once by the constructor; CreateItem maps it to a subclass, and Serialize writes it as
    /// the first field.
    /// </summary>
    public UEEditItemType EditType;
    protected string name;
    /// <summary>
    /// Holds the serialized content once CreateContent has run; GetText places it inside the [url=]
    /// tag.
    /// </summary>
    protected string url;
    protected string color;

    public abstract void DoLink();

    public UEEditItemBase(UEEditItemType type)
    {
        this.EditType = type;
    }

    /// <summary>
    /// Takes the last "[url=" in the text and returns what lies between it and the next "]", but
    /// only if a "[/url]" follows; otherwise it returns null. For "hi
    /// [url=&lt;1&gt;&lt;&gt;&lt;A&gt;][u][A][/u][/url]" it returns "&lt;1&gt;&lt;&gt;&lt;A&gt;".
    /// </summary>
    public static string GetUrl(string text)
    {
        if (string.IsNullOrEmpty(text) || !text.Contains("[url="))
        {
            return null;
        }
        int start = text.LastIndexOf("[url=");
        if (start == -1)
        {
            return null;
        }
        start += 5;
        int end = text.IndexOf("]", start);
        if (end == -1)
        {
            return null;
        }
        int closeIndex = text.IndexOf("[/url]", end);
        if (closeIndex == -1)
        {
            return null;
        }
        return text.Substring(start, end - start);
    }

    /// <summary>
    /// Returns null for any type not listed here, including Invalide.
    /// </summary>
    public static UEEditItemBase CreateItem(UEEditItemType type)
    {
        UEEditItemBase result = null;
        switch (type)
        {
            case UEEditItemType.IvtrItem:
                result = new UELinkIvtrItem();
                break;
            case UEEditItemType.InputCoord:
                result = new UELinkInputCoord();
                break;
            case UEEditItemType.TeamCoord:
                result = new UELinkTeamCoord();
                break;
            case UEEditItemType.AnnounceCoord:
                result = new UELinkAnnounceCoord();
                break;
            case UEEditItemType.Voice:
                result = new UELinkVoice();
                break;
            case UEEditItemType.Emotion:
                result = new UEEmotionItem();
                break;
            case UEEditItemType.PlayerName:
                result = new UELinkPlayerName();
                break;
            case UEEditItemType.Sacrifice:
                result = new UESacrificeHelp();
                break;
            case UEEditItemType.HomeNewWorld:
                result = new UEHomeNewWorldOpenMsg();
                break;
            case UEEditItemType.HomeHouseBuy:
                result = new UEHomeHouseBuyMsg();
                break;
            case UEEditItemType.IndoorUpdate:
                result = new UEIndoorUpdateMsg();
                break;
            case UEEditItemType.HomeInputCoord:
                result = new UELinkHomeInputCoord();
                break;
            case UEEditItemType.RedPacket_world_link:
                result = new UERedPacketWorldLink();
                break;
            case UEEditItemType.RedPacket_league_link:
                result = new UERedPacketLeagueLink();
                break;
            case UEEditItemType.Web_link:
                result = new UEWebLinkMsg();
                break;
        }
        return result;
    }

    /// <summary>
    /// With isContent true the text is already the bare content string; otherwise it must carry the
    /// [url=] markup. Returns null when no content is found, when the type is Invalide, or when
    /// CreateItem has no class for the type.
    /// </summary>
    public static UEEditItemBase Unserialize(string text, bool isContent = false)
    {
        string content;
        if (isContent)
        {
            content = text;
        }
        else
        {
            content = UEEditItemBase.GetUrl(text);
        }
        if (content == null)
        {
            BelraVex.UELogMan.LogError("parse link error, text = " + text, BelraVex.LoggerFile.LF_DEFAULT);
            return null;
        }
        UEEditItemType itemType = UEEditItemBase.UnserializeItemType(content);
        if (itemType == UEEditItemType.Invalide)
        {
            return null;
        }
        UEEditItemBase item = UEEditItemBase.CreateItem(itemType);
        if (item != null)
        {
            item.UnserializeContent(content);
        }
        return item;
    }

    public static UEEditItemType UnserializeItemType(string content)
    {
        List<string> list = UEEditItemBase.SplitContent(content);
        if (list != null && list.Count >= 1)
        {
            int typeValue;
            // A failed parse is only logged; the cast below still runs with whatever value
            // TryParse left in typeValue.
            if (!int.TryParse(list[0], out typeValue))
            {
                BelraVex.UELogMan.LogError("parse link error, content = " + content, BelraVex.LoggerFile.LF_DEFAULT);
            }
            return (UEEditItemType)typeValue;
        }
        return UEEditItemType.Invalide;
    }

    public virtual string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            this.name = value;
        }
    }

    public virtual string Url
    {
        get
        {
            return this.url;
        }
        set
        {
            this.url = value;
        }
    }

    public virtual string Color
    {
        get
        {
            return this.color;
        }
        set
        {
            this.color = value;
        }
    }

    /// <summary>
    /// Must run after the subclass fields and name are set, since Serialize reads them; later
    /// changes reach url only if this is called again.
    /// </summary>
    public void CreateContent()
    {
        this.url = this.Serialize();
    }

    public virtual string GetText()
    {
        // With a color set, the name is wrapped as color + name + "[-]" inside the underline tag.
        if (string.IsNullOrEmpty(this.color))
        {
            return string.Format("[url={0}][u]{1}[/u][/url]", this.url, this.name);
        }
        return string.Format("[url={0}][u]{1}[/u][/url]", this.url, string.Concat(new string[]
        {
            this.color,
            this.name,
            "[-]"
        }));
    }

    /// <summary>
    /// Strips a leading "[" and a trailing "]" from color and name so they do not clash with the
    /// bracket markup; UnserializeContent adds them back. For type 1, an empty color and name
    /// "[A]", the result is "&lt;1&gt;&lt;&gt;&lt;A&gt;".
    /// </summary>
    public virtual string Serialize()
    {
        string colorText = string.Empty;
        if (!string.IsNullOrEmpty(this.color))
        {
            colorText = this.color.TrimStart(new char[]
            {
                '['
            });
            colorText = colorText.TrimEnd(new char[]
            {
                ']'
            });
        }
        string nameText = string.Empty;
        if (!string.IsNullOrEmpty(this.name))
        {
            nameText = this.name.TrimStart(new char[]
            {
                '['
            });
            nameText = nameText.TrimEnd(new char[]
            {
                ']'
            });
        }
        return string.Format("<{0}><{1}><{2}>", (int)this.EditType, colorText, nameText);
    }

    /// <summary>
    /// Splits on "&lt;", drops empty pieces, then trims "&gt;" from each. An empty field survives
    /// as "" because its piece was "&gt;" before trimming. "&lt;1&gt;&lt;&gt;&lt;A&gt;&lt;5|7&gt;"
    /// yields "1", "", "A", "5|7": index 0 is the type, 1 the color, 2 the name and 3 the subclass
    /// field.
    /// </summary>
    public static List<string> SplitContent(string content)
    {
        string[] parts = content.Split(new char[]
        {
            '<'
        });
        List<string> list = new List<string>();
        if (parts != null && parts.Length > 0)
        {
            for (int i = 0; i < parts.Length; i++)
            {
                if (!string.IsNullOrEmpty(parts[i]))
                {
                    string item = parts[i].TrimEnd(new char[]
                    {
                        '>'
                    });
                    list.Add(item);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// With fewer than three fields, color and name are left unchanged; non-empty ones are
    /// rewrapped in brackets, so "A" becomes "[A]".
    /// </summary>
    public virtual void UnserializeContent(string content)
    {
        List<string> list = UEEditItemBase.SplitContent(content);
        if (list.Count >= 3)
        {
            this.color = ((!string.IsNullOrEmpty(list[1])) ? ("[" + list[1] + "]") : string.Empty);
            this.name = ((!string.IsNullOrEmpty(list[2])) ? ("[" + list[2] + "]") : string.Empty);
        }
    }
}
