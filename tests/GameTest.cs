using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new run of the game from its start, on empty PlayerPrefs; the run ends as closing the player ends it.
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        // Cleared before Start, so nothing an earlier test saved reaches what the run reads as it
        // starts.
        PlayerPrefs.DeleteAll();
        Game.Start();
    }

    public void Dispose()
    {
        Application.Quit();
    }

    protected static GameRunCtrl Ctrl => GameRunCtrl.GetSingle();
    protected static DW_BoatController Boat => DW_BoatController.GetSingle();

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Game.Run(line);
        }
    }

    protected static T Find<T>(string name) where T : Component
    {
        return Game.Find(name).GetComponent<T>();
    }

    protected static string Text(string name)
    {
        return Find<Text>(name).text;
    }

    // On screen: active and not scaled away.
    protected static bool Shown(string name)
    {
        GameObject go = Game.Find(name);
        // A missing object counts as not shown.
        return go != null && go.activeInHierarchy && go.transform.lossyScale.x > 0;
    }

    // What the game printed while the commands ran.
    protected static string Output(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Run(lines);
        }
        finally
        {
            // Restored in finally, so a command that throws doesn't leave later output going into
            // the discarded writer.
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
