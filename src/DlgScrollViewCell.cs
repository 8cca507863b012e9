/// <summary>
/// A plain scroll cell; its components are reached by ComponentIndex.
/// </summary>
public class DlgScrollViewCell : DlgScrollCell
{
    public enum ComponentIndex
    {
        Label = 0,
    }
}
