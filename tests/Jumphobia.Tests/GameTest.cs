// The test plays the host: it builds the objects a scene holds (Scenes, as the example host does),
// sets their public fields and runs the stand-in's frames. Every test starts from a fresh game:
// no objects, Globals as at start-up, PlayerPrefs in a new temporary folder.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Each test instance gets its own PlayerPrefs folder, removed again in Dispose.
    /// </summary>
    protected readonly string data = Path.Combine(Path.GetTempPath(), "jumphobia-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Host.Quiet = true;
        Host.SceneLoaded = Scenes.Load;
        // Set before Restart, so the PlayerPrefs it reads come from this test's folder.
        Application.persistentDataPath = data;
        Restart();
    }

    /// <summary>A restart of the game: objects and Globals gone, PlayerPrefs read again from its file.</summary>
    protected static void Restart()
    {
        Host.Reset();
        foreach (FieldInfo f in Fields)
        {
            object v = start[f];
            // Arrays are copied so writes into one test's array never reach the snapshot; a
            // UnityScript Array always starts empty.
            f.SetValue(null, v is System.Array a ? a.Clone() : v is UnityScript.Lang.Array ? new UnityScript.Lang.Array() : v);
        }
    }

    static readonly FieldInfo[] Fields = typeof(Globals).GetFields(BindingFlags.Static | BindingFlags.Public);
    /// <summary>
    /// Taken once per run; every Restart goes back to these values.
    /// </summary>
    static readonly System.Collections.Generic.Dictionary<FieldInfo, object> start =
        System.Linq.Enumerable.ToDictionary(Fields, f => f, f => f.GetValue(null) is System.Array a ? a.Clone() : f.GetValue(null));

    protected static void Build(Action create) => Host.Build(create);

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>The text of the DynamicText on an object.</summary>
    protected static string Text(string name) => Find<DynamicText>(name).GetText();

    public void Dispose()
    {
        Host.Reset();
        // DirectoryNotFoundException is an IOException, so a folder that was never made or is
        // still held does not fail the test.
        try { Directory.Delete(data, true); } catch (IOException) { }
    }
}
