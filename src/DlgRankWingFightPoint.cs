/// <summary>
/// Ranking page: WingFightPoint (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankWingFightPoint : DlgRankPage
{
}
