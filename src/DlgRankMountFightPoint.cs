/// <summary>
/// Ranking page: MountFightPoint (paging, requests and rows come from DlgRankingBase).
/// </summary>
public class DlgRankMountFightPoint : DlgRankingBase
{
}
