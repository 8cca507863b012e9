/*
 * Loads item price entries from the Root element's Item children into a dictionary keyed by id,
 * then answers price, cost type and max count lookups by id. ParseData clears the dictionary
 * first, so each parse replaces earlier data; lookups return 0 or INVALID for ids never parsed.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Xml配置：道具价格. &lt;Root&gt;&lt;Item id="" price="" costType="" maxCount=""/&gt;...&lt;/Root&gt;;
/// costType is the number of CostType.
/// </summary>
public class UEItemPriceConf : UEXmlConfigBase
{
    public enum CostType
    {
        INVALID = 0,
        CASH = 1,
        BIND_CASH = 2,
    }

    class ItemPrice
    {
        public int price;
        public CostType costType;
        public int maxCount;
    }

    Dictionary<int, ItemPrice> mPrices = new Dictionary<int, ItemPrice>();

    protected override void ParseData(XmlDocument document)
    {
        mPrices.Clear();
        XmlElement root = document["Root"];
        if (root == null)
        {
            return;
        }
        foreach (XmlNode node in root.ChildNodes)
        {
            XmlElement element = node as XmlElement;
            // Non-element nodes such as comments and text, and elements with other names, are
            // skipped.
            if (element == null || element.Name != "Item")
            {
                continue;
            }
            ItemPrice item = new ItemPrice();
            item.price = UEXmlTools.GetInt(element, "price");
            // An unknown costType number is cast as is, giving a CostType value outside the named
            // ones.
            item.costType = (CostType)UEXmlTools.GetInt(element, "costType");
            item.maxCount = UEXmlTools.GetInt(element, "maxCount", false);
            // The first entry of an id wins.
            int id = UEXmlTools.GetInt(element, "id");
            if (!mPrices.ContainsKey(id))
            {
                mPrices.Add(id, item);
            }
        }
    }

    /// <summary>
    /// 0 for an item without a price.
    /// </summary>
    public int GetPrice(int itemID)
    {
        ItemPrice item;
        return mPrices.TryGetValue(itemID, out item) ? item.price : 0;
    }

    public CostType GetCostType(int itemID)
    {
        ItemPrice item;
        return mPrices.TryGetValue(itemID, out item) ? item.costType : CostType.INVALID;
    }

    public int GetMaxCount(int itemID)
    {
        ItemPrice item;
        // Returns 0 for unknown ids, the same as an entry whose maxCount is 0.
        return mPrices.TryGetValue(itemID, out item) ? item.maxCount : 0;
    }
}
