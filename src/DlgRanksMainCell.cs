/*
 * Builds one foldable group in the rankings list and turns a pick inside it into a ranking
 * sub-dialog. Init stores the group's title and entries, and CreateCell then sizes the nested grid
 * from those entries and hands it this cell's create and select callbacks. OnSelectCell routes a
 * pick by the entry's fromIndex and its position in the grid. Each branch reuses the sub-dialog if
 * the UI manager already has one; otherwise it opens the dialog and registers it with the
 * DlgRanksList parent through AddSubUI, then calls Init with a rank-type code. mPreSelectedIndex
 * keeps the last picked position, so clicking again on an entry whose dialog is still showing does
 * nothing. Init must run before CreateCell, because CreateCell reads the list that Init stored.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DlgRanksMainCell : DlgFoldingScrollCell
{
    public DlgGridView SubScrollView;
    public UILabel NameLabel;

    /// <summary>
    /// Sub-entries of this group, indexed by grid position in both callbacks. Init replaces it, and
    /// OnDestroy sets it to null. While it is null the grid is built with zero cells and folding is
    /// switched off when the group is selected.
    /// </summary>
    private List<UIDataRank> mDataList = new List<UIDataRank>();
    /// <summary>
    /// Counts OnSelected calls, but only for the cell whose mIndex is 0. The second such call sets
    /// IsFolding to false.
    /// </summary>
    private int mFirstCreate = 0;       

    /// <summary>
    /// Grid position of the last pick, -1 before any pick. It is updated at the end of every
    /// OnSelectCell call that does not return early.
    /// </summary>
    private int mPreSelectedIndex = -1;  
    /// <summary>
    /// Holds the index passed to CreateCell.
    /// </summary>
    private int mParentIndex = -1;   
          
    /// <summary>
    /// The index parameter is not read. data supplies only the title label, and subDataList is
    /// stored as the list that OnCreatCell and OnSelectCell index by grid position.
    /// </summary>
    public void Init(int index, UIDataRank data, List<UIDataRank> subDataList)
    {
        mDataList = subDataList;
        if (NameLabel != null)
            NameLabel.text = data.name;
    }

    /// <summary>
    /// Call after Init. A null list gives a grid of zero cells, and the grid receives OnCreatCell
    /// and OnSelectCell as its callbacks.
    /// </summary>
    public void CreateCell(int index)
    {
        mParentIndex = index;
        if (SubScrollView != null)
        {
            if (mDataList == null)
                SubScrollView.Init(0, OnCreatCell, OnSelectCell);
            else
                SubScrollView.Init(mDataList.Count, OnCreatCell, OnSelectCell);

            if (mDataList == null)
                SubScrollView.UpdateView(-1);
            else
                SubScrollView.UpdateView(0);
        }
    }

    /// <summary>
    /// Invoked by the grid for each cell it builds. The name component may sit on a child object,
    /// so it is found with GetComponentInChildren. index must lie within mDataList.
    /// </summary>
    public void OnCreatCell(DlgGridCell cell, int index)
    {
        DlgRanksMainGridCell tabBox = cell.GetComponentInChildren<DlgRanksMainGridCell>();
        if (tabBox != null && mDataList != null)
            tabBox.Init(index, mDataList[index]);
    }

    /// <summary>
    /// Routing by fromIndex: 0 covers positions 0 to 7 across several fight-point dialogs. 1 sends
    /// position 0 to DlgRankPlayerlevel and every other position to DlgRankOccupationLevel. 6 uses
    /// DlgRankFlower, 9 DlgRankCampPersonal and 11 DlgRankHundredTower. Any other fromIndex, or
    /// fromIndex 0 with a position above 7, opens nothing, but it still calls HideAllSubUI and
    /// records the position.
    /// </summary>
    public void OnSelectCell(DlgGridCell cell, int index)
    {
        // An empty group has nothing to route, and mPreSelectedIndex stays unchanged.
        if (mDataList == null)
        {
            return;
        }

        // Without the parent DlgRanksList nothing can host a sub-dialog, so the pick is ignored
        // before any state changes.
        DlgRanksList dlg = UEGlobal.GetUIMan().GetDialog<DlgRanksList>();
        if (dlg == null)
        {
            return;
        }

        // dataRank.fromIndex picks the branch below, and index is the position inside this group's
        // grid.
        UIDataRank dataRank = mDataList[index];
        // Calls HideAllSubUI with the value that GetIndex derives from fromIndex and position,
        // before any sub-dialog is shown or opened.
        dlg.HideAllSubUI(dlg.GetIndex(dataRank.fromIndex, index));

        //排位的促快表中的的排位左边的的按钮
        if (dataRank.fromIndex == 0 && index <= 2)
        {
            // Positions 0 to 2 share DlgRankPlayerFightPoint and differ only in the rank type
            // passed to Init.
            DlgRankPlayerFightPoint chidlDlg = UEGlobal.GetUIMan().GetDialog<DlgRankPlayerFightPoint>();
            if (chidlDlg != null)
            {
                // Clicking the same position again while its dialog is visible returns early, so
                // Init is not rerun and mPreSelectedIndex keeps its value.
                if (chidlDlg.IsShow() && mPreSelectedIndex == index)
                {
                    return;
                }
                // Reuse path: the existing dialog is shown and reinitialised, and it is not
                // registered with the parent again.
                chidlDlg.Show();    
                // Position to rank type: 2 gives RANK_WUQI, 1 gives RANK_TIANGEDAI and 0 gives
                // RANK_PLAYER. For example, a pick of the first entry initialises the dialog with
                // RANK_PLAYER.
                if (index == 2)
                {
                    chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_WUQI);
                }
                else if (index == 1)
                {                   
                    chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_TIANGEDAI);
                }
                else if (index == 0)
                {
                    chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_PLAYER);
                }
            }
            else
            {
                // First open: OpenDialog creates the dialog and AddSubUI registers it with the
                // parent under MainType.SingleValues. Registration happens only here, never in the
                // reuse path above.
                DlgRankPlayerFightPoint chidlDlg2 = UEGlobal.GetUIMan().OpenDialog<DlgRankPlayerFightPoint>(false);
                dlg.AddSubUI((int)MainType.SingleValues, chidlDlg2);
                if (index == 2)
                {
                    chidlDlg2.Init((int)PLAYER_RANK_TYPE.RANK_WUQI);
                }
                else if (index == 1)
                {                   
                    chidlDlg2.Init((int)PLAYER_RANK_TYPE.RANK_TIANGEDAI);
                }
                else if (index == 0)
                {
                    chidlDlg2.Init((int)PLAYER_RANK_TYPE.RANK_PLAYER);
                }
            }            
        }                      
        else if (dataRank.fromIndex == 0 && index == 3)
        {
            // Position 3 uses DlgRankMountFightPoint with RANK_QICHONG and registers under
            // MainType.Mount on first open.
            DlgRankMountFightPoint chidlDlg = UEGlobal.GetUIMan().GetDialog<DlgRankMountFightPoint>();
            if (chidlDlg != null)
            {
                if (chidlDlg.IsShow() && mPreSelectedIndex == index)
                {
                    return;
                }
                chidlDlg.Show();    
                chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_QICHONG);
            }
            else
            {
                DlgRankMountFightPoint chidlDlg1 = UEGlobal.GetUIMan().OpenDialog<DlgRankMountFightPoint>(false);
                dlg.AddSubUI((int)MainType.Mount, chidlDlg1);
                chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_QICHONG);
            }           
        }
        else if (dataRank.fromIndex == 0 && index == 4)
        {
            // Position 4 uses DlgRankWingFightPoint with RANK_WINGS and registers under
            // MainType.Wings on first open.
            DlgRankWingFightPoint chidlDlg = UEGlobal.GetUIMan().GetDialog<DlgRankWingFightPoint>();
            if (chidlDlg != null)
            {
                if (chidlDlg.IsShow() && mPreSelectedIndex == index)
                {
                    return;
                }
                chidlDlg.Show();    
                chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_WINGS);
            }
            else
            {
                DlgRankWingFightPoint chidlDlg1 = UEGlobal.GetUIMan().OpenDialog<DlgRankWingFightPoint>(false);
                dlg.AddSubUI((int)MainType.Wings, chidlDlg1);
                chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_WINGS);
            }
        }
        else if (dataRank.fromIndex == 0 && index == 5)
        {
            // Position 5 uses DlgRankServentFightPoint with RANK_SERVANT and registers under
            // MainType.Servents on first open.
            DlgRankServentFightPoint chidlDlg = UEGlobal.GetUIMan().GetDialog<DlgRankServentFightPoint>();
            if (chidlDlg != null)
            {
                if (chidlDlg.IsShow() && mPreSelectedIndex == index)
                {
                    return;
                }
                chidlDlg.Show();    
                chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_SERVANT);
            }
            else
            {
                DlgRankServentFightPoint chidlDlg1 = UEGlobal.GetUIMan().OpenDialog<DlgRankServentFightPoint>(false);
                dlg.AddSubUI((int)MainType.Servents, chidlDlg1);
                chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_SERVANT);
            }
        }  
    
        else if (dataRank.fromIndex == 0 && index == 6)
        {
            // Position 6 uses DlgRankHorcruxFightPoint with RANK_HORCRUX and registers under
            // MainType.Horcrux on first open.
            DlgRankHorcruxFightPoint chidlDlg = UEGlobal.GetUIMan().GetDialog<DlgRankHorcruxFightPoint>();
            if (chidlDlg != null)
            {
                if (chidlDlg.IsShow() && mPreSelectedIndex == index)
                {
                    return;
                }
                chidlDlg.Show();    
                chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_HORCRUX);
            }
            else
            {
                DlgRankHorcruxFightPoint chidlDlg1 = UEGlobal.GetUIMan().OpenDialog<DlgRankHorcruxFightPoint>(false);
                dlg.AddSubUI((int)MainType.Horcrux, chidlDlg1);
                chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_HORCRUX);
            }
        }

            else if (dataRank.fromIndex == 0 && index == 7)
            {
                // Position 7 uses DlgRankMilitaryTitleFightPoint with RANK_MILITARY_TITLE and
                // registers under MainType.MilitaryTitle on first open.
                DlgRankMilitaryTitleFightPoint chidlDlg = UEGlobal.GetUIMan().GetDialog<DlgRankMilitaryTitleFightPoint>();
                if (chidlDlg != null)
                {
                    if (chidlDlg.IsShow() && mPreSelectedIndex == index)
                    {
                        return;
                    }
                    chidlDlg.Show();
                    chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_MILITARY_TITLE);
                }
                else
                {
                    DlgRankMilitaryTitleFightPoint chidlDlg1 = UEGlobal.GetUIMan().OpenDialog<DlgRankMilitaryTitleFightPoint>(false);
                    dlg.AddSubUI((int)MainType.MilitaryTitle, chidlDlg1);
                    chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_MILITARY_TITLE);
                }
            }

        //排位的促快表中的的排位右边的的按钮
        else if (dataRank.fromIndex == 1)
        {
            // Position 0 gets its own dialog with RANK_ALLON. Positions from 1 up share
            // DlgRankOccupationLevel.
            if (index == 0)
            {
                DlgRankPlayerlevel chidlDlg = UEGlobal.GetUIMan().GetDialog<DlgRankPlayerlevel>();
                if (chidlDlg != null)
                {
                    if (chidlDlg.IsShow() && mPreSelectedIndex == index)
                    {
                        return;
                    }
                    chidlDlg.Show();    
                    chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_ALLON);
                }
                else
                {
                    DlgRankPlayerlevel chidlDlg1 = UEGlobal.GetUIMan().OpenDialog<DlgRankPlayerlevel>(false);
                    dlg.AddSubUI((int)MainType.PlayerLevel, chidlDlg1);
                    chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_ALLON);
                }
            }
            else
            {
                DlgRankOccupationLevel chidlDlg = UEGlobal.GetUIMan().GetDialog<DlgRankOccupationLevel>();
                if (chidlDlg != null)
                {
                    if (chidlDlg.IsShow() && mPreSelectedIndex == index)
                    {
                        return;
                    }
                    chidlDlg.Show();    
                    // Positions 1 to 6 map in order to RANK_YISHI, RANK_ZHANSHI, RANK_CIKE,
                    // RANK_MOZHE, RANK_JIULI and RANK_MANS, so position 3 gives RANK_CIKE. A
                    // position above 6 shows or opens the dialog without calling Init.
                    if (index == 1)
                    {
                        chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_YISHI);
                    }
                    else if (index == 2)
                    {
                        chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_ZHANSHI);
                    }
                    else if (index == 3)
                    {
                        chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_CIKE);
                    }
                    else if (index == 4)
                    {
                        chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_MOZHE);
                    }
                    else if (index == 5)
                    {
                        chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_JIULI);
                    }
                    else if (index == 6)
                    {
                        chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_MANS);
                    }
                }
                else
                {
                    DlgRankOccupationLevel chidlDlg1 = UEGlobal.GetUIMan().OpenDialog<DlgRankOccupationLevel>(false);
                    // Registered under MainType.OccPlayerLevel on first open, whichever position
                    // triggered it.
                    dlg.AddSubUI((int)MainType.OccPlayerLevel, chidlDlg1);
                    if (index == 1)
                    {
                        chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_YISHI);
                    }
                    else if (index == 2)
                    {
                        chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_ZHANSHI);
                    }
                    else if (index == 3)
                    {
                        chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_CIKE);
                    }
                    else if (index == 4)
                    {
                        chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_MOZHE);
                    }
                    else if (index == 5)
                    {
                        chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_JIULI);
                    }
                    else if (index == 6)
                    {
                        chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_MANS);
                    }
                }
            }

        }
        else if (dataRank.fromIndex == 6)
        {
            // Position 0 gives RANK_FLOWER_GIVE and position 1 gives RANK_FLOWER_RECV. Any other
            // position leaves rankType at 0, and that 0 is passed to Init.
            int rankType = 0;
            if (index == 0)
            {
                rankType = (int)SOCIAL_RANK_TYPE.RANK_FLOWER_GIVE;
            }
            else if (index == 1)
            {
                rankType = (int)SOCIAL_RANK_TYPE.RANK_FLOWER_RECV;
            }

            DlgRankFlower chidlDlg = UEGlobal.GetUIMan().GetDialog<DlgRankFlower>();
            if (chidlDlg != null)
            {
                if (chidlDlg.IsShow() && mPreSelectedIndex == index)
                {
                    return;
                }
                chidlDlg.Show();    
                chidlDlg.Init(rankType);
            }
            else
            {
                DlgRankFlower chidlDlg1 = UEGlobal.GetUIMan().OpenDialog<DlgRankFlower>(false);
                dlg.AddSubUI((int)MainType.SocialRank, chidlDlg1);
                chidlDlg1.Init(rankType);
            }
        }
        //国战mvp表格
        else if (dataRank.fromIndex == 9)
        {
            // Every position in this group uses the same war rank type.
            int rankType =(int)WAR_RANK_TYPE.RANK_JIFENG;
                       
            DlgRankCampPersonal chidlDlg = UEGlobal.GetUIMan().GetDialog<DlgRankCampPersonal>();
            if (chidlDlg != null)
            {
                if (chidlDlg.IsShow() && mPreSelectedIndex == index)
                {
                    return;
                }
                chidlDlg.Show();
                chidlDlg.Init(rankType);
            }
            else
            {
                DlgRankCampPersonal chidlDlg1 = UEGlobal.GetUIMan().OpenDialog<DlgRankCampPersonal>(false);
                // Registered under MainType.War on first open.
                chidlDlg1.Init(rankType);
                dlg.AddSubUI((int)MainType.War, chidlDlg1);
            }
        }
        else if (dataRank.fromIndex == 11)
        {
            DlgRankHundredTower chidlDlg = UEGlobal.GetUIMan().GetDialog<DlgRankHundredTower>();
            if (chidlDlg != null)
            {
                if (chidlDlg.IsShow() && mPreSelectedIndex == index)
                {
                    return;
                }
                chidlDlg.Show();
                // Positions 0 to 5 map in order to RANK_TOWER_WUQI, RANK_TOWER_TIANGEDAI,
                // RANK_TOWER_QICHONG, RANK_TOWER_WINGS, RANK_TOWER_SERVANT and RANK_TOWER_HORCRUX.
                // Other positions show the dialog without calling Init.
                if (index == 0)
                {
                    chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_TOWER_WUQI);
                }
                else if (index == 1)
                {
                    chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_TOWER_TIANGEDAI);
                }
                else if(index == 2)
                {
                    chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_TOWER_QICHONG);
                }
                else if (index == 3)
                {
                    chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_TOWER_WINGS);
                }
                else if (index == 4)
                {
                    chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_TOWER_SERVANT);
                }
                else if (index == 5)
                {
                    chidlDlg.Init((int)PLAYER_RANK_TYPE.RANK_TOWER_HORCRUX);
                }
       
            }
            else
            {
                DlgRankHundredTower chidlDlg1 = UEGlobal.GetUIMan().OpenDialog<DlgRankHundredTower>(false);
                // Registered under MainType.HundredTower on first open.
                dlg.AddSubUI((int)MainType.HundredTower, chidlDlg1);
                if (index == 0)
                {
                    chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_TOWER_WUQI);
                }
                else if (index == 1)
                {
                    chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_TOWER_TIANGEDAI);
                }
                else if (index == 2)
                {
                    chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_TOWER_QICHONG);
                }
                else if (index == 3)
                {
                    chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_TOWER_WINGS);
                }
                else if (index == 4)
                {
                    chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_TOWER_SERVANT);
                }
                else if (index == 5)
                {
                    chidlDlg1.Init((int)PLAYER_RANK_TYPE.RANK_TOWER_HORCRUX);
                }
            }
        }
        // Reached whenever no early return happened, including picks that matched no branch, so
        // later same-position checks compare against this value.
        mPreSelectedIndex = index;
     
    }

    /// <summary>
    /// 第几次选中，两次以上自动折叠-固定数据的不折叠
    /// </summary>
    public override void OnSelected(bool isSelected)
    {
        // Only the cell with mIndex 0 counts. On its second selection IsFolding becomes false, and
        // later calls keep incrementing the counter without changing anything else.
        if(mIndex == 0)
        {
            mFirstCreate++;
            if (mFirstCreate == 2)
                IsFolding = false;          
        }

        // A group without sub-entries has folding turned off once it is selected, and nothing here
        // turns it back on.
        if (mDataList == null && isSelected)
            _enableFolding = false;

        // The base handling runs after both flags are adjusted, so it sees the updated values.
        base.OnSelected(isSelected);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // With the list cleared, later OnCreatCell calls fill nothing and OnSelectCell returns at
        // once.
        mDataList = null;
    }

    /// <summary>
    /// Lets other code pick a sub-entry by grid position. It does nothing when SubScrollView is
    /// unset.
    /// </summary>
    public void SelectCell(int index)
    {
        if (SubScrollView != null)
        {
            SubScrollView.SelectCell(index, true);
        }
    }

}
