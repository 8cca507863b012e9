/// <summary>
/// Welfare panel that adds no members of its own to DlgWelfareBase.
/// </summary>
public class DlgWelfareNotice5 : DlgWelfareBase
{
}
