using System;
using System.IO;

/// <summary>
/// Starts the game at its first scene and plays the commands read from standard input, one a line,
/// until the input ends. Player preferences are kept in a file beside the program.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Commands.Start(Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
    }
}
