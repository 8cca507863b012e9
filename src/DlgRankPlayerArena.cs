/// <summary>
/// Ranking page: PlayerArena (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankPlayerArena : DlgRankingBase
{
}
