/// <summary>
/// Holds one console command's name and description plus either a handler delegate or an id and
/// argument count; each constructor fills only its own set, leaving the other fields null or zero.
/// </summary>
public class ConsoleCommand
{
    public string cmdName;
    public string description;
    public int idCmd;
    public int argNum;
    public UEDebugCmd.ConsoleCmdHandler handler;

    public ConsoleCommand(string cmd, string desc, UEDebugCmd.ConsoleCmdHandler hand)
    {
        this.cmdName = cmd;
        this.description = desc;
        this.handler = hand;
    }

    public ConsoleCommand(string cmd, string desc, int id, int argnum)
    {
        this.cmdName = cmd;
        this.description = desc;
        this.idCmd = id;
        this.argNum = argnum;
    }
}
