/// <summary>
/// A scroll view of folding cells.
/// </summary>
public class DlgFoldingScrollView : DlgScrollView
{
    protected override System.Type GetCellType()
    {
        return typeof(DlgFoldingScrollCell);
    }
}
