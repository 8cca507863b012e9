/*
 * Reads per-gesture send flags and a table from prefab path to dialog id out of a Root XML
 * element. ParseData fills CanSendEvents from the first SendEventCmdSetting and DlgConfDic from
 * the first Dialogs element. CanSendEvent and GetIDByPath answer queries and fall back to false
 * and -1 when that data was not loaded.
 */
using System;
using System.Collections.Generic;
using System.Xml;

// 界面事件配置
public class UEUIEventConf : UEXmlConfigBase
{
    // 界面prefabs对应的配置id
    public Dictionary<string, int> DlgConfDic;

    public bool[] CanSendEvents;

    public UEUIEventConf()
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


        XmlNodeList sendEventCmdSettings = root.GetElementsByTagName("SendEventCmdSetting");
        if (sendEventCmdSettings != null && sendEventCmdSettings.Count > 0)
        {
            XmlNode temp_sendEventCmdSetting = sendEventCmdSettings[0];
            // There is one slot per gesture value below Length. Each slot is read from the
            // attribute named after the enum member and is true only when it reads 1, for example
            // Click="1"; any slot below Click stays false.
            CanSendEvents = new bool[(int)UIManager.UIGestureType.Length];
            for (UIManager.UIGestureType type = UIManager.UIGestureType.Click; type < UIManager.UIGestureType.Length; ++type )
            {
                CanSendEvents[(int)type] = (UEXmlTools.GetInt((XmlElement)temp_sendEventCmdSetting, type.ToString()) == 1);
            }
        }


        // 界面配置数据
        XmlNodeList dialogConfs = root.GetElementsByTagName("Dialogs");
        if (dialogConfs != null && dialogConfs.Count > 0)
        {
            DlgConfDic = new Dictionary<string, int>();

            XmlNode temp_chatChannels = dialogConfs[0];

            foreach (XmlElement dlgconf in temp_chatChannels)
            {
                string path = UEXmlTools.GetStr(dlgconf, "path");
                int id = UEXmlTools.GetInt(dlgconf, "id");

                // A repeated path keeps its first id; later ones are logged and skipped.
                if(DlgConfDic.ContainsKey(path))
                {
                    BelraVex.UELogMan.LogError("DlgConfDic.ContainsKey(path) : " + path, BelraVex.LoggerFile.LF_DEFAULT);
                    continue;
                }

                DlgConfDic.Add(path, id);
            }
        }

    }

    public bool CanSendEvent(UIManager.UIGestureType eventType)
    {
        int index = (int)eventType;
        // The null and range checks make an unloaded table or an out-of-range gesture answer
        // false.
        if (CanSendEvents != null && index >= 0 && index < CanSendEvents.Length)
        {
            return CanSendEvents[index];
        }

        return false;
    }

    // 根据界面的Prefab返回配置的界面id
    public int GetIDByPath(string path)
    {
        if (!string.IsNullOrEmpty(path) && DlgConfDic != null)
        {
            // Uses a suffix match rather than an exact lookup, so a path such as Prefabs/BagDlg
            // matches the key BagDlg. When several keys match, dictionary enumeration order
            // decides which id is returned.
            var Enumerator = DlgConfDic.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                string temp = Enumerator.Current.Key;
                if (!string.IsNullOrEmpty(temp) && path.EndsWith(temp))
                {
                    return Enumerator.Current.Value;
                }
            }
        }

        return -1;
    }
}
