/*
 * Connects UI buttons to the FaceBookManager singleton and listens for the results it reports
 * through its delegates. OnEnable subscribes the handlers and OnDisable removes them, so results
 * reach this object only while it is enabled. After a successful login, DealWithMYFBMenu switches
 * between the logged-in and logged-out objects. If the manager's name or picture has not arrived
 * yet, it starts a coroutine that checks every frame and runs the menu update again once the value
 * is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine.UI;

public class FBTest : MonoBehaviour {

    public GameObject LoggedInObject;
    public GameObject LoggedOutObject;
    public Image ProfilePic;
    public Text ProfileName;
    public Button LbButton;
    public Sprite LeaderBoardImage;
    public Sprite FacebookImage;
    void Awake()
	{
       // The first access to Instance creates the manager object if none exists. Init calls
       // FB.Init only when the SDK is not initialised yet; otherwise it just copies the current
       // login state.
       FaceBookManager.Instance.Init();
        if (  FB.IsLoggedIn)
        {

            
        }
	}

    #region FaceBook Login

    public void FBLogin()
    {
        FaceBookManager.Instance.FBLogin();
    }

    /// <summary>
    /// The manager calls this only for login results that have no error and were not cancelled, so
    /// in practice it reaches the else branch.
    /// </summary>
    private void OnLoginComplate(IResult result)
    {
        if (result.Error != null)
        {
            Debug.Log(result.Error);
        }
        else
        {
            if (FB.IsLoggedIn)
            {
                Debug.Log("FaceBook Is LoggedIn");
                // Both branches pass FB.IsLoggedIn, and DealWithMYFBMenu only acts when that value
                // is true.
                DealWithMYFBMenu(FB.IsLoggedIn);

            }
            else
            {
                Debug.Log("FaceBook Is NOT LoggedIn");
                DealWithMYFBMenu(FB.IsLoggedIn);
            }

        }
        if (FB.IsLoggedIn)
        {
        }
    }


    /// <summary>
    /// Passing false changes nothing, so the logged-out object stays as it was.
    /// </summary>
    private void DealWithMYFBMenu(bool IsLoggedIn)
    {
        if (IsLoggedIn == true)
        {
            LoggedInObject.SetActive(true);
            LoggedOutObject.SetActive(false);
            // The manager fills UserName asynchronously when its /me request answers, so a null
            // value means that answer has not arrived yet.
            if (FaceBookManager.Instance.UserName != null)
            {
            }
            else
            {
                StartCoroutine(WaitForProfileName());
            }

            if (FaceBookManager.Instance.UserPic != null)
            {
            }
            else
            {
                StartCoroutine(WaitForProfilePicture());
            }

        }

    }


    /// <summary>
    /// Yields once per frame until UserPic is set, then re-runs DealWithMYFBMenu with the manager's
    /// cached IsLoggedIn so that both profile values are checked again.
    /// </summary>
    IEnumerator WaitForProfilePicture()
    {
        while (FaceBookManager.Instance.UserPic == null)
        {
            yield return null;
        }
        DealWithMYFBMenu(FaceBookManager.Instance.IsLoggedIn);
    }

    IEnumerator WaitForProfileName()
    {
        while (FaceBookManager.Instance.UserName == null)
        {
            yield return null;
        }
        DealWithMYFBMenu(FaceBookManager.Instance.IsLoggedIn);
    }

    #endregion

    #region Share App link

    public void Share()
    {
        FaceBookManager.Instance.Share();
    }

    #endregion

    #region Invite(AppRequest)

    public void Invite()
    {
        FaceBookManager.Instance.Invite();
    }

    #endregion

    #region CallBacks
    /// <summary>
    /// Checks run in a fixed order: cancellation, then error text, then raw result. A result with
    /// none of these logs nothing.
    /// </summary>
    private void onComplateFBShare(IResult result)
    {
        if (result.Cancelled)
        {
            Debug.Log("Share Canceled");

        }else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Share Error......." + result.Error);

        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Share Success");

        }

    }

    private void onInviteResult(IResult result)
    {
        if (result.Cancelled)
        {
            Debug.Log("Invite Canceled");
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Invite Error");
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Invite Success");
        }
    }

    /// <summary>
    /// The raw result is logged first, whatever the outcome.
    /// </summary>
    private void onChallangeResult(IAppRequestResult result)
    {
        Debug.Log("Result........."+result.RawResult);
        if (result.Cancelled)
        {
            Debug.Log("Challange Canceled");
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Challange Error");
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Challange Success");

        }
    }

    private void onSubmitedScore(IResult result)
    {
        if (result.Cancelled)
        {
            Debug.Log("Score Submit Canceled");

        }else if (!string.IsNullOrEmpty(result.Error))
        {
            // On an error, both the raw response and the error text are logged.
            Debug.Log("Score Submit Error"+result.RawResult);
            Debug.Log("Error Is "+result.Error);

        }else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Score Submit");

        }
    }
    #endregion

    #region LeaderBoard

    /// <summary>
    /// When not logged in, this starts the login flow instead of requesting the friend list.
    /// </summary>
    public void ShowLeaderBoard()
    {
        
        SoundManager.Instance.PlayTapSound();
        // Reads the SDK's live login state, not the manager's cached IsLoggedIn.
        if(FB.IsLoggedIn==true
            )
        {
            FaceBookManager.Instance.ShowLeaderBoard();
        }
        else
        {
            FBLogin();
        }
    }

    #endregion

    #region SetScore

    public void SetScore()
    {
        // The integer overload of Random.Range excludes its upper bound, so the test score is
        // between 10 and 199.
        FaceBookManager.Instance.SetScore(Random.Range(10,200));
    }
    #endregion

    /// <summary>
    /// Each += here is matched by a -= in OnDisable, so repeated enable and disable cycles do not
    /// stack duplicate handler calls.
    /// </summary>
    void OnEnable()
    {
             FaceBookManager.Instance.onComplateLogin += OnLoginComplate;
             FaceBookManager.Instance.onComplateFBShare += onComplateFBShare;
             FaceBookManager.Instance.onInviteResult += onInviteResult;
             FaceBookManager.Instance.onChallangeResult += onChallangeResult;
             FaceBookManager.Instance.onSubmitedScore += onSubmitedScore;
      
    }
    void OnDisable()
    {
        FaceBookManager.Instance.onComplateFBShare -= onComplateFBShare;
        FaceBookManager.Instance.onComplateLogin -= OnLoginComplate;
        FaceBookManager.Instance.onInviteResult -= onInviteResult;
        FaceBookManager.Instance.onChallangeResult -= onChallangeResult;
        FaceBookManager.Instance.onSubmitedScore -= onSubmitedScore;
    }
}
