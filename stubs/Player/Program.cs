// Stand-in for the Unity player (the host program): it starts the game as the engine would.
using System;
using System.Linq;

public static class Program
{
    public static int Main(string[] args)
    {
        Type start = System.Reflection.Assembly.Load("Game").GetTypes().FirstOrDefault(t => t.Name == "UEMainFrame");
        if (start == null)
        {
            Console.Error.WriteLine("Player: the start class UEMainFrame is missing from the game; nothing to start.");
            return 1;
        }
        throw new NotImplementedException("Player frame loop");
    }
}
