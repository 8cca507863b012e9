/// <summary>
/// Ranking page: Flower (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankFlower : DlgRankingBase
{
}
