/*
 * Child panel for one notice category holding a folding scroll view; ResetContent receives the
 * category chosen in DlgLineNoticeBoardMain, and OnCreateScrollCell fetches each cell's
 * DlgLineNoticeCell.
 */
using UnityEngine;

public class DlgLineNoticeBoard : DlgPanel {
    public DlgFoldingScrollView ScrollView;
    private DlgLineNoticeBoardMain.ChildPanelEnum curType;

    public override void OnInit()
    {
        base.OnInit();
    }

    public void ResetContent(DlgLineNoticeBoardMain.ChildPanelEnum type)
    {
    }

    public void OnCreateScrollCell(DlgGridCell item,int index)
    {
        DlgLineNoticeCell cell = item.GetComponent<DlgLineNoticeCell>();

    }
}
