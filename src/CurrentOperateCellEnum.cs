namespace UIDataStructure
{
    /// <summary>Component index of a level-unlock cell.</summary>
    public enum CurrentOperateCellEnum
    {
        NameImg = 0,
    }
}
