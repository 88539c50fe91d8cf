using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AssteServerDemo : MonoBehaviour
{
    public RawImage Downloaded;
    public Texture2D tex;

    /// <summary>
    /// Coroutine: waits for the bundle download, then for the async load of the texture named "01",
    /// then shows it on Downloaded and unloads the bundle (the texture stays). A failed download is only logged.
    /// </summary>
    IEnumerator Start()
    {
        string path = "http://assets.example/bundles/StandaloneWindows/a2";
        var www = WWW.LoadFromCacheOrDownload(path, 0);       // For Downloading And Serializing Assetbundle in local cache.
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            yield break;
        }
        var image1request = www.assetBundle.LoadAssetAsync<Texture2D>("01");
        yield return image1request;
        Debug.Log("Load Texture");
        tex = image1request.asset as Texture2D;
        Downloaded.texture = tex;
        www.assetBundle.Unload(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
