/// <summary>
/// Roots of the resource paths. Resource paths name their folders with '&' between them.
/// </summary>
public class UEResPath
{
    public const string Directory_Splitter = "&";
    public const string Effect_Root_Path = "Effect" + Directory_Splitter;
    public const string Interface_Root_Path = "Interface" + Directory_Splitter;
    public const string Model_Root_Path = "Model" + Directory_Splitter;
    public const string Texture_Root_Path = "Texture" + Directory_Splitter;
}
