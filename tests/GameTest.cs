using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, with player preferences in memory, and plays commands.
/// </summary>
public abstract class GameTest
{
    // From "click Start" on Level 1 to the boss's last shot: the dialog tapped through, every gate
    // passed, the shootable block shot twice, the boss shot five times.
    protected const string Level1ToLastShot = "wait 6\ntap\nwait 0.5\ntap\nwait 1\ntap\nwait 4.5\nup\nwait 2\nright\nwait 2\nup\nwait 2\nleft\nwait 2\n"
        + "down\ndown\nright\nwait 6\ntap\nwait 0.3\ntap\nwait 9\ntap\nwait 0.3\ntap\nwait 0.3\ntap\nwait 0.3\ntap\nwait 0.3\ntap";
    // From "click Start" on Level 2, which has no dialog and a 6 s limit, to its complete screen.
    protected const string Level2Win = "wait 5\nup\nwait 1\nhold\nwait 1.4\nrelease\ndown\nright\nwait 18";

    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Commands.Start(null);
    }

    /// <summary>Runs the commands, one a line, and returns what the game printed meanwhile.</summary>
    protected string Play(string commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string line in commands.Split('\n')) Commands.Run(line);
        return output.ToString().Substring(from);
    }

    /// <summary>From the splash screen to level select entry N (the list runs from the last unlocked level to the first) and Start.</summary>
    protected string StartLevel(int entry)
    {
        return Play("wait 6\nclick Play\nwait 1\nclick LevelSelect\nwait 1\nselect " + entry + "\nclick Start");
    }

    protected static void Completed(params string[] levelNames)
    {
        foreach (string name in levelNames) PlayerPrefs.SetInt(name + "Complete", 1);
    }

    /// <summary>Loads a level by file name, as GameManager does for GameEnd.</summary>
    protected void LoadByName(string fileName)
    {
        Play("wait 6");
        GameManager.Instance.loadLevelByName(fileName);
        Play("wait 0.6");
    }

    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static Transform Player { get { return PlayerController.Instance.transform; } }

    protected static bool Shown(string name) { return GameObject.Find(name) != null; }
}
