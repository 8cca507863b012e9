/// <summary>
/// Ranking page: HorcruxFightPoint (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankHorcruxFightPoint : DlgRankingBase
{
}
