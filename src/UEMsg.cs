/// <summary>A message to a manager: its id and two parameters.</summary>
public class UEMsg
{
    public int id;
    public int param1;
    public int param2;
}
