/// <summary>
/// Shows notices through the tip dialog.
/// </summary>
public class UETipMan
{
    /// <summary>
    /// Created on the first read of Instance, then reused.
    /// </summary>
    private static UETipMan msInstance;

    public static UETipMan Instance
    {
        get
        {
            if (msInstance == null)
            {
                msInstance = new UETipMan();
            }
            return msInstance;
        }
    }

    /// <summary>
    /// Opens the tip dialog with false for bClearHistory and passes the message on; if the dialog
    /// cannot be opened, the notice is dropped.
    /// </summary>
    public void ShowNotify(string msg, DlgTipMan.MessageType type, bool showImmediately)
    {
        DlgTipMan dlg = UIManager.Instance.OpenDialog<DlgTipMan>(false);
        if (dlg != null)
        {
            dlg.ShowNotify(msg, type, showImmediately);
        }
    }
}
