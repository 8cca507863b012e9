/// <summary>
/// Ranking page: PlayerFightPoint (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankPlayerFightPoint : DlgRankPage
{
}
