/*
 * Shows a web view with its toolbar on, loaded either from a StreamingAssets file named by
 * fileName or from the raw htmlText. Both paths share one "WebView" GameObject that CreateWebView
 * finds or creates.
 */
using UnityEngine;

public class LocalHTMLSceneManager : MonoBehaviour
{
    public string fileName;
    public string htmlText;

    public void LoadFromFile()
    {
        var webView = CreateWebView();

        webView.url = UniWebViewHelper.streamingAssetURLForPath(fileName);
        webView.Load();
        webView.Show();
    }

    public void LoadFromText()
    {
        var webView = CreateWebView();

        webView.LoadHTMLString(htmlText, null);
        webView.Show();
    }

    private UniWebView CreateWebView()
    {
        // GameObject.Find only sees active objects, so an inactive "WebView" leads to a second one
        // being created.
        var webviewObj = GameObject.Find("WebView");
        if (webviewObj == null)
        {
            webviewObj = new GameObject("WebView");
        }
        var webView = webviewObj.GetComponent<UniWebView>();
        if (webView == null)
        {
            webView = webviewObj.AddComponent<UniWebView>();
        }
        webView.toolBarShow = true;
        return webView;
    }
}
