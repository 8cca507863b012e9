/*
 * Collects the id attribute of each child of the first MountConf element under a Minions root into
 * LstMountConf. A document without a Minions root leaves the list unchanged.
 */
using System.Collections.Generic;
using System.Xml;

// 坐骑配置文件
public class UEMountConf : UEXmlConfigBase
{
    // 坐骑形象 id
    public List<int> LstMountConf = new List<int>();


    public UEMountConf()
        : base()
    {
    }

	/// <summary>
	/// 解析xml中的数据
	/// </summary>
	/// <param name="document"></param>
	protected override void ParseData(XmlDocument document)
	{
        XmlElement root = document["Minions"];
        if (root == null)
        {
            return;
        }

        // The match can sit at any depth below the root; only the first MountConf found is read.
        XmlNodeList xmlList = root.GetElementsByTagName("MountConf");
        if (xmlList != null && xmlList.Count > 0)
        {
            foreach (XmlElement role in xmlList[0])
            {
                int mountId = UEXmlTools.GetInt(role, "id");

                LstMountConf.Add(mountId);
            }
        }
	}
}
