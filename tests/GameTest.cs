using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new run of the game from its start, on empty PlayerPrefs; the run ends as closing the player ends it.
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Game.Start();
    }

    public void Dispose()
    {
        Application.Quit();
    }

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
}
