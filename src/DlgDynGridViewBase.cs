using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A grid view whose cells are copies of a source cell, made on Init for a given count: each copy
/// is handed to the create callback with its index, and clicking one selects it.
/// </summary>
public class DlgDynGridViewBase : DlgGridViewBase
{
    /// <summary>
    /// The template cell; it stays hidden, its copies are shown.
    /// </summary>
    public GameObject _sourceCellObj;

    /// <summary>
    /// The grid the cell copies are laid out in.
    /// </summary>
    public DlgGrid _uiGridBase;

    protected DlgGridViewBase.DelegateCellEvent mCreateCellCallback;

    /// <summary>
    /// Makes cellCount cells (or as many as the view shows at once), calls createCellCallback for
    /// each, and selects through selectCellCallback.
    /// </summary>
    public virtual void Init(int cellCount, DlgGridViewBase.DelegateCellEvent createCellCallback = null, DlgGridViewBase.DelegateCellEvent selectCellCallback = null)
    {
        ChangeView();
        ChangeCellContainer();
        CurSelectlIndex = -1;
        mCellCount = Mathf.Max(cellCount, 0);
        mCreateCellCallback = createCellCallback;
        if (!CheckResourceReference())
        {
            return;
        }
        if (_sourceCellObj != null)
        {
            _sourceCellObj.SetActive(false);
        }
        List<DlgGridCell> cells = mCellList ?? new List<DlgGridCell>();
        int need = GetCreateCellCount();
        while (cells.Count > need)
        {
            DlgGridCell last = cells[cells.Count - 1];
            cells.RemoveAt(cells.Count - 1);
            if (last != null)
            {
                last.gameObject.SetActive(false);
                UEMonoTools.Destroy(last.gameObject);
            }
        }
        while (cells.Count < need)
        {
            DlgGridCell cell = CreateCell();
            if (cell == null)
            {
                break;
            }
            cells.Add(cell);
        }
        Init(cells, selectCellCallback);
        SetCellCount(mCellCount);
        for (int i = 0; i < cells.Count; i++)
        {
            InitCell(i, i, false);
        }
        RepositionCells();
    }

    /// <summary>
    /// Draws every cell again from its row (the create callback).
    /// </summary>
    protected override void OnUpdateView()
    {
        for (int i = 0; i < mCellList.Count; i++)
        {
            if (mCellList[i] != null)
            {
                InitCell(i, mCellList[i].Index, true);
            }
        }
        base.OnUpdateView();
    }

    private DlgGridCell CreateCell()
    {
        if (_sourceCellObj == null)
        {
            return null;
        }
        GameObject parent = _uiGridBase != null ? _uiGridBase.gameObject : gameObject;
        GameObject go = UEMonoTools.CreateChild(parent, _sourceCellObj);
        if (go == null)
        {
            return null;
        }
        go.SetActive(true);
        DlgGridCell cell = go.GetComponent<DlgGridCell>();
        if (cell == null)
        {
            cell = go.AddComponent(GetCellType()) as DlgGridCell;
        }
        cell.ParentView = this;
        cell.Init();
        return cell;
    }

    /// <summary>
    /// Binds the cell object at index to the row realIndex and calls the create callback.
    /// </summary>
    protected virtual void InitCell(int index, int realIndex, bool checkCurSelect)
    {
        if (mCellList == null || index < 0 || index >= mCellList.Count || mCellList[index] == null)
        {
            return;
        }
        DlgGridCell cell = mCellList[index];
        cell.Index = realIndex;
        string objName = GetCellObjName(index, realIndex);
        if (objName != null)
        {
            cell.gameObject.name = objName;
        }
        if (mCreateCellCallback != null)
        {
            mCreateCellCallback(cell, realIndex);
        }
        if (checkCurSelect)
        {
            cell.Selected = CurSelectlIndex >= 0 && realIndex == CurSelectlIndex;
        }
    }

    /// <summary>
    /// The cell class added to copies of a source cell that carries none.
    /// </summary>
    protected virtual System.Type GetCellType()
    {
        return typeof(DlgGridCell);
    }

    protected virtual int GetCreateCellCount()
    {
        return mCellCount;
    }

    protected virtual string GetCellObjName(int index, int realIndex)
    {
        if (_sourceCellObj != null)
        {
            return realIndex + "_" + _sourceCellObj.name;
        }
        return null;
    }

    /// <summary>
    /// Finds or makes the grid the cells go in.
    /// </summary>
    protected virtual void ChangeCellContainer()
    {
        if (_uiGridBase == null)
        {
            _uiGridBase = UEMonoTools.GetComponentInChildren<DlgGrid>(gameObject, true, true);
        }
        if (_uiGridBase == null)
        {
            _uiGridBase = UEMonoTools.GetOrAddComponent<DlgGrid>(gameObject);
        }
    }

    protected void RepositionCells()
    {
        if (_uiGridBase != null)
        {
            _uiGridBase.Reposition();
        }
    }

    public virtual DlgGridCell AddCell()
    {
        DlgGridCell cell = CreateCell();
        if (cell == null)
        {
            return null;
        }
        mCellList.Add(cell);
        mCellCount++;
        InitCell(mCellList.Count - 1, mCellCount - 1, false);
        RepositionCells();
        return cell;
    }

    public virtual void RemoveCell(int index)
    {
        if (mCellList != null && index >= 0 && index < mCellList.Count)
        {
            RemoveCell(mCellList[index]);
        }
    }

    public virtual void RemoveCell(DlgGridCell cell)
    {
        if (cell == null || mCellList == null || !mCellList.Remove(cell))
        {
            return;
        }
        mCellCount = Mathf.Max(0, mCellCount - 1);
        cell.gameObject.SetActive(false);
        UEMonoTools.Destroy(cell.gameObject);
        RepositionCells();
    }

    /// <summary>
    /// Removes every cell.
    /// </summary>
    public void Clear()
    {
        if (mCellList != null)
        {
            for (int i = 0; i < mCellList.Count; i++)
            {
                if (mCellList[i] != null)
                {
                    mCellList[i].gameObject.SetActive(false);
                    UEMonoTools.Destroy(mCellList[i].gameObject);
                }
            }
            mCellList.Clear();
        }
        mCellCount = 0;
        CurSelectlIndex = -1;
    }

    public UITweener[] GetSourceCellTweens()
    {
        if (_sourceCellObj == null)
        {
            return null;
        }
        return UEMonoTools.GetComponentsInChildren<UITweener>(_sourceCellObj, true, true);
    }
}
