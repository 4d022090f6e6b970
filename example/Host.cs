/*
 * Drives the game from text commands. The constructor resets the Engine, points its log and the
 * save at the given writer and file, registers the scenes and starts at Logo. Execute then turns
 * each line into an input followed by one Engine.Frame, or into a report. Show and Click see only
 * what Visible returns: active objects that lie on the screen with an enabled component of the
 * asked type. After every command, errors that Engine counted since the previous command are
 * reported once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stands for the phone: typed commands become taps, button presses and keys, and `show` prints
/// what the screen shows (texts, buttons, pictures, the ball). Each scene change is printed.
/// </summary>
public class Host
{
    readonly TextWriter screen;
    /// <summary>
    /// Engine.Errors as it stood after the last command, so each report counts only the errors that
    /// are new since then.
    /// </summary>
    int errorsSeen;

    public Host(TextWriter screen, TextWriter log, string saveFile)
    {
        this.screen = screen;
        Engine.Reset();
        Engine.Log = log;
        PlayerPrefs.Open(saveFile);
        Scenes.Register();
        // The handler is attached before Start, so a scene load raised while starting Logo can be
        // printed too.
        Engine.SceneLoaded += name => screen.WriteLine("scene: " + name);
        Engine.Start("Logo");
    }

    public void Execute(string line)
    {
        // Runs of spaces produce no empty words, so a blank or all-space line returns at once.
        // Commands read their arguments by position, so tap needs two words after it.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "tap":
                Engine.Tap(Number(words[1]), Number(words[2]));
                Engine.Frame();
                break;
            case "click":
                // The remaining words are joined again, so a button text that contains spaces can
                // still be matched whole.
                Click(string.Join(" ", words.Skip(1)));
                Engine.Frame();
                break;
            case "key":
                // Key names match case-insensitively, so "key escape" gives KeyCode.Escape.
                Engine.Key(Enum.Parse<KeyCode>(words[1], true));
                Engine.Frame();
                break;
            case "frames":
                // Stops early once the game has asked to quit, so no frames run after
                // Application.Quit.
                for (int i = int.Parse(words[1]); i > 0 && !Engine.QuitRequested; i--) Engine.Frame();
                break;
            case "show":
                Show();
                break;
            case "prefs":
                // A key with a non-empty string value prints that string; otherwise it prints its
                // int value, and an absent key prints (none).
                foreach (string key in words.Skip(1))
                    screen.WriteLine($"{key} = {(!PlayerPrefs.HasKey(key) ? "(none)" : PlayerPrefs.GetString(key) != "" ? PlayerPrefs.GetString(key) : PlayerPrefs.GetInt(key).ToString())}");
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                screen.WriteLine("unknown command: " + words[0]);
                break;
        }
        if (Engine.Errors > errorsSeen) screen.WriteLine($"errors in the log: {Engine.Errors - errorsSeen}");
        errorsSeen = Engine.Errors;
    }

    /// <summary>
    /// Uses the invariant culture so "1.5" parses the same way whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // UI under a root Canvas is laid out in pixels around the screen's centre, for screens up to
    // 19.5:9 (the score sits at x 1025); the rest is in the world, seen through the main camera.
    const float CanvasHalfWidth = 1170;

    /// <summary>
    /// For UI, the offset from the root Canvas must be within 1170 horizontally and half the screen
    /// height vertically. World objects are projected through the main camera and must land inside
    /// 0..width and 0..height. With no main camera the point (-1, -1) is used, so every world
    /// object then counts as off screen.
    /// </summary>
    static bool OnScreen(GameObject go)
    {
        Transform root = Root(go.transform);
        if (root.GetComponent<Canvas>() != null)
        {
            Vector3 d = go.transform.position - root.position;
            return Mathf.Abs(d.x) <= CanvasHalfWidth && Mathf.Abs(d.y) <= Screen.height / 2f;
        }
        Vector3 p = Camera.main ? Camera.main.WorldToScreenPoint(go.transform.position) : new Vector3(-1, -1, 0);
        return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
    }

    /// <summary>
    /// Takes the first T on each active, on-screen object in Engine.Objects order. A Behaviour
    /// counts only while enabled; components that are not Behaviours are kept whatever their state.
    /// </summary>
    static List<T> Visible<T>() where T : Component =>
        Engine.Objects.Where(o => o.activeInHierarchy && OnScreen(o)).Select(o => o.GetComponent<T>())
            .Where(c => c != null && (!(c is Behaviour b) || b.enabled)).ToList();

    /// <summary>
    /// Follows parent links recursively up to the topmost transform.
    /// </summary>
    static Transform Root(Transform t) => t.parent == null ? t : Root(t.parent);

    /// <summary>
    /// Yields every descendant depth-first in child order. A child whose own active flag is off is
    /// skipped together with its whole subtree.
    /// </summary>
    static IEnumerable<GameObject> Below(GameObject go) =>
        Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject)
            .Where(c => c.activeSelf).SelectMany(c => new[] { c }.Concat(Below(c)));

    /// <summary>
    /// True when the object or any of its ancestors has a Button. Texts and pictures inside buttons
    /// are therefore listed on the button's line instead of on their own.
    /// </summary>
    static bool InButton(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.GetComponent<Button>() != null) return true;
        return false;
    }

    void Click(string name)
    {
        var buttons = Visible<Button>();
        // An exact object name wins over a match on any text below a button. Among several
        // matches, the first in Engine.Objects order is used.
        Button button = buttons.FirstOrDefault(b => b.name == name)
            ?? buttons.FirstOrDefault(b => Below(b.gameObject).Any(c => c.GetComponent<Text>()?.text == name));
        if (button == null) screen.WriteLine("no button " + name + " on the screen");
        else if (!button.interactable) screen.WriteLine(name + " is locked");
        else button.onClick.Invoke();
    }

    /// <summary>
    /// Appends "=name" only when the sprite's name differs from the object's, so a picture named
    /// after its own sprite prints plainly. Size prints the x scale only when it is not 1, for
    /// example " x0.50".
    /// </summary>
    static string Sprite(Image i) => i.sprite && i.sprite.name != i.name ? "=" + i.sprite.name : "";
    static string Size(Image i) => i.transform.localScale.x != 1 ? $" x{i.transform.localScale.x:F2}" : "";

    void Show()
    {
        screen.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // Texts with an empty string are left out, as are texts inside buttons, which appear on
        // their button's line.
        foreach (Text text in Visible<Text>().Where(t => t.text != "" && !InButton(t.gameObject)))
            screen.WriteLine($"  {text.name}: \"{text.text}\"");
        var buttons = Visible<Button>().Select(b =>
        {
            var parts = new List<string> { b.name };
            if (b.GetComponent<Image>()?.sprite is Sprite own) parts.Add("=" + own.name);
            foreach (GameObject c in Below(b.gameObject))
            {
                if (c.GetComponent<Text>() is Text t && t.text != "") parts.Add($"\"{t.text}\"");
                if (c.GetComponent<Image>() is Image i && i.sprite) parts.Add(c.name + Sprite(i) + Size(i));
            }
            if (!b.interactable) parts.Add("locked");
            return "[" + string.Join(" ", parts) + "]";
        }).ToList();
        // Six buttons per printed line, so twelve buttons give two lines.
        for (int i = 0; i < buttons.Count; i += 6)
            screen.WriteLine("  buttons: " + string.Join(" ", buttons.Skip(i).Take(6)));
        var pictures = Visible<Image>().Where(i => !InButton(i.gameObject)).Select(i =>
            i.name + Sprite(i) + Size(i) + (i.color.a < 1 ? $" alpha {i.color.a:F2}" : "")).ToList();
        if (pictures.Count > 0) screen.WriteLine("  pictures: " + string.Join(", ", pictures));
        // Drops sprites with alpha of 0.05 or less and everything under a Player root; the ball
        // gets its own line below. Sprites with the same name are merged into one entry with the
        // first one's rounded position and a count, as in "tree (40, -80) x3". Eight entries go on
        // each line.
        var sprites = Visible<SpriteRenderer>().Where(r => r.color.a > 0.05f && Root(r.transform).tag != "Player")
            .GroupBy(r => r.name).Select(g => $"{g.Key} ({g.First().transform.position.x:F0}, {g.First().transform.position.y:F0})"
                + (g.Count() > 1 ? $" x{g.Count()}" : "")).ToList();
        for (int i = 0; i < sprites.Count; i += 8)
            screen.WriteLine("  sprites: " + string.Join(", ", sprites.Skip(i).Take(8)));
        GameObject ball = GameObject.FindGameObjectWithTag("Player");
        if (ball)
        {
            Vector3 p = ball.transform.position;
            // Without a main camera, the world position is printed in the screen slot as well.
            Vector3 s = Camera.main ? Camera.main.WorldToScreenPoint(p) : p;
            screen.WriteLine($"  ball: world ({p.x:F1}, {p.y:F1}) screen ({s.x:F0}, {s.y:F0})");
        }
    }
}
