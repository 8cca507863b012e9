/// <summary>
/// 界面tween的ID和DialogID不能重复
/// </summary>
public class UIDefaultTweenID
{
    /// <summary>
    /// Tween IDs here are zero or negative, which keeps them apart from dialog IDs.
    /// </summary>
    public const int PANEL = 0; //panel缩放动画ID
    public const int BASE_VIEW = -1;    //通用底板tween动画ID
    public const int FOLDING_VIEW = -2; //折叠动画tweenID
}
