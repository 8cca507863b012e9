//******************************
// Filename:    DlgWelfareNotice1.cs
// Date:        2015/9/28
// Summary:     福利界面NoticeWelfare1
//******************************

public class DlgWelfareNotice1 : DlgWelfareBase
{
}
