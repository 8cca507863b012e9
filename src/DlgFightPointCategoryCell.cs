/*
 * Drives one foldable main-category row. Init stores the category and the click callback, resets
 * the remembered sub-cell index and fills the row. CreateSubCategories later fills the nested grid
 * of sub-category cells. Selecting a sub cell records its index and reports the main category plus
 * that index to the callback, so a later CreateSubCategories call reselects that cell instead of
 * rebuilding the grid.
 */
using UnityEngine;
using System;


public class DlgFightPointCategoryCell : DlgFoldingScrollCell
{
    public UILabel _mainCategoryName;
    public UISprite _mainCategoryBg;
    public UISprite _categoryIcon;
    public UILabel _progressLabel;

    // sub category gridview
    public DlgGridView _subCategoryGridView;
    public DlgFightPoint.FightPowerMainCategory _data;

    // record the sub category cell index
    int curIndex = -1;

    System.Action<DlgFightPoint.FightPowerMainCategory, int> _clickSubCategoryCallBack;

    public void Init(int index,
                     DlgFightPoint.FightPowerMainCategory data,
                     System.Action<DlgFightPoint.FightPowerMainCategory, int> clickSubCategoryCallBack)
    {
        _data = data;
        // Resetting to -1 makes the next CreateSubCategories build the nested grid again for the
        // new data, instead of reselecting an index left over from the previous category.
        curIndex = -1;
        _clickSubCategoryCallBack = clickSubCategoryCallBack;
        Index = index;
        RefreshUI();
    }

    void RefreshUI()
    {
        if (_data == null)
        {
            return;
        }

        if (_categoryIcon != null)
        {
            if (string.IsNullOrEmpty(_data.data.icon))
            {
                _categoryIcon.spriteName = string.Empty;
            }
            else
            {
                UEUITools.SetSpriteName(_categoryIcon, _data.data.icon);
            }
        }


        if (_mainCategoryName != null)
        {
            _mainCategoryName.text = _data.data.name;
        }


        // Folding is allowed only with two or more sub categories. A list of 1 keeps the row flat,
        // which matches CreateSubCategories building zero nested cells in that case.
        if (_data.subLst.Count <= 1)
        {
            _enableFolding = false;
        }
        else
        {
            _enableFolding = true;
        }

        if (_progressLabel != null)
        {
            _progressLabel.text = string.Empty;
        }
    }

    public void CreateSubCategories()
    {
        if (_data == null ||
    (_data != null && _data.subLst == null)
    || (_data != null && _data.subLst.Count < 0))
        {
            return;
        }

        // The first call after Init builds the nested grid; later calls only reselect the
        // remembered sub cell instead of rebuilding it.
        if (curIndex < 0)
        {
            // at least, there should only have one item, or we shouldn't control about this
            int infoCount = _data.subLst.Count;
            // With a single sub category the grid gets 0 cells (Count 1 → infoCount 0), so no
            // nested row repeats what the main row already shows.
            if (infoCount <= 1)
            {
                infoCount = 0;
            }
            if (_subCategoryGridView != null)
            {
                _subCategoryGridView.Init(infoCount,
                                            OnCreateScrollCell,
                                            OnSelectScrollCell);
                _subCategoryGridView.UpdateView(0);
            }
        }
        else if (_subCategoryGridView != null)
        {
            _subCategoryGridView.SelectCell(curIndex, true);
        }
    }


    /// <summary>
    /// Grid cell factory: fills the cell's DlgFightPointSubCategoryCell component with the sub
    /// entry at the same index. Indexes past the end of subLst leave the cell untouched.
    /// </summary>
    void OnCreateScrollCell(DlgGridCell cell, int index)
    {
        DlgFightPointSubCategoryCell subCategoryCell = cell.GetComponent<DlgFightPointSubCategoryCell>();
        if (subCategoryCell != null &&
            _data != null &&
            _data.subLst != null &&
            index < _data.subLst.Count)
        {
            subCategoryCell.Init(index, _data.subLst[index]);
        }
    }

    void OnSelectScrollCell(DlgGridCell cell, int index)
    {
        // Recorded before the null checks, so CreateSubCategories can reselect this cell even when
        // no callback is set.
        curIndex = index;
        if (_clickSubCategoryCallBack == null || _data == null)
        {
            return;
        }
        _clickSubCategoryCallBack(_data, index);
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();

        _clickSubCategoryCallBack = null;
        _data = null;
    }

}
