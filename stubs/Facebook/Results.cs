// Stand-in for the Facebook SDK's result interfaces and delegates: plain results the stand-in FB hands to callbacks.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST
    }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    public interface IAppInviteResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }
    }

    public interface IAccessTokenRefreshResult : IResult
    {
    }

    // One result class serves every kind of call; RawResult is the JSON text of ResultDictionary.
    internal class FacebookResult : IGraphResult, ILoginResult, IShareResult, IAppInviteResult, IAppRequestResult,
        IAppLinkResult, IAccessTokenRefreshResult
    {
        private static readonly JsonSerializerOptions JsonOptions =
            new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public Texture2D Texture { get; set; }
        public string Url { get; set; }

        /// <summary>
        /// Cancelled is never set, so it stays false even when the data holds a cancelled flag,
        /// which the SDK's results read from the response.
        /// </summary>
        public FacebookResult(Dictionary<string, object> data)
        {
            ResultDictionary = data;
            RawResult = JsonSerializer.Serialize(data, JsonOptions);
        }

        public static FacebookResult Failed(string error)
        {
            var result = new FacebookResult(new Dictionary<string, object> { { "error", error } });
            result.Error = error;
            return result;
        }

        public override string ToString()
        {
            return RawResult;
        }
    }
}
