/// <summary>
/// Ranking page: the arena ladder (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgArenaRankings : DlgRankPage
{
}
