using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The link operations (LinkOperate config): each &lt;Link id="N"&gt; element holds the operations
/// that a link id runs, as child elements (see UELinkOperateMan.CreateOperate).
/// </summary>
public class UELinkOperateConfig : UEXmlConfigBase
{
    public class LinkInfo
    {
        public int id;
        public XmlElement element;
    }

    private Dictionary<int, LinkInfo> mLinks = new Dictionary<int, LinkInfo>();

    protected override void ParseData(XmlDocument document)
    {
        mLinks.Clear();
        if (document.DocumentElement == null)
        {
            return;
        }
        foreach (XmlNode node in document.DocumentElement.ChildNodes)
        {
            XmlElement e = node as XmlElement;
            if (e == null || e.Name != "Link")
            {
                continue;
            }
            LinkInfo info = new LinkInfo();
            info.id = UEXmlTools.GetInt(e, "id");
            info.element = e;
            mLinks[info.id] = info;
        }
    }

    public LinkInfo GetLinkInfoById(int id)
    {
        LinkInfo info;
        return mLinks.TryGetValue(id, out info) ? info : null;
    }
}
