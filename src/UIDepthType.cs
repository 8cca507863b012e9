/// <summary>
/// Depth bands of the dialogs' UIPanels: each band starts at its value and ends below the next
/// one; Default is 0, the bands above it are the top layers.
/// </summary>
public enum UIDepthType
{
    BottomLast = -5000,
    Bottom3 = -4000,
    Bottom2 = -3000,
    Bottom1 = -2000,
    Bottom = -1000,
    Default = 0,
    Top = 1000,
    Top1 = 2000,
    Top2 = 3000,
    Top3 = 4000,
    Toppest = 5000,
}
