/// <summary>
/// A grid that lays out again whenever its content changes (set repositionNow).
/// </summary>
public class DlgGridFitContent : DlgGrid
{
}
