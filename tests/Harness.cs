using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as a new run of the program would, with its own prefs file, and runs
/// the start's commands against it.</summary>
public sealed class Play
{
    static readonly List<(FieldInfo field, object value)> statics = typeof(GameManager).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.IsGenericTypeDefinition)
        .Select(f => (f, f.GetValue(null))).ToList();

    public readonly List<string> Out = new List<string>();
    public readonly string PrefsFile = Path.GetTempFileName();
    readonly Runner runner;

    /// <summary>prefs: the prefs file's lines, e.g. "firstTime=11" to skip the tutorial.</summary>
    public Play(params string[] prefs)
    {
        File.WriteAllLines(PrefsFile, prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsFile);
        foreach (var (field, value) in statics) field.SetValue(null, value);
        runner = new Runner(Out.Add);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        int from = Out.Count;
        foreach (var c in commands) runner.Run(c);
        return string.Join("\n", Out.Skip(from));
    }

    /// <summary>Waits a tenth of a second at a time until the condition holds (at most a minute).</summary>
    public string Until(Func<bool> condition)
    {
        int from = Out.Count;
        for (int i = 0; i < 600 && !condition(); i++) runner.Run("wait 0.1");
        Assert.True(condition());
        return string.Join("\n", Out.Skip(from));
    }

    public static Transform P => Engine.Find("player").transform;

    public string Screen => Out.Last(l => l.StartsWith("screen:"));

    public static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();

    public static PlayerController Player => Get<PlayerController>("player");

    public int Pref(string key) => PlayerPrefs.GetInt(key);

    /// <summary>A later launch, run started and the tutorial skipped.</summary>
    public static Play Running(params string[] prefs)
    {
        var play = new Play(new[] { "firstTime=11" }.Concat(prefs).ToArray());
        play.Do("wait 2", "tap play", "wait 6.5");
        return play;
    }
}
