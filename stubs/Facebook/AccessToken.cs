// Stand-in for Facebook.Unity.AccessToken: the signed-in stand-in user's token.
namespace Facebook.Unity
{
    /// <summary>
    /// Only the token string and user id are kept here; the SDK's AccessToken also carries the
    /// expiry, the permissions and the last refresh time.
    /// </summary>
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }

        internal AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }
    }
}
