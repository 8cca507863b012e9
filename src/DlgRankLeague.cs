/// <summary>
/// Ranking page: League (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankLeague : DlgRankPage
{
}
