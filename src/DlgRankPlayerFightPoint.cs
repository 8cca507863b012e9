/// <summary>
/// Ranking page: PlayerFightPoint (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankPlayerFightPoint : DlgRankingBase
{
}
