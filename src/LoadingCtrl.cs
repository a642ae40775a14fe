/*
 * Fetches a JSON config at startup and, by its is_Show value, either shows a web view at the
 * configured URL or loads build scene 6. Start launches the Get coroutine. When is_Show is 1,
 * three handlers are attached: OnLoadFinish registers the shared scheme list, ReceivedMessage
 * passes matching links to the OS, and the inset callback trims the bottom edge in portrait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Field names must match the JSON keys, because JsonUtility maps by name; absent keys stay 0 or
/// null.
/// </summary>
[Serializable]
 public class Json_Read
 {
    public int is_Show;
    public int is_Rotate;
    public  string url1;
}

public class LoadingCtrl : MonoBehaviour
{
    [SerializeField]
    private UniWebView web;
    [SerializeField]
    private RectTransform full_screen;
    [SerializeField]
    private string configUrl = "https://mock-api.com/YOUR_PROJECT_ID.mock/tuLong";

    /// <summary>
    /// Shared by OnLoadFinish, which registers these schemes, and ReceivedMessage, which forwards
    /// only messages whose scheme is listed here.
    /// </summary>
    private static readonly string[] appUrlSchemes = { "weixin", "alipays", "alipay", "upwrp", "wtloginmqq" };

    private void Awake()
    {
    }
    void Start()
    {
        StartCoroutine(Get());

    }
    void OnLoadFinish(UniWebView webView, bool statusCode, string url)
    {
        foreach (var scheme in appUrlSchemes)
        {
            webView.AddUrlScheme(scheme);
        }
    }

    void ReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        // Throws UriFormatException when the raw message is not a valid absolute URI.
        var uri = new Uri(message.rawMessage);
        if (Array.IndexOf(appUrlSchemes, uri.Scheme.ToLowerInvariant()) < 0)
        {
            return;
        }
        Application.OpenURL(uri.AbsoluteUri);
    }

    private UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {

        if (orientation == UniWebViewOrientation.Portrait)
        {
            // Multiplies before dividing so integer math keeps precision; for example,
            // screenHeight 812 and Screen.height 2436 give 71456 / 2436 = 29.
            int bottom = 88 * UniWebViewHelper.screenHeight / Screen.height;

            return new UniWebViewEdgeInsets(0, 0, bottom, 0);
        }
        return null;
    }


    IEnumerator Get()
    {
        using UnityWebRequest webRequest = UnityWebRequest.Get(configUrl);
        yield return webRequest.SendWebRequest();
        // On failure only the error is logged; neither the web view nor scene 6 is shown.
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
        }
        else
        {
            Debug.Log (webRequest.downloadHandler.text);

            Json_Read config = JsonUtility.FromJson<Json_Read>(webRequest.downloadHandler.text);
            Debug.Log("is_Show ==" + config.is_Show);

            Debug.Log("is_Rotate ==" + config.is_Rotate);
            Debug.Log("url1 ==" + config.url1);


            // Any other value, including 0 from a missing key, goes to scene 6.
            if (config.is_Show == 1)
            {
                web.url = config.url1;
                web.gameObject.SetActive(true);

                web.OnLoadComplete += OnLoadFinish;
                web.OnReceivedMessage += ReceivedMessage;
                web.InsetsForScreenOreitation += InsetsForScreenOreitation;
            }
            else
            {
                SceneManager.LoadScene(6);

            }
        }
    }
}
