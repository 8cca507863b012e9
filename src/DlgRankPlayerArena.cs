/// <summary>
/// Ranking page: PlayerArena (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankPlayerArena : DlgRankPage
{
}
