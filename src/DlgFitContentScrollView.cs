/// <summary>
/// A scroll view around content of its own size (one fitted cell).
/// </summary>
public class DlgFitContentScrollView : DlgScrollView
{
    /// <summary>
    /// True when the content fits in the view, so nothing scrolls.
    /// </summary>
    public bool IsFitContent()
    {
        return GetMaxOffset() <= 0f;
    }
}
