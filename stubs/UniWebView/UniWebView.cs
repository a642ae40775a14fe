// Stand-in for the UniWebView web-view plug-in, written from its callers (LoadingCtrl,
// TopSceneManager, LocalHTMLSceneManager). It loads real pages (file:// or http(s)) and logs what it
// loads and shows; the page itself is not drawn.
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

public enum UniWebViewOrientation { Portrait, LandScape }

public class UniWebViewEdgeInsets
{
    public int left, top, bottom, right;
    public UniWebViewEdgeInsets(int left, int top, int bottom, int right)
    {
        this.left = left;
        this.top = top;
        this.bottom = bottom;
        this.right = right;
    }
    public override string ToString() { return string.Format("left {0}, top {1}, bottom {2}, right {3}", left, top, bottom, right); }
}

public class UniWebViewMessage
{
    public string rawMessage { get; private set; }
    public UniWebViewMessage(string rawMessage) { this.rawMessage = rawMessage; }
}

public static class UniWebViewHelper
{
    /// <summary>The screen's height in points (a 2x phone screen).</summary>
    public static int screenHeight { get { return Screen.height / 2; } }

    public static string streamingAssetURLForPath(string path)
    {
        return "file://" + Path.Combine(Application.streamingAssetsPath, path);
    }
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);

    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

    public string url;
    public bool toolBarShow;

    static readonly HttpClient client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };
    readonly List<string> schemes = new List<string>();
    Task<string> loading;
    string page;
    bool loadRequested, showWhenLoaded;

    /// <summary>True once the view is on the screen (the host's navigate follows links in it).</summary>
    public bool shown { get; private set; }

    // A web view placed in a scene loads its url when it starts and shows itself once loaded.
    void Start()
    {
        if (loadRequested || string.IsNullOrEmpty(url)) return;
        showWhenLoaded = true;
        Load();
    }

    public void Load()
    {
        loadRequested = true;
        page = url;
        Debug.Log("web view loads " + url);
        loading = Fetch(url);
    }

    public void LoadHTMLString(string htmlString, string baseUrl)
    {
        loadRequested = true;
        page = "HTML text";
        Debug.Log("web view loads HTML text (" + htmlString.Length + " characters)");
        loading = Task.FromResult<string>(null);
    }

    // Finishes a load in the frame after it began: frames are not real time, so it waits here.
    void Update()
    {
        if (loading == null) return;
        var failure = loading.Result;
        loading = null;
        Debug.Log(failure == null ? "web view loaded " + page : "web view failed to load " + page + ": " + failure);
        OnLoadComplete?.Invoke(this, failure == null, failure);
        if (showWhenLoaded)
        {
            showWhenLoaded = false;
            Show();
        }
    }

    static async Task<string> Fetch(string address)
    {
        if (address.StartsWith("file://"))
            return File.Exists(address.Substring("file://".Length)) ? null : "no such file";
        try
        {
            using (var response = await client.GetAsync(address))
                return response.IsSuccessStatusCode ? null : "HTTP " + (int)response.StatusCode;
        }
        catch (System.Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is System.InvalidOperationException)
        {
            return e.Message;
        }
    }

    public void Show()
    {
        var insets = InsetsForScreenOreitation?.Invoke(this, UniWebViewOrientation.Portrait) ?? new UniWebViewEdgeInsets(0, 0, 0, 0);
        shown = true;
        Debug.Log("web view shown: " + (page ?? url) + " (insets " + insets + ")");
    }

    public void AddUrlScheme(string scheme)
    {
        if (!schemes.Contains(scheme)) schemes.Add(scheme);
    }

    /// <summary>The player follows a link in the page: a link to an added scheme is handed to the
    /// game as a message; any other is loaded.</summary>
    public void Navigate(string link)
    {
        int colon = link.IndexOf(':');
        if (colon > 0 && schemes.Contains(link.Substring(0, colon).ToLowerInvariant()))
        {
            OnReceivedMessage?.Invoke(this, new UniWebViewMessage(link));
            return;
        }
        url = link;
        Load();
    }
}
