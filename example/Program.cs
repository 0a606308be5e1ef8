// The start: plays the engine's host part on a console. See README.md for the commands.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host host = new Host(Console.Out);
        host.Run("load " + (args.Length > 0 ? args[0] : "MainMenu"));
        string line;
        while ((line = Console.ReadLine()) != null && host.Run(line))
        {
        }
    }
}
