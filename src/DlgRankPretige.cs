/// <summary>
/// Ranking page: Pretige (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankPretige : DlgRankingBase
{
}
