/// <summary>
/// The rankings window: a tab for the ranking lists (DlgRanksList) and one for the server level
/// (DlgServerLevel, whose new-level red point sits on that tab), one child open at a time. The lists
/// open with it, so callers find DlgRanksList right after opening this.
/// </summary>
public class DlgRanksMain : DlgPanel
{
    public enum RanksTab
    {
        RANKS = 0,
        SERVER_LEVEL,
        COUNT
    }

    public DlgTabView TabView;

    private DlgPanel[] mChildDlgs;

    public override void OnPostInit()
    {
        base.OnPostInit();

        // tab names RANKS_TAB1..N, as the charge hub names its tabs
        string[] names = new string[(int)RanksTab.COUNT];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = UEGlobal.GetString("RANKS_TAB" + (i + 1));
        }
        mChildDlgs = new DlgPanel[(int)RanksTab.COUNT];
        if (TabView != null)
        {
            TabView.Init(names, OnSelectTab);
            TabView.UpdateView();
            TabView.SelectCell((int)RanksTab.RANKS);
        }
    }

    private void OnSelectTab(DlgGridCell cell, int index)
    {
        if (mChildDlgs == null)
        {
            return;
        }
        for (int i = 0; i < mChildDlgs.Length; i++)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
        }

        if (index == (int)RanksTab.RANKS)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgRanksList>(false);
        }
        else if (index == (int)RanksTab.SERVER_LEVEL)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgServerLevel>(false);
            // the new server level has been seen
            if (UEGlobal.GetRedPointMan() != null)
            {
                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.ServerLevel, false);
            }
        }
    }

    public override void Close()
    {
        base.Close();
        if (mChildDlgs == null)
        {
            return;
        }
        for (int i = 0; i < mChildDlgs.Length; i++)
        {
            if (mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
        }
    }
}
