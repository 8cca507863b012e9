/*
 * Hosts the news pages as tabs. OnPostInit reads the title list from the latest-game data and
 * builds the tab view. Selecting a tab opens the matching DlgWhatsNew page, fills it with that
 * index's data and hides the others. Closing this panel closes every page it opened, and
 * OperateCall lets a numeric string pick a tab.
 */
using UnityEngine;
using GNET;

public class DlgWhatsNewMain : DlgPanel
{
    public DlgTabView TabView;

    public enum TabType
    {
        NEWS_ONE = 0,
        NEWS_TWO = 1,
        NEWS_THREE = 2,
        NEWS_FOUR = 3,
        COUNT = 4,
    }

    /// <summary>
    /// One slot per tab, at most four, each filled when its tab is selected. It stays null if the
    /// latest-game data is missing, which makes selection and OnClose do nothing.
    /// </summary>
    private DlgNewsBase[] ChildNews;
    private UELatestGame mLatestGame;

    public override void OnPostInit()
    {
        base.OnPostInit();

        mLatestGame = UEGlobal.GetLatestGame();
        if (mLatestGame == null)
        {
            return;
        }

        mLatestGame.NewsReAssignment();
        string[] names = mLatestGame.GetTitleNames();
        if (names == null || names.Length == 0)
        {
            // With no titles there is nothing to show, so the panel closes itself.
            Close();
            return;
        }
        // Only four page types exist. With six titles the array has four slots, and SelectCellBack
        // ignores tabs 4 and 5.
        int size = names.Length >= 4 ? 4 : names.Length;
        ChildNews = new DlgNewsBase[size];
        TabView.Init(names, SelectCellBack);
        TabView.UpdateView(0);
    }

    void SelectCellBack(DlgGridCell cell, int index)
    {
        if (ChildNews == null || index >= ChildNews.Length)
        {
            return;
        }
        for (int i = 0; i < ChildNews.Length; i++)
        {
            if (ChildNews[i] != null && i != index)
            {
                ChildNews[i].Hide();
            }
        }
        if (index == 0)
        {
            ChildNews[index] = UEGlobal.GetUIMan().OpenDialog<DlgWhatsNew1>(false);
        }
        else if (index == 1)
        {
            ChildNews[index] = UEGlobal.GetUIMan().OpenDialog<DlgWhatsNew2>(false);
        }
        else if (index == 2)
        {
            ChildNews[index] = UEGlobal.GetUIMan().OpenDialog<DlgWhatsNew3>(false);
        }
        else if (index == 3)
        {
            ChildNews[index] = UEGlobal.GetUIMan().OpenDialog<DlgWhatsNew4>(false);
        }
        if (ChildNews[index] != null)
        {
            ChildNews[index].InitActivity(mLatestGame.GetWhatsNewDataByIndex(index));
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        if (ChildNews == null)
        {
            return;
        }
        for (int i = 0; i < ChildNews.Length; i++)
        {
            if (ChildNews[i] != null)
            {
                ChildNews[i].Close();
            }
        }
    }

    public void OpenSubPanel(TabType tabType)
    {
        // Bounded by the tab count rather than the page count. OperateCall with "2" selects
        // NEWS_THREE, and a negative or too-large number is ignored.
        if (tabType < TabType.NEWS_ONE || tabType >= (TabType)TabView.GetCellCount())
        {
            return;
        }
        TabView.UpdateView((int)tabType);
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);

        int index = 0;
        if (int.TryParse(str, out index))
        {
            OpenSubPanel((TabType)index);
        }
    }

    public DlgGridCell GetTab(TabType tab)
    {
        if (TabView != null)
        {
            return TabView.GetCell((int)tab);
        }
        return null;
    }
}
