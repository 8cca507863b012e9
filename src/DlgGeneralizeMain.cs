/*
 * Hosts two tab child dialogs, DlgGeneralize and DlgGeneralizeBind, and keeps at most one of them
 * open. TabView.Init registers TabSelect, and UpdateView(0) selects the first tab. On init it also
 * shows or hides TipLabel and Cell2 based on the host level and the spread leader's timeout.
 * OnClose closes whichever child is still referenced.
 */
using UnityEngine;
using GNET;

public class DlgGeneralizeMain : DlgPanel
{
    public DlgSimpleTabView TabView;
    private DlgGeneralize GeneralizeChild;
    private DlgGeneralizeBind GeneralizeBindChild;

    public UILabel TipLabel;
    public GameObject Cell2;
	// Use this for initialization
	public override void OnInit() 
    {
        base.OnInit();
        TabView.Init(TabSelect);
        TabView.UpdateView(0);

        // Level 35 or above with no leader shows the tip and hides Cell2. A leader whose timeout
        // is at or before server time hides both, at any level. Otherwise Cell2 is shown and the
        // tip hidden, including below level 35 with no leader at all.
        int player_level = UEGlobal.GetHostPlayerLevel();
        UeHostSpread hostspreadobj = UEGlobal.GetSpreadInfo();
        if (player_level >= 35)
        {
            // hostspreadobj is checked for null before it is read.
            if (hostspreadobj == null || hostspreadobj.mInfo == null || hostspreadobj.mInfo.leader == null)
            {
                if (TipLabel != null)
                {
                    TipLabel.gameObject.SetActive(true);
                }
                if (Cell2 != null)
                {
                    Cell2.SetActive(false);
                }
            }
            else if (hostspreadobj != null && hostspreadobj.mInfo != null && hostspreadobj.mInfo.leader != null && hostspreadobj.mInfo.leader.timeout <= UEGlobal.GetGame().GetServGMTTime())
            {
                if (TipLabel != null)
                {
                    TipLabel.gameObject.SetActive(false);
                }
                if (Cell2 != null)
                {
                    Cell2.SetActive(false);
                }
            }
            else if (hostspreadobj != null && hostspreadobj.mInfo != null && hostspreadobj.mInfo.leader != null && hostspreadobj.mInfo.leader.timeout > UEGlobal.GetGame().GetServGMTTime())
            {
                if (TipLabel != null)
                {
                    TipLabel.gameObject.SetActive(false);
                }
                if (Cell2 != null)
                {
                    Cell2.SetActive(true);
                }
            }
        }
        else
        {
            // Below level 35 the tip is never shown; only an expired leader hides Cell2.
            if (hostspreadobj != null && hostspreadobj.mInfo != null && hostspreadobj.mInfo.leader != null && hostspreadobj.mInfo.leader.timeout <= UEGlobal.GetGame().GetServGMTTime())
            {
                if (TipLabel != null)
                {
                    TipLabel.gameObject.SetActive(false);
                }
                if (Cell2 != null)
                {
                    Cell2.SetActive(false);
                }
            }
            else
            {
                if (TipLabel != null)
                {
                    TipLabel.gameObject.SetActive(false);
                }
                if (Cell2 != null)
                {
                    Cell2.SetActive(true);
                }
            }
        }
	}

    void TabSelect(DlgGridCell cell, int index)
    {
        // Selecting a tab first closes and drops the other child, so at most one child is
        // referenced; indices other than 0 and 1 change nothing.
        switch (index)
        {
            case 0:
            {
                if (GeneralizeBindChild != null)
                {
                    GeneralizeBindChild.Close();
                    GeneralizeBindChild = null;
                }

                GeneralizeChild = UEGlobal.GetUIMan().OpenDialog<DlgGeneralize>(false);
                break;
            }
            case 1:
            {
                if (GeneralizeChild != null)
                {
                    GeneralizeChild.Close();
                    GeneralizeChild = null;
                }

                GeneralizeBindChild = UEGlobal.GetUIMan().OpenDialog<DlgGeneralizeBind>(false);
                break;
            }
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        // Closes whichever child the last tab selection left referenced.
        if (GeneralizeChild != null)
        {
            GeneralizeChild.Close();
        }
        if (GeneralizeBindChild != null)
        {
            GeneralizeBindChild.Close();
        }
    }
}
