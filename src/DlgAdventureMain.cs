/*
 * A two-tab container that opens DlgAdventureLevel or DlgAdventureAchieve as child dialogs.
 * OnPostInit allocates the child array, restores the saved tab index and initialises the tab view.
 * The tab callback hides the other child and opens the selected one. OnClose closes every opened
 * child and saves the index. The panel also shows the host player's achievement points.
 */
using UnityEngine;

public class DlgAdventureMain : DlgPanel
{
    public enum TabType
    {
        ADVENTURE = 0,
        ACHIEVEMENT = 1,

        /// <summary>
        /// COUNT sizes _childDlgs and bounds the loops; it is not a tab.
        /// </summary>
        COUNT = 2,
    }

    public DlgSimpleTabView  _tabView;
    public UILabel           _achievementPoint;

    private DlgPanel[]       _childDlgs;
    private int              mShowTabIndex;

    public override void OnPostInit()
    {
        base.OnPostInit();

        // Must exist before _tabView.UpdateView, because the selection callback writes into it.
        _childDlgs = new DlgPanel[(int)TabType.COUNT];

        if (UEGlobal.GetConfig() != null)
        {
            this.mShowTabIndex = UEGlobal.GetConfig().GetDlgIndexSetting(UEConfig.DlgSelectIndexEnum.CURINDEX_DLGADVENTUREMAIN);
        }
        _tabView.Init(SelectCellBack);
        _tabView.UpdateView(mShowTabIndex);

        RefreshAchievementPoint();
    }

    private void SelectCellBack(DlgGridCell cell, int index)
    {
        for (int i = 0; i < (int)TabType.COUNT; i++)
        {
            // Only the other children are hidden; the selected one is opened through OpenDialog
            // again on every selection.
            if (_childDlgs[i] != null && i != index)
            {
                _childDlgs[i].Hide();
            }
        }

        // An index other than 0 or 1 opens nothing but is still saved.
        switch (index)
        {
            case (int)TabType.ADVENTURE:
                _childDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgAdventureLevel>(false);
                break;
            case (int)TabType.ACHIEVEMENT:
                _childDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgAdventureAchieve>(false);
                break;
        }

        //保存选择过的index
        mShowTabIndex = index;
    }

    public override void OnClose()
    {
        // Children are closed before the base panel closes.
        for (int i = 0; i < (int)TabType.COUNT; i++)
        {
            if (_childDlgs[i] != null)
            {
                _childDlgs[i].Close();
            }
        }

        base.OnClose();

        if (UEGlobal.GetConfig() != null)
        {
            UEGlobal.GetConfig().SaveDlgIndexSetting(UEConfig.DlgSelectIndexEnum.CURINDEX_DLGADVENTUREMAIN, mShowTabIndex);
        }
    }

    public void RefreshAchievementPoint()
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player != null)
        {
            _achievementPoint.text = player.Achievement.ToString();
        }
        else
        {
            _achievementPoint.text = string.Empty; 
        }
    }

    /// <summary>
    /// 冒险成就界面主动打开子界面接口
    /// </summary>
    public void OpenSubPanel(TabType tabType)
    {
        _tabView.UpdateView((int)tabType);
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);

        int tabType = 0;
        // Non-numeric text is ignored.
        if (int.TryParse(str, out tabType))
        {
            this.OpenSubPanel((TabType)tabType);
        }
    }

    public DlgGridCell GetTab(TabType tab)
    {
        if (_tabView != null)
        {
            return _tabView.GetCell((int)tab);
        }

        return null;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        _childDlgs = null;
    }
}
