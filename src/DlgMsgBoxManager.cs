/// <summary>
/// Common-stage dialog registered beside DlgMsgBox; the boxes themselves are queued by UEMsgBoxMan.
/// </summary>
public class DlgMsgBoxManager : DlgPanel
{
}
