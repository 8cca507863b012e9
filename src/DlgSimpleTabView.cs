/// <summary>
/// Tabs laid out by hand in the prefab (the cells of a DlgSimpleGridView).
/// </summary>
public class DlgSimpleTabView : DlgSimpleGridView
{
    public enum Tab_Type
    {
        Tab_1 = 0,
        Tab_2 = 1,
        Tab_3 = 2,
        Tab_4 = 3,
        Tab_5 = 4,
    }

    /// <summary>
    /// Only a select callback: the tabs need no per-cell setup.
    /// </summary>
    public void Init(DlgGridViewBase.DelegateCellEvent selectCellCallback)
    {
        base.Init(null, selectCellCallback);
    }
}
