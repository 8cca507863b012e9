using UnityEngine;

/// <summary>
/// A dynamic grid inside a scroll view: _rowCount cells per line along the cross direction, lines
/// running along _direction. Keeps its own scroll offset (in pixels along the direction) for
/// ScrollToCell, IsCellInView and GetProgress.
/// </summary>
public class DlgScrollView : DlgDynGridViewBase
{
    public enum ScrollDirection
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public enum ScrollBarShowType
    {
        Display = 0,
        NotDisplay = 1,
        AutoHide = 2,
    }

    public delegate void DelegateAlignFinish(int index);

    public UIScrollView _scrollView;
    public UIScrollBar _scrollBar;
    public ScrollDirection _direction = ScrollDirection.Vertical;
    public ScrollBarShowType _scrollBarType = ScrollBarShowType.Display;
    public Vector2 _cellSize = new Vector2(100f, 100f);
    public Vector2 _firstCellPos = Vector2.zero;
    public int _rowCount = 1;
    /// <summary>
    /// Set by dialogs that want to scroll to a cell once the view has been filled.
    /// </summary>
    public bool _scrollTo = false;

    protected UIPanel mScrollViewPanel;
    protected float mScrollOffset = 0f;
    protected DelegateAlignFinish mAlignFinishCallback;

    public override void OnInit()
    {
        base.OnInit();
        if (mScrollViewPanel == null && _scrollView != null)
        {
            mScrollViewPanel = _scrollView.GetComponent<UIPanel>();
        }
        ChangeScrollbarShowType();
    }

    public override void Init(int cellCount, DlgGridViewBase.DelegateCellEvent createCellCallback = null, DlgGridViewBase.DelegateCellEvent selectCellCallback = null)
    {
        mScrollOffset = 0f;
        base.Init(cellCount, createCellCallback, selectCellCallback);
    }

    protected override void ChangeCellContainer()
    {
        base.ChangeCellContainer();
        if (_uiGridBase != null)
        {
            _uiGridBase.cellWidth = _cellSize.x;
            _uiGridBase.cellHeight = _cellSize.y;
            _uiGridBase.arrangement = _direction == ScrollDirection.Vertical ? DlgGrid.Arrangement.Horizontal : DlgGrid.Arrangement.Vertical;
            _uiGridBase.maxPerLine = Mathf.Max(_rowCount, 1);
        }
    }

    protected virtual void ChangeScrollbarShowType()
    {
        if (_scrollBar != null)
        {
            _scrollBar.gameObject.SetActive(_scrollBarType != ScrollBarShowType.NotDisplay);
        }
    }

    /// <summary>
    /// Length of the visible area along the scroll direction (0 when the view has no clip size).
    /// </summary>
    protected float GetViewLength()
    {
        if (mScrollViewPanel == null && _scrollView != null)
        {
            mScrollViewPanel = _scrollView.GetComponent<UIPanel>();
        }
        if (mScrollViewPanel == null)
        {
            return 0f;
        }
        Vector4 clip = mScrollViewPanel.baseClipRegion;
        return _direction == ScrollDirection.Vertical ? clip.w : clip.z;
    }

    protected float GetLineLength()
    {
        return Mathf.Max(1f, _direction == ScrollDirection.Vertical ? _cellSize.y : _cellSize.x);
    }

    protected int GetLineCount()
    {
        int perLine = Mathf.Max(_rowCount, 1);
        return (mCellCount + perLine - 1) / perLine;
    }

    protected float GetContentLength()
    {
        return GetLineCount() * GetLineLength();
    }

    /// <summary>
    /// Lines the visible area holds (all of them when the view has no clip size).
    /// </summary>
    public int GetCellPerRow()
    {
        float view = GetViewLength();
        if (view <= 0f)
        {
            return Mathf.Max(GetLineCount(), 1);
        }
        return Mathf.Max(1, Mathf.CeilToInt(view / GetLineLength()));
    }

    protected float GetMaxOffset()
    {
        float view = GetViewLength();
        return view <= 0f ? 0f : Mathf.Max(0f, GetContentLength() - view);
    }

    protected virtual int ObjIndexToRealIndex(int objIndex)
    {
        return objIndex;
    }

    protected virtual int RealIndexToObjIndex(int realIndex)
    {
        return realIndex;
    }

    /// <summary>
    /// The cell object index showing the given row once scrolled to (recycling views rebind).
    /// </summary>
    protected virtual int HandleIndex(int index, bool isFirst)
    {
        return RealIndexToObjIndex(index);
    }

    protected virtual void OnCenterFinished()
    {
        if (mAlignFinishCallback != null)
        {
            mAlignFinishCallback(CurSelectlIndex);
        }
    }

    public void SetAutoAlignFinishCallback(DelegateAlignFinish callback)
    {
        mAlignFinishCallback = callback;
    }

    /// <summary>
    /// Scrolls so the row of the given cell index is the first visible line (as far as the content
    /// allows).
    /// </summary>
    public void ScrollToCell(int index, bool withAnim = false)
    {
        if (index < 0 || index >= mCellCount)
        {
            return;
        }
        int line = index / Mathf.Max(_rowCount, 1);
        mScrollOffset = Mathf.Clamp(line * GetLineLength(), 0f, GetMaxOffset());
        HandleIndex(index, true);
        OnCenterFinished();
    }

    public virtual void SelectAndScrollToCell(int index, bool withAnim = false, bool invokeCallback = true)
    {
        if (index < 0 || index >= mCellCount)
        {
            return;
        }
        ScrollToCell(index, withAnim);
        SelectCell(index, invokeCallback);
        if (invokeCallback)
        {
            mDefaultSelectedIndex = index;
        }
    }

    public void ScrollToTop()
    {
        mScrollOffset = 0f;
    }

    public void ScrollToBottom(bool withAnim)
    {
        mScrollOffset = GetMaxOffset();
    }

    public void ScrollByDelta(float delta)
    {
        mScrollOffset = Mathf.Clamp(mScrollOffset + delta, 0f, GetMaxOffset());
    }

    /// <summary>
    /// How far the view is scrolled, 0 at the start to 1 at the end (1 when nothing scrolls).
    /// </summary>
    public float GetProgress()
    {
        float max = GetMaxOffset();
        return max <= 0f ? 1f : mScrollOffset / max;
    }

    /// <summary>
    /// Whether the cell's whole line lies inside the visible area.
    /// </summary>
    public bool IsCellInView(DlgGridCell cell)
    {
        if (cell == null)
        {
            return false;
        }
        float view = GetViewLength();
        if (view <= 0f)
        {
            return true;
        }
        float start = (cell.Index / Mathf.Max(_rowCount, 1)) * GetLineLength();
        return start >= mScrollOffset - 0.5f && start + GetLineLength() <= mScrollOffset + view + 0.5f;
    }

    /// <summary>
    /// Applies the default selection without firing the select callback.
    /// </summary>
    public void UpdateViewOnly(int defaultSelectedIndex = -1)
    {
        if (defaultSelectedIndex >= 0)
        {
            mDefaultSelectedIndex = defaultSelectedIndex;
            SelectCell(defaultSelectedIndex, false);
        }
        OnUpdateView();
    }
}
