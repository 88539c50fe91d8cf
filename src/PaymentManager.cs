/*
 * Opens an in-app web page for adding money and refreshes the wallet when the page sends a message
 * back. LoadFromFile creates at most one web view at a time. OnReceivedMessage destroys it and
 * clears _webView so that a later call can open a fresh one. Instance points to this component
 * only while it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaymentManager : MonoBehaviour
{
    public static PaymentManager Instance;
    public Text result;

    private UniWebView _webView;
    private string _fileName = "UniWebViewDemo/callback.html";

    private void OnEnable()
    {
        Instance = this;
    }

    private void OnDisable()
    {
        Instance = null;
    }

    public void LoadFromFile()
    {
        // Avoid create multiple UniWebView instances.
        if (_webView != null)
        {
            return;
        }

        // Create a game object to attach the UniWebView, and do the common initializations.
        _webView = CreateWebView();
        _webView.url = "http://203.0.113.10:3001/addMoney/" + GameConstant.AUTH_KEY;

        // Listen to messages sent from the loaded page.
        _webView.OnReceivedMessage += OnReceivedMessage;
        _webView.toolBarShow = true;
        _webView.Load();
        _webView.Show();

    }

    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        Debug.Log("Call Here" + message.path);
        // Any message from the page ends the session, whatever its path. The wallet is refreshed
        // through Closeme, and the CanGoBack value that Closeme returns is not used.
        Closeme(webView);
        Destroy(webView);
        _webView = null;
    }

    bool Closeme(UniWebView uniweb)
    {
        UpdateWallet();
        return uniweb.CanGoBack();
    }

    // Create the UniWebView.
    UniWebView CreateWebView()
    {
        // An existing object named WebView is reused if there is one. A new UniWebView component
        // is added to it either way.
        var webViewGameObject = GameObject.Find("WebView");
        if (webViewGameObject == null)
        {
            webViewGameObject = new GameObject("WebView");
        }

        var newWebView = webViewGameObject.AddComponent<UniWebView>();

        newWebView.toolBarShow = true;

        return newWebView;
    }

    void UpdateWallet()
    {
        if (LevelScreen.Instance != null)
        {
            LevelScreen.Instance.RefreshUserWallet();
        }
    }
}
