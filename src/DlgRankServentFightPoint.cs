/// <summary>
/// Ranking page: ServentFightPoint (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankServentFightPoint : DlgRankingBase
{
}
