/// <summary>
/// Ranking page: Playerlevel (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankPlayerlevel : DlgRankingBase
{
}
