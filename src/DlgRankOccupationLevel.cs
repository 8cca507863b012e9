/// <summary>
/// Ranking page: OccupationLevel (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankOccupationLevel : DlgRankingBase
{
}
