/// <summary>Item quality colours in rising order.</summary>
public enum ITEM_QUALITY
{
    IQ_WHITE = 0,
    IQ_GREEN = 1,
    IQ_BLUE = 2,
    IQ_PURPLE = 3,
    IQ_ORANGE = 4,
    IQ_RED = 5,
    IQ_PINK = 6,
}
