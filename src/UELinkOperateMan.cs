using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Runs link operations: a link id (from a button, a what's-new entry, a VIP privilege ...) names
/// a list of operations in the LinkOperate config; they begin in order, each one's follow-ups
/// once it has finished.
/// </summary>
public class UELinkOperateMan
{
    /// <summary>Link ids.</summary>
    public static class LinkID
    {
        public const int Decompose = 1;
        public const int HomeWelfare = 2135;
    }

    private List<OperateBase> mRunning = new List<OperateBase>();

    /// <summary>The operation an element names (its tag: DlgPanel, AddEffect); null for any other tag.</summary>
    public static OperateBase CreateOperate(XmlElement element, string replaceParam)
    {
        OperateBase operate = null;
        switch (element.Name)
        {
            case "DlgPanel":
                operate = new OperateDlgPanel();
                break;
            case "AddEffect":
                operate = new OperateAddEffect();
                break;
        }
        if (operate != null)
        {
            operate.Init(element, replaceParam);
        }
        return operate;
    }

    /// <summary>Starts the operations of a link id; false when the id has none.</summary>
    public bool LinkOperate(int linkId, string replaceParam = "")
    {
        UEXmlConfigMan configMan = UEGlobal.GetXmlConfigMan();
        UELinkOperateConfig config = configMan != null ? configMan.GetConfig<UELinkOperateConfig>(UEXmlConfigMan.ConfigType.LinkOperate) : null;
        UELinkOperateConfig.LinkInfo info = config != null ? config.GetLinkInfoById(linkId) : null;
        if (info == null)
        {
            return false;
        }
        bool any = false;
        foreach (XmlNode node in info.element.ChildNodes)
        {
            XmlElement e = node as XmlElement;
            OperateBase operate = e != null ? CreateOperate(e, replaceParam) : null;
            if (operate != null)
            {
                mRunning.Add(operate);
                operate.Begin();
                any = true;
            }
        }
        return any;
    }

    /// <summary>Ticks the running operations; a finished one hands over to its follow-ups.</summary>
    public void Tick(uint delTime)
    {
        for (int i = mRunning.Count - 1; i >= 0; i--)
        {
            OperateBase operate = mRunning[i];
            if (!operate.isFinish)
            {
                operate.Tick(delTime / 1000f);
                continue;
            }
            mRunning.RemoveAt(i);
            for (int j = 0; j < operate.nextOperateList.Count; j++)
            {
                mRunning.Add(operate.nextOperateList[j]);
                operate.nextOperateList[j].Begin();
            }
        }
    }
}
