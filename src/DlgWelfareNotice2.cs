//******************************
// Filename:    DlgWelfareNotice2.cs
// Date:        2015/9/28
// Summary:     福利界面NoticeWelfare2
//******************************
public class DlgWelfareNotice2 : DlgWelfareBase
{
}
