using System;
using System.Xml;
using UnityEngine;
using BelraVex;

/// <summary>
/// An XML config: LoadData reads the resource and hands the document to ParseData.
/// </summary>
public class UEXmlConfigBase
{
    public UEXmlConfigBase()
    {
    }

    /// <summary>
    /// Parses the XML text; false when the text is not well-formed XML.
    /// </summary>
    public bool LoadXml(string text)
    {
        XmlDocument document = new XmlDocument();
        // No external entities or DTDs are fetched.
        document.XmlResolver = null;
        try
        {
            document.LoadXml(text);
        }
        catch (XmlException e)
        {
            UELogMan.LogError(GetType().Name + ": bad xml: " + e.Message);
            return false;
        }
        ParseData(document);
        return true;
    }

    /// <summary>
    /// Loads the config from a resource path ('&amp;' between folders).
    /// </summary>
    public bool LoadData(string path)
    {
        TextAsset asset = BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
        if (asset == null)
        {
            UELogMan.LogError(GetType().Name + ": cannot find " + path);
            return false;
        }
        bool ret = LoadXml(asset.text);
        BelraVexRoot.ResMgr.ReleaseAsset(path, true);
        return ret;
    }

    protected virtual void ParseData(XmlDocument document)
    {
    }
}
