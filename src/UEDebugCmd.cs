/// <summary>Debug console commands.</summary>
public class UEDebugCmd
{
    /// <summary>Handler of a console command: its arguments; true when handled.</summary>
    public delegate bool ConsoleCmdHandler(string[] args);
}
