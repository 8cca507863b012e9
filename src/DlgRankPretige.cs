/// <summary>
/// Ranking page: Pretige (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankPretige : DlgRankPage
{
}
