/*
 * Pages through a ranking list of 20 entries per page, keeping each received page in a dictionary
 * keyed by page id. Showing a page either renders it from the cache or asks RequestPageData for
 * it. It also asks for the page before and after when those are in range and not cached. Replies
 * arrive through HandleRankingData, which stores the page, recomputes the page count and redraws
 * only if the reply is for the current page. RequestPageData is empty here, so nothing is fetched
 * unless it is overridden.
 */
using System;
using System.Collections.Generic;

public class DlgRankingBase : DlgPanel
{
    public DlgScrollView _scrollView;
    public DlgButton _nextPageBtn;
    public DlgButton _lastPageBtn;
    public UILabel _pageLabel;
    public UILabel _hostRank;
    public UILabel _noDataNotice;
    
    protected int curIndex = 0;
    /// <summary>
    /// Cache of received pages; Init empties it, and OnDestroy sets it to null, which
    /// HandleRankingData checks for.
    /// </summary>
    protected Dictionary<int, GNET.GetIntimeTop_Re> _data = new Dictionary<int, GNET.GetIntimeTop_Re>();
    protected const int PAGE_CELL_COUNT = 20;
    /// <summary>
    /// Stays 1 until a reply reports maxsize, so neighbour prefetching and the next-page button do
    /// nothing before the first reply.
    /// </summary>
    protected int MAX_PAGE_COUNT = 1;
    protected int REQUEST_ID = -1;
    public DlgRankingBase()
        : base()
	{
	}
	
	public override void OnInit()
	{
		base.OnInit();

        // The scroll view starts with zero cells until a page arrives.
        curIndex = 0;
        if (_scrollView != null)
        {
            _scrollView.Init(0, OnCreateScrollCell, null);
            _scrollView.UpdateView(-1);
        }
        if (_nextPageBtn != null)
        {
            _nextPageBtn.SetOnClickCallback(OnClickNextPageBtnCallBack);
        }
        if (_lastPageBtn != null)
        {
            _lastPageBtn.SetOnClickCallback(OnClicLastPageBtnCallBack);
        }

        if (_hostRank != null)
        {
            _hostRank.text = "0";
        }

        if (_noDataNotice)
        {
            _noDataNotice.gameObject.SetActive(false);
        }
    }

    public void Init(int requestID)
    {
        // curIndex is not reset here, only in OnInit, so Init re-requests whichever page is
        // current.
        _data.Clear();
        this.REQUEST_ID = requestID;

        ShowCurPage();
    }

    protected void OnClickNextPageBtnCallBack()
    {
        if (curIndex + 1 < MAX_PAGE_COUNT)
        {
            curIndex++;
            UpdatePageIndexShow();

            ShowCurPage();
        }
    }

    protected void OnClicLastPageBtnCallBack()
    {
        if (curIndex > 0)
        {
            curIndex--;
            UpdatePageIndexShow();

            ShowCurPage();
        }
    }

    protected void ShowCurPage()
    {
        if (_data.ContainsKey(curIndex))
        {
            RefreshUI();
        }
        else
        {
            RequestPageData(curIndex);
        }

        // Neighbour pages are prefetched so that paging one step can usually render from the
        // cache.
        int lastIndex = curIndex - 1;
        if (lastIndex >= 0 && lastIndex < MAX_PAGE_COUNT && !_data.ContainsKey(lastIndex))
        {
            RequestPageData(lastIndex);
        }
        int nextIndex = curIndex + 1;
        if (nextIndex >= 0 && nextIndex < MAX_PAGE_COUNT && !_data.ContainsKey(nextIndex))
        {
            RequestPageData(nextIndex);
        }
    }

    protected virtual void OnCreateScrollCell(DlgGridCell item, int index)
    {
    }

    protected virtual void RequestPageData(int pageIndex)
    {
    }

    public void RequestCurPageData()
    {
        RequestPageData(curIndex);
    }

    public void HandleRankingData(GNET.GetIntimeTop_Re data)
    {
        if (data == null || _data == null)
        {
            return;
        }

        if (_data.ContainsKey(data.pageid))
        {
            _data[data.pageid] = data;
        }
        else
        {
            _data.Add(data.pageid, data);
        }

        if (data.maxsize > 0)
        {
            // Rounds up to whole pages. Example: maxsize 45 gives 45 / 20 + 1 = 3 pages, and
            // maxsize 40 gives 2. A maxsize of 0 or less keeps the previous count.
            MAX_PAGE_COUNT = data.maxsize % PAGE_CELL_COUNT == 0 ? data.maxsize / PAGE_CELL_COUNT :
            data.maxsize / PAGE_CELL_COUNT + 1;
        }
        // The page label is updated for every reply, because the total page count may have
        // changed.
        UpdatePageIndexShow();

        if (curIndex == data.pageid)
        {
            RefreshUI();
        }
    }
    private void UpdatePageIndexShow()
    {
        // Shows the page as 1-based, alongside the total page count.
        _pageLabel.text = string.Format(UEGlobal.GetString("RANK_PAGE_INDEX"), (curIndex + 1).ToString(), MAX_PAGE_COUNT.ToString());
    }
    protected void RefreshUI()
    {
        RefreshPageBtn();

        if (_scrollView != null && _data.ContainsKey(curIndex) && _data[curIndex] != null)
        {
            // An empty page shows the no-data notice but still re-inits the scroll view with zero
            // cells.
            if (_data[curIndex].items.Count == 0)
            {
                if (_noDataNotice != null)
                {
                    _noDataNotice.gameObject.SetActive(true);
                }
            }
            else if (_noDataNotice)
            {
                _noDataNotice.gameObject.SetActive(false);
            }

            _scrollView.Init(_data[curIndex].items.Count, OnCreateScrollCell, null);
            _scrollView.UpdateView(-1);

            if (_hostRank != null)
            {
                // A selfrank of 0 is shown as the localized no-rank text rather than as "0".
                if (_data[curIndex].selfrank == 0)
                {
                    _hostRank.text = UEGlobal.GetString("NO_RANK");
                }
                else
                {
                    _hostRank.text = _data[curIndex].selfrank.ToString();
                }
            }
        }
    }

    public void RefreshPageBtn()
    {
        // With one page both buttons are disabled. Otherwise the previous button is disabled on
        // the first page and the next button on the last page.
        if (MAX_PAGE_COUNT == 1)
        {
            _nextPageBtn.SetEnable(false, true);
            _lastPageBtn.SetEnable(false, true);
        }
        else if (curIndex == 0)
        {
            _lastPageBtn.SetEnable(false, true);
            _nextPageBtn.SetEnable(true, true);
        }
        else if (curIndex + 1 == MAX_PAGE_COUNT)
        {
            _lastPageBtn.SetEnable(true, true);
            _nextPageBtn.SetEnable(false, true);
        }
        else
        {
            _lastPageBtn.SetEnable(true, true);
            _nextPageBtn.SetEnable(true, true);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _data = null;
    }
}
