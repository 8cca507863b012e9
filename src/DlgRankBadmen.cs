/// <summary>
/// Ranking page: Badmen (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankBadmen : DlgRankingBase
{
}
