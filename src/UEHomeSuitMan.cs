/// <summary>Furniture suits of the house (sets of pieces); nothing is asked of it yet but its tick.</summary>
public class UEHomeSuitMan
{
    public bool Init()
    {
        return true;
    }

    public void Tick(uint delTime)
    {
    }
}
