using System;
using System.Collections.Generic;

/// <summary>
/// The GM console's commands (ConsoleCommand), by name. A typed line "name arg ..." runs the
/// handler of a handler command, or sends an id command to the game server as a debug command
/// (UEDebugCmdSend) with its integer arguments.
/// </summary>
public class UEDebugCmd
{
    /// <summary>Handler of a console command: its arguments; true when handled.</summary>
    public delegate bool ConsoleCmdHandler(string[] args);

    private static UEDebugCmd msInstance;
    private readonly Dictionary<string, ConsoleCommand> mCmds = new Dictionary<string, ConsoleCommand>(StringComparer.OrdinalIgnoreCase);

    public static UEDebugCmd Get()
    {
        if (msInstance == null)
        {
            msInstance = new UEDebugCmd();
        }
        return msInstance;
    }

    public UEDebugCmd()
    {
        RegisterCommand(new ConsoleCommand("gm", "gm id [arg ...]: the debug command id with integer arguments, to the game server", OnGMCmd));
    }

    public void RegisterCommand(ConsoleCommand cmd)
    {
        mCmds[cmd.cmdName] = cmd;
    }

    public ConsoleCommand FindCommand(string name)
    {
        ConsoleCommand cmd;
        return name != null && mCmds.TryGetValue(name, out cmd) ? cmd : null;
    }

    /// <summary>
    /// Runs one console line; false for an empty line, an unknown name, a wrong argument count
    /// or an argument that is no integer.
    /// </summary>
    public bool Execute(string line)
    {
        string[] words = (line ?? string.Empty).Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return false;
        }
        ConsoleCommand cmd = FindCommand(words[0]);
        if (cmd == null)
        {
            return false;
        }
        string[] args = new string[words.Length - 1];
        Array.Copy(words, 1, args, 0, args.Length);
        if (cmd.handler != null)
        {
            return cmd.handler(args);
        }
        return args.Length == cmd.argNum && SendDebugCmd(cmd.idCmd, args);
    }

    private static bool OnGMCmd(string[] args)
    {
        int id;
        if (args.Length == 0 || !int.TryParse(args[0], out id))
        {
            return false;
        }
        string[] rest = new string[args.Length - 1];
        Array.Copy(args, 1, rest, 0, rest.Length);
        return SendDebugCmd(id, rest);
    }

    private static bool SendDebugCmd(int id, string[] args)
    {
        int[] values = new int[args.Length];
        for (int i = 0; i < args.Length; i++)
        {
            if (!int.TryParse(args[i], out values[i]))
            {
                return false;
            }
        }
        UEC2SCmd.DebugCmd((ushort)id, values);
        return true;
    }
}
