/// <summary>
/// Ranking page: Flower (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankFlower : DlgRankPage
{
}
