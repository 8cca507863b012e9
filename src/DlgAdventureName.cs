/*
 * Lists the player's titles in the order UETitleMan sorts them and opens the detail dialog for the
 * selected title. Opening the panel clears the title new-point through the red point manager.
 * Selecting a title that is still marked red sends a view notice and clears its marker both
 * locally and on the cell.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgAdventureName : DlgPanel
{
    public DlgScrollView				_scrollView;

    public DlgButton					_allAttribute;

    public UILabel						_allFightPower;
    
    private List<UETitleInfo>			mTitleInfo;

    public override void OnInit()
    {
        base.OnInit();

        // Sorting runs before reading titleInfo, so row indices match the sorted order that
        // OnCreateScrollCell and SelectID index into.
        UETitleMan.Get().SortTitle();
        mTitleInfo = UETitleMan.Get().titleInfo;
        if (_scrollView != null)
        {
            _scrollView.Init(mTitleInfo.Count, OnCreateScrollCell, OnSelectScrollCell);
            _scrollView.UpdateView(0);
        }

        if (UEGlobal.GetRedPointMan() != null)
        {
            // Passes false for the title new-point type when the panel opens.
            UEGlobal.GetRedPointMan().ShowNewRedPoint( UERedPointMan.RedPointNewType.Title , false);
        }

        if (_allAttribute != null)
        {
            _allAttribute.SetOnClickCallback(OnClickAllAttributeBtn);
        }

        if (_allFightPower != null)
        {
            _allFightPower.text = UETitleMan.Get().GetAllHaveTitleFightPower().ToString();
        }
    }

    /// <summary>
    /// Re-sorts and rebuilds from the top; this is skipped when there is no scroll view.
    /// </summary>
    public void UpdateView()
    {
        if (_scrollView != null)
        {
            UETitleMan.Get().SortTitle();
            mTitleInfo = UETitleMan.Get().titleInfo;
            _scrollView.Init(mTitleInfo.Count, OnCreateScrollCell, OnSelectScrollCell);
            _scrollView.UpdateView(0);
        }
    }

    private void OnCreateScrollCell(DlgGridCell cell, int index)
    {
        var t = cell as DlgAdventureNameCell;
        if (t != null)
        {
            t.Init(mTitleInfo[index]);
        }
    }

    private void OnSelectScrollCell(DlgGridCell cell, int index)
    {
        var t = cell as DlgAdventureNameCell;
        if (t != null)
        {
            DlgAdventureNameDetail dialog = UEGlobal.GetUIMan().GetDialog<DlgAdventureNameDetail>();
            if (dialog != null)
            {
                dialog.Init(t.info);
            }

            //点红点里面的时候，拿到new状态，上发协议将状态改为normal
            if (t.info.isRed)
            {
                // Only the selected id is sent; the local flag and the cell's red point are
                // cleared so reselecting it sends nothing.
                int[] ids = { t.info.id };
                UEC2SCmd.TitleView(ids);

                UETitleMan.Get().getTitleInfo(t.info.id).isRed = false;

                t.ShowRedPoint(false, DlgButton.RedPointType.Red);
            }
        }
    }

    private void OnClickAllAttributeBtn()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgAdventureNameAllAttribute>(false);
    }

    /// <summary>
    /// 根据称号ID选中称号
    /// </summary>
    public void SelectID(int id)
    {
        // Selects the first title with a matching id and does nothing when the id is absent; it
        // needs OnInit to have filled mTitleInfo.
        for (int i = 0; i < mTitleInfo.Count; i++)
        {
            if (mTitleInfo[i].id == id)
            {
                this._scrollView.SelectAndScrollToCell(i , false, true);
                break;
            }
        }
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);

        // int.Parse throws on non-numeric text.
        var id = int.Parse(str);

        this.SelectID(id);
    }
}
