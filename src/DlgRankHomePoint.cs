/*
 * Ranking page for home points. It requests each page with an offset request id and fills every
 * row from the cached page at curIndex, with an absolute rank and alternating backgrounds.
 */
using UnityEngine;
using GNET;
using GNET.Rpcdata;

public class DlgRankHomePoint : DlgRankingBase
{
    protected override void RequestPageData(int pageIndex)
    {
        base.RequestPageData(pageIndex);
        // Requested for the host player's id under REQUEST_ID + 2000.
        UEC2SDlv.RequestRankList(UEGlobal.GetHostPlayerID(), REQUEST_ID + 2000, pageIndex);
    }

    protected override void OnCreateScrollCell(DlgGridCell item, int index)
    {
        if (!_data.ContainsKey(curIndex) || _data[curIndex] == null)
            return;

        DlgRankHomePointCell cell = item.GetComponent<DlgRankHomePointCell>();
        if (cell != null)
        {
            // rank = pageid * PAGE_CELL_COUNT + index + 1. With 10 cells per page, page 2 and
            // index 3 give rank 24.
            cell.Init(_data[curIndex].items[index] as TopItem, (int)_data[curIndex].pageid * DlgRankingBase.PAGE_CELL_COUNT + index + 1);

            //正
            if (index % 2 == 0)
            {
                if (cell.Back1 != null)
                    cell.Back1.SetActive(true);
                if (cell.Back2 != null)
                    cell.Back2.SetActive(false);
            }
            else
            {
                //反
                if (cell.Back1 != null)
                    cell.Back1.SetActive(false);
                if (cell.Back2 != null)
                    cell.Back2.SetActive(true);
            }
        }
    }
}
