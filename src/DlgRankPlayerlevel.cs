/// <summary>
/// Ranking page: Playerlevel (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankPlayerlevel : DlgRankPage
{
}
