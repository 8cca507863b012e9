/// <summary>
/// The dialog manager as the game's managers see it; UIManager is the one implementation.
/// </summary>
public abstract class UEUIMan
{
    public abstract T GetDialog<T>() where T : DlgChild;

    public abstract T OpenDialog<T>(bool bClearHistory = true) where T : DlgPanel;
}
