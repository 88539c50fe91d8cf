/*
 * Shows per-group data in one embedded UniWebView created in Start. ShowClicked either reshows a
 * page that already loaded, or loads the group URL with the auth key and escaped group id while
 * the HUD is shown. The _webViewReady flag links the parts. A successful load sets it. Closing the
 * view or a "cancel" message from the page clears it, clears cache and cookies and hides the view,
 * so the next ShowClicked loads again.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataScreen : MonoBehaviour
{
    private const string GroupDataUrl = "http://203.0.113.10:3001/get_data_group";

    public Text LinkText;
    private UniWebView _webView;
    private bool _webViewReady;
    public static DataScreen Instance;
    public bool fade
    {
        get;
        set;
    } = false;
    public int transitionEdge
    {
        get;
        set;
    } = 0;

    private string lastgroupid;
    void Start ()
    {
        Instance = this;
        _webView = CreateWebView ();
        _webView.backButtonEnable = true;
        _webView.OnReceivedMessage += OnReceivedMessage;
    }
    /// <summary>
    /// If a page has loaded and not been closed, it is shown as it is without refetching, whatever
    /// groupId is passed.
    /// </summary>
    public void ShowClicked(string groupId)
    {
        if (_webViewReady) {
            _webView.Show (false, UniWebViewTransitionEdge.None, 0.4f, null);
            _webView.ShowToolBar (true);
        }
        else
        {
            Debug.Log("Web view is not prepared yet. Trying to reload.");
            Debug.Log(GroupDataUrl + "?token=***&group=" + groupId);
            _webView.Load (GroupDataUrl + "?token=" + GameConstant.AUTH_KEY + "&group=" + System.Uri.EscapeDataString (groupId));
            _webView.OnLoadBegin += (view, url) => {
                OBTATIAHud.Instance.ShowHud();
            };
            // On success the handler added in CreateWebView also sets _webViewReady, so a later
            // call for any group reshows this page.
            _webView.OnLoadComplete += (view, success, errorMessage) =>
            {

                if (success)
                {
                    _webView.Show (false, UniWebViewTransitionEdge.None, 0.4f, null);
                    _webView.ShowToolBar (true);
                }
                else
                {
                    Debug.LogError("Loading failed: " + errorMessage);
                }
                OBTATIAHud.Instance.HudHide ();
            };
        }
    }
    UniWebView CreateWebView()
    {
        // Reuses a scene object named "WebView" as the host if one exists, otherwise creates it.
        var parent = GameObject.Find("WebView");

        if (parent == null)
        {
            parent = new GameObject("WebView");
        }

        var webView = parent.AddComponent<UniWebView>();
        webView.OnLoadComplete += (view, success, errorMessage) =>
        {

            if (success)
            {
                _webViewReady = true;
            }
            else
            {
                Debug.LogError("Loading failed: " + errorMessage);
            }
        };

        webView.OnWebViewShouldClose += (view) => {
            _webViewReady = false;
            webView.CleanCache ();
            webView.CleanCookie (null);
            webView.Hide (false, UniWebViewTransitionEdge.None, 0.4f, null);
            webView.HideToolBar (true);
            // Returning false keeps the web view alive so it can be loaded and shown again; here
            // it is only hidden.
            return false;
        };

        return webView;
    }
    void OnReceivedMessage (UniWebView webView, UniWebViewMessage message) {
        Debug.Log ("Data:---" + message.rawMessage);
        // The page sends a "cancel" message to close itself, and this repeats the close handler's
        // steps.
        if (message.path == "cancel") {
            _webViewReady = false;
            webView.CleanCache ();
            webView.CleanCookie (null);
            webView.Hide (false, UniWebViewTransitionEdge.None, 0.4f, null);
            webView.HideToolBar (true);
        }
    }
}
