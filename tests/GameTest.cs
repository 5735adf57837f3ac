using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new game as the start does, then plays it with the start's commands.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Random.InitState(7);
        Host.Start();
    }

    protected static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    /// <summary>
    /// The active object at that path, or null.
    /// </summary>
    protected static GameObject Find(string path)
    {
        return GameObject.Find(path);
    }

    protected static T Part<T>(string path)
    {
        return Find(path).GetComponent<T>();
    }

    protected static bool Shown(CanvasType panel)
    {
        return Find("Canvas/" + panel) != null;
    }

    protected static PlayerInventory Inventory => Part<PlayerInventory>("Player");

    protected static Quest QuestOf(string id)
    {
        return Part<PlayerQuestsManager>("Player").questsList.questsList.Find(x => x.id == id);
    }
}
