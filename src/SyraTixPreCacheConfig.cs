/*
 * Loads a per-instance list of resources to pre-cache from a GamePreCacheList XML document and
 * looks each list up by instance id. ParseData rebuilds mCacheMap from every child element of the
 * root, turning each grandchild into a UEPreCacheItem. It then assigns the map to
 * UEPreCacheMan.GamePreCacheMan.DicCacheInfo. GetPreCacheInfo reads the same map, so lookups only
 * succeed after ParseData has run.
 */
using UEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class SyraTixPreCacheConfig : UEXmlConfigBase
{
    /// <summary>
    /// Pre-cache lists keyed by InstID, rebuilt by each ParseData call.
    /// </summary>
    protected Dictionary<int, PreCacheInfo> mCacheMap = new Dictionary<int, PreCacheInfo>();

    //根据实例ID获得预缓存资源信息
    public PreCacheInfo GetPreCacheInfo(int instanceId)
    {
        // A missing id leaves cacheInfo null; the error is logged and null is returned, so callers
        // must check the result.
        PreCacheInfo cacheInfo = null;
        mCacheMap.TryGetValue(instanceId, out cacheInfo);
        if (cacheInfo == null)
        {
            BelraVex.UELogMan.LogError("couldn't get the PreCacheInfo info, id = " + instanceId, BelraVex.LoggerFile.LF_DEFAULT);
        }
        return cacheInfo;
    }

    protected override void ParseData(XmlDocument document)
    {
        // Cleared first so that a reload does not keep entries from a previous document.
        mCacheMap.Clear();

        XmlElement root = document["GamePreCacheList"];
        foreach (XmlElement element in root)
        {
            //添加实例的预缓存资源
            PreCacheInfo preCacheInfo = new PreCacheInfo();
            preCacheInfo.InstID = UEXmlTools.GetInt(element, "id");
            preCacheInfo.Name = UEXmlTools.GetStr(element, "name");   

            //遍历实例中的资源队列
            foreach (XmlElement itemElement in element)
            {
                //求资源路径
                string cacheRes = string.Empty;
                // An item with no Path child gets an empty path instead of failing.
                XmlElement temp = itemElement.SelectSingleNode("Path") as XmlElement;
                if (temp != null)
                {
                    cacheRes = temp.InnerText;  
                }

                //求加载优先级
                int priority = UEXmlTools.GetInt(itemElement, "Priority");
                //求缓存类型
                int stayTypeValue = UEXmlTools.GetInt(itemElement, "StayType");
                // The raw integers are cast to the enums without range checks, so an out-of-range
                // number is kept as it is.
                BelraVex.ASSET_STAY_TYPE stayType = (BelraVex.ASSET_STAY_TYPE)stayTypeValue;

                //根据类型赋值缓存资源描述
                BelraVex.UEPreCacheItem tempCatheResItem = new BelraVex.UEPreCacheItem(cacheRes, BelraVex.PRECACHETYPE.UNBLOCK, stayType, (BelraVex.LOADPRIORITY)priority);
                //再求缓存的模型表ID
                XmlElement npcTidEle = itemElement.SelectSingleNode("NpcID") as XmlElement;
                if (npcTidEle != null)
                {
                    // The tid value holds ids separated by "|" and is parsed by GetNpcTid; an item
                    // without an NpcID child keeps whatever NpcTid the constructor gives.
                    tempCatheResItem.NpcTid = GetNpcTid(UEXmlTools.GetStr(npcTidEle, "tid"));
                }

                preCacheInfo.LstCache.Add(tempCatheResItem);
            }

            // A repeated id is logged and its whole list is dropped, so the first list read for
            // that id wins.
            if (!mCacheMap.ContainsKey(preCacheInfo.InstID))
            {
                mCacheMap.Add(preCacheInfo.InstID, preCacheInfo);
            }
            else
            {
                BelraVex.UELogMan.LogError("Load game PreCacheInfo data error :　PreCacheInfo.ContainsKey, instanceInfo.InstID == " + preCacheInfo.InstID, BelraVex.LoggerFile.LF_DEFAULT);
            }
        }

        UEPreCacheMan.GamePreCacheMan.DicCacheInfo = mCacheMap;
    }

    List<int> GetNpcTid(string idstr)
    {
        // Returns null for a null or empty string, but an empty list when no piece parses.
        if (string.IsNullOrEmpty(idstr))
        {
            return null;
        }
        // Example: "12|34||x" splits to "12", "34" and "x", with the empty piece removed; "x"
        // fails TryParse and is skipped, giving [12, 34].
        string[] outstr = idstr.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
        if (outstr == null)
        {
            return null;
        }
        List<int> outid = new List<int>();
        for (int i = 0; i < outstr.Length; i++)
        {
            int tempId = 0;
            if (int.TryParse(outstr[i], out tempId))
            {
                outid.Add(tempId);
            }
        }
        return outid;
    }

}
