/// <summary>
/// Ranking page: ServentFightPoint (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankServentFightPoint : DlgRankPage
{
}
