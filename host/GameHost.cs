/*
 * Runs the game without a screen, driven by text commands. The constructor resets Engine, routes
 * its log to Write, which keeps each line in Log and passes it to the optional output, installs
 * Scenes.Build as the scene builder and opens the prefs file. Start always loads scene 0 first.
 * Execute parses one command line, and each command advances the engine by whole frames: one for
 * press, release, hover and navigate, or a duration divided by Time.FrameSeconds for wait and
 * drag. Objects are looked up by name, and a missing one is reported in the log.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for the game: builds each scene from the scene table, runs the frames and
/// delivers the player's input, given as typed commands.
/// </summary>
public class GameHost
{
    readonly Action<string> output;
    public readonly List<string> Log = new List<string>();
    public readonly string ConfigUrl, PrefsFile;
    /// <summary>
    /// Read by the scene-builder lambda while a scene loads; it is true only during Start's load of
    /// scene 0 when another scene was asked for.
    /// </summary>
    bool onlyStrat;

    public GameHost(string prefsFile, string configUrl = null, Action<string> output = null)
    {
        this.output = output;
        ConfigUrl = configUrl;
        PrefsFile = prefsFile;
        Engine.Reset();
        Engine.LogSink = Write;
        // The lambda reads onlyStrat each time a scene is built, not once when the host is
        // constructed.
        Engine.SceneBuilder = n => Scenes.Build(n, this, onlyStrat);
        PlayerPrefs.Open(prefsFile);
    }

    void Write(string line)
    {
        Log.Add(line);
        output?.Invoke(line);
    }

    /// <summary>Starts at scene 0 as the built game does; another scene starts with the Strat that scene 0 would have made.</summary>
    public void Start(int scene)
    {
        // For example, Start(3) builds scene 0 with only Strat, steps one frame, then loads scene
        // 3. The flag is cleared straight after, so any later load of scene 0 builds it in full.
        onlyStrat = scene != 0;
        Engine.LoadScene(0);
        onlyStrat = false;
        if (scene == 0) return;
        Engine.Step();
        Engine.LoadScene(scene);
    }

    /// <summary>Runs a block of command lines.</summary>
    public void Run(string commands)
    {
        foreach (var line in commands.Split('\n')) Execute(line);
    }

    public void Execute(string line)
    {
        // Everything after '#' is dropped, even inside arguments, so "type account a#b" types just
        // "a".
        int hash = line.IndexOf('#');
        if (hash >= 0) line = line.Substring(0, hash);
        // The split is limited to two parts, the command word and the rest, and empty entries are
        // removed so leading spaces are tolerated; a blank or comment-only line does nothing.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            // InvariantCulture makes "0.5" parse the same way in every locale.
            case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            // Release follows only if Press found an active object, so clicking a missing name
            // releases nothing.
            case "click": if (Press(rest)) Release(); break;
            case "press": Press(rest); break;
            case "release": Release(); break;
            case "drag": Drag(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)); break;
            case "hover": Hover(rest); break;
            case "type": Type(rest); break;
            case "show": Show(rest); break;
            case "prefs": foreach (var pref in PlayerPrefs.Dump()) Write("pref " + pref); break;
            case "navigate": Navigate(rest); break;
            default: Write("unknown command: " + line.Trim()); break;
        }
    }

    public void Wait(float seconds)
    {
        // Rounds to the nearest whole frame, so a wait shorter than half a frame steps nothing.
        int frames = (int)Math.Round(seconds / Time.FrameSeconds);
        for (int i = 0; i < frames; i++) Engine.Step();
    }

    GameObject FindActive(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) Write("no active object named " + name);
        return go;
    }

    // UI objects stand at screen points; world objects are aimed at through the main camera.
    static Vector3 ScreenPoint(GameObject go)
    {
        var collider = go.GetComponent<Collider>();
        var camera = Camera.main;
        // Objects that have a collider but no Graphic or Selectable are world objects, projected
        // through the camera from the collider's centre. Everything else, including any object
        // when no main camera exists, uses its transform position directly as screen coordinates.
        if (go.GetComponent<Graphic>() == null && go.GetComponent<Selectable>() == null && collider != null && camera != null)
            return camera.WorldToScreenPoint(go.transform.position + collider.center);
        return go.transform.position;
    }

    bool Press(string name)
    {
        var go = FindActive(name);
        if (go == null) return false;
        Input.Warp(ScreenPoint(go));
        // Objects without a Button pass null here.
        Input.Press(go.GetComponent<Button>());
        Engine.Step();
        return true;
    }

    void Release()
    {
        Input.Release();
        Engine.Step();
    }

    void Drag(string[] args)
    {
        float dx = float.Parse(args[0], CultureInfo.InvariantCulture), dy = float.Parse(args[1], CultureInfo.InvariantCulture);
        // At least one frame. The total offset is split evenly over the frames, so "drag 100 0 0"
        // moves 100 pixels in a single frame.
        int frames = Math.Max(1, (int)Math.Round(float.Parse(args[2], CultureInfo.InvariantCulture) / Time.FrameSeconds));
        for (int i = 0; i < frames; i++)
        {
            // Movement is relative to the current mouse position, so a preceding press or hover
            // sets where the drag starts.
            Input.Move(Input.mousePosition + new Vector3(dx / frames, dy / frames));
            Engine.Step();
        }
    }

    void Hover(string name)
    {
        var go = FindActive(name);
        if (go == null) return;
        Input.Warp(ScreenPoint(go));
        Engine.Step();
    }

    void Type(string rest)
    {
        var words = rest.Split(' ', 2);
        var go = FindActive(words[0]);
        var field = go?.GetComponent<InputField>();
        if (field == null) return;
        // A field that is not interactable keeps its text, and a command with no text after the
        // name clears the field.
        if (field.interactable) field.text = words.Length > 1 ? words[1] : "";
    }

    /// <summary>One line: active, and the object's text, colour, interactable, fill, sprite or texture, position.</summary>
    void Show(string name)
    {
        // An active object with that name is preferred, and an inactive one is used otherwise, so
        // hidden panels can still be inspected, which FindActive would not allow.
        var go = Engine.SceneObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy)
            ?? Engine.SceneObjects().FirstOrDefault(o => o.name == name);
        if (go == null)
        {
            Write("show " + name + ": no such object");
            return;
        }
        var parts = new List<string> { "active " + go.activeInHierarchy };
        var text = go.GetComponent<Text>();
        if (text != null) parts.Add("text \"" + text.text.Replace("\n", "\\n") + "\"");
        var field = go.GetComponent<InputField>();
        if (field != null) parts.Add("text \"" + field.text + "\"");
        var graphic = go.GetComponent<Graphic>();
        if (graphic != null) parts.Add("color " + graphic.color);
        var sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null) parts.Add("color " + sprite.color);
        var selectable = go.GetComponent<Selectable>();
        if (selectable != null) parts.Add("interactable " + selectable.interactable);
        var image = go.GetComponent<Image>();
        // Fill is printed with at most three decimals in invariant format.
        if (image != null) parts.Add("fill " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) + " sprite " + (image.sprite?.name ?? "none"));
        var raw = go.GetComponent<RawImage>();
        if (raw != null) parts.Add("texture " + (raw.texture?.name ?? "none"));
        var renderer = go.GetComponent<MeshRenderer>();
        if (renderer != null) parts.Add("materials " + string.Join(",", renderer.materials.Select(m => m?.name ?? "none")));
        parts.Add("position " + go.transform.position + " rotation " + go.transform.localEulerAngles);
        Write("show " + name + ": " + string.Join(", ", parts));
    }

    void Navigate(string url)
    {
        // Picks the last web view, in scene-object order, that is active in the hierarchy and has
        // been shown.
        var view = Engine.SceneObjects().Where(o => o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<UniWebView>()).LastOrDefault(v => v.shown);
        if (view == null)
        {
            Write("no web view is shown");
            return;
        }
        view.Navigate(url);
        // The extra frame lets the view's Update finish the load that Navigate started.
        Engine.Step();
    }
}
