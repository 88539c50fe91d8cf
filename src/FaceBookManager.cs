/*
 * Wraps the Facebook Unity SDK in a singleton that is created on first use and persists across
 * scenes. Init starts the SDK, and SetInit then requests the app link and, when a session was
 * restored, the profile. Login, share, invite and score calls each pass a private callback. That
 * callback either stores the returned data in public fields or forwards the result to a public
 * delegate that UI components subscribe to. The profile name and picture arrive asynchronously, so
 * callers wait until those fields are non-null. Share and Invite build Uris from AppLinkURL, which
 * is set only by the app-link callback.
 */
using UnityEngine;
using Facebook.Unity;
using Facebook.MiniJSON;
using System.Collections.Generic;

public class FaceBookManager : MonoBehaviour {

    static FaceBookManager instance;
	/// <summary>
	/// The first access creates a GameObject with this component and keeps it across scene loads.
	/// Awake does not assign the instance, so a FaceBookManager placed in a scene by hand is not
	/// the one returned here.
	/// </summary>
	public static FaceBookManager Instance {
		get {
			if (instance == null) {
				GameObject go = new GameObject("FaceBookManager");
				instance = go.AddComponent<FaceBookManager>();
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}


	/// <summary>
	/// Null until DisplayUserName succeeds; FBTest waits on this value.
	/// </summary>
	public string UserName;
    public string FirstName;
    public string LastName;
    public string MyId;
    public string MyEmail;
    /// <summary>
    /// Null until ProfilePicCallBack succeeds; FBTest waits on this value.
    /// </summary>
    public Sprite UserPic = null;
    public Texture2D ProfilePic = null;
    public string AppLinkURL;
    public string USERPICURL;
    /// <summary>
    /// Each delegate is a public field that subscribers join with += and leave with -=. It is null
    /// when nobody is subscribed, which is why every forwarding callback checks for null first.
    /// </summary>
    public delegate void OnComplateFBLogin(IResult result);
    public OnComplateFBLogin onComplateLogin;
    public delegate void OnComplateFBShare(IResult result);
    public OnComplateFBShare onComplateFBShare;
    public delegate void OnInviteResult(IResult result);
    public OnInviteResult onInviteResult;
    public delegate void OnChallangeResult(IAppRequestResult result);
    public OnChallangeResult onChallangeResult;
    public delegate void OnSubmitedScore(IResult result);
    public OnSubmitedScore onSubmitedScore;

    public List<object> ScoreList;

    /// <summary>
    /// A cached copy of the login state, updated by Init, SetInit, the login callback and LogOut.
    /// It can differ from FB.IsLoggedIn between those calls.
    /// </summary>
    public bool IsLoggedIn { get; set; }
    public FBLOGINCLASS FBLOG;

    void Awake()
    {
        
    }

    #region Plugin initlization

    /// <summary>
    /// When the SDK is already initialised, SetInit does not run again, so no app-link or profile
    /// request is made on that path.
    /// </summary>
    public void Init()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(SetInit, SetOnHide);
        }
        else
        {
            IsLoggedIn = FB.IsLoggedIn;
        }
    }

    /// <summary>
    /// Runs once SDK init completes. The profile is fetched only when a previous session was
    /// restored. The app link sets AppLinkURL, which Share and Invite need.
    /// </summary>
    private void SetInit()
    {
        FB.GetAppLink(DealWithAppLink);
        if (FB.IsLoggedIn)
        {
            GetProfile();
        }
        // GetProfile above only starts requests, so the profile fields may still be null at this
        // point.
        IsLoggedIn = FB.IsLoggedIn;
    }

    /// <summary>
    /// The SDK passes false when its own UI covers the game. Time is paused with timeScale 0 and
    /// resumed with timeScale 1, which ignores any other scale that was set before.
    /// </summary>
    private void SetOnHide(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    #endregion


    #region Get ProfileName,Id,Picture

    /// <summary>
    /// The two requests are independent, so their callbacks can arrive in either order.
    /// </summary>
    public void GetProfile()
    {
        FB.API("/me?fields=first_name,last_name,name,email", HttpMethod.GET, DisplayUserName);
        // The 128x128 size requested here matches the Rect used to build the sprite in
        // ProfilePicCallBack.
        FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, ProfilePicCallBack);
    }

    private void DisplayUserName(IResult result)
    {
       Debug.Log(result.ToString());
        if (result.Error == null)
        {
            // Prefixing "" converts the dictionary value to a string. The indexer throws if a key
            // is missing, whereas email is only checked for logging and MyEmail is not set here.
            UserName = "" + result.ResultDictionary["name"];
            FirstName = "" + result.ResultDictionary["first_name"];
            LastName = "" + result.ResultDictionary["last_name"];
            if (result.ResultDictionary.ContainsKey("email"))
            {
                Debug.Log("Email Added");
            }
            else
            {
                Debug.Log("Email Not Added");
            }
            Debug.Log(UserName);
        }
        else
        {
            Debug.Log(result.Error);
        }
    }

    private void DisplayUserPic(IGraphResult result)
    {
        ProfilePic = result.Texture.RoundCrop();
        if (result.Texture != null)
        {
         UserPic = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
        }
    }

    private void ProfilePicCallBack(IGraphResult result)
    {
        if (result.Error == null)
        {
            ProfilePic = result.Texture;
            // The Rect assumes the texture is at least 128 by 128. A zero Vector2 puts the
            // sprite's pivot at its bottom-left corner.
            UserPic = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
        }
    }

   

    #endregion


    #region AppRequest and Share

    private void DealWithAppLink(IAppLinkResult result)
    {
        // A null or empty Url is replaced with a fixed address, so AppLinkURL holds a value once
        // this callback has run.
        if (!string.IsNullOrEmpty(result.Url))
        {
            AppLinkURL = result.Url;
            Debug.Log(AppLinkURL);
        }
        else
        {
            AppLinkURL = "https://google.com";
        }
    }

    public void Share()
    {
        // AppLinkURL is null until DealWithAppLink runs, and System.Uri throws
        // ArgumentNullException when given null.
        FB.FeedShare("", new System.Uri(AppLinkURL), "Crazy Colors", "Caption", "Check This Game",
            new System.Uri("http://studio.example/wp-content/themes/studio/assets/images/logo.png"), "", ShareCallBack);
    }

    /// <summary>
    /// The result is passed on only if something has subscribed; otherwise it is dropped.
    /// </summary>
    private void ShareCallBack(IResult result)
    {
        if (onComplateFBShare != null)
        {
            Debug.Log("FromDelegate");
            onComplateFBShare(result);
        }
    }

	

	#endregion


    #region Login and Logout Events

    public void FBLogin()
    {
        List<string> perms = new List<string>() { "public_profile" };
        FB.LogInWithReadPermissions(perms, FBLoginCallBack);
    }

    public void FBLoginCallBack(IResult result)
    {
        Debug.Log("Login Result");
        Debug.Log(result.Error);
        // Cancelled or failed logins skip parsing the id and the delegate, so subscribers hear
        // only about successful logins.
        if (result.Error == null && !result.Cancelled)
        {
            MyId = result.ResultDictionary["user_id"].ToString();
            Debug.Log("User ID"+ result.ResultDictionary["user_id"]);
            FBLOG = JsonUtility.FromJson<FBLOGINCLASS>(result.RawResult);

        	if (FB.IsLoggedIn)
        	{
                IsLoggedIn = true;
                 GetProfile();
        	}
            else
            {
                OBTATIAHud.Instance.HudHide();
           }
            if (onComplateLogin != null)
            {
                // This is invoked right after GetProfile starts its requests, so the name and
                // picture may still be null when subscribers run.
                onComplateLogin(result);
            }
        }
        else
        {
            OBTATIAHud.Instance.HudHide();
        }
        // Runs on every path, including those where a branch above has already hidden the hud.
        OBTATIAHud.Instance.HudHide();

       
    }

    #endregion


    #region Invites

    public void Invite()
    {
        // Uses the mobile-only FB.Mobile API and needs AppLinkURL to be set, as Share does.
        FB.Mobile.AppInvite(new System.Uri(AppLinkURL),
            new System.Uri("http://studio.example/wp-content/themes/studio/assets/images/logo.png"), InviteCallBack);
    }

    private void InviteCallBack(IResult result)
    {
        if (onInviteResult != null)
        {
            onInviteResult(result);
        }
    }

    #endregion


    #region LeaderBoard

    public void ShowLeaderBoard()
    {
        // Requests at most 100 friends, with their first name, last name and id.
        FB.API("me/friends?fields=first_name,last_name,id&limit=100", HttpMethod.GET, LeaderCallBack);
        
    }

    public void GetEmail()
    {
        FB.API("me?fields=email", HttpMethod.GET, EmailCallBack);    
    }

    private void EmailCallBack(IResult result)
    {
        Debug.Log("Login EMail:-" + result.RawResult);
    }

    private void LeaderCallBack(IResult result)
    {
        if (result.Error != null)
        {
            return;
        }
        Debug.Log(result.RawResult.ToString());
        // MiniJSON returns nested objects as dictionaries and arrays as List<object>. A response
        // without a "data" key makes the indexer below throw.
        var dict = Json.Deserialize(result.RawResult.ToString()) as Dictionary<string, object>;
        ScoreList = (List<object>)dict["data"];

        int TotalCount= ScoreList.Count;
        Debug.Log(TotalCount.ToString() + " Total");
        int count = 0;
             // An item that fails to cast or lacks a name key is logged and skipped. Only items
             // that are read successfully increase count.
             foreach(object item in ScoreList){
            try
            {

                var friend = (Dictionary<string, object>)item;
                Debug.Log(" " + friend["first_name"].ToString() + " "
                    + friend["last_name"].ToString());
                  count++;

            }
            catch(System.Exception e)
                {
                 
                    Debug.Log(e.ToString()); 
                }
        }
      
        for(int i=count; i < 20; i++)
        {

          
        }
    }

    private void GetPhotoOf_friend(string id, int index)
    {
        // The final null is the form-data argument, which a GET request does not use.
        FB.API(id + "/picture?type=square&height=128&width=128", HttpMethod.GET, delegate (IGraphResult result)
        {
           
            if (result.Error != null)
            {
                Debug.Log("Error");
            }
            else
            {
                try {
                    Sprite s = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
                    Debug.Log(result.ToString());
                }
               catch(System.Exception)
                {

                }


            }
                
        }, null);
    }

    public void SetScore(int Score)
    {
       
        Debug.Log("Score......"+Score);
        WWWForm myform = new WWWForm();
        // The score is sent as a decimal string in a form field of the POST request to me/scores.
        myform.AddField("score", Score.ToString());
        FB.API("me/scores", HttpMethod.POST, SetScoreCallBack, myform);
    }

    /// <summary>
    /// Fires for success, cancellation and error alike; FBTest's handler tells these cases apart.
    /// </summary>
    private void SetScoreCallBack(IResult result)
    {
        if (onSubmitedScore != null)
        {
            onSubmitedScore(result);
        }
        Debug.Log("Score Call Back"+result.RawResult);
    }

    #endregion


    #region Log Out

    /// <summary>
    /// IsLoggedIn is cleared even when the SDK was not logged in. The cached profile fields and
    /// picture keep their values.
    /// </summary>
    public void LogOut()
    {
        if (FB.IsLoggedIn)
        {
            FB.LogOut();
        }
        IsLoggedIn = false;
    }

    #endregion

}
