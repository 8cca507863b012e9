/// <summary>
/// Ranking page: HorcruxFightPoint (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankHorcruxFightPoint : DlgRankPage
{
}
