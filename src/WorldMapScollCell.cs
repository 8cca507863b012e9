/// <summary>Component indexes of a world map list cell.</summary>
public class WorldMapScollCell
{
    /// <summary>Components of the cell.</summary>
    public enum Items
    {
        Name = 0,
        Ico = 1,
    }
}
