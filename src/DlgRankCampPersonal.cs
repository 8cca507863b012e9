/// <summary>
/// Ranking page: CampPersonal (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankCampPersonal : DlgRankPage
{
}
