using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine's state is global: each test starts from a reset engine, building a new scene.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        SelectionManager.SELECTED_TRAIN = 0;
        PlayerPositionManager.currentLevel = 0;
        SocailManager.SOUND = 1;
    }

    protected static T Add<T>(string name) where T : Component => TrainLevel.Add<T>(new GameObject(name));

    /// <summary>What the game logs while the action runs.</summary>
    protected static string Log(Action action)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }
}
