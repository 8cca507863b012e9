/// <summary>
/// Ranking page: HundredTower (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankHundredTower : DlgRankingBase
{
}
