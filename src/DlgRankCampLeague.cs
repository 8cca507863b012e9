/// <summary>
/// Ranking page: CampLeague (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankCampLeague : DlgRankingBase
{
}
