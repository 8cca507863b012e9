/// <summary>
/// Welfare2 V4界面
/// </summary>
public class DlgWelfareMultiAwardDaily : DlgWelfareMultiAward
{

}
