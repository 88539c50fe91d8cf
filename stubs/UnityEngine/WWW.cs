// Stand-in for UnityEngine.WWW and WWWForm: the request is made for real through HttpClient (which honours
// HttpClient.DefaultProxy / http_proxy) and completes before the constructor returns, so runs are deterministic.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<BinaryField> files = new List<BinaryField>();

        class BinaryField
        {
            public string name;
            public byte[] contents;
            public string fileName;
            public string mimeType;
        }

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            files.Add(new BinaryField
            {
                name = fieldName,
                contents = contents ?? new byte[0],
                fileName = fileName ?? fieldName + ".dat",
                mimeType = mimeType ?? "application/octet-stream"
            });
        }

        // multipart/form-data when the form holds binary data, else application/x-www-form-urlencoded.
        internal HttpContent ToContent()
        {
            if (files.Count == 0) return new FormUrlEncodedContent(fields);
            MultipartFormDataContent multipart = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> field in fields)
                multipart.Add(new StringContent(field.Value, Encoding.UTF8), field.Key);
            foreach (BinaryField file in files)
            {
                ByteArrayContent part = new ByteArrayContent(file.contents);
                part.Headers.ContentType = new MediaTypeHeaderValue(file.mimeType);
                multipart.Add(part, file.name, file.fileName);
            }
            return multipart;
        }
    }

    public class WWW : CustomYieldInstruction
    {
        static HttpClient client;
        static IWebProxy clientProxy;

        readonly byte[] data = new byte[0];
        public string url { get; private set; }
        public string error { get; private set; }
        public Dictionary<string, string> responseHeaders { get; private set; }
        /// <summary>
        /// Always false here, so a coroutine that yields this WWW resumes at once; Unity keeps
        /// waiting until the download is done.
        /// </summary>
        public override bool keepWaiting { get { return false; } }

        public WWW(string url) : this(url, (WWWForm)null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            responseHeaders = new Dictionary<string, string>();
            data = Send(form);
        }

        // One client per proxy setting, so a test that sets HttpClient.DefaultProxy gets a client that uses it.
        static HttpClient Client
        {
            get
            {
                IWebProxy proxy = HttpClient.DefaultProxy;
                if (client == null || clientProxy != proxy)
                {
                    client = new HttpClient(new SocketsHttpHandler { UseProxy = true, Proxy = proxy, AllowAutoRedirect = true })
                    {
                        Timeout = TimeSpan.FromSeconds(30)
                    };
                    clientProxy = proxy;
                }
                return client;
            }
        }

        byte[] Send(WWWForm form)
        {
            // Unity has no such switch: with NO_NETWORK set to 1, no request is made and only
            // error is set, leaving the body empty.
            if (Environment.GetEnvironmentVariable("NO_NETWORK") == "1")
            {
                error = "Cannot connect to destination host";
                return new byte[0];
            }
            // Only loopback is contacted: the host when it is reached directly, else the proxy (http_proxy) it goes through.
            Uri uri = new Uri(url);
            Uri proxy = HttpClient.DefaultProxy.GetProxy(uri);
            bool direct = proxy == null || proxy == uri || HttpClient.DefaultProxy.IsBypassed(uri);
            if (direct ? !uri.IsLoopback : !proxy.IsLoopback)
            {
                error = "Cannot connect to destination host (no http_proxy on loopback)";
                return new byte[0];
            }
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (form != null) request.Content = form.ToContent();
                using (HttpResponseMessage response = Client.Send(request))
                {
                    foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
                        responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
                        responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    responseHeaders["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    if (!response.IsSuccessStatusCode)
                        error = (int)response.StatusCode + " " + (response.ReasonPhrase ?? response.StatusCode.ToString());
                    using (Stream body = response.Content.ReadAsStream())
                    using (MemoryStream copy = new MemoryStream())
                    {
                        body.CopyTo(copy);
                        return copy.ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
                return new byte[0];
            }
        }

        public string text { get { return Encoding.UTF8.GetString(data); } }

        // A body that is no image gives Unity's small placeholder texture.
        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(2, 2);
                if (!tex.LoadImage(data)) tex = new Texture2D(8, 8);
                return tex;
            }
        }

        public AudioClip GetAudioClip()
        {
            return GetAudioClip(false);
        }

        /// <summary>
        /// threeD is ignored and the body is read only as WAV, whereas Unity picks the audio format
        /// from the URL's file extension.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD)
        {
            string name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath);
            return AudioClip.FromWav(name, data);
        }

        public AssetBundle assetBundle { get { return AssetBundle.FromBytes(data); } }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            // version is ignored and nothing is cached, so each call downloads again, unlike
            // Unity, which reuses a cached bundle with the same URL and version.
            return new WWW(url);
        }
    }
}
