/*
 * Maps each build index to a builder method in this partial class and holds the helpers those
 * builders share. GameHost installs Build as Engine's scene builder, and an index outside 0 to 8
 * matches no case and builds nothing. The helpers make a named object under an optional parent,
 * with a local position and an active state, and can add a Text, a Button with an Image, or an
 * Image. Set writes a field by reflection, and Art and Arts create named blank assets. Scene 0
 * builds Strat and, unless onlyStrat is set, a LoadingCtrl linked to a hidden web view.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene table: a builder for each build index. A builder makes only the objects, names, tags,
/// hierarchy, components and field links that the scripts look up or that the scene's inspector
/// would set. Art is a blank placeholder. A scene with no builder opens empty.
/// </summary>
public static partial class Scenes
{
    public static void Build(int n, GameHost host, bool onlyStrat)
    {
        switch (n)
        {
            case 0: Launch(host, onlyStrat); break;
            case 1: Tutorial(); break;
            case 2: Menu(); break;
            case 3: Forging(); break;
            case 4: Battle(); break;
            case 5: Registration(); break;
            case 6: LoadingScreen(); break;
            case 7: WebViewCountdown(); break;
            case 8: LocalHtml(); break;
        }
    }

    // ---- helpers: what the editor does when a scene is laid out ----

    static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        // The parent is set before the position, so x, y and z are local to the parent.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        // Passing active true does not show an object whose parent is inactive; it stays hidden in
        // the hierarchy.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Add<Text>(Obj(name, parent));
        label.text = text;
        return label;
    }

    /// <summary>A button; the call is its persistent onClick target, as the inspector sets it.</summary>
    static Button Btn(string name, GameObject parent, Action onClick = null, bool active = true)
    {
        var button = Add<Button>(Obj(name, parent, active));
        Add<Image>(button.gameObject);
        // A null onClick adds no listener.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static Image Img(string name, GameObject parent, bool active = true)
    {
        return Add<Image>(Obj(name, parent, active));
    }

    /// <summary>Sets a serialized private field, as the inspector does.</summary>
    static void Set(object target, string field, object value)
    {
        // Reaches private fields as well. An unknown field name makes GetField return null, and
        // the SetValue call then throws a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    /// <summary>
    /// A new blank asset whose only set property is its name.
    /// </summary>
    static T Art<T>(string name) where T : UnityEngine.Object, new() { return new T { name = name }; }

    static T[] Arts<T>(string prefix, int count) where T : UnityEngine.Object, new()
    {
        var arts = new T[count];
        // Names are 1-based, so Arts("world_", 6) gives world_1 through world_6.
        for (int i = 0; i < count; i++) arts[i] = Art<T>(prefix + (i + 1));
        return arts;
    }

    static MusicManager Music()
    {
        var go = Obj("MusicManager");
        Add<AudioSource>(go);
        var music = Add<MusicManager>(go);
        // Loads the MusicInfo text asset from Resources into the manager.
        music.musicInfo = Resources.Load<TextAsset>("MusicInfo");
        return music;
    }

    static Button NavigatorButton(string name, GameObject parent, int level)
    {
        var button = Btn(name, parent);
        var navigator = Add<Navigator>(button.gameObject);
        // Each button captures its own level; scenes 7 and 8 use this to link to each other.
        button.onClick.AddListener(() => navigator.NavigateTo(level));
        return button;
    }

    // ---- 0: launch ----
    static void Launch(GameHost host, bool onlyStrat)
    {
        Add<Strat>(Obj("Strat"));
        // With onlyStrat set, scene 0 holds only Strat.
        if (onlyStrat) return;
        var ctrl = Add<LoadingCtrl>(Obj("LoadingCtrl"));
        Set(ctrl, "web", Add<UniWebView>(Obj("UniWebView", active: false)));
        // full_screen is created with a RectTransform but no parent.
        Set(ctrl, "full_screen", new GameObject("full_screen", typeof(RectTransform)).transform);
        // configUrl is written only when one was given; otherwise LoadingCtrl keeps its field's
        // initial value.
        if (host.ConfigUrl != null) Set(ctrl, "configUrl", host.ConfigUrl);
    }

    // ---- 5: registration ----
    static void Registration()
    {
        var canvas = Obj("Canvas");
        var registered = Add<Registered>(Btn("registerBut", canvas).gameObject);
        registered.account = Add<InputField>(Obj("account", canvas));
        registered.pass = Add<InputField>(Obj("password", canvas));
        registered.prompt = Obj("prompt", canvas, active: false);
        Add<Prompt>(registered.prompt);
        Label("promptText", registered.prompt, "账号和密码\n至少8位");
    }

    // ---- 6: loading ----
    static void LoadingScreen()
    {
        // A null parent leaves the label at the scene root.
        Add<Loading>(Obj("Loading")).text = Label("loadingText", null);
    }

    // ---- 7: web view countdown ----
    static void WebViewCountdown()
    {
        var canvas = Obj("Canvas");
        var manager = Add<TopSceneManager>(Obj("TopSceneManager"));
        manager.countDownText = Label("countDownText", canvas);
        var view = Add<UniWebView>(Obj("UniWebView", active: false));
        // The page comes from streaming assets, and the view's object starts inactive.
        view.url = UniWebViewHelper.streamingAssetURLForPath("page.html");
        manager.webview = view.gameObject;
        NavigatorButton("toLocalHTML", canvas, 8);
    }

    // ---- 8: local HTML page ----
    static void LocalHtml()
    {
        var canvas = Obj("Canvas");
        var manager = Add<LocalHTMLSceneManager>(Obj("LocalHTMLSceneManager"));
        manager.fileName = "page.html";
        // This inline page is what the loadFromText button hands to the manager.
        manager.htmlText = "<html><body><h1>Forge</h1><p>A page loaded from text.</p></body></html>";
        Btn("loadFromFile", canvas, manager.LoadFromFile);
        Btn("loadFromText", canvas, manager.LoadFromText);
        NavigatorButton("toTop", canvas, 7);
    }
}
