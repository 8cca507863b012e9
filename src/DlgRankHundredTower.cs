/// <summary>
/// Ranking page: HundredTower (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankHundredTower : DlgRankPage
{
}
