/// <summary>
/// Ranking page: Achievement (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankAchievement : DlgRankPage
{
}
