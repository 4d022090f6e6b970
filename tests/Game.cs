using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the example starts it, on a fresh save, driven by the commands a user types.
/// </summary>
public sealed class Game : IDisposable
{
    readonly string save = Path.GetTempFileName();
    public readonly StringWriter Screen = new StringWriter();
    public readonly StringWriter Log = new StringWriter();
    public readonly Host Host;

    public Game()
    {
        Host = new Host(Screen, Log, save);
        UnityEngine.Random.InitState(1);
        Social.Reported.Clear();
    }

    // A save seeded by the menu, with these values on top, opened at the given scene.
    public static Game At(string scene, params (string key, int value)[] prefs)
    {
        var game = new Game();
        Engine.Start("Menu");
        game.Frames(1);
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Engine.Start(scene);
        return game;
    }

    // Runs the commands and returns what they printed.
    public string Do(params string[] commands)
    {
        int from = Screen.GetStringBuilder().Length;
        foreach (string command in commands) Host.Execute(command);
        return Screen.ToString().Substring(from);
    }

    public void Frames(int n) => Do("frames " + n);

    // Runs frames until the condition holds, at most max of them.
    public bool Until(Func<bool> condition, int max = 600)
    {
        for (int i = 0; i < max; i++)
        {
            if (condition()) return true;
            Engine.Frame();
        }
        return condition();
    }

    public string Scene => SceneManager.GetActiveScene().name;
    public static int Pref(string key) => PlayerPrefs.GetInt(key);
    public static GameObject Find(string name) => GameObject.Find(name);
    public static string Text(string name) => Find(name).GetComponent<Text>().text;
    public static GameObject Ball => GameObject.FindGameObjectWithTag("Player");
    public static T Live<T>() where T : Component => Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    // A tap at a world point, through the main camera.
    public string TapWorld(float x, float y)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
        return Do(FormattableString.Invariant($"tap {p.x} {p.y}"));
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(save);
    }
}
