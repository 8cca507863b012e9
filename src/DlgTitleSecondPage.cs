/*
 * Runs a second tab row in which each tab opens its own dialog through the UI manager, either a
 * level page or a medal page, and stores it in childs. Selecting a tab first closes the other
 * tab's dialog, and closing this panel closes both.
 */
using UnityEngine;
public class DlgTitleSecondPage : DlgPanel
{
    public enum ChildPanelEnum
    {
        MILITARY_TITLE_LEVEL = 0,
        MEDAL_UPGRADE,
        COUNT
    }
    public DlgTabView _tabView;
    private DlgPanel[] childs;

    public override void OnPostInit()
    {
        base.OnPostInit();
        string[] tabs = new string[(int)ChildPanelEnum.COUNT];
        for (int i = 0; i < tabs.Length;i++)
        {
            // Tab labels come from the keys MILITARY_TITLE1 and MILITARY_TITLE2, numbered from 1.
            tabs[i] = UEGlobal.GetString("MILITARY_TITLE" + (i + 1));
        }
        // Must exist before any tab callback, since OnTabCellSelect indexes it without a null
        // check.
        childs = new DlgPanel[(int)ChildPanelEnum.COUNT];
        if (_tabView != null)
        {
            _tabView.Init(tabs, OnTabCellSelect);
            _tabView.UpdateView(0);
        }
    }

    /// <summary>
    /// Unlike OperateCall, this passes the index to the tab view without a range check.
    /// </summary>
    public void TabSelect(int index)
    {
        if (_tabView != null)
        {
            _tabView.SelectCell(index, true);
        }
    }

    private void OnTabCellSelect(DlgGridCell item, int index)
    {
        for (int i = 0; i < (int)ChildPanelEnum.COUNT; i++)
        {
            if (index != i && childs[i] != null)
            {
                childs[i].Close();
            }
        }
        // Indices outside the enum open nothing, but the loop above has still closed every
        // existing child.
        switch (index)
        {
            case (int)ChildPanelEnum.MILITARY_TITLE_LEVEL:
                childs[index] = UEGlobal.GetUIMan().OpenDialog<DlgMilitaryTitleLevel>();
                break;
            case (int)ChildPanelEnum.MEDAL_UPGRADE:
                childs[index] = UEGlobal.GetUIMan().OpenDialog<DlgMilitaryMedal>();
                break;
            default:
                break;
        }
    }

    public override void Close()
    {
        base.Close();
        for (int i = 0; i < (int)ChildPanelEnum.COUNT; i++)
        {
            if (childs[i] != null)
            {
                childs[i].Close();
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        childs = null;
    }

    /// <summary>
    /// 打开指定页面
    /// </summary>
    /// <param name="str"></param>
    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        // The text is parsed as a tab index, and anything outside 0 to COUNT-1 is ignored.
        int index = int.Parse(str);
        if (index < 0 || index >= (int)ChildPanelEnum.COUNT)
        {
            return;
        }
        if (_tabView != null)
            _tabView.SelectCell(index, true);

    }


    /// <summary>
    /// 获取页签格子
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public DlgGridCell GetTabCell(ChildPanelEnum type)
    {
        if (_tabView != null)
        {
            return _tabView.GetCell((int)type);
        }
        else
        {
            return null;
        }
    }

}
