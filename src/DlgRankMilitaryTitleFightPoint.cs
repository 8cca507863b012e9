/// <summary>
/// Ranking page: MilitaryTitleFightPoint (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankMilitaryTitleFightPoint : DlgRankingBase
{
}
