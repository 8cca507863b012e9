/// <summary>
/// Ranking page: CampLeague (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankCampLeague : DlgRankPage
{
}
