/*
 * Drives the app's account flows from its own start and checks, for each job, the requests sent,
 * the values left in GameConstant and what the login screens show. Tests register canned replies
 * with Reply and device values with Set, start the app, call LoginActivity actions as its buttons
 * would, and advance time with Run or RunUntil. Requests are compared as single printed lines of
 * the form "request: METHOD /path name=value ...", so the field order and spacing in the expected
 * strings are part of each check. GameConstant members are static and shared between tests, so
 * tests reset the ones they assert on, such as PLAYERID or AUTH_KEY, before starting.
 */
using System.IO;
using Facebook.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The account jobs of scenes 0 and 1: sign-up, login, auto-login, forgot password, country, Facebook, support mail,
    // the two logouts and APIFunc's balance sync, each started from the app's own start (scene 0, then "Game").
    public class AccountTests : Harness
    {
        /// <summary>
        /// The users/me reply for the success paths. Its values are the ones the asserts read back:
        /// chips 5000, diamond 30, silver 700, numeric_id 42 (the lobby label ending ": 42"),
        /// groupid 7, groupname "Club", best_hand [1,2,3], and language "hindi", which the tests
        /// expect as LANGID 1.
        /// </summary>
        const string Me = "{\"status\":1,\"message\":\"ok\",\"data\":{\"_id\":\"u1\",\"name\":\"Asha\",\"email\":\"a@b.c\"," +
            "\"numeric_id\":42,\"gender\":\"female\",\"is_active\":true,\"chips\":5000,\"diamond\":30,\"silver\":700," +
            "\"key\":\"3\",\"emojis\":2,\"dealers\":1,\"decks\":3,\"tips\":4,\"country\":\"India\",\"language\":\"hindi\"," +
            "\"profile_pic\":\"\",\"profile_icon\":2,\"groupicon\":1,\"groupid\":7,\"grouplevel\":1,\"groupname\":\"Club\"," +
            "\"best_hand\":[1,2,3],\"best_hand_type\":\"trail\"}}";

        /// <summary>
        /// Read again on each use rather than cached, so after a second start it gives whatever
        /// LoginActivity.Instance is at that moment.
        /// </summary>
        LoginActivity Login
        {
            get { return LoginActivity.Instance; }
        }

        /// <summary>
        /// The failure tests expect this to be false once the flow has settled, whether the request
        /// failed, was refused or was never sent.
        /// </summary>
        bool HudShown
        {
            get { return OBTATIAHud.Instance.Hud.activeSelf; }
        }

        // The app's start: splash (scene 0 with the app-wide objects), then the login scene with its Start run.
        void StartApp()
        {
            LoadScene(0);
            Assert.True(RunUntil(() => ActiveScene == "Game", 5f));
            // The extra 0.2 s lets the Game scene's start-up run before the test touches its
            // fields.
            Run(0.2f);
        }

        /// <summary>
        /// False if LevelScreen is not the active scene within 5 s; callers wrap it in Assert.True.
        /// </summary>
        bool ToLobby()
        {
            return RunUntil(() => ActiveScene == "LevelScreen", 5f);
        }

        // ---- jobs ----

        [Fact]
        public void EmailSignUpSendsSignupThenUsersMeSavesValuesAndOpensLobby()
        {
            Reply("signup", "{\"status\":1,\"message\":\"Signed up\",\"token\":\"tok-new\"}");
            Reply("users/me", Me);
            // Zeroed first so the lobby label ending ": 42" can only come from this run's users/me
            // reply.
            GameConstant.PLAYERID = 0;
            StartApp();
            Login.Action_SignUp_Open();
            Login.STxtEmail.text = "a@b.c";
            Login.STxtPassword.text = "secret1";
            Login.STxtPassword2.text = "secret1";
            Login.STxtName.text = "Asha";
            Login.SFemale.isOn = true;
            // Toggle index 1 is the language this test expects back as language=hindi in the
            // signup fields and as LANGID 1.
            Login.LangToggle[1].isOn = true;
            Login.Action_SignupNext();
            // The second sign-up page must be showing before Action_SignUpClick sends anything.
            Assert.True(Login.SignUpUI2.activeSelf);
            Login.Action_SignUpClick();
            Assert.True(ToLobby());

            // The substring fixes the field order as well as the values; country=India is expected
            // although this test never sets a country.
            Assert.Contains("gender=female password=secret1 email=a@b.c country=India name=Asha language=hindi",
                RequestTo("/signup"));
            Assert.Contains("type_of_login=normal onesignal_id=push-user-0001", RequestTo("/signup"));
            // users/me carries the token from the signup reply, tok-new, as its only field.
            Assert.Equal("request: POST /users/me token=tok-new", RequestTo("/users/me"));
            Assert.Equal("tok-new", GameConstant.AUTH_KEY);
            Assert.Equal(5000, GameConstant.CHIPS);
            Assert.Equal(30, GameConstant.DIAMOND);
            Assert.Equal(700, GameConstant.SILVER);
            Assert.Equal("Asha", GameConstant.USERNAME);
            Assert.Equal("u1", GameConstant.USERID);
            Assert.Equal(1, GameConstant.LANGID);
            // Gives LevelScreen time to fill its labels before the player-ID text is read.
            Run(0.5f);
            Assert.EndsWith(": 42", Find<LevelScreen>().txtPlayerID.text);
        }

        [Fact]
        public void EmailLoginWithRememberMeSavesTokenAndFillsTheNextStart()
        {
            Reply("login", "{\"status\":1,\"message\":\"ok\",\"token\":\"tok-login\"}");
            Reply("users/me", Me);
            StartApp();
            Login.Action_Login_Open();
            Login.TxtEmail.text = "a@b.c";
            Login.TxtPassword.text = "secret1";
            Login.RememberPws.isOn = true;
            Login.Action_Login2();
            Assert.True(ToLobby());
            // Only the start of the line is fixed, because device_id is followed by a value this
            // test does not set.
            Assert.Contains("request: POST /login email=a@b.c password=secret1 device_id=", RequestTo("/login"));
            Assert.Equal("request: POST /users/me token=tok-login", RequestTo("/users/me"));
            Assert.Equal("tok-login", GameConstant.AUTH_KEY);
            // Remember-me is checked on disk: the prefs file under DataFolder must hold the
            // password under the key Pass.
            Assert.Contains("\"Pass\": \"secret1\"", File.ReadAllText(Path.Combine(DataFolder, "prefs.json")));

            // The next start fills the saved email and password.
            Engine.Reset();
            Engine.Scenes = Scenes.Table;
            GameConstant.AUTH_KEY = string.Empty;
            StartApp();
            Assert.Equal("a@b.c", Login.TxtEmail.text);
            Assert.Equal("secret1", Login.TxtPassword.text);
        }

        [Fact]
        public void AutoLoginWithSavedKeyLoadsUserAndOpensLobby()
        {
            // A non-empty key before start is enough for the app to post users/me by itself and go
            // to the lobby with no button pressed.
            GameConstant.AUTH_KEY = "tok-saved";
            Reply("users/me", Me);
            StartApp();
            Assert.True(ToLobby());
            // Requests holds every printed request line, so Contains checks that this exact line
            // is among them.
            Assert.Contains("request: POST /users/me token=tok-saved", Requests);
            Assert.Equal(7, GameConstant.GROUPID);
            Assert.Equal("Club", GameConstant.GROUPNAME);
            Assert.Equal(42, GameConstant.PLAYERID);
            // The best_hand array of the reply, [1,2,3], is stored as it is.
            Assert.Equal(new[] { 1, 2, 3 }, GameConstant.BestHandCard);
            Assert.Equal(1, GameConstant.LANGID);
        }

        [Fact]
        public void ForgotPasswordSendsEmailAndShowsReplyMessage()
        {
            Reply("reset_password", "{\"status\":1,\"message\":\"Reset link sent\"}");
            StartApp();
            Login.Action_Login_Open();
            Login.ForgotPasswordOpen();
            Login.ForgotPassInput.text = "a@b.c";
            Login.ForGotPassWordSend();
            Run(0.1f);
            Assert.Equal("request: POST /reset_password email=a@b.c", RequestTo("/reset_password"));
            Assert.Equal("Reset link sent", Login.ForgotPassINfo.text);
            // The HUD is hidden again even on this success path.
            Assert.False(HudShown);
        }

        [Fact]
        public void DetectCountryReadsLocationPostsAndShowsCountry()
        {
            // A "latitude,longitude" value; the app logs it with a third value of 0 before posting
            // get_country.
            Set("DEVICE_LOCATION", "27.7,85.3");
            Reply("get_country", "{\"status\":1,\"country\":\"Nepal\"}");
            StartApp();
            Login.Action_SignUp_Open();
            Login.Action_GetCountry();
            Run(0.5f);
            Assert.Contains("log: Location: 27.7 85.3 0", Lines);
            // The printed line has no fields, so the coordinates go out neither as query nor as
            // form fields.
            Assert.Equal("request: POST /get_country", RequestTo("/get_country"));
            Assert.Equal("Nepal", Login.STxtCountry.text);
            Assert.Equal("Nepal", GameConstant.COUNTRY);
            Assert.False(HudShown);
        }

        [Fact]
        public void FacebookLoginKnownUserLogsInAndOpensLobby()
        {
            // An "id,full name" Facebook user; without it, as in
            // FacebookLoginCancelledSendsNothingAndHidesHud, the Facebook login is cancelled.
            Set("FB_USER", "fb77,Ravi Kumar");
            Reply("facebook_login", "{\"status\":1,\"message\":\"ok\",\"token\":\"tok-fb\"}");
            Reply("users/me", Me);
            StartApp();
            Login.Action_LoginWithFB();
            Assert.True(ToLobby());
            // Exact match: the four fields, their order and the platform value are all fixed.
            Assert.Equal("request: POST /facebook_login facebook_id=fb77 device_id=device-0001 onesignal_id=push-user-0001 platform=Android",
                RequestTo("/facebook_login"));
            Assert.Equal("tok-fb", GameConstant.AUTH_KEY);
            Assert.NotNull(FaceBookManager.Instance.UserPic);
        }

        // facebook_login status 2 opens the Facebook sign-up; with a field missing nothing is sent, then signup
        // goes out with type facebook and the Facebook first name, and the lobby opens.
        [Fact]
        public void FacebookSignUpAfterStatus2SendsFacebookSignupAndOpensLobby()
        {
            Set("FB_USER", "fb77,Ravi Kumar");
            Reply("facebook_login", "{\"status\":2,\"message\":\"Please sign up\"}");
            Reply("signup", "{\"status\":1,\"message\":\"Welcome\",\"token\":\"tok-fbnew\"}");
            Reply("users/me", Me);
            GameConstant.PLAYERID = 0;
            StartApp();
            // Parked at x -1000 so the assert of x 0 below proves that status 2 slid the Facebook
            // sign-up screen into view within the 2.5 s run.
            Login.SignUpFBScreen.transform.localPosition = new Vector3(-1000f, 0f, 0f);
            Login.Action_LoginWithFB();
            Run(2.5f);
            Assert.True(Login.ISFBSignUP);
            Assert.Equal(2, Login.ScreenID);
            Assert.Equal(0f, Login.SignUpFBScreen.transform.localPosition.x);

            Login.FBSTxtFname.text = "Ravi";
            Login.FBSTxtLname.text = "Kumar";
            Login.FBSTxtEmail.text = "r@k.in";
            // Phone number and gender are still unset here, so this press must send nothing.
            Login.Action_SignUPWithFB();
            Assert.Null(RequestTo("/signup"));

            Login.FBSTxtPhoneno.text = "98765";
            Login.FBSMale.isOn = true;
            Login.Action_SignUPWithFB();
            Assert.True(ToLobby());
            // name is the first-name field, Ravi, not the Facebook full name; country and language
            // are not set by this test.
            Assert.Contains("facebook_id=fb77 gender=male country=India name=Ravi language=english", RequestTo("/signup"));
            Assert.Contains("type_of_login=facebook", RequestTo("/signup"));
            Assert.Equal("tok-fbnew", GameConstant.AUTH_KEY);
            Assert.Equal(5000, GameConstant.CHIPS);
            Assert.Equal(42, GameConstant.PLAYERID);
        }

        [Fact]
        public void SupportMailIsComposed()
        {
            StartApp();
            Login.Action_Support();
            // Only recipient and subject are fixed; the body is left open.
            Assert.Contains(Lines, l => l.StartsWith("mail: to=support@mail.example subject=Support body="));
        }

        [Fact]
        public void SettingsLogoutClearsKeyAndReturnsToStartWithoutAutoLogin()
        {
            Set("FB_USER", "fb77,Ravi Kumar");
            Reply("facebook_login", "{\"status\":1,\"message\":\"ok\",\"token\":\"tok-fb\"}");
            Reply("users/me", Me);
            StartApp();
            Login.Action_LoginWithFB();
            Assert.True(ToLobby());
            // AutoLogin1 log lines are counted before logout, so the check after returning to the
            // login scene shows no new auto-login was started.
            int autoLogins = Lines.FindAll(l => l == "log: AutoLogin1").Count;

            SettingsManager.Instance.Action_Logout();
            Run(0.1f);
            Assert.Equal("Splash", ActiveScene);
            Assert.Equal(string.Empty, GameConstant.AUTH_KEY);
            Assert.False(FB.IsLoggedIn);
            // After Splash the app goes on to Game again; the 1 s run gives an auto-login time to
            // fire, which with AUTH_KEY empty it must not.
            Assert.True(RunUntil(() => ActiveScene == "Game", 5f));
            Run(1f);
            Assert.Equal("Game", ActiveScene);
            Assert.Equal(autoLogins, Lines.FindAll(l => l == "log: AutoLogin1").Count);
        }

        [Fact]
        public void LobbyLogoutClearsSavedDataAndOpensLogin()
        {
            Reply("users/me", Me);
            // Saved email and password plus a key make the start go straight to the lobby by
            // auto-login.
            PlayerPrefs.SetString("Email", "a@b.c");
            PlayerPrefs.SetString("Pass", "secret1");
            GameConstant.AUTH_KEY = "tok-saved";
            StartApp();
            Assert.True(ToLobby());
            Run(0.2f);

            LevelScreen.Instance.Action_Logout();
            // Action_Logout only opens the confirmation; Action_Login_Yes confirms it.
            LevelScreen.Instance.Action_Login_Yes();
            Assert.True(RunUntil(() => ActiveScene == "Game", 1f));
            Run(0.2f);
            Assert.True(string.IsNullOrEmpty(GameConstant.AUTH_KEY));
            Assert.Equal(0, GameConstant.CHIPS);
            // The saved email must be deleted, not just blanked, and the login form starts empty.
            Assert.False(PlayerPrefs.HasKey("Email"));
            Assert.Equal(string.Empty, Login.TxtEmail.text);
        }

        [Fact]
        public void BalanceSyncPostsGetSilverOnEachSceneLoadAndSetsSilver()
        {
            GameConstant.AUTH_KEY = "tok-saved";
            // users/me is refused so the app stays on the login scene; get_silver is posted anyway
            // with the saved key.
            Reply("users/me", "{\"status\":0,\"message\":\"no\"}");
            Reply("get_silver", "{\"status\":1,\"silver\":1234}");
            StartApp();
            Assert.Equal("request: POST /get_silver token=tok-saved", RequestTo("/get_silver"));
            Assert.Equal(1234, GameConstant.SILVER);

            // A new reply before the next scene load shows the load posts get_silver again and
            // takes its value: two get_silver lines and silver 99.
            Reply("get_silver", "{\"status\":1,\"silver\":99}");
            LoadScene("MasterMenu");
            Run(0.2f);
            Assert.Equal(2, Requests.FindAll(r => r.Contains("/get_silver")).Count);
            Assert.Equal(99, GameConstant.SILVER);
        }

        // ---- branches ----

        // An empty field or differing passwords: the message, and no signup request.
        [Theory]
        [InlineData("", "secret1", "Please fill all the details.")]
        [InlineData("Asha", "other", "password & confirm password must be same")]
        public void SignUpWithMissingFieldOrDifferentPasswordsSendsNothing(string name, string password2, string message)
        {
            StartApp();
            Login.Action_SignUp_Open();
            Login.STxtEmail.text = "a@b.c";
            Login.STxtPassword.text = "secret1";
            Login.STxtPassword2.text = password2;
            Login.STxtName.text = name;
            // Called without Action_SignupNext: the checks of Action_SignUpClick alone give the
            // message.
            Login.Action_SignUpClick();
            Run(0.2f);
            Assert.Equal(message, Login.SignUpInfo2.text);
            Assert.Null(RequestTo("/signup"));
        }

        // A refused sign-up shows the server's message; an empty reply only hides the HUD. No users/me either way.
        // A sign-up whose users/me is refused also only hides the HUD.
        [Theory]
        [InlineData("{\"status\":0,\"message\":\"Email already used\"}", "Email already used")]
        [InlineData("", "")]
        [InlineData("{\"status\":1,\"message\":\"Signed up\",\"token\":\"tok-new\"}", "")]
        public void SignUpRefusedOrEmptyReplyStaysOnLogin(string reply, string message)
        {
            Reply("signup", reply);
            // Refused so that the third case, a status-1 signup with token tok-new, gets through
            // signup and then stops at users/me, leaving the app on the login scene.
            Reply("users/me", "{\"status\":0,\"message\":\"Bad token\"}");
            StartApp();
            Login.Action_SignUp_Open();
            Login.STxtEmail.text = "a@b.c";
            // The chained assignment puts the same password in both fields, so only the reply
            // decides the outcome.
            Login.STxtPassword.text = Login.STxtPassword2.text = "secret1";
            Login.STxtName.text = "Asha";
            Login.Action_SignUpClick();
            Run(0.5f);
            Assert.NotNull(RequestTo("/signup"));
            // users/me is expected exactly when the signup reply carried tok-new, which is the
            // third case only.
            Assert.Equal(reply.Contains("tok-new"), RequestTo("/users/me") != null);
            Assert.Equal(message, Login.SignUpInfo2.text);
            Assert.False(HudShown);
            Assert.Equal("Game", ActiveScene);
        }

        // Wrong password: the server's message; empty reply: "Login Failed"; empty password: no request at all.
        [Theory]
        [InlineData("{\"status\":0,\"message\":\"Wrong password\"}", "bad", "Wrong password", true)]
        [InlineData("", "bad", "Login Failed", true)]
        [InlineData("{\"status\":1,\"token\":\"t\"}", "", "Incorrect email or password", false)]
        public void LoginFailuresShowLoginFailedInfo(string reply, string password, string message, bool sent)
        {
            Reply("login", reply);
            StartApp();
            Login.Action_Login_Open();
            Login.TxtEmail.text = "a@b.c";
            Login.TxtPassword.text = password;
            Login.Action_Login2();
            Run(0.5f);
            Assert.Equal(message, Login.LoginFailedInfo.text);
            // In the third case the empty password is rejected before sending, although a status-1
            // reply is ready.
            Assert.Equal(sent, RequestTo("/login") != null);
            // The ?? treats a null key as empty, so the check passes whether the app left AUTH_KEY
            // null or empty.
            Assert.Equal(string.Empty, GameConstant.AUTH_KEY ?? string.Empty);
            Assert.False(HudShown);
            Assert.Equal("Game", ActiveScene);
        }

        // users/me status 4: the deactivated dialog with the server's message; any other status or an empty reply:
        // the HUD hides and the title slides back. The lobby never opens.
        [Theory]
        [InlineData("{\"status\":4,\"message\":\"Account deactivated\"}", true)]
        [InlineData("{\"status\":0,\"message\":\"Bad token\"}", false)]
        [InlineData("", false)]
        public void AutoLoginRefusedShowsDeactivatedOrTitle(string reply, bool deactivated)
        {
            GameConstant.AUTH_KEY = "tok-saved";
            Reply("users/me", reply);
            // Loaded directly rather than through StartApp, so the deactivated dialog can be
            // hidden while the splash is still showing.
            LoadScene(0);
            Run(0.1f);
            // Switched off after 0.1 s of the splash scene, so the later activeSelf check reflects
            // this users/me reply only.
            SettingsManager.Instance.DeactivateMenu.SetActive(false);
            Assert.True(RunUntil(() => ActiveScene == "Game", 5f));
            // Parked at y 700: status 4 leaves the title there, any other reply slides it back to
            // y 0.
            Login.TitleScreenUI.transform.localPosition = new Vector3(0f, 700f, 0f);
            Run(1.5f);
            Assert.Equal("request: POST /users/me token=tok-saved", RequestTo("/users/me"));
            Assert.Equal("Game", ActiveScene);
            Assert.Equal(deactivated, SettingsManager.Instance.DeactivateMenu.activeSelf);
            if (deactivated)
            {
                Assert.Equal("Account deactivated", SettingsManager.Instance.txtDeactivatedText.text);
                Assert.Equal(700f, Login.TitleScreenUI.transform.localPosition.y);
                // Confirming the dialog returns to Splash and clears the saved key.
                SettingsManager.Instance.Action_Deactivated_Ok();
                Run(0.1f);
                Assert.Equal("Splash", ActiveScene);
                Assert.Equal(string.Empty, GameConstant.AUTH_KEY);
            }
            else
            {
                Assert.False(HudShown);
                Assert.Equal(0f, Login.TitleScreenUI.transform.localPosition.y);
            }
        }

        [Fact]
        public void ForgotPasswordWithoutEmailAsksForItAndSendsNothing()
        {
            StartApp();
            // Opened without Action_Login_Open, unlike
            // ForgotPasswordSendsEmailAndShowsReplyMessage, and the email field is left empty.
            Login.ForgotPasswordOpen();
            Login.ForGotPassWordSend();
            Run(0.2f);
            Assert.Equal("Enter Email", Login.ForgotPassINfo.text);
            Assert.Null(RequestTo("/reset_password"));
        }

        // Location off: no request; a reply with status 0: the country field keeps its text. The HUD hides either way.
        [Theory]
        [InlineData(null, true)]
        [InlineData("27.7,85.3", false)]
        public void DetectCountryWithoutLocationOrRefusedLeavesCountry(string location, bool locationOff)
        {
            // A null location means location is off, so no get_country request goes out at all.
            Set("DEVICE_LOCATION", location);
            Reply("get_country", "{\"status\":0,\"country\":\"Nepal\"}");
            StartApp();
            // Set after start so the asserts can show that neither a missing location nor a
            // status-0 reply overwrites the field, although the reply names Nepal.
            Login.STxtCountry.text = "India";
            Login.Action_GetCountry();
            Run(0.5f);
            Assert.Equal(locationOff, RequestTo("/get_country") == null);
            Assert.Equal("India", Login.STxtCountry.text);
            Assert.False(HudShown);
        }

        // facebook_login status 0: its message and the Facebook session ends; an empty reply: "Login Failed".
        [Theory]
        [InlineData("{\"status\":0,\"message\":\"Account blocked\"}", "Account blocked", false)]
        [InlineData("", "Login Failed", true)]
        public void FacebookLoginRefusedOrEmptyStaysOnLogin(string reply, string message, bool stillSignedIn)
        {
            Set("FB_USER", "fb77,Ravi Kumar");
            Reply("facebook_login", reply);
            StartApp();
            Login.Action_LoginWithFB();
            Run(0.5f);
            Assert.Equal(message, Login.FbLoginInfo.text);
            // A status-0 reply ends the Facebook session; an empty reply leaves it signed in.
            Assert.Equal(stillSignedIn, FB.IsLoggedIn);
            Assert.Null(RequestTo("/users/me"));
            Assert.False(HudShown);
            Assert.Equal("Game", ActiveScene);
        }

        [Fact]
        public void FacebookLoginCancelledSendsNothingAndHidesHud()
        {
            // No FB_USER is set, which makes the Facebook login report cancelled.
            StartApp();
            Login.Action_LoginWithFB();
            Run(0.2f);
            Assert.Contains("facebook: login public_profile cancelled", Lines);
            Assert.Null(RequestTo("/facebook_login"));
            Assert.False(HudShown);
        }

        // No get_silver reply (404): "API Not Working", the HUD hides and the saved silver stays, also after a restart.
        [Fact]
        public void BalanceSyncFailureKeepsSilver()
        {
            GameConstant.SILVER = 500;
            // A new process has the saved value only.
            typeof(GameConstant).GetField("_sliver", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0);
            // SILVER reading 500 after the failed get_silver, with _sliver zeroed above, is what
            // the test expects from the saved value, and it shows the failure wrote nothing over
            // it.
            StartApp();
            Assert.NotNull(RequestTo("/get_silver"));
            Assert.Contains("error: API Not Working", Lines);
            Assert.Equal(500, GameConstant.SILVER);
            Assert.False(HudShown);
        }
    }
}
