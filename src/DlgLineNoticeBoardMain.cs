/*
 * Tabbed host for the notice board. After init it builds one localized tab label per
 * ChildPanelEnum category and selects tab 0. Each tab selection opens DlgLineNoticeBoard through
 * the UI manager and passes it the category. Closing this panel also closes the last child that
 * was opened.
 */
using UnityEngine;

public class DlgLineNoticeBoardMain : DlgPanel
{
    public DlgTabView _gridViewTab;
    private DlgPanel _childDlg;
    public enum ChildPanelEnum
    { 
        New,
        Event,
        Important,
        Campaign,
        Update,
        Maintenance,
        Others,
        COUNT
    }

    public override void OnPostInit()
    {
        base.OnPostInit();
        // COUNT sizes the array, so a category added before COUNT adds a tab and needs another
        // string key. With seven categories, the keys read are LINEBOARDCATEGORY1 through
        // LINEBOARDCATEGORY7.
        string[] tabstring = new string[(int)ChildPanelEnum.COUNT];
        for(int i = 0; i < tabstring.Length ; i++)
            tabstring[i] = UEGlobal.GetString("LINEBOARDCATEGORY" + (i + 1));

        // A placeholder panel makes _childDlg non-null before the tabs are set up; OnSelectTab
        // returns early while it is null.
        _childDlg = new DlgPanel();

        _gridViewTab.Init(tabstring, OnSelectTab);
        _gridViewTab.UpdateView(0);
    }

    public void OnSelectTab(DlgGridCell item, int index)
    {
        if (_childDlg == null)
            return;
        ShowChild((ChildPanelEnum)index);
    }

    private void ShowChild(ChildPanelEnum childType)
    {
        DlgLineNoticeBoard dlg = UEGlobal.GetUIMan().OpenDialog<DlgLineNoticeBoard>(false);
        if (dlg != null)
        {
            // Only the most recently opened child is kept, and that is the one Close shuts.
            _childDlg = dlg;
            dlg.ResetContent(childType);
        }
    }
    

    public override void Close()
    {
        base.Close();
        // _childDlg holds the child dialog opened by the last selected tab.
        if (_childDlg != null)
            _childDlg.Close();
    }
}
