/// <summary>
/// Ranking page: OccupationLevel (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankOccupationLevel : DlgRankPage
{
}
