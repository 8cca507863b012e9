/// <summary>
/// A help panel with no behaviour beyond DlgPanel's; its constructor is empty.
/// </summary>
public class DlgMeritouriousHelp : DlgPanel
{
    public DlgMeritouriousHelp( )
    {
        
    }
}
