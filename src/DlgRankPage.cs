using GNET.Rpcdata;

/// <summary>
/// A plain ranking page: each page of its list is asked for with the request id its Init got (the
/// server answers with the list's RANK_LIST_ID, which UEPrtclMisc hands to the page), and each row
/// is a DlgRankCell with its rank across pages, backgrounds alternating as on the home ranking.
/// </summary>
public class DlgRankPage : DlgRankingBase
{
    protected override void RequestPageData(int pageIndex)
    {
        base.RequestPageData(pageIndex);
        UEC2SDlv.RequestRankList(UEGlobal.GetHostPlayerID(), REQUEST_ID, pageIndex);
    }

    protected override void OnCreateScrollCell(DlgGridCell item, int index)
    {
        if (!_data.ContainsKey(curIndex) || _data[curIndex] == null || index >= _data[curIndex].items.Count)
            return;

        DlgRankCell cell = item.GetComponent<DlgRankCell>();
        if (cell != null)
        {
            cell.Init(_data[curIndex].items[index] as TopItem, _data[curIndex].pageid * PAGE_CELL_COUNT + index + 1);
            if (cell.Back1 != null)
                cell.Back1.SetActive(index % 2 == 0);
            if (cell.Back2 != null)
                cell.Back2.SetActive(index % 2 != 0);
        }
    }
}
