/// <summary>
/// Quit confirmation dialog: OK exits the game through UEGlobal.ExitGame, and Cancel just closes
/// the dialog; either button may be left unassigned.
/// </summary>
public class DlgQuitGame : DlgPanel
{
    public DlgButton BtnOK;
    public DlgButton BtnCancel;

    public override void OnInit()
    {
        base.OnInit();
        if (BtnOK != null)
        {
            BtnOK.SetOnClickCallback(OnClickOK);
        }
        if (BtnCancel != null)
        {
            BtnCancel.SetOnClickCallback(OnClickCancel);
        }
    }

    void OnClickOK()
    {
        UEGlobal.ExitGame();
    }

    void OnClickCancel()
    {
        Close();
    }
}
