// Stand-in for the UniWebView 2 web view component: pages loaded through the proxy, show/hide printed, page messages played by ReceivePageMessage.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void LoadBeginDelegate(UniWebView webView, string loadingUrl);

    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

    public event LoadBeginDelegate OnLoadBegin;
    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;

    public string url;
    public bool toolBarShow;
    public bool backButtonEnable = true;

    private static readonly List<UniWebView> liveViews = new List<UniWebView>();
    private readonly List<string> history = new List<string>();
    private string loadingUrl;
    private bool shown;

    void Awake()
    {
        liveViews.Add(this);
    }

    void OnDestroy()
    {
        liveViews.Remove(this);
        Console.WriteLine("webview: closed");
    }

    // Hook: the loaded page navigates to url (e.g. "uniwebview://close?key=v"; a bare path gets the uniwebview scheme),
    // and every live view raises OnReceivedMessage.
    public static void ReceivePageMessage(string url)
    {
        var message = new UniWebViewMessage(url.Contains("://") ? url : "uniwebview://" + url);
        Console.WriteLine("webview: message " + message.rawMessage);
        foreach (UniWebView view in liveViews.ToArray())
        {
            if (view != null && view.OnReceivedMessage != null)
            {
                view.OnReceivedMessage(view, message);
            }
        }
    }

    public void Load()
    {
        Load(url);
    }

    // The page is requested in the next frame; OnLoadComplete reports whether any answer came.
    public void Load(string aUrl)
    {
        url = aUrl;
        loadingUrl = aUrl;
        history.Add(aUrl);
        Console.WriteLine("webview: load " + aUrl);
        if (OnLoadBegin != null)
        {
            OnLoadBegin(this, aUrl);
        }
    }

    public void Show(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None,
        float duration = 0.4f, Action finishAction = null)
    {
        shown = true;
        Console.WriteLine("webview: show" + (toolBarShow ? " with toolbar" : ""));
        if (finishAction != null)
        {
            finishAction();
        }
    }

    public void Hide(bool fade = false, UniWebViewTransitionEdge direction = UniWebViewTransitionEdge.None,
        float duration = 0.4f, Action finishAction = null)
    {
        shown = false;
        Console.WriteLine("webview: hide");
        if (finishAction != null)
        {
            finishAction();
        }
    }

    public void ShowToolBar(bool animate)
    {
        toolBarShow = true;
        Console.WriteLine("webview: toolbar shown");
    }

    public void HideToolBar(bool animate)
    {
        toolBarShow = false;
        Console.WriteLine("webview: toolbar hidden");
    }

    public bool CanGoBack()
    {
        return history.Count > 1;
    }

    public void CleanCache()
    {
        Console.WriteLine("webview: cache cleaned");
    }

    public void CleanCookie(string key = null)
    {
        Console.WriteLine("webview: cookies cleaned" + (key != null ? " " + key : ""));
    }

    void Update()
    {
        if (loadingUrl != null)
        {
            string page = loadingUrl;
            loadingUrl = null;
            string error = Fetch(page);
            if (OnLoadComplete != null)
            {
                OnLoadComplete(this, error == null, error);
            }
        }
        // The device back key goes back in the page history, else asks whether the view may close.
        if (shown && backButtonEnable && Input.GetKeyUp(KeyCode.Escape))
        {
            if (CanGoBack())
            {
                history.RemoveAt(history.Count - 1);
                url = history[history.Count - 1];
                Console.WriteLine("webview: back to " + url);
            }
            else if (OnWebViewShouldClose == null || OnWebViewShouldClose(this))
            {
                Destroy(this);
            }
        }
    }

    // Returns null when the page answered (any HTTP status, as the web view shows error pages too), else the error.
    // The page is fetched as the app's other requests are (WWW: through the proxy setting, loopback only without it).
    private static string Fetch(string page)
    {
        Uri uri;
        if (!Uri.TryCreate(page, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
        {
            return "unsupported url: " + page;
        }
        WWW www = new WWW(page);
        string status;
        if (!www.responseHeaders.TryGetValue("STATUS", out status))
        {
            return www.error;
        }
        Console.WriteLine("webview: loaded " + page + " " + status.Split(' ')[1]);
        return null;
    }
}

public enum UniWebViewTransitionEdge
{
    None
}

public static class UniWebViewHelper
{
    public static int screenHeight
    {
        get { return Screen.height; }
    }
}
