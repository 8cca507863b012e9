/// <summary>
/// Ranking page: Achievement (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankAchievement : DlgRankingBase
{
}
