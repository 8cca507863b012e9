/// <summary>General-limit ids that hide a function (UEGlobal.IsLimited).</summary>
public static class HideFlag
{
    public const int AUCTION = 1;
}
