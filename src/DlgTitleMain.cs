/*
 * Hosts a two-tab title screen whose tabs open separate dialogs through the UI manager, keeping
 * each one in _childDlgs so that switching tabs or closing this panel closes the others. The
 * second tab also shows two currency labels and two help buttons. The labels refresh on show, on
 * switching to that tab, and about once a second from Tick through a UECounter. OnPostInit must
 * run before any tab selection, because it builds the child array and the counter that OnSelectTab
 * and Tick read.
 */
using UnityEngine;

/// <summary>
/// 称号主面板
/// </summary>
public class DlgTitleMain : DlgPanel
{
    /// <summary>
    /// Values double as tab indices and child slots, and COUNT sizes both arrays, so a new entry
    /// also needs a matching string key and a branch in OnSelectTab.
    /// </summary>
    public enum ChildPanelEnum
    {
        ADVENTURE_TITLE = 0,
        MILITARY_TITLE,

        COUNT,
    }

    /// <summary>
    /// 子面板
    /// </summary>
    private DlgPanel[] _childDlgs;

    /// <summary>
    /// 当前页码
    /// </summary>
    private ChildPanelEnum _curTab = ChildPanelEnum.ADVENTURE_TITLE;

    public DlgTabView TabView;

    /// <summary>
    /// 武勋
    /// </summary>
    public UILabel Exploit;

    /// <summary>
    /// 功勋
    /// </summary>
    public UILabel Meritorious;
    public DlgButton ExploitHelpBtn;
    public DlgButton MeritoriousHelpBtn;

    public override void OnPostInit()
    {
        base.OnPostInit();

        string[] tabNames = new string[(int)ChildPanelEnum.COUNT];
        for (int i = 0; i < tabNames.Length; i++)
        {
            // Keys are numbered from 1, so tab 0 reads ADVENTURE_TITLE1 and tab 1 reads
            // ADVENTURE_TITLE2.
            tabNames[i] = UEGlobal.GetString("ADVENTURE_TITLE" + (i + 1));
        }
        // Created before the tab view is initialised, since OnSelectTab returns early while this
        // array is null.
        _childDlgs = new DlgPanel[(int)ChildPanelEnum.COUNT];
        if (TabView != null)
        {
            TabView.Init(tabNames, OnSelectTab);
            TabView.UpdateView(0);
        }

        mMilitaryTitleMan = UEGlobal.GetMilitaryTitleMan();
        mCntFreshInfo = new UECounter();
        // The period is in milliseconds, matching the millisecond increments that Tick feeds in.
        mCntFreshInfo.period = FRESH_DELTA_TIME;
        mCntFreshInfo.Reset(false);

        if (ExploitHelpBtn != null)
        {
            ExploitHelpBtn.SetOnClickCallback(OnClickExploitBtn);
        }
        if (MeritoriousHelpBtn != null)
        {
            MeritoriousHelpBtn.SetOnClickCallback(OnClickMeritoriousBtn);
        }
        Refresh();
    }

    public override void OnShow()
    {
        base.OnShow();
        Refresh();
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        // The argument is a tab index written as text, and values outside 0 to COUNT-1 are
        // ignored.
        int index = int.Parse(str);
        if (index < 0 || index >= (int)ChildPanelEnum.COUNT)
        {
            return;
        }
        if (TabView != null)
            TabView.SelectCell(index, true);

    }

    private void OnSelectTab(DlgGridCell item, int index)
    {
        if (_childDlgs == null)
        {
            return;
        }
        // Other children are closed before the new one opens, so only the selected tab's dialog
        // stays open.
        for (int i = 0; i < (int)ChildPanelEnum.COUNT; i++)
        {
            if (i != index && _childDlgs[i] != null)
            {
                _childDlgs[i].Close();
            }
        }
        _curTab = (ChildPanelEnum)index;
        if (index == (int)ChildPanelEnum.ADVENTURE_TITLE)
        {
            _childDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgAdventureNameSecondPage>();
            // 开启冒险称号界面
        }
        else if (index == (int)ChildPanelEnum.MILITARY_TITLE)
        {
            //链接到军衔界面
            _childDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgTitleSecondPage>();
        }
        // Runs after _curTab is updated, because button visibility and the refresh both depend on
        // it.
        ShowMilitaryNode();
    }

    public void ShowChild(ChildPanelEnum childType)
    {
        if (TabView != null)
            TabView.SelectCell((int)childType, true);
    }

    /// <summary>
    /// Unlike ShowChild, this uses TabView without a null check and returns whatever _childDlgs
    /// holds for that slot after the selection.
    /// </summary>
    public DlgPanel OpenChild(ChildPanelEnum childType)
    {
        TabView.SelectCell((int)childType, true);
        return _childDlgs[(int)childType];
    }

    #region Inc

    public const uint FRESH_DELTA_TIME = 1000;
    private UECounter mCntFreshInfo;
    protected override void Tick()
    {
        base.Tick();
        if (mCntFreshInfo != null)
        {
            // Frame time is converted to whole milliseconds and truncated, so a 16.7 ms frame adds
            // 16 and the counter fills after about 63 such frames.
            int now = (int)(Time.deltaTime * 1000f);
            mCntFreshInfo.IncCounter((uint)now);
            if (mCntFreshInfo.IsFull())
            {
                Refresh();
                mCntFreshInfo.Reset(false);
            }
        }
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    private void Refresh()
    {
        //只在军衔面板显示
        bool show = (_curTab == ChildPanelEnum.MILITARY_TITLE) ? true : false;
        // Labels update only while the military tab is current, and on the other tab they keep
        // their last text.
        if (show)
        {
            RefreshExploit();
            RefreshMeritorious();
        }
    }

    private void ShowMilitaryNode()
    {
        bool show = (_curTab == ChildPanelEnum.MILITARY_TITLE) ? true : false;
        if (ExploitHelpBtn != null)
            ExploitHelpBtn.Show(show);
        if(MeritoriousHelpBtn != null)
            MeritoriousHelpBtn.Show(show);
        if (show)
        {
            Refresh();
        }
    }

    /// <summary>
    /// 刷新武勋
    /// </summary>
    private void RefreshExploit()
    {
        if (Exploit != null)
        {
            Exploit.text = UEGlobal.GetHostExploit().ToString();
        }
    }

    /// <summary>
    /// 刷新功勋
    /// </summary>
    public void RefreshMeritorious()
    {
        if (Meritorious != null)
        {
            Meritorious.text = UEGlobal.GetHostMeritorious().ToString();
        }
    }
    UEMilitaryTitleMan mMilitaryTitleMan;
    #endregion

    public override void Close()
    {
        base.Close();
        // Children are closed after this panel, so dialogs opened from the tabs do not outlive it.
        for (int i = 0; i < (int)ChildPanelEnum.COUNT; i++)
        {
            if (_childDlgs[i] != null)
            {
                _childDlgs[i].Close();
            }
        }
    }

    /// <summary>
    /// 获取页签格子
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public DlgGridCell GetTabCell(ChildPanelEnum type)
    {
        if (TabView != null)
        {
            return TabView.GetCell((int)type);
        }
        else
        {
            return null;
        }
    }


    public void OnClickExploitBtn()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgExploitHelp>();
    }

    public void OnClickMeritoriousBtn()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgMeritouriousHelp>();
    }

    #region Mono Only
    protected override void OnDestroy()
    {
        base.OnDestroy();

        _childDlgs = null;
    }
    #endregion
}
