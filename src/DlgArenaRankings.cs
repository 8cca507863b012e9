/// <summary>
/// Ranking page: the arena ladder (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgArenaRankings : DlgRankingBase
{
}
