using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The reject rules of UIRejectConf.xml: while a dialog shows, the dialogs it rejects are hidden
/// (and kept from showing); they come back when it hides.
/// &lt;Root&gt;&lt;Reject dlg="DlgLoading" hide="DlgMain,DlgJoystick"/&gt;&lt;/Root&gt;
/// </summary>
public class UIRejectConf : UEXmlConfigBase
{
    public const string CONFIG_PATH = "Config&UIRejectConf";

    private readonly Dictionary<string, List<string>> mRules = new Dictionary<string, List<string>>();

    protected override void ParseData(XmlDocument document)
    {
        mRules.Clear();
        XmlElement root = document.DocumentElement;
        if (root == null)
        {
            return;
        }
        foreach (XmlNode node in root.GetElementsByTagName("Reject"))
        {
            XmlElement e = node as XmlElement;
            string dlg = e != null ? e.GetAttribute("dlg") : null;
            if (string.IsNullOrEmpty(dlg))
            {
                continue;
            }
            List<string> list;
            if (!mRules.TryGetValue(dlg, out list))
            {
                list = new List<string>();
                mRules.Add(dlg, list);
            }
            foreach (string name in e.GetAttribute("hide").Split(','))
            {
                string n = name.Trim();
                // A dialog never rejects itself.
                if (n.Length > 0 && n != dlg && !list.Contains(n))
                {
                    list.Add(n);
                }
            }
        }
    }

    /// <summary>
    /// The dialogs the named dialog rejects (null when none).
    /// </summary>
    public List<string> GetRejected(string dlgName)
    {
        List<string> list;
        return dlgName != null && mRules.TryGetValue(dlgName, out list) ? list : null;
    }

    public bool Rejects(string rejecter, string target)
    {
        List<string> list = GetRejected(rejecter);
        return list != null && list.Contains(target);
    }

    public int Count
    {
        get { return mRules.Count; }
    }
}
