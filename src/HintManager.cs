/// <summary>Kinds of guide hints.</summary>
public class HintManager
{
    /// <summary>What a moving guide asks for.</summary>
    public enum HintItemType
    {
        MOVE = 0,
        ATTACK = 1,
    }
}
