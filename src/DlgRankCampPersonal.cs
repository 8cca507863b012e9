/// <summary>
/// Ranking page: CampPersonal (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankCampPersonal : DlgRankingBase
{
}
