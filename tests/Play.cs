using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;

// GameData and the scripts' instances are static: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game through the start, as a new run of the program on a progress file.</summary>
static class Play
{
    public static StringWriter Output;

    public static string NewPrefs(string saved = "")
    {
        string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "playerprefs.txt");
        File.WriteAllText(path, saved);
        return path;
    }

    /// <summary>The engine and the scripts' statics as a new process has them, then the start.</summary>
    public static void Launch(string prefs)
    {
        Engine.Reset();
        PlayerPrefs.path = prefs;
        GameData.LoadAllData();
        GameData.CurrentButtonSprite = null;
        MusicManager.Instance = null;
        SoundManager.Instance = null;
        Console.SetOut(Output = new StringWriter());
        Game.Start();
    }

    public static void Do(params string[] lines) => Array.ForEach(lines, Game.Do);

    public static T Get<T>(string name) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().First(component => component.name == name);

    public static string Text(string name) => Get<TMP_Text>(name).text;

    public static string[] Saved(string prefs) => File.ReadAllLines(prefs);
}
