/// <summary>
/// Ranking page: 3V3 (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRank3V3 : DlgRankingBase
{
}
