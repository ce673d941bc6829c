using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds the scene of play/ afresh, with the game's static state and saved
/// values reset, and reads what the game prints.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Application.persistentDataPath = dataPath;
        Console.SetOut(output);
        Restart();
    }

    // The game's static fields as a new process starts with them.
    static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

    static GameTest()
    {
        foreach (Type type in typeof(GameManager).Assembly.GetTypes())
            if (!type.IsGenericTypeDefinition)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
    }

    /// <summary>Loads the game again as a new process would, keeping the saved values.</summary>
    protected void Restart()
    {
        foreach (var pair in initial) pair.Key.SetValue(null, pair.Value);
        Scene.Load();
    }

    /// <summary>Runs input commands as the start reads them.</summary>
    protected void Play(params string[] lines)
    {
        foreach (string line in lines) Script.Execute(line);
    }

    protected string Screen { get { return Script.Show(); } }

    /// <summary>What the game printed since the last call.</summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static T Find<T>(string name) where T : Component
    {
        foreach (T c in UnityEngine.Object.FindObjectsOfType<T>())
            if (c.name == name) return c;
        return null;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.True(Player.errorCount == 0, output.ToString());
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}
