// Stand-in for the Unity engine's services: input (set by the host), screen, resources, saved
// preferences, scenes, JSON, logging and web requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Input
    {
        /// <summary>Axis units per pixel of mouse movement, Unity's default sensitivity.</summary>
        public const float MouseSensitivity = 0.1f;
        static bool held, wasHeld, down, up;
        static Vector3 mouse, lastMouse, delta;
        static UI.Button pressed;
        static GameObject hovered;

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse X") return delta.x * MouseSensitivity;
            if (axisName == "Mouse Y") return delta.y * MouseSensitivity;
            return 0;
        }

        // The host's side: the player's hand on the mouse.
        /// <summary>Puts the pointer at a screen point without a movement (a new touch).</summary>
        public static void Warp(Vector3 screenPoint) { mouse = lastMouse = screenPoint; }
        /// <summary>Moves the pointer; the movement shows in the axes of the next frame.</summary>
        public static void Move(Vector3 screenPoint) { mouse = screenPoint; }
        /// <summary>Holds the button down, on a UI button if one is under the pointer.</summary>
        public static void Press(UI.Button target) { held = true; pressed = target; }
        /// <summary>Lets go; a UI button pressed before is clicked in that frame.</summary>
        public static void Release() { held = false; }

        internal static void Reset()
        {
            held = wasHeld = down = up = false;
            mouse = lastMouse = delta = Vector3.zero;
            pressed = null;
            hovered = null;
        }

        internal static void BeginFrame()
        {
            down = held && !wasHeld;
            up = !held && wasHeld;
            wasHeld = held;
            delta = mouse - lastMouse;
            lastMouse = mouse;
        }

        internal static void SendMouseEvents()
        {
            var camera = Camera.main;
            if (camera == null) return;
            RaycastHit hit;
            var under = Physics.Raycast(camera.ScreenPointToRay(mouse), out hit) ? hit.collider.gameObject : null;
            if (under != null && under != hovered) Engine.SendToObject(under, "OnMouseEnter");
            hovered = under;
            if (down && under != null) Engine.SendToObject(under, "OnMouseDown");
        }

        // A click reaches a button only while it is active and interactable.
        internal static void DeliverClick()
        {
            if (!up || pressed == null) return;
            var button = pressed;
            pressed = null;
            if (button != null && button.gameObject.activeInHierarchy && button.enabled && button.interactable)
                button.onClick.Invoke();
        }
    }

    public static class Screen
    {
        public static int width { get { return 750; } }
        public static int height { get { return 1334; } }
    }

    public static class Resources
    {
        /// <summary>Finds a file under src/Resources by its path without extension; null where there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var folder = Path.Combine(Engine.AssetsPath, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(folder)) return null;
            var file = Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)
                && !f.EndsWith(".meta"));
            if (file == null) return null;
            Object asset = null;
            if (typeof(T) == typeof(TextAsset)) asset = new TextAsset { text = File.ReadAllText(file) };
            else if (typeof(T) == typeof(AudioClip)) asset = new AudioClip();
            if (asset != null) asset.name = Path.GetFileNameWithoutExtension(file);
            return asset as T;
        }
    }

    public static class Application
    {
        public static string streamingAssetsPath { get { return Path.Combine(Engine.AssetsPath, "StreamingAssets"); } }
        public static void OpenURL(string url) { Engine.Log("open URL: " + url); }
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store = new Store();
        static string file;

        /// <summary>Keeps the preferences in this file (the host names it), reading what an earlier run saved.</summary>
        public static void Open(string path)
        {
            file = path;
            store = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
        }

        public static int GetInt(string key, int defaultValue = 0) { return store.ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return store.floats.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return store.strings.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Remove(key); store.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); store.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); store.strings[key] = value; Save(); }

        static void Remove(string key)
        {
            store.ints.Remove(key);
            store.floats.Remove(key);
            store.strings.Remove(key);
        }

        static void Save()
        {
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(store));
        }

        /// <summary>Every saved key with its value, sorted (the host's prefs command).</summary>
        public static IEnumerable<string> Dump()
        {
            return store.ints.Select(p => p.Key + " = " + p.Value)
                .Concat(store.floats.Select(p => p.Key + " = " + p.Value + "f"))
                .Concat(store.strings.Select(p => p.Key + " = \"" + p.Value + "\"")).OrderBy(s => s, StringComparer.Ordinal);
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log("log: " + message); }
    }

    public class AsyncOperation
    {
        internal Task task;
        public bool isDone { get { return task == null || task.IsCompleted; } }
        // Frames are not real time, so the frame loop waits for the operation to end.
        internal void Wait() { task?.Wait(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>At the end of the frame the scene's objects go, but those kept by DontDestroyOnLoad, and scene n is built.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url;
        long responseCode;

        UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

        public bool isHttpError { get { return responseCode >= 400; } }
        public bool isNetworkError { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        /// <summary>A real HTTP GET.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            return new UnityWebRequestAsyncOperation { task = Task.Run(Send) };
        }

        async Task Send()
        {
            try
            {
                using (var response = await client.GetAsync(url))
                {
                    responseCode = (long)response.StatusCode;
                    downloadHandler.text = await response.Content.ReadAsStringAsync();
                    if (isHttpError) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }

        /// <summary>Lets go of the downloaded body.</summary>
        public void Dispose() { downloadHandler.text = null; }
    }
}
