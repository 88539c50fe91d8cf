/*
 * Drives the login front end: it slides the title, login, sign-up and forgot-password panels with
 * DOTween, and posts forms to a web service for email login, email or Facebook sign-up, password
 * reset and profile lookup. Each server call is a coroutine that yields on a WWW request, parses
 * the reply with JsonUtility into the LoginClasses types, and then either shows the server message
 * or copies profile fields into GameConstant. The success paths all end at the users/me profile
 * fetch and then load scene index 2; email and Facebook login both pass their token to AutoLogin
 * for that step. ScreenID records which panel is open so the Escape key can close it. A shared
 * OBTATIAHud is shown while requests run and hidden on most exits.
 */
using System.Collections.Generic;
using ANMiniJSON;
using DG.Tweening;
using UnityEngine.Networking;
using LoginClasses;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;
using Facebook;
using System;

using System.Collections;
using UnityEngine.SceneManagement;

namespace LoginClasses
{
	/// <summary>
	/// Profile payload of the users/me reply. JsonUtility fills these public fields by matching
	/// their names to the JSON keys, so a renamed field is silently left at its default.
	/// </summary>
	[System.Serializable]
	public class Data
	{
		public string _id;
		public string name;
		public string email;
		public int numeric_id;
		public string gender;
		public bool is_active;
		public int chips;
		public int diamond;
		public int silver;
		public string key;
		public int emojis;
		public int dealers;
		public int decks;
		public int tips;
		public string country;
		public string language;
		public string profile_pic;
		public int profile_icon;
		public int groupicon;
		public int groupid;
		public int grouplevel;
		public string groupname;
		/// <summary>
		/// Cards of the player's best hand, copied unchanged into GameConstant.BestHandCard by
		/// AutoLogin.
		/// </summary>
		public List<int> best_hand;
		public string best_hand_type;
}
	/// <summary>
	/// Reply to the login and facebook_login requests. Status 1 carries a token, and
	/// FacebookLoginProcess also handles statuses 0 and 2 separately.
	/// </summary>
	[System.Serializable]
	public class LoginObject
	{
		public int status;
		public string message;
		public string message_code;
		public string token;
	}
	/// <summary>
	/// Reply to signup. ForGotPassWordProcess also uses it to read the reset_password reply, where
	/// only message is shown.
	/// </summary>
	[System.Serializable]
	public class SignUpObject
	{
		public int status;
		public string message;
		public string message_code;
		public string token;
	}
	/// <summary>
	/// Reply to users/me. Status 1 means data is filled, and AutoLogin treats status 4 as a
	/// deactivated account.
	/// </summary>
	[System.Serializable]
	public class UserDetails
	{
		public int status;
		public string message;
		public string message_code;
		public Data data;
	}
	/// <summary>
	/// Its status is a string, unlike the int status of the other reply types.
	/// </summary>
	[System.Serializable]
	public class UserWalletObject
	{
		public string method;
		public string status;
		public string message;
		public string wallet;
	}
	[System.Serializable]
	public class WebServiceBack
	{
		public int status;
		public string message;
		public string message_code;
	}

}

public class LoginActivity : MonoBehaviour
{
	/// <summary>
	/// Set while this component is enabled and cleared in OnDisable, so other scripts see null once
	/// it is disabled.
	/// </summary>
	public static LoginActivity Instance;
	#region SCREENS
	public GameObject LoginScreenUI;
	public GameObject TitleScreenUI;
	public GameObject ForgotPWSScreen;
	public GameObject PlayTable;
	public GameObject SignUpFBScreen;
	#endregion
	#region LOGIN_CONTROLS
	[Header("Login Controls")]
	public InputField TxtPassword;
	public InputField TxtEmail;
	public Toggle RememberPws;
	public Text LoginFailedInfo;
	#endregion
	#region SIGNUP_CONTROLS
	[Header("SignUp Controls")]
	public GameObject SignUpScreen;
	public GameObject SignUpUI1;
	public GameObject SignUpUI2;
	public InputField STxtPassword;
	public InputField STxtPassword2;
	public InputField STxtEmail;
	public InputField STxtCountry;
	public InputField STxtName;
	public Toggle SMale;
	public Toggle SFemale;
	public List<Toggle> LangToggle;
	public Text SignUpInfo1;
	public Text SignUpInfo2;
	/// <summary>
	/// Set true by both sign-up paths and by AutoLogin as soon as a token exists, before the
	/// profile fetch has succeeded.
	/// </summary>
	public static bool IsLoggedin = false;
	#endregion
	#region SIGNUP_FB
	public GameObject FaceBookLoginButton;
	[Header("FB SignUp Controls")]
	public InputField FBSTxtFname;
	public InputField FBSTxtLname;
	public InputField FBSTxtEmail;
	public InputField FBSTxtPhoneno;
	public Toggle FBSMale;
	public Toggle FBSFemale;
	public Text FBSignUpInfo;
	#endregion
	#region Forgot Password
	[Header("Forgot Password")]
	public InputField ForgotPassInput;
	public Text ForgotPassINfo;
	#endregion

	public static string PLAYERNAME;
	static string usertoken;
	/// <summary>
	/// Each read goes back to PlayerPrefs and refreshes the backing field, and each write saves
	/// PlayerPrefs at once, so the value survives a restart. Email and Password below follow the
	/// same pattern.
	/// </summary>
	public static string UserToken
	{
		get
		{
			usertoken = PlayerPrefs.GetString("usertoken", string.Empty);
			return usertoken;
		}
		set
		{
			usertoken = value;
			PlayerPrefs.SetString("usertoken", value);
			PlayerPrefs.Save();
		}
	}
	static string email;
	/// <summary>
	/// Stored under the lowercase keys "email" and "password". Start instead prefills the fields
	/// from the separate "Email" and "Pass" keys, which LoginProcess writes alongside these.
	/// </summary>
	public static string Email
	{
		get
		{
			email = PlayerPrefs.GetString("email", string.Empty);
			return email;
		}
		set
		{
			email = value;
			PlayerPrefs.SetString("email", value);
			PlayerPrefs.Save();
		}
	}
	static string password;
	public static string Password
	{
		get
		{
			password = PlayerPrefs.GetString("password", string.Empty);
			return password;
		}
		set
		{
			password = value;
			PlayerPrefs.SetString("password", value);
			PlayerPrefs.Save();
		}
	}

	//VIEWS
	public int ScreenID = 0;
	/// <summary>
	/// Last parsed sign-up reply, shared by SignUpProcess and FBSignUpProcess.
	/// </summary>
	public LoginClasses.SignUpObject Signupobject;
	/// <summary>
	/// Last parsed login reply. GetUserBalance reads its token, so LoginProcess or
	/// FacebookLoginProcess must have filled it first.
	/// </summary>
	public LoginClasses.LoginObject loginobject;
	public static bool ISPrivate = false;
	/// <summary>
	/// Set when Facebook login reports status 2. It makes Action_SignupNext run the Facebook
	/// sign-up instead of showing the second sign-up page.
	/// </summary>
	public bool ISFBSignUP;
	public Text FbLoginInfo;
	/// <summary>
	/// Filled by Action_SignUpClick or Action_SignUPWithFB and sent by the sign-up coroutines. lang
	/// keeps its last value when no language toggle is on.
	/// </summary>
	string gender = string.Empty;
	string lang = "english";


	/// <summary>
	/// The handler must be removed again in OnDisable, or FaceBookManager would keep calling into
	/// this disabled component.
	/// </summary>
	private void OnEnable()
	{
		Instance = this;
		FaceBookManager.Instance.onComplateLogin += OnLoginComplate;
	}
	private void OnDisable()
	{
		Instance = null;
		FaceBookManager.Instance.onComplateLogin -= OnLoginComplate;
	}

	/// <summary>
	/// A stored AUTH_KEY goes straight to AutoLogin. Otherwise the title panel slides in, and an
	/// existing Facebook session is logged in again, which ends in OnLoginComplate. ScreenID is
	/// reset only after one frame.
	/// </summary>
	IEnumerator Start()
	{

		FaceBookManager.Instance.Init();



		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		LoginFailedInfo.text = string.Empty;
		if (PlayerPrefs.HasKey("Email"))
		{
			TxtEmail.text = PlayerPrefs.GetString("Email");
		}
		if (PlayerPrefs.HasKey("Pass"))
		{
			TxtPassword.text = PlayerPrefs.GetString("Pass");
		}
		if (GameConstant.AUTH_KEY != null && GameConstant.AUTH_KEY != string.Empty)
		{
			StartCoroutine("AutoLogin");
		}
		else
		{
			TitleScreenUI.transform.DOLocalMoveY(0, 0.5f);
			if (FaceBookManager.Instance.IsLoggedIn)
			{
				FaceBookManager.Instance.FBLogin();
			}
		}
		yield return null;
		ScreenID = 0;
	}



    /// <summary>
    /// Escape closes the panel that ScreenID names: 3 is forgot password, 2 is sign-up and 1 is
    /// login. At 0, the title, it does nothing.
    /// </summary>
    void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (ScreenID == 3)
			{
				ForgotPasswordClose();
			}
			else if (ScreenID == 2)
			{
				Action_SignUp_Close();
			}
			else if (ScreenID == 1)
			{
				Action_Login_Close();
			}
		}
	}
	public void Action_Login_Open()
	{
		SoundManager.Instance.PlayTapSound();
		// Panels are moved rather than toggled: Y 700 or -700 puts them off screen and 0 brings
		// them in, each move taking half a second.
		TitleScreenUI.transform.DOLocalMoveY(700, 0.5f);
		LoginScreenUI.transform.DOLocalMoveY(0, 0.5f);
		ScreenID = 1;
	}
	public void Action_LoginGuest()
	{
		SoundManager.Instance.PlayTapSound();

	}
	public void Action_Login_Close()
	{
		SoundManager.Instance.PlayBackSound();
		LoginScreenUI.transform.DOLocalMoveY(-700, 0.5f);
		TitleScreenUI.transform.DOLocalMoveY(0, 0.5f);
		ScreenID = 0;
	}
	public void Action_SignUp_Open()
	{
		SoundManager.Instance.PlayTapSound();
		SignUpUI1.SetActive(true);
		SignUpUI2.SetActive(false);
		// Sign-up always restarts on its first page with empty text fields and messages. The
		// country field and the gender and language toggles keep their state.
		SignUpScreen.transform.DOLocalMoveX(0, 0.5f);
		TitleScreenUI.transform.DOLocalMoveY(700, 0.5f);
		SignUpInfo1.text = string.Empty;
		SignUpInfo2.text = string.Empty;

		STxtEmail.text = string.Empty;
		STxtPassword2.text = string.Empty;
		STxtPassword.text = string.Empty;
		STxtName.text = string.Empty;
		ScreenID = 2;
	}
	public void Action_SignUp_Close()
	{
		SoundManager.Instance.PlayBackSound();
		TitleScreenUI.transform.DOLocalMoveY(0, 0.5f);
		// Both sign-up panels are slid away, whichever one was open.
		SignUpScreen.transform.DOLocalMoveX(-1000, 0.5f);
		SignUpFBScreen.transform.DOLocalMoveX(-1000, 0.5f);
		FbLoginInfo.text = string.Empty;
		ScreenID = 1;
	}
	public void ForgotPasswordOpen()
	{
		ForgotPassINfo.text = string.Empty;
		ForgotPassInput.text = string.Empty;
		SoundManager.Instance.PlayTapSound();
		LoginScreenUI.transform.DOLocalMoveY(-700, 0.5f);
		ForgotPWSScreen.transform.DOLocalMoveX(0, 0.5f);
		ScreenID = 3;
	}
	public void ForgotPasswordClose()
	{
		SoundManager.Instance.PlayBackSound();
		ForgotPWSScreen.transform.DOLocalMoveX(1000, 0.5f);
		LoginScreenUI.transform.DOLocalMoveY(0, 0.5f);
		ScreenID = 1;
	}
	public void Action_Support()
	{
		SoundManager.Instance.PlayTapSound();
		UM_ShareUtility.SendMail("Support", "Mera Teen Patti", "support@mail.example");
	}

	public void Action_GetCountry()
	{
		// GetCountry hides the HUD on every exit, including when the user has disabled location.
		OBTATIAHud.Instance.ShowHud();

		StartCoroutine(GetCountry());
	}

	IEnumerator GetCountry()
	{

		if (Input.location.isEnabledByUser)
		{
			Input.location.Start();
			// Polls once a second, up to five times. If the service is still initializing after
			// the fifth wait, maxWait is 0 and the request is abandoned.
			int maxWait = 5;
			while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
			{
				yield return new WaitForSeconds(1);

				maxWait--;
			}

			if (maxWait < 1)
			{
				print("Timed out");
				Input.location.Stop();
				OBTATIAHud.Instance.HudHide();
				yield break;
			}

			if (Input.location.status == LocationServiceStatus.Failed)
			{
				print("Unable to determine device location");
				Input.location.Stop();
				OBTATIAHud.Instance.HudHide();
				yield break;
			}
			else
			{
				// The fix is only logged; the request below sends an empty form.
				print("Location: " + Input.location.lastData.latitude + " " + Input.location.lastData.longitude + " " + Input.location.lastData.altitude);

				Input.location.Stop();
			}

			WWWForm form = new WWWForm();
			WWW www = new WWW("http://203.0.113.10:3001/get_country", form);
			yield return www;
			Debug.Log("COUNTRY Response" + www.text);

			// Only a reply with status 1 fills COUNTRY and the country field; any other reply
			// leaves them unchanged.
			if (www.text != null && www.text != string.Empty)
			{
				var dict = Json.Deserialize(www.text) as Dictionary<string, object>;
				int status = int.Parse(dict["status"].ToString());
				if (status == 1)
				{
					GameConstant.COUNTRY = dict["country"].ToString();
					STxtCountry.text = GameConstant.COUNTRY;
				}
			}
		}
		OBTATIAHud.Instance.HudHide();
	}

	public void Action_SignupNext()
	{
		SoundManager.Instance.PlayTapSound();
		if (ISFBSignUP)
		{
			OBTATIAHud.Instance.ShowHud();
			StartCoroutine("FBSignUpProcess");
		}
		else
		{
			SignUpUI2.SetActive(true);
		}
	}
	public void Action_SignUpClick()
	{
		SoundManager.Instance.PlayTapSound();
		// Email, both passwords and name must all be non-empty. Gender is male only when SMale is
		// on; in every other case it is female.
		if (STxtEmail.text != null && STxtEmail.text != string.Empty &&
			STxtPassword.text != null && STxtPassword.text != string.Empty &&
				STxtPassword2.text != null && STxtPassword2.text != string.Empty &&
				STxtName.text != null && STxtName.text != string.Empty)
		{
			if (SMale.isOn)
			{
				gender = "male";
			}
			else
			{
				gender = "female";
			}
			// The first language toggle that is on, in list order, sets lang and LANGID 0 to 3. If
			// none is on, both keep their earlier values.
			if (LangToggle[0].isOn) { lang = "english"; GameConstant.LANGID = 0; }
			else if (LangToggle[1].isOn) { lang = "hindi"; GameConstant.LANGID = 1; }
			else if (LangToggle[2].isOn) { lang = "marathi"; GameConstant.LANGID = 2; }
			else if (LangToggle[3].isOn) { lang = "gujarati"; GameConstant.LANGID = 3; }
			// This is checked only after the fill-all check passes, so an empty field reports that
			// message first.
			if (STxtPassword.text != STxtPassword2.text)
			{
				SignUpInfo2.text = "password & confirm password must be same".TranslateifAvailable();
				return;
			}
			OBTATIAHud.Instance.ShowHud();
			StartCoroutine("SignUpProcess");
		}
		else
		{
			SignUpInfo2.text = "Please fill all the details.".TranslateifAvailable();
		}
	}

	/// <summary>
	/// Updates LANGID without touching lang, then asks LocalizationController to apply the language
	/// again.
	/// </summary>
	public void Action_Lang_Chaneg()
	{
		if (LangToggle[0].isOn) { GameConstant.LANGID = 0; }
		else if (LangToggle[1].isOn) { GameConstant.LANGID = 1; }
		else if (LangToggle[2].isOn) { GameConstant.LANGID = 2; }
		else if (LangToggle[3].isOn) { GameConstant.LANGID = 3; }
		LocalizationController.Instance.ChangeLang();
	}

	IEnumerator SignUpProcess()
	{
		// Country is always sent as India and platform as Android, whatever the country field or
		// the device.
		WWWForm form = new WWWForm();
		// Clears the cached picicon preference before a new account is created.
		PlayerPrefs.DeleteKey("picicon");
		form.AddField("gender", gender);
		form.AddField("password", STxtPassword.text);
		form.AddField("email", STxtEmail.text);
		form.AddField("country", "India");
		form.AddField("name", STxtName.text);
		form.AddField("language", lang);
		form.AddField("game_version", "1.0");
		form.AddField("platform", "Android");
		form.AddField("profile_pic", string.Empty);
		form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
		form.AddField("type_of_login", "normal");
		// With no cached push id, one is requested from PushManager and cached, but only on iPhone
		// or Android. On other platforms no onesignal_id field is sent.
		if (GameConstant.PUSHID == string.Empty || GameConstant.PUSHID == null)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			{
				form.AddField("onesignal_id", PushManager.Instance.GetPushID());
				GameConstant.PUSHID = PushManager.Instance.GetPushID();
			}
		}
		else
		{
			form.AddField("onesignal_id", GameConstant.PUSHID);
		}



		WWW www = new WWW("http://203.0.113.10:3001/signup", form);
		yield return www;
		Debug.Log("SignUp Response" + www.text);
		if (www.text != null && www.text != string.Empty)
		{
			Signupobject = JsonUtility.FromJson<LoginClasses.SignUpObject>(www.text);
			if (Signupobject.status == 1)
			{
				// The login panel is brought back before the profile fetch, so a failed fetch
				// leaves the user there with AUTH_KEY already set.
				SignUpScreen.transform.DOLocalMoveX(-1000, 0.5f);
				LoginScreenUI.transform.DOLocalMoveY(0, 0.5f);
				GameConstant.AUTH_KEY = Signupobject.token;
				IsLoggedin = true;
				form = new WWWForm();
				form.AddField("token", GameConstant.AUTH_KEY);
				www = new WWW("http://203.0.113.10:3001/users/me", form);
				yield return www;
				Debug.Log(www.text);
				// A transport error counts the same as a bad status: the HUD is hidden and the
				// coroutine stops.
				LoginClasses.UserDetails userdetails = www.error == null ? JsonUtility.FromJson<LoginClasses.UserDetails>(www.text) : null;
				if (userdetails == null || userdetails.status != 1)
				{
					OBTATIAHud.Instance.HudHide();
					yield break;
				}
				GameConstant.PICICON = userdetails.data.profile_icon;
				GameConstant.PROFILEPIC = userdetails.data.profile_pic;
				GameConstant.CHIPS = userdetails.data.chips;
				GameConstant.DIAMOND = userdetails.data.diamond;
				GameConstant.KEY = userdetails.data.key;
				GameConstant.SILVER = userdetails.data.silver;
				GameConstant.USERNAME = userdetails.data.name;
				GameConstant.USERID = userdetails.data._id;
				GameConstant.PLAYERID = userdetails.data.numeric_id;
				// LoadScene switches scenes after this frame, so the lines after it still run.
				SceneManager.LoadScene(2);
				OBTATIAHud.Instance.HudHide();
				SignUpInfo2.text = Signupobject.message;
			}
			else
			{
				SignUpInfo2.text = Signupobject.message;
			}
		}
		OBTATIAHud.Instance.HudHide();
	}

	/// <summary>
	/// Both fields must be non-empty. The empty-field message is fixed text, not the server's.
	/// </summary>
	public void Action_Login2()
	{
		SoundManager.Instance.PlayTapSound();
		LoginFailedInfo.text = string.Empty;
		if (TxtEmail.text != null && TxtEmail.text != string.Empty && TxtPassword.text != null && TxtPassword.text != string.Empty)
		{
			StartCoroutine(LoginProcess(TxtEmail.text, TxtPassword.text));
		}
		else
		{
			LoginFailedInfo.text = "Incorrect email or password";
		}
	}
	IEnumerator LoginProcess(string EmailID, string Pass)
	{
		OBTATIAHud.Instance.ShowHud();
		WWWForm form = new WWWForm();
		form.AddField("email", EmailID);
		form.AddField("password", Pass);
		form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
		form.AddField("platform", "Android");
		// Unlike SignUpProcess, the push id fetched here is not cached in PUSHID.
		if (GameConstant.PUSHID == null || GameConstant.PUSHID == string.Empty)
		{
			form.AddField("onesignal_id", PushManager.Instance.GetPushID());
		}
		else
		{
			form.AddField("onesignal_id", GameConstant.PUSHID);
		}



		WWW www = new WWW("http://203.0.113.10:3001/login", form);
		yield return www;
		Debug.Log(www.text);
		if (www.text != null && www.text != string.Empty)
		{
			loginobject = JsonUtility.FromJson<LoginObject>(www.text);

			if (loginobject.status == 1)
			{
				// Remember saves the credentials twice: through the Email and Password properties,
				// and under the "Email" and "Pass" keys that Start reads back.
				if (RememberPws.isOn)
				{
					Email = EmailID;
					Password = Pass;
					PlayerPrefs.SetString("Email", EmailID);
					PlayerPrefs.SetString("Pass", Pass);
					PlayerPrefs.Save();
				}
				// The HUD stays up; AutoLogin shows it again, fetches the profile and loads the
				// next scene.
				GameConstant.AUTH_KEY = loginobject.token;
				StartCoroutine("AutoLogin");
			}
			else
			{
				LoginFailedInfo.text = loginobject.message;
				OBTATIAHud.Instance.HudHide();
			}
		}
		else
		{
			LoginFailedInfo.text = "Login Failed";
			OBTATIAHud.Instance.HudHide();
		}

	}

	/// <summary>
	/// Refreshes only CHIPS from users/me, using the token of the last login reply.
	/// </summary>
	public void RefreshUserWallet()
	{
		StartCoroutine("GetUserBalance");
	}
	IEnumerator GetUserBalance()
	{
		WWWForm form = new WWWForm();
		form.AddField("token", loginobject.token);
		WWW www = new WWW("http://203.0.113.10:3001/users/me", form);
		yield return www;
		Debug.Log(www.text);
		LoginClasses.UserDetails userdetails = JsonUtility.FromJson<LoginClasses.UserDetails>(www.text);

		GameConstant.CHIPS = userdetails.data.chips;
	}
	public void ForGotPassWordSend()
	{
		SoundManager.Instance.PlayTapSound();
		ForgotPassINfo.text = string.Empty;
		if (ForgotPassInput.text != string.Empty && ForgotPassInput.text != null)
		{
			StartCoroutine("ForGotPassWordProcess");
		}
		else
		{
			ForgotPassINfo.text = "Enter Email";
		}
	}

	/// <summary>
	/// The reply is read as a SignUpObject, and only its message is shown, whether the reset
	/// succeeded or not.
	/// </summary>
	IEnumerator ForGotPassWordProcess()
	{
		WWWForm form = new WWWForm();
		form.AddField("email", ForgotPassInput.text);
		WWW www = new WWW("http://203.0.113.10:3001/reset_password", form);
		OBTATIAHud.Instance.ShowHud();
		yield return www;
		Debug.Log(www.text);
		LoginClasses.SignUpObject signupobj = JsonUtility.FromJson<LoginClasses.SignUpObject>(www.text);
		OBTATIAHud.Instance.HudHide();
		ForgotPassINfo.text = signupobj.message;
	}



	/// <summary>
	/// Only logs the id.
	/// </summary>
	public void OnBootSelected(int id)
	{
		Debug.Log(id);
	}

	/// <summary>
	/// Splits target on s, read as a regular expression, and returns the second piece. For "abc"
	/// wrapped in quotes the pieces are an empty string, abc and an empty string, so it returns
	/// abc. With no match there is only one piece, and indexing it throws.
	/// </summary>
	string JsonToString(string target, string s = "\"")
	{
		string[] parts = System.Text.RegularExpressions.Regex.Split(target, s);
		return parts[1];
	}

	#region FACEBOOK LOGIN
	/// <summary>
	/// Only starts the SDK login; the result arrives through onComplateLogin in OnLoginComplate.
	/// </summary>
	public void Action_LoginWithFB()
	{
		OBTATIAHud.Instance.ShowHud();
		SoundManager.Instance.PlayTapSound();
		FaceBookManager.Instance.FBLogin();
	}
	#endregion
	#region FACEBOOK SignUp
	/// <summary>
	/// The typed first name, last name, email and phone are only checked for being non-empty;
	/// FBSignUpProcess sends the Facebook id and first name from FaceBookManager instead. If any
	/// field is empty, nothing happens and no message is shown.
	/// </summary>
	public void Action_SignUPWithFB()
	{
		SoundManager.Instance.PlayTapSound();
		if (FBSTxtEmail.text != null && FBSTxtEmail.text != string.Empty &&
			FBSTxtFname.text != null && FBSTxtFname.text != string.Empty &&
				FBSTxtLname.text != null && FBSTxtLname.text != string.Empty &&
				FBSTxtPhoneno.text != null && FBSTxtPhoneno.text != string.Empty)
		{
			if (FBSMale.isOn)
			{
				gender = "male";
			}
			else
			{
				gender = "female";
			}
			OBTATIAHud.Instance.ShowHud();
			StartCoroutine("FBSignUpProcess");
		}
	}
	/// <summary>
	/// Follows the same flow as SignUpProcess, but with type_of_login facebook and no password or
	/// email. It reports into SignUpInfo1 and leaves the panels where they are before loading the
	/// scene.
	/// </summary>
	IEnumerator FBSignUpProcess()
	{
		WWWForm form = new WWWForm();
		form.AddField("facebook_id", FaceBookManager.Instance.MyId);
		form.AddField("gender", gender);
		form.AddField("country", "India");
		form.AddField("name", FaceBookManager.Instance.FirstName);
		form.AddField("language", lang);
		form.AddField("game_version", "1.0");
		form.AddField("platform", "Android");
		form.AddField("profile_pic", string.Empty);
		form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
		form.AddField("type_of_login", "facebook");
		if (GameConstant.PUSHID == null || GameConstant.PUSHID == string.Empty)
		{
			form.AddField("onesignal_id", PushManager.Instance.GetPushID());
		}
		else
		{
			form.AddField("onesignal_id", GameConstant.PUSHID);
		}
		WWW www = new WWW("http://203.0.113.10:3001/signup", form);
		yield return www;
		Debug.Log("SignUp Response" + www.text);
		if (www.text != null && www.text != string.Empty)
		{
			Signupobject = JsonUtility.FromJson<LoginClasses.SignUpObject>(www.text);
			if (Signupobject.status == 1)
			{
				GameConstant.AUTH_KEY = Signupobject.token;
				IsLoggedin = true;
				form = new WWWForm();
				form.AddField("token", GameConstant.AUTH_KEY);
				www = new WWW("http://203.0.113.10:3001/users/me", form);
				yield return www;
				Debug.Log(www.text);
				LoginClasses.UserDetails userdetails = www.error == null ? JsonUtility.FromJson<LoginClasses.UserDetails>(www.text) : null;
				if (userdetails == null || userdetails.status != 1)
				{
					OBTATIAHud.Instance.HudHide();
					yield break;
				}
				GameConstant.PICICON = userdetails.data.profile_icon;
				GameConstant.PROFILEPIC = userdetails.data.profile_pic;
				GameConstant.CHIPS = userdetails.data.chips;
				GameConstant.DIAMOND = userdetails.data.diamond;
				GameConstant.KEY = userdetails.data.key;
				GameConstant.SILVER = userdetails.data.silver;
				GameConstant.USERNAME = userdetails.data.name;
				GameConstant.USERID = userdetails.data._id;
				GameConstant.PLAYERID = userdetails.data.numeric_id;
				SignUpInfo1.text = Signupobject.message;
				SceneManager.LoadScene(2);
			}
			else
			{
				OBTATIAHud.Instance.HudHide();
				SignUpInfo1.text = Signupobject.message;
			}
		}
		else
		{
			OBTATIAHud.Instance.HudHide();
		}
	}

	/// <summary>
	/// A cancelled login only hides the HUD. Otherwise the server login runs only if the SDK now
	/// reports a session.
	/// </summary>
	private void OnLoginComplate(IResult result)
	{
		if (result.Cancelled == true)
		{
			OBTATIAHud.Instance.HudHide();
		}
		else if (FaceBookManager.Instance.IsLoggedIn == true)
		{
			StartCoroutine("FacebookLoginProcess");
		}

	}
	IEnumerator FacebookLoginProcess()
	{

		OBTATIAHud.Instance.ShowHud();
		WWWForm form = new WWWForm();
		form.AddField("facebook_id", FaceBookManager.Instance.MyId);
		form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
		if (GameConstant.PUSHID == null || GameConstant.PUSHID == string.Empty)
		{
			form.AddField("onesignal_id", PushManager.Instance.GetPushID());
		}
		else
		{
			form.AddField("onesignal_id", GameConstant.PUSHID);
		}
		form.AddField("platform", "Android");


		WWW www = new WWW("http://203.0.113.10:3001/facebook_login", form);
		yield return www;
		Debug.Log(www.text);
		if (www.text != null && www.text != string.Empty)
		{
			loginobject = JsonUtility.FromJson<LoginClasses.LoginObject>(www.text);
			Debug.Log(loginobject.status);
			// Status 0 shows the server message and logs out of Facebook, so the next attempt
			// starts a new session.
			if (loginobject.status == 0)
			{
				FbLoginInfo.text = loginobject.message;
				OBTATIAHud.Instance.HudHide();
				if (FB.IsLoggedIn)
				{
					FB.LogOut();
				}
			}
			else if (loginobject.status == 2)
			{
				// Status 2 opens the Facebook sign-up panel and waits two seconds. It then sets
				// ISFBSignUP so that Action_SignupNext takes the Facebook path.
				SoundManager.Instance.PlayTapSound();
				TitleScreenUI.transform.DOLocalMoveY(700, 0.5f);
				SignUpFBScreen.transform.DOLocalMoveX(0, 0.5f);
				yield return new WaitForSeconds(2);
				OBTATIAHud.Instance.HudHide();
				ISFBSignUP = true;
				Action_SignUp_Open();

			}
			else if (loginobject.status == 1)
			{
				// Status 1 passes the token to AutoLogin, which fetches the profile and loads the
				// next scene.
				GameConstant.AUTH_KEY = loginobject.token;
				StartCoroutine("AutoLogin");
			}
			else
			{
				FbLoginInfo.text = loginobject.message;
				OBTATIAHud.Instance.HudHide();
			}
			// HudHide is called again after every branch and once more at the end.
			OBTATIAHud.Instance.HudHide();
		}
		else
		{
			FbLoginInfo.text = "Login Failed";
			OBTATIAHud.Instance.HudHide();
		}
		OBTATIAHud.Instance.HudHide();
	}
	#endregion
	/// <summary>
	/// Starts the 20-second AutoLoginTimer as a watchdog. The success path and the failure paths
	/// stop it by name, which works only because it was started by name. After a status 4 reply it
	/// keeps running, and later hides the HUD and brings the title back.
	/// </summary>
	IEnumerator AutoLogin()
	{
		OBTATIAHud.Instance.ShowHud();
		StartCoroutine("AutoLoginTimer");
		if (GameConstant.AUTH_KEY != string.Empty && GameConstant.AUTH_KEY != null)
		{
			Debug.Log("AutoLogin1");
			IsLoggedin = true;
			WWWForm form = new WWWForm();
			form.AddField("token", GameConstant.AUTH_KEY);
			WWW www = new WWW("http://203.0.113.10:3001/users/me", form);
			yield return www;
			Debug.Log(www.text);

			if (www.text == null || www.text != string.Empty)
			{

				LoginClasses.UserDetails userdetails = JsonUtility.FromJson<LoginClasses.UserDetails>(www.text);
				if (userdetails.status == 1)
				{
					GameConstant.PICICON = userdetails.data.profile_icon;
					GameConstant.PROFILEPIC = userdetails.data.profile_pic;
					GameConstant.USERNAME = userdetails.data.name;
					GameConstant.CHIPS = userdetails.data.chips;
					GameConstant.DIAMOND = userdetails.data.diamond;
					GameConstant.KEY = userdetails.data.key;
					GameConstant.SILVER = userdetails.data.silver;
					GameConstant.PROFILEPIC = userdetails.data.profile_pic;
					GameConstant.GROUPICON = userdetails.data.groupicon;
					GameConstant.GROUPID = userdetails.data.groupid;
					GameConstant.GROUPLEVEL = userdetails.data.grouplevel;
					GameConstant.GROUPNAME = userdetails.data.groupname;
					GameConstant.COUNTRY = userdetails.data.country;
					GameConstant.DEALER = userdetails.data.dealers;
					GameConstant.EMOJIS = userdetails.data.emojis;
					GameConstant.DECK = userdetails.data.decks;
					GameConstant.TIPDEALER = userdetails.data.tips;
					GameConstant.BestHandCard = userdetails.data.best_hand;
					GameConstant.BestHand = userdetails.data.best_hand_type;
					GameConstant.USERID = userdetails.data._id;
					GameConstant.PLAYERID = userdetails.data.numeric_id;
					// The language name is matched without regard to case; anything other than
					// gujarati, marathi or hindi maps to LANGID 0.
					if (userdetails.data.language.ToLower() == "gujarati")
					{
						GameConstant.LANGID = 3;
					}
					else if (userdetails.data.language.ToLower() == "marathi")
					{
						GameConstant.LANGID = 2;
					}
					else if (userdetails.data.language.ToLower() == "hindi")
					{
						GameConstant.LANGID = 1;
					}
					else
					{
						GameConstant.LANGID = 0;
					}
					// Keeps the HUD up for one more second, then stops the watchdog and loads
					// scene index 2.
					yield return new WaitForSeconds(1);
					StopCoroutine("AutoLoginTimer");
					SceneManager.LoadScene(2);
				}
				else if (userdetails.status == 4)
				{
					// A deactivated account shows the server message through SettingsManager, and
					// the HUD and watchdog are left running.
					SettingsManager.Instance.Action_ShowDeactivated(userdetails.message);
				}
				else
				{
					StopCoroutine("AutoLoginTimer");
					OBTATIAHud.Instance.HudHide();
					TitleScreenUI.transform.DOLocalMoveY(0, 0.5f);
				}
			}
			else
			{
				StopCoroutine("AutoLoginTimer");
				OBTATIAHud.Instance.HudHide();
				TitleScreenUI.transform.DOLocalMoveY(0, 0.5f);
			}
		}
		else
		{
			OBTATIAHud.Instance.HudHide();
		}
		yield return null;
	}
	/// <summary>
	/// After 20 one-second waits, hides the HUD and slides the title back in. Reaching the end
	/// means AutoLogin did not stop it first.
	/// </summary>
	IEnumerator AutoLoginTimer()
	{

		for (int Counter = 0; Counter < 20; Counter++)
		{
			yield return new WaitForSeconds(1);
		}
		OBTATIAHud.Instance.HudHide();
		StopCoroutine("AutoLoginTimer");
		TitleScreenUI.transform.DOLocalMoveY(0, 0.5f);
	}
}
