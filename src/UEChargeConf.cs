/*
 * Reads the charge shop's item list from an XML document into data and looks up entries by shop
 * position or by item id. ParseData keeps document order, so an Item's position in the file is its
 * index for GetChargeItemData(int). Name and description attributes go through the config text
 * table before they are stored, while prices and rates stay raw strings.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Xml配置：充值商品. &lt;Root&gt;&lt;Item itemID="" itemName="" itemDes="" itemPrice=""
/// cashAdd="" priceRate="" activityID="" reportID=""/&gt;...&lt;/Root&gt;, in shop order.
/// </summary>
public class UEChargeConf : UEXmlConfigBase
{
    public class ItemConf
    {
        public string itemID;
        public string itemName;
        public string itemDes;
        public string itemPrice;
        public string cashAdd;
        public string priceRate;
        public int activityID;
        public int reportID;
    }

    public List<ItemConf> data = new List<ItemConf>();

    protected override void ParseData(XmlDocument document)
    {
        // Clearing first makes a reparse replace the list instead of appending to it; a document
        // without Root leaves it empty.
        data.Clear();
        XmlElement root = document["Root"];
        if (root == null)
        {
            return;
        }
        foreach (XmlNode node in root.ChildNodes)
        {
            XmlElement element = node as XmlElement;
            // Comments, text nodes and other element names are skipped, so they take no shop
            // position.
            if (element == null || element.Name != "Item")
            {
                continue;
            }
            ItemConf item = new ItemConf();
            item.itemID = UEXmlTools.GetStr(element, "itemID");
            item.itemName = UEXmlConfigMan.GetInstance().GetConfigText(UEXmlTools.GetStr(element, "itemName"));
            item.itemDes = UEXmlConfigMan.GetInstance().GetConfigText(UEXmlTools.GetStr(element, "itemDes"));
            item.itemPrice = UEXmlTools.GetStr(element, "itemPrice");
            item.cashAdd = UEXmlTools.GetStr(element, "cashAdd");
            item.priceRate = UEXmlTools.GetStr(element, "priceRate");
            item.activityID = UEXmlTools.GetInt(element, "activityID", false);
            item.reportID = UEXmlTools.GetInt(element, "reportID", false);
            data.Add(item);
        }
    }

    /// <summary>
    /// The entry at a shop position; null when there is none.
    /// </summary>
    public ItemConf GetChargeItemData(int index)
    {
        // Negative or too-large indexes give null instead of throwing.
        return (index >= 0 && index < data.Count) ? data[index] : null;
    }

    /// <summary>
    /// The entry of a store item id; null when there is none.
    /// </summary>
    public ItemConf GetChargeItemData(string itemID)
    {
        // A linear, case-sensitive scan; when two entries share an itemID, the earlier one wins.
        for (int i = 0; i < data.Count; ++i)
        {
            if (data[i].itemID == itemID)
            {
                return data[i];
            }
        }
        return null;
    }
}
