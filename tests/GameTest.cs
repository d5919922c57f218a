using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example afresh in the menu scene, with its own saved data (the last test's
/// scene is closed first, so that what it saves on closing stays in its own folder).</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        EngineLoop.Shutdown();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        ControlScript.pressedRetry = false;
        MenuPause.isLoading = false;
        Program.Start();
    }

    /// <summary>Types the commands into the example; answers with the last status line.</summary>
    protected static string Do(params string[] commands)
    {
        string answer = null;
        foreach (string command in commands) answer = Program.Run(command);
        return answer;
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static Transform Player => GameObject.Find("Player").transform;
    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f) =>
        Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);
}
