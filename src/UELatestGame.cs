using System;
using System.Collections.Generic;

/// <summary>
/// "What's new": the WhatsNew UI data entries that are switched on and whose period holds the
/// server's current date, in the order of their ids.
/// </summary>
public class UELatestGame
{
    private List<UIDataWhatsNew> mNews = new List<UIDataWhatsNew>();

    public bool Init()
    {
        return true;
    }

    public void Release()
    {
        mNews.Clear();
    }

    public void Tick(uint delTime)
    {
    }

    /// <summary>Rebuilds the list of the news to show now.</summary>
    public void NewsReAssignment()
    {
        mNews.Clear();
        UIDataMan dataMan = UEGlobal.GetUIDataMan();
        Dictionary<int, UIDataBase> dic = dataMan != null ? dataMan.GetDataDic(UIDataType.WhatsNew) : null;
        if (dic == null)
        {
            return;
        }
        SyraTix game = UEGlobal.GetGame();
        DateTime now = game != null ? game.GetServDateTime(game.GetServGMTTime()) : DateTime.Now;
        List<int> keys = new List<int>(dic.Keys);
        keys.Sort();
        for (int i = 0; i < keys.Count; i++)
        {
            UIDataWhatsNew news = dic[keys[i]] as UIDataWhatsNew;
            if (news != null && news.isshow && now >= news.BeginDateTime && now <= news.EndDateTime)
            {
                mNews.Add(news);
            }
        }
    }

    /// <summary>True when there is news to show now.</summary>
    public bool DoesAllNewsDisplay()
    {
        NewsReAssignment();
        return mNews.Count > 0;
    }

    public string[] GetTitleNames()
    {
        string[] names = new string[mNews.Count];
        for (int i = 0; i < mNews.Count; i++)
        {
            names[i] = mNews[i].name;
        }
        return names;
    }

    public UIDataWhatsNew GetWhatsNewDataByIndex(int index)
    {
        return index >= 0 && index < mNews.Count ? mNews[index] : null;
    }
}
