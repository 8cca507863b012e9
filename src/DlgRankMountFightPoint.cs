/// <summary>
/// Ranking page: MountFightPoint (paging from DlgRankingBase; requests and rows from DlgRankPage).
/// </summary>
public class DlgRankMountFightPoint : DlgRankPage
{
}
