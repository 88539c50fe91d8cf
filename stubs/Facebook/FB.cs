// Stand-in for the Facebook SDK's FB class: sign-in and Graph calls answered for the user named by env FB_USER ("id,name").
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            // Here a token being present is enough; the SDK also counts an expired token as signed
            // out.
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            Console.WriteLine("facebook: init");
            // onHideUnity is never called here, unlike the SDK, which calls it when its screens
            // hide or show the game.
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            // No login dialog appears here: each requested permission is granted and the FB_USER
            // user is signed in, where the SDK asks the person.
            List<string> granted = permissions != null ? new List<string>(permissions) : new List<string>();
            FacebookResult result;
            string[] user = User();
            if (user == null)
            {
                Console.WriteLine("facebook: login " + string.Join(",", granted) + " cancelled");
                result = new FacebookResult(new Dictionary<string, object> { { "cancelled", true } });
                result.Cancelled = true;
            }
            else
            {
                AccessToken.CurrentAccessToken = new AccessToken("fb-token-" + user[0], user[0]);
                Console.WriteLine("facebook: login " + string.Join(",", granted) + " user " + user[0]);
                result = new FacebookResult(new Dictionary<string, object>
                {
                    { "user_id", user[0] },
                    { "access_token", AccessToken.CurrentAccessToken.TokenString },
                    { "permissions", string.Join(",", granted) },
                    { "granted_permissions", granted }
                });
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        // The app was not opened from an app link: the result carries an empty Url.
        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            Console.WriteLine("facebook: get app link");
            FacebookResult result = new FacebookResult(new Dictionary<string, object>());
            result.Url = "";
            if (callback != null)
            {
                callback(result);
            }
        }

        public static void LogOut()
        {
            Console.WriteLine("facebook: logout");
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// formData is ignored and nothing goes over the network; the answer comes from Graph
        /// below.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, WWWForm formData = null)
        {
            Console.WriteLine("facebook: api " + method + " " + query);
            FacebookResult result = Graph(query, method);
            if (callback != null)
            {
                callback(result);
            }
        }

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription,
            Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            Console.WriteLine("facebook: feed share " + link + " " + linkName);
            // No share dialog opens and only link and linkName are used; the post id is made from
            // the clock, not given by a server.
            FacebookResult result = Dialog("postId", "post-" + DateTime.UtcNow.Ticks);
            if (callback != null)
            {
                callback(result);
            }
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                Console.WriteLine("facebook: app invite " + appLinkUrl);
                FacebookResult result = Dialog("didComplete", true);
                if (callback != null)
                {
                    callback(result);
                }
            }

            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                Console.WriteLine("facebook: refresh access token");
                AccessToken token = AccessToken.CurrentAccessToken;
                FacebookResult result = token == null
                    ? FacebookResult.Failed("No current access token")
                    : new FacebookResult(new Dictionary<string, object>
                    {
                        { "user_id", token.UserId },
                        { "access_token", token.TokenString }
                    });
                if (callback != null)
                {
                    callback(result);
                }
            }
        }

        // The stand-in user as { id, name }, or null when FB_USER is unset (nobody there to sign in).
        private static string[] User()
        {
            string value = Environment.GetEnvironmentVariable("FB_USER");
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            int comma = value.IndexOf(',');
            return comma < 0
                ? new[] { value.Trim(), value.Trim() }
                : new[] { value.Substring(0, comma).Trim(), value.Substring(comma + 1).Trim() };
        }

        // A dialog (share, invite) completes when the stand-in user is there, else it is cancelled.
        private static FacebookResult Dialog(string key, object value)
        {
            if (User() == null)
            {
                var cancelled = new FacebookResult(new Dictionary<string, object> { { "cancelled", true } });
                cancelled.Cancelled = true;
                return cancelled;
            }
            return new FacebookResult(new Dictionary<string, object> { { key, value } });
        }

        private static FacebookResult Graph(string query, HttpMethod method)
        {
            AccessToken token = AccessToken.CurrentAccessToken;
            string[] user = User();
            if (token == null || user == null)
            {
                return FacebookResult.Failed("An active access token must be used to query information about the current user.");
            }
            string path = query.TrimStart('/');
            var args = new Dictionary<string, string>();
            int mark = path.IndexOf('?');
            if (mark >= 0)
            {
                foreach (string pair in path.Substring(mark + 1).Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0)
                    {
                        args[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1));
                    }
                }
                path = path.Substring(0, mark);
            }
            string[] parts = path.Split('/');
            string node = parts[0] == "me" ? token.UserId : parts[0];
            string edge = parts.Length > 1 ? parts[1] : "";

            if (edge == "picture")
            {
                int width = args.ContainsKey("width") ? int.Parse(args["width"]) : 50;
                int height = args.ContainsKey("height") ? int.Parse(args["height"]) : 50;
                var picture = new FacebookResult(new Dictionary<string, object> { { "width", width }, { "height", height } });
                picture.Texture = new Texture2D(width, height);
                return picture;
            }
            if (edge == "friends")
            {
                // The friend list is always empty, unlike the Graph API, which lists friends who
                // also use the app.
                return new FacebookResult(new Dictionary<string, object> { { "data", new List<object>() } });
            }
            if (edge == "scores" && method == HttpMethod.POST)
            {
                // Posted scores are acknowledged but not kept, and reading scores falls through to
                // the failure at the end.
                return new FacebookResult(new Dictionary<string, object> { { "success", true } });
            }
            if (edge == "" && node == token.UserId)
            {
                string name = user[1];
                int space = name.IndexOf(' ');
                // The email is built from the user id and given whatever was granted; the Graph
                // API gives the real address only with the email permission.
                var profile = new Dictionary<string, object>
                {
                    { "name", name },
                    { "first_name", space < 0 ? name : name.Substring(0, space) },
                    { "last_name", space < 0 ? "" : name.Substring(space + 1) },
                    { "email", token.UserId + "@facebook.test" }
                };
                var data = new Dictionary<string, object> { { "id", token.UserId } };
                string fields = args.ContainsKey("fields") ? args["fields"] : "name";
                foreach (string field in fields.Split(','))
                {
                    if (profile.ContainsKey(field))
                    {
                        data[field] = profile[field];
                    }
                }
                return new FacebookResult(data);
            }
            // Any other node or edge fails here, including other users' profiles.
            return FacebookResult.Failed("Unsupported " + method + " request: " + query);
        }
    }
}
