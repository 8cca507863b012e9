/// <summary>
/// Ranking page: Badmen (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankBadmen : DlgRankPage
{
}
