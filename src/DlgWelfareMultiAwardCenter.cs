// Welfare5 官方活动
public class DlgWelfareMultiAwardCenter : DlgWelfareMultiAward
{

}
