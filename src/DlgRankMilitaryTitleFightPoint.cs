/// <summary>
/// Ranking page: MilitaryTitleFightPoint (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankMilitaryTitleFightPoint : DlgRankPage
{
}
