/*
 * Builds a map from instance id to the list of assets to pre-cache for that instance, read from a
 * ScnPreCacheList XML root. ParseData clears the map and turns each child of the root into a
 * PreCacheInfo, whose items come from that child's own child elements. GetPreCacheInfo then looks
 * entries up by id.
 */
using System.Collections.Generic;
using System.Xml;

// XML读取ScnPreCacheConfig.xml中的静态副本的预缓存资源信息
public class PreCacheInfo
{
    public int InstID;                                                          // 副本ID
    public string Name;                                                         // 副本名
    public List<BelraVex.UEPreCacheItem> LstCache = new List<BelraVex.UEPreCacheItem>();               // 资源列表
}

public class UEScnPreCacheConfig : UEXmlConfigBase
{
    protected Dictionary<int, PreCacheInfo> mCacheMap = new Dictionary<int, PreCacheInfo>();

	public UEScnPreCacheConfig()
	{
	}

    public PreCacheInfo GetPreCacheInfo(int instanceId)
    {
        PreCacheInfo info = null;
        mCacheMap.TryGetValue(instanceId, out info);
        // A missing id is logged as an error and returned as null, so callers must check the
        // result.
        if (info == null)
        {
            BelraVex.UELogMan.LogError("couldn't get the PreCacheInfo info, id = " + instanceId, BelraVex.LoggerFile.LF_DEFAULT);
        }

        return info;
    }

    protected override void ParseData(XmlDocument document)
	{
        mCacheMap.Clear();

        var preCacheListXml = document["ScnPreCacheList"];

        foreach (XmlElement preCache in preCacheListXml)
        {
            PreCacheInfo instanceInfo = new PreCacheInfo();

            // id
            instanceInfo.InstID = UEXmlTools.GetInt(preCache, "id");

            // name
            instanceInfo.Name = UEXmlTools.GetStr(preCache, "name");

            // 读取副本的资源
            foreach (XmlElement res in preCache)
            {
                // The element text is the asset path, and its three numeric attributes are cast
                // directly to the library's enum types.
                string path = res.InnerText;
                // 预缓存类型
                int PreCacheType = UEXmlTools.GetInt(res, "PreCacheType");
                // 停留类型
                int StayType = UEXmlTools.GetInt(res, "StayType");
                // 优先级
                int Priority = UEXmlTools.GetInt(res, "Priority");

                var item = new BelraVex.UEPreCacheItem(path, (BelraVex.PRECACHETYPE)PreCacheType, (BelraVex.ASSET_STAY_TYPE)StayType, (BelraVex.LOADPRIORITY)Priority);

                instanceInfo.LstCache.Add(item);
            }

            // On a duplicate InstID the first entry is kept, and the later one is logged and
            // dropped.
            if (!mCacheMap.ContainsKey(instanceInfo.InstID))
            {
                mCacheMap.Add(instanceInfo.InstID, instanceInfo);
            }
            else
            {
                BelraVex.UELogMan.LogError("Load scn PreCacheInfo data error :　PreCacheInfo.ContainsKey, instanceInfo.InstID == " + instanceInfo.InstID, BelraVex.LoggerFile.LF_DEFAULT);
            }
        }
	}
}
