/// <summary>
/// Ranking page: WingFightPoint (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankWingFightPoint : DlgRankingBase
{
}
