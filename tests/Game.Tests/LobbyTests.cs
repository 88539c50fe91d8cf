using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The lobby (scene 2, LevelScreen) with the app-wide objects of scene 0: profile, wallet, messages, feedback,
    // settings, play now and the shops.
    public class LobbyTests : Harness
    {
        const string Me = "{\"status\":1,\"message\":\"ok\",\"data\":{\"_id\":\"u42\",\"numeric_id\":1042,\"chips\":25000," +
            "\"diamond\":120,\"silver\":3300,\"key\":\"KEY\",\"emojis\":5,\"dealers\":3,\"decks\":2,\"tips\":4," +
            "\"country\":\"India\",\"language\":\"english\",\"profile_pic\":\"PIC\",\"profile_icon\":2,\"groupicon\":-1," +
            "\"groupid\":-1,\"grouplevel\":2,\"groupname\":\"\",\"best_hand\":[0,13,26],\"best_hand_type\":\"Trail\"}}";

        LevelScreen lobby;

        // Key as Unix ms, days from now.
        static string KeyIn(double days)
        {
            return ((long)(DateTime.UtcNow.AddDays(days) - new DateTime(1970, 1, 1)).TotalMilliseconds).ToString();
        }

        static string MeReply(string key = "", string pic = "", string language = "english", string bestHand = "[0,13,26]")
        {
            return Me.Replace("KEY", key).Replace("PIC", pic).Replace("english", language).Replace("[0,13,26]", bestHand);
        }

        // Scene 0's persistent objects, then the lobby as login leaves it: signed in, users/me answered.
        void OpenLobby(string me = null)
        {
            Reply("users/me", me ?? MeReply());
            GameConstant.AUTH_KEY = "tok";
            LoadScene(0);
            Run(0.1f);
            LoadScene(2);
            Assert.True(RunUntil(() => RequestTo("/users/me") != null, 2f));
            Run(0.1f);
            lobby = Find<LevelScreen>();
            Assert.Same(lobby, LevelScreen.Instance);
        }

        void Call(string handler, params object[] args)
        {
            typeof(LevelScreen).GetMethod(handler, BindingFlags.Public | BindingFlags.Instance).Invoke(lobby, args);
            Run(0.1f);
        }

        string PngFile(int width, int height)
        {
            Texture2D texture = new Texture2D(width, height);
            Color[] pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = Color.red;
            texture.SetPixels(pixels);
            texture.Apply();
            string file = Path.Combine(DataFolder, "photo.png");
            File.WriteAllBytes(file, texture.EncodeToPNG());
            return file;
        }

        // ---- one test a job ----

        // Start and RefreshUserWallet: users/me (with the token) fills diamonds, chips, silver, level, key, best hand
        // and the avatar; a later refresh shows the new balance.
        [Fact]
        public void StartAndWalletRefreshFillTheLobby()
        {
            GameConstant.PICICON = 5;
            OpenLobby(MeReply(key: KeyIn(15)));
            Assert.Equal("request: POST /users/me token=tok", RequestTo("/users/me"));
            Assert.Equal("120", lobby.txtUserDiamond.text);
            Assert.Equal("25K", lobby.txtUserChips.text);
            Assert.Equal("3.3K", lobby.txtUserSilver.text);
            Assert.Equal("LEVEL: 2", lobby.txtlevels[0].text);
            Assert.Equal(DateTime.UtcNow.AddDays(15).ToString("dd/MM/yyyy"), lobby.txtShopKeys.text);
            Assert.Equal("3 times", lobby.txtChangeDealerLeft.text);
            Assert.Same(lobby.UICard[13], lobby.BestHandCards[1].sprite);
            Assert.Equal("Best Hand( Trail )", lobby.txtbestHand.text);
            Assert.Same(lobby.AvatarList[5], lobby.Profileimg.texture);
            Assert.Equal("u42", GameConstant.USERID);

            Reply("users/me", MeReply().Replace("\"diamond\":120", "\"diamond\":980"));
            lobby.RefreshUserWallet();
            Run(0.1f);
            Assert.Equal("980", lobby.txtUserDiamond.text);
            Assert.Equal(980, GameConstant.DIAMOND);
            Assert.Empty(Exceptions);
        }

        // Rename: the end of editing sends update_profile and keeps the new name.
        [Fact]
        public void RenameSendsUpdateProfile()
        {
            Reply("update_profile", "{\"status\":1,\"message\":\"Profile updated\"}");
            GameConstant.USERNAME = "Asha";
            OpenLobby();
            lobby.inpusername.SetTextFromUser("Bob");
            Call("OnNameEdit", "Bob");
            Assert.Equal("request: POST /update_profile token=tok name=Bob", RequestTo("/update_profile"));
            Assert.Equal("Bob", GameConstant.USERNAME);
            Assert.Equal("Bob", lobby.oldname);
        }

        // Avatar 0-6: shown at once, add_profile_icon sent, the choice saved, the picker closed.
        [Fact]
        public void AvatarSendsIconAndSavesIt()
        {
            Reply("add_profile_icon", "{\"status\":1,\"message\":\"ok\"}");
            OpenLobby();
            Call("Action_Profile_Open");
            Call("Action_Profile_Selected", 4);
            Assert.Equal("request: POST /add_profile_icon token=tok icon=4", RequestTo("/add_profile_icon"));
            Assert.Same(lobby.AvatarList[4], lobby.Profileimg.texture);
            Assert.Equal(4, GameConstant.PICICON);
            Assert.False(lobby.UserProfilePicUI.activeSelf);
        }

        // Photo (7): the camera's image goes as PNG in a multipart add_profile_pic; on success the round crop is shown
        // and users/me is fetched again, whose new picture URL is loaded and shown round-cropped.
        [Fact]
        public void PhotoUploadsPngAndShowsRoundCrop()
        {
            string photo = PngFile(10, 6);
            Set("CAMERA_IMAGE", photo);
            Reply("add_profile_pic", "{\"status\":1,\"message\":\"ok\"}");
            OpenLobby();
            Reply("pics/u42.png", File.ReadAllBytes(photo));
            Reply("users/me", MeReply(pic: "http://203.0.113.10:3001/pics/u42.png"));
            Call("Action_Profile_Selected", 7);
            Assert.Contains("camera: picked photo.png 10x6", Lines);
            Assert.StartsWith("request: POST /add_profile_pic token=tok file=profile:pic.png(", RequestTo("/add_profile_pic"));
            Assert.Equal(2, Requests.FindAll(r => r.Contains("/users/me")).Count);
            Assert.Equal("request: GET /pics/u42.png", Requests[Requests.Count - 1]);
            Texture2D shown = (Texture2D)lobby.Profileimg.texture;
            Assert.Equal(10, shown.width);
            Assert.Equal(Color.red, shown.GetPixel(5, 3));
            Assert.Equal(0f, shown.GetPixel(0, 0).a);
            Assert.False(lobby.UserProfilePicUI.activeSelf);
            Assert.False(lobby.CustomImage);
        }

        // System messages: get_system_messages opens the dialog on the important tab; the regular tab shows the rest.
        [Fact]
        public void SystemMessagesFillBothTabs()
        {
            Reply("get_system_messages", "{\"status\":1,\"messages\":[{\"type\":\"regular\",\"message\":\"Welcome\"}," +
                "{\"type\":\"important\",\"message\":\"Maintenance at 2\"},{\"type\":\"regular\",\"message\":\"New tables\"}]}");
            OpenLobby();
            lobby.MesaageUI.SetActive(false);
            Call("Action_MsgOpen");
            Assert.Equal("request: POST /get_system_messages token=tok", RequestTo("/get_system_messages"));
            Assert.True(lobby.MesaageUI.activeSelf);
            Assert.Equal("Maintenance at 2", lobby.listmessageBox[0].txtMesssage.text);
            Assert.False(lobby.listmessageBox[1].Parent.activeSelf);

            Call("Action_Reg_Msg");
            Assert.Equal("Welcome", lobby.listmessageBox[0].txtMesssage.text);
            Assert.Equal("New tables", lobby.listmessageBox[1].txtMesssage.text);
            Assert.True(lobby.listmessageBox[1].Parent.activeSelf);
            Assert.False(lobby.listmessageBox[2].Parent.activeSelf);
            Assert.Equal(0.5f, lobby.BtnImpMsg.image.color.a);
        }

        // Feedback: send_feedback with the text; the reply's message is shown and the field cleared.
        [Fact]
        public void FeedbackSendsTextAndShowsReply()
        {
            Reply("send_feedback", "{\"status\":1,\"message\":\"Thank you\"}");
            OpenLobby();
            Call("Action_FeedBack_Open");
            lobby.InpFeedback.text = "Nice game";
            Call("Action_sendFeedBack");
            Assert.Equal("request: POST /send_feedback token=tok message=Nice game", RequestTo("/send_feedback"));
            Assert.Equal("Thank you", lobby.FeedBackReplyText.text);
            Assert.Equal("", lobby.InpFeedback.text);
        }

        // Settings: sound off mutes (no tap sound, volume 0), sound on again; the table's settings (id 1) show the
        // vibration panel, and vibration off is saved.
        [Fact]
        public void SoundAndVibrationSettings()
        {
            OpenLobby();
            SettingsManager settings = SettingsManager.Instance;
            Call("Action_Settings");
            Assert.True(settings.SettingMenu.activeSelf);
            settings.tglSoundOn.isOn = false;
            settings.tglSoundOff.isOn = true;
            settings.Action_Sounds_Change();
            Assert.False(SoundManager.Sounds);
            Assert.Equal(0f, AudioListener.volume);
            int taps = Lines.FindAll(l => l == "audio: TapSound").Count;
            Call("Action_Info_Open");
            Assert.Equal(taps, Lines.FindAll(l => l == "audio: TapSound").Count);

            settings.tglSoundOn.isOn = true;
            settings.tglSoundOff.isOn = false;
            settings.Action_Sounds_Change();
            Assert.True(SoundManager.Sounds);
            Assert.Equal(1f, AudioListener.volume);

            settings.Action_Settings_Open(1);
            Assert.True(settings.vibPanel.activeSelf);
            Assert.False(settings.langPanel.activeSelf);
            settings.tglVibOn.isOn = false;
            settings.tglVibOff.isOn = true;
            settings.Action_Vibration_Change();
            Assert.False(GameConstant.VIBRATION);
            Assert.Equal(0, PlayerPrefs.GetInt("_vibration", 1));
        }

        // Language: a toggle sets LANGID, update_language is sent, and the lobby's labels are translated again.
        [Fact]
        public void LanguageChangeTranslatesLobbyAndTellsServer()
        {
            Reply("update_language", "{\"status\":1}");
            OpenLobby();
            SettingsManager settings = SettingsManager.Instance;
            settings.LangToggle[2].isOn = true;
            settings.LangToggle[0].isOn = false;
            Run(0.1f);
            Assert.Equal(2, GameConstant.LANGID);
            Assert.Equal("request: POST /update_language token=tok language=marathi", RequestTo("/update_language"));
            Assert.Equal("आयडी: 1042", lobby.txtPlayerID.text);
            Assert.Equal("स्तर: 2", lobby.txtlevels[0].text);
            Assert.Equal("देश: India", lobby.txtUserCountryName.text);

            // A reply that is no JSON still hides the HUD.
            Reply("update_language", "Server error");
            settings.LangToggle[1].isOn = true;
            Run(0.1f);
            Assert.False(OBTATIAHud.Instance.Hud.activeSelf);
        }

        // Quit: Escape opens the dialog, No closes it, Yes quits the app.
        [Fact]
        public void QuitDialog()
        {
            OpenLobby();
            Call("Quit_No");
            Assert.False(lobby.QuitGameUI.activeSelf);
            Input.PressKey(KeyCode.Escape);
            Run(0.1f);
            Assert.True(lobby.QuitGameUI.activeSelf);
            Call("Quit_Yes");
            Assert.Contains("quit", Lines);
            Assert.True(Engine.QuitRequested);
        }

        // Play now with chips: the mode panel, then each mode loads the table (scene 3) for random matching.
        [Theory]
        [InlineData("Action_Normal_Play", TABLETYPE.classic)]
        [InlineData("Action_Variatation_Play", TABLETYPE.variations)]
        public void PlayNowLoadsTableWithType(string handler, TABLETYPE type)
        {
            OpenLobby();
            lobby.PlayNowUI.SetActive(false);
            lobby.PlayNowFailedUI.SetActive(false);
            Call("Action_PlayNowOpen");
            Assert.True(lobby.PlayNowUI.activeSelf);
            Assert.False(lobby.PlayNowFailedUI.activeSelf);
            Call(handler);
            Assert.Equal("Table", ActiveScene);
            Assert.Equal(type, LevelScreen.LEVELTABLETYPE);
            Assert.True(LevelScreen.ISRandomJoin);
        }

        // Gold: 50 diamonds buy 1,000,000 chips through buy_chips; the reply's balances are shown.
        [Fact]
        public void BuyGoldSendsBuyChips()
        {
            Reply("buy_chips", "{\"status\":1,\"message\":\"Chips purchased\",\"diamond\":70,\"chips\":1025000}");
            OpenLobby();
            Call("Action_Gold_Shop_Open");
            Call("Action_Buy_Gold", 50);
            Assert.Equal("request: POST /buy_chips token=tok chips=1000000 diamond=50", RequestTo("/buy_chips"));
            Assert.Equal(70, GameConstant.DIAMOND);
            Assert.Equal(1025000, GameConstant.CHIPS);
            Assert.Equal("10.25L", lobby.txtShopChips.text);
            Assert.Equal("70", lobby.txtShopDiamonds.text);
            Assert.Contains("toast: Gold purchased successfully", string.Join("\n", Lines));
        }

        // Key: buy_key, then the key panel shows the new expiry date with the days left as a share of 30.
        [Fact]
        public void BuyKeyShowsExpiry()
        {
            string key = KeyIn(15);
            Reply("buy_key", "{\"status\":1,\"message\":\"ok\",\"diamond\":70,\"key\":\"" + key +
                "\",\"emojis\":50,\"dealers\":30,\"decks\":20,\"tips\":40}");
            OpenLobby();
            Call("Action_Key_Shop_Open");
            Assert.Equal("N/A", lobby.txtShopKeys.text);
            Call("Action_Buy_Key", 50);
            Assert.Equal("request: POST /buy_key token=tok key=1 diamond=50", RequestTo("/buy_key"));
            Assert.Equal(key, GameConstant.KEY);
            Assert.Equal(DateTime.UtcNow.AddDays(15).ToString("dd/MM/yyyy"), lobby.txtShopKeys.text);
            Assert.True(lobby.PurchasedKeyUI.activeSelf);
            Assert.False(lobby.UnPurchasedKeyUI.activeSelf);
            Assert.InRange(lobby.keyFillImages[0].fillAmount, 0.45f, 0.55f);
            Assert.Equal("50", lobby.txtEmojiLeft.text);
            Assert.Equal("30 times", lobby.txtChangeDealerLeft.text);
            Assert.Equal(70, GameConstant.DIAMOND);
        }

        // Diamonds: the billing stand-in answers unpaid, so nothing is sent or granted; a paid purchase (the test's
        // own) reaches buy_diamonds with the pack and the transaction, and the reply's balance is shown.
        [Fact]
        public void BuyDiamondsThroughBilling()
        {
            Reply("buy_diamonds", "{\"status\":1,\"message\":\"Diamonds added\",\"diamond\":470}");
            OpenLobby();
            Call("Action_Dia_Shop_Open");
            Call("Action_Buy_diamond", 1);
            Assert.Contains("billing: purchase diamond350", Lines);
            Assert.Null(RequestTo("/buy_diamonds"));
            Assert.Equal(120, GameConstant.DIAMOND);

            UM_InAppPurchaseManager.Client.TestPurchase("diamond350");
            Run(0.1f);
            string request = RequestTo("/buy_diamonds");
            Assert.StartsWith("request: POST /buy_diamonds token=tok diamond=350 amount=2 trans_id=test-transaction-", request);
            Assert.Contains("billing: consume diamond350", Lines);
            Assert.Equal(470, GameConstant.DIAMOND);
            Assert.Equal("470", lobby.txtShopDiamonds.text);
            Assert.Contains("toast: Diamond purchased successfully", string.Join("\n", Lines));
        }

        // ---- the rules they rest on ----

        // users/me: the language name picks LANGID (case ignored, unknown = English); an unset best-hand card shows the
        // card back; status 4 opens the deactivated dialog and changes nothing.
        [Fact]
        public void UserDetailsFieldHandling()
        {
            OpenLobby(MeReply(language: "Gujarati", bestHand: "[-1,-1,-1]"));
            Assert.Equal(3, GameConstant.LANGID);
            Assert.Same(lobby.FrontCard, lobby.BestHandCards[2].sprite);
            Assert.Equal("Best Hand", lobby.txtbestHand.text);

            foreach (string language in new[] { "marathi", "hindi", "french" })
            {
                Reply("users/me", MeReply(language: language));
                lobby.RefreshUserWallet();
                Run(0.1f);
                Assert.Equal(language == "marathi" ? 2 : language == "hindi" ? 1 : 0, GameConstant.LANGID);
            }

            Reply("users/me", "{\"status\":4,\"message\":\"Account blocked\"}");
            SettingsManager.Instance.DeactivateMenu.SetActive(false);
            lobby.RefreshUserWallet();
            Run(0.1f);
            Assert.True(SettingsManager.Instance.DeactivateMenu.activeSelf);
            Assert.Equal("Account blocked", SettingsManager.Instance.txtDeactivatedText.text);
            Assert.Equal(120, GameConstant.DIAMOND);
        }

        // Rename: a refused name, an empty reply and an emptied field put the old name back; the same name sends nothing.
        [Fact]
        public void RenameRefusedOrEmptyKeepsOldName()
        {
            Reply("update_profile", "{\"status\":0,\"message\":\"Name taken\"}");
            GameConstant.USERNAME = "Asha";
            OpenLobby();
            lobby.inpusername.text = "Bob";
            Call("OnNameEdit", "Bob");
            Assert.NotNull(RequestTo("/update_profile"));
            Assert.Equal("Asha", lobby.inpusername.text);
            Assert.Equal("Asha", GameConstant.USERNAME);

            Reply("update_profile", "");
            lobby.inpusername.text = "Bob";
            Call("OnNameEdit", "Bob");
            Assert.Equal("Asha", lobby.inpusername.text);
            Assert.False(OBTATIAHud.Instance.Hud.activeSelf);

            int sent = Requests.Count;
            lobby.inpusername.text = "";
            Call("OnNameEdit", "");
            lobby.inpusername.text = "Asha";
            Call("OnNameEdit", "Asha");
            Assert.Equal("Asha", lobby.inpusername.text);
            Assert.Equal(sent, Requests.Count);
        }

        // Profile picture: no image picked sends nothing; a refused upload keeps the avatar; a deactivated account
        // on add_profile_icon opens the deactivated dialog.
        [Fact]
        public void ProfilePictureFailures()
        {
            OpenLobby();
            Texture avatar = lobby.Profileimg.texture;
            Call("Action_Profile_Selected", 7);
            Assert.Contains("camera: no image picked", Lines);
            Assert.Null(RequestTo("/add_profile_pic"));

            Set("CAMERA_IMAGE", PngFile(4, 4));
            Reply("add_profile_pic", "{\"status\":0,\"message\":\"Too big\"}");
            Call("Action_Profile_Selected", 7);
            Assert.NotNull(RequestTo("/add_profile_pic"));
            Assert.Same(avatar, lobby.Profileimg.texture);

            Reply("add_profile_icon", "{\"status\":4,\"message\":\"Account blocked\"}");
            SettingsManager.Instance.DeactivateMenu.SetActive(false);
            Call("Action_Profile_Selected", 1);
            Assert.True(SettingsManager.Instance.DeactivateMenu.activeSelf);
        }

        // Feedback: an empty text sends nothing; a refusal shows its message and keeps the text; status 4 also opens
        // the deactivated dialog.
        [Fact]
        public void FeedbackEmptyOrRefused()
        {
            OpenLobby();
            Call("Action_FeedBack_Open");
            Call("Action_sendFeedBack");
            Assert.Null(RequestTo("/send_feedback"));

            Reply("send_feedback", "{\"status\":0,\"message\":\"Try later\"}");
            lobby.InpFeedback.text = "Hello";
            Call("Action_sendFeedBack");
            Assert.Equal("Try later", lobby.FeedBackReplyText.text);
            Assert.Equal("Hello", lobby.InpFeedback.text);

            Reply("send_feedback", "{\"status\":4,\"message\":\"Account blocked\"}");
            SettingsManager.Instance.DeactivateMenu.SetActive(false);
            Call("Action_sendFeedBack");
            Assert.True(SettingsManager.Instance.DeactivateMenu.activeSelf);
        }

        // System messages: a refused or empty reply leaves the dialog closed; no important message hides every row.
        [Fact]
        public void SystemMessagesRefusedOrNoneImportant()
        {
            Reply("get_system_messages", "{\"status\":0,\"message\":\"no\"}");
            OpenLobby();
            lobby.MesaageUI.SetActive(false);
            Call("Action_MsgOpen");
            Assert.False(lobby.MesaageUI.activeSelf);

            Reply("get_system_messages", "");
            Call("Action_MsgOpen");
            Assert.False(lobby.MesaageUI.activeSelf);
            Assert.False(OBTATIAHud.Instance.Hud.activeSelf);
            Assert.Empty(Exceptions);

            Reply("get_system_messages", "{\"status\":1,\"messages\":[{\"type\":\"regular\",\"message\":\"Hi\"}]}");
            Call("Action_MsgOpen");
            Assert.True(lobby.MesaageUI.activeSelf);
            Assert.All(lobby.listmessageBox, row => Assert.False(row.Parent.activeSelf));
        }

        // update_language carries the language name of each toggle.
        [Fact]
        public void LanguageNamesSent()
        {
            Reply("update_language", "{\"status\":1}");
            OpenLobby();
            SettingsManager settings = SettingsManager.Instance;
            string[] names = { "english", "hindi", "marathi", "gujarati" };
            int current = 0;
            foreach (int id in new[] { 3, 1, 0 })
            {
                settings.LangToggle[id].isOn = true;
                settings.LangToggle[current].isOn = false;
                current = id;
                Assert.Equal(id, GameConstant.LANGID);
                Assert.Equal("request: POST /update_language token=tok language=" + names[id], RequestTo("/update_language"));
            }
            Assert.Equal("ID: 1042", lobby.txtPlayerID.text);
        }

        // Play now without chips shows the failure panel only.
        [Fact]
        public void PlayNowWithoutChipsFails()
        {
            OpenLobby(MeReply().Replace("\"chips\":25000", "\"chips\":0"));
            lobby.PlayNowUI.SetActive(false);
            lobby.PlayNowFailedUI.SetActive(false);
            Call("Action_PlayNowOpen");
            Assert.True(lobby.PlayNowFailedUI.activeSelf);
            Assert.False(lobby.PlayNowUI.activeSelf);
            Assert.Equal("LevelScreen", ActiveScene);
        }

        // Gold packs: the diamonds spent pick the chips; more diamonds than owned sends nothing; a refusal keeps the
        // balance.
        [Fact]
        public void GoldPacksAndRefusals()
        {
            Reply("buy_chips", "{\"status\":1,\"message\":\"ok\",\"diamond\":120,\"chips\":25000}");
            OpenLobby();
            foreach (int[] pack in new[] { new[] { 20, 200000 }, new[] { 100, 5000000 } })
            {
                Call("Action_Buy_Gold", pack[0]);
                Assert.Equal("request: POST /buy_chips token=tok chips=" + pack[1] + " diamond=" + pack[0], RequestTo("/buy_chips"));
            }
            int sent = Requests.Count;
            Call("Action_Buy_Gold", 200);
            Assert.Equal(sent, Requests.Count);
            Assert.Contains("toast: You don't have enough diamonds please purchase", string.Join("\n", Lines));

            Reply("buy_chips", "{\"status\":0,\"message\":\"Refused\"}");
            GameConstant.CHIPS = 3000;
            Call("Action_Buy_Gold", 20);
            Assert.Equal(3000, GameConstant.CHIPS);
            Assert.Equal(120, GameConstant.DIAMOND);
        }

        // Key: under 50 diamonds sends nothing; a refusal keeps the key; an expired key shows the buy panel.
        [Fact]
        public void KeyRefusedOrExpired()
        {
            OpenLobby(MeReply(key: KeyIn(-2)).Replace("\"diamond\":120", "\"diamond\":40"));
            Assert.True(lobby.UnPurchasedKeyUI.activeSelf);
            Assert.False(lobby.PurchasedKeyUI.activeSelf);
            Assert.Equal(0f, lobby.keyFillImages[0].fillAmount);
            Call("Action_Buy_Key", 50);
            Assert.Null(RequestTo("/buy_key"));

            GameConstant.DIAMOND = 60;
            string key = GameConstant.KEY;
            Reply("buy_key", "{\"status\":0,\"message\":\"Refused\"}");
            Call("Action_Buy_Key", 50);
            Assert.NotNull(RequestTo("/buy_key"));
            Assert.Equal(key, GameConstant.KEY);
            Assert.Equal(60, GameConstant.DIAMOND);
        }

        // buy_diamonds refused: the balance is kept and no success is announced.
        [Fact]
        public void DiamondPurchaseRefusedByServer()
        {
            Reply("buy_diamonds", "{\"status\":0,\"message\":\"Invalid transaction\"}");
            OpenLobby();
            UM_InAppPurchaseManager.Client.TestPurchase("diamond70");
            Run(0.1f);
            Assert.StartsWith("request: POST /buy_diamonds token=tok diamond=70 amount=1 ", RequestTo("/buy_diamonds"));
            Assert.Equal(120, GameConstant.DIAMOND);
            Assert.Equal("120", lobby.txtShopDiamonds.text);
            Assert.DoesNotContain("toast: Diamond purchased successfully", string.Join("\n", Lines));
        }
    }
}
