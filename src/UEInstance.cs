/*
 * Loads instance (map) records from an XML document into a dictionary keyed by instance id and
 * answers lookups by that id. ParseData drops earlier records, reads each Instance element's
 * attributes into an InstanceInfo, then sorts its direct child elements by name. Map points and
 * transfer points go into lists in document order, while path move points go into a dictionary
 * keyed by their id. GetInstanceInfo returns null for an id that was never loaded.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The instance (map) configuration:
/// &lt;InstanceConf&gt;&lt;Instance id name nameen needlv scene music forbidride showname mappath mapscale
/// mapwidth mapheight ld lu ru&gt; with &lt;MapPoint hometid name img pos/&gt;,
/// &lt;TransPoint id pos radius/&gt; and &lt;PathMovePoint id pos tpos/&gt; children.
/// </summary>
public class UEInstance : UEXmlConfigBase
{
    /// <summary>
    /// Keyed by the id attribute; a later Instance with the same id replaces the earlier one.
    /// </summary>
    private Dictionary<int, InstanceInfo> mInstances = new Dictionary<int, InstanceInfo>();

    public UEInstance()
        : base()
    {
    }

    protected override void ParseData(XmlDocument document)
    {
        // Clearing first makes a second parse replace the old records instead of merging with
        // them.
        mInstances.Clear();
        XmlElement root = document["InstanceConf"];
        // Without an InstanceConf root the dictionary stays empty, so every lookup returns null.
        if (root == null)
            return;

        // GetElementsByTagName matches Instance elements at any depth below the root, not only its
        // direct children.
        foreach (XmlNode node in root.GetElementsByTagName("Instance"))
        {
            XmlElement e = node as XmlElement;
            if (e == null)
                continue;

            InstanceInfo info = new InstanceInfo();
            info.InstID = UEXmlTools.GetInt(e, "id");
            info.Name = UEXmlTools.GetStr(e, "name");
            info.NameEn = UEXmlTools.GetStr(e, "nameen");
            info.needLv = UEXmlTools.GetInt(e, "needlv");
            info.BackMusic = UEXmlTools.GetStr(e, "music");
            info.scenePath = UEXmlTools.GetStr(e, "scene");
            info.ForbidRide = UEXmlTools.GetBool(e, "forbidride");
            info.showPlayerName = UEXmlTools.GetBool(e, "showname");
            info.mapPath = UEXmlTools.GetStr(e, "mappath");
            info.mapScale = UEXmlTools.GetFloat(e, "mapscale");
            info.mapWidth = UEXmlTools.GetFloat(e, "mapwidth");
            info.mapHeight = UEXmlTools.GetFloat(e, "mapheight");
            info.coordinaterLD = UEXmlTools.GetVector3(e, "ld");
            info.coordinaterLU = UEXmlTools.GetVector3(e, "lu");
            info.coordinaterRU = UEXmlTools.GetVector3(e, "ru");

            // Only direct children are read here, and the switch ignores any element name it does
            // not handle.
            foreach (XmlNode child in e.ChildNodes)
            {
                XmlElement c = child as XmlElement;
                if (c == null)
                    continue;

                switch (c.Name)
                {
                    case "MapPoint":
                        {
                            InstanceInfo.MapPoint p = new InstanceInfo.MapPoint();
                            p.homeTid = UEXmlTools.GetInt(c, "hometid");
                            p.name = UEXmlTools.GetStr(c, "name");
                            p.imgPath = UEXmlTools.GetStr(c, "img");
                            p.pos = UEXmlTools.GetVector3(c, "pos");
                            // Repeated map points are all kept, in the order they appear.
                            info.mapPointList.Add(p);
                        }
                        break;
                    case "TransPoint":
                        {
                            InstanceInfo.TransPoint p = new InstanceInfo.TransPoint();
                            p.id = UEXmlTools.GetInt(c, "id");
                            p.pos = UEXmlTools.GetVector3(c, "pos");
                            p.radius = UEXmlTools.GetFloat(c, "radius");
                            info.transPointList.Add(p);
                        }
                        break;
                    case "PathMovePoint":
                        {
                            InstanceInfo.PathMovePoint p = new InstanceInfo.PathMovePoint();
                            p.id = UEXmlTools.GetInt(c, "id");
                            p.pos = UEXmlTools.GetVector3(c, "pos");
                            p.tpos = UEXmlTools.GetVector3(c, "tpos");
                            // Indexing by id means a repeated PathMovePoint id keeps only the last
                            // one.
                            info.pathMovePointDic[p.id] = p;
                        }
                        break;
                }
            }
            mInstances[info.InstID] = info;
        }
    }

    public InstanceInfo GetInstanceInfo(int instanceId)
    {
        InstanceInfo info;
        // TryGetValue leaves info null when the id is missing, so the caller gets null.
        mInstances.TryGetValue(instanceId, out info);
        return info;
    }
}
