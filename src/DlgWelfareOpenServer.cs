//******************************
// Filename:    DlgWelfareOpenServer.cs
// Date:        2016/01/04
// Summary:     福利界面:今天开服吗
//******************************
public class DlgWelfareOpenServer : DlgWelfareSingleAward
{
    /// <summary>
    /// Wired in OnInit when set; its click asks for confirmation before any clear request is sent.
    /// </summary>
    public DlgButton ClearBtn;
    public override void OnInit()
    {
        base.OnInit();
        if(ClearBtn != null)
        {
            ClearBtn.SetOnClickCallback(ClearBtnOnClick);
        }
    }

    /// <summary>
    /// Does nothing when no activity is bound; otherwise it shows an OK/Cancel box.
    /// </summary>
    private void ClearBtnOnClick()
    {
        if(mActivity != null)
        {
            // 弹出提示框
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("WELFARE_OEPN_SERVER_CLEAR"), string.Empty,
                (whickBtn, info1, info22, info3) =>
                {
                    // Only OK sends the clear command to the server; Cancel sends nothing.
                    if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
                    {
                        UEC2SCmd.ClearOpenServerActivity();
                    }
                });
        }
    }
}
