// 开服基金购买界面
public class DlgWelfareOpenSvrFundBuy : DlgWelfareCashBuy
{

}
