/// <summary>
/// Ranking page: League (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankLeague : DlgRankingBase
{
}
