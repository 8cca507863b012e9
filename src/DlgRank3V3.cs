/// <summary>
/// Ranking page: 3V3 (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRank3V3 : DlgRankPage
{
}
