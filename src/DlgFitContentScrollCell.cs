/// <summary>
/// The cell of a DlgFitContentScrollView.
/// </summary>
public class DlgFitContentScrollCell : DlgGridCell
{
}
