/*
 * Builds the league boss display list from the first LeagueBoss element under a Root XML element.
 * The BossNum attribute sets how many entries are read. The name and award text of each entry are
 * keys that are resolved through UEXmlConfigMan's GetConfigText.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

// 界面一些杂项配置
public class UEUIMiscConf : UEXmlConfigBase
{
    // 联盟界面boss描述
    public class LeagueBossConf
    {
        public string bossName;
        public string bossIconPath;
        public string awardDesc;
    }

    /// <summary>
    /// Null until a LeagueBoss element is parsed; each such parse replaces it with a new list.
    /// </summary>
    public List<LeagueBossConf> LstLeagueBossConf;

    public UEUIMiscConf()
        : base()
    {

    }

	/// <summary>
	/// 解析xml中的数据
	/// </summary>
	/// <param name="document"></param>
	protected override void ParseData(XmlDocument document)
	{
        XmlElement root = document["Root"];


        XmlNodeList leagueBossConf = root.GetElementsByTagName("LeagueBoss");
        if (leagueBossConf != null && leagueBossConf.Count > 0)
        {
            XmlNode temp_LeagueBossConf = leagueBossConf[0];
            int bossNum = UEXmlTools.GetInt((XmlElement)temp_LeagueBossConf, "BossNum");
            LstLeagueBossConf = new List<LeagueBossConf>();
            // Attribute names are numbered from 0: BossNum="2" reads BossName0, BossIconPath0 and
            // AwardDesc0, then BossName1, BossIconPath1 and AwardDesc1.
            for (int i = 0; i < bossNum; ++i)
            {
                LeagueBossConf bossConf = new LeagueBossConf();                

                string nameKey = UEXmlTools.GetStr((XmlElement)temp_LeagueBossConf, "BossName" + i);
                bossConf.bossName = UEXmlConfigMan.GetInstance().GetConfigText(nameKey);
                bossConf.bossIconPath = UEXmlTools.GetStr((XmlElement)temp_LeagueBossConf, "BossIconPath" + i);
                string descKey = UEXmlTools.GetStr((XmlElement)temp_LeagueBossConf, "AwardDesc" + i);
                bossConf.awardDesc = UEXmlConfigMan.GetInstance().GetConfigText(descKey);

                // Backslashes in the icon path become '&', the same replacement the system setting
                // lists use.
                bossConf.bossIconPath = bossConf.bossIconPath.Replace("\\", "&");

                LstLeagueBossConf.Add(bossConf);
            }
        }
    }
}
