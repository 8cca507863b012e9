/*
 * Parses the BuffLevelShow XML into a map from buff id to its show info, which is then read back
 * by buff id.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>BuffLevelShow config: &lt;Buff id="N" level="L"/&gt; elements, the buffs shown by level.</summary>
public class UEBuffLevelShowConfig : UEXmlConfigBase
{
    private Dictionary<int, BuffLevelShowInfo> mInfos = new Dictionary<int, BuffLevelShowInfo>();

    protected override void ParseData(XmlDocument document)
    {
        // Parsing again replaces every entry from the previous document.
        mInfos.Clear();
        if (document.DocumentElement == null)
        {
            return;
        }
        foreach (XmlNode node in document.DocumentElement.ChildNodes)
        {
            XmlElement e = node as XmlElement;
            // Comments and text nodes between the elements are skipped.
            if (e == null)
            {
                continue;
            }
            BuffLevelShowInfo info = new BuffLevelShowInfo();
            info.id = UEXmlTools.GetInt(e, "id");
            info.level = UEXmlTools.GetInt(e, "level", false);
            // A repeated id keeps the entry of its last element.
            mInfos[info.id] = info;
        }
    }

    public BuffLevelShowInfo GetBuffLevelShowInfo(int buffId)
    {
        BuffLevelShowInfo info;
        // A buff missing from the config gives null.
        return mInfos.TryGetValue(buffId, out info) ? info : null;
    }
}
