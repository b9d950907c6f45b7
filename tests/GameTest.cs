using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine stand-in's state is static: each test starts from a clean engine.
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        ADManager.lastAd = null;
        TimeController.parktest = TimeController.isTimeOver = false;
        GameManager.env = false;
    }

    protected static void Seconds(float seconds) => Engine.Step((int)(seconds * 60));

    protected static T Make<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        var made = new GameObject(name) { tag = tag };
        return made.AddComponent<T>();
    }
}
