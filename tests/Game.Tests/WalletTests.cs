using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // Wallet, withdrawal, payment page, push, local notifications and the internet watchdog: the jobs from the lobby
    // (scene 2) and the app-wide objects of scene 0, then the rules they rest on. The signed-in user has token tok-7,
    // 500 in the wallet and 5000 chips.
    public class WalletTests : Harness
    {
        const string Me = "{\"status\":1,\"data\":{\"chips\":5000,\"diamond\":20,\"key\":\"\",\"silver\":300,\"groupicon\":-1," +
            "\"groupid\":-1,\"grouplevel\":-1,\"groupname\":\"\",\"profile_pic\":\"\",\"best_hand\":[-1,-1,-1]," +
            "\"best_hand_type\":\"\",\"country\":\"India\",\"_id\":\"u1\",\"numeric_id\":101,\"language\":\"english\"}}";
        const string Rates = "{\"status\":\"1\",\"message\":\"rates\",\"dataconversation\":{" +
            "\"chipsToMoney\":[{\"chips\":1000,\"money\":10},{\"chips\":5000,\"money\":50},{\"chips\":10000,\"money\":100}]," +
            "\"moneyToChips\":[{\"money\":10,\"chips\":1000},{\"money\":50,\"chips\":5500},{\"money\":1000,\"chips\":120000}]}}";
        const string Bought = "{\"status\":1,\"message\":\"ok\",\"datamoneytochips\":{\"chips\":10500,\"money\":450}}";
        const string Sold = "{\"status\":1,\"message\":\"ok\",\"datachipstomoney\":{\"chips\":9500,\"money\":460}}";

        public WalletTests()
        {
            // Static: filled only by the money screen of this test.
            GameConstant.MoneyConeversationData = null;
        }

        WalletManage wallet;
        WithdrawalScripts withdrawal;

        // Scene 0 for the app-wide objects, then the lobby, signed in, after users/me has answered.
        void Lobby()
        {
            Reply("users/me", Me);
            GameConstant.AUTH_KEY = "tok-7";
            GameConstant.WALLET = 500;
            LoadScene(0);
            Run(0.1f);
            LoadScene(2);
            Assert.True(RunUntil(() => RequestTo("/users/me") != null, 5f));
            Run(0.2f);
            wallet = Find<WalletManage>();
            withdrawal = Find<WithdrawalScripts>();
        }

        int Count(string path)
        {
            return Requests.Count(l => l.Split(' ')[2] == path);
        }

        // Waits until the n-th request to path has come and the reply has been handled; returns the request line.
        string Sent(string path, int n = 1)
        {
            Assert.True(RunUntil(() => Count(path) >= n, 5f), "no request to " + path);
            Run(0.2f);
            return RequestTo(path);
        }

        void OpenMoneyScreen()
        {
            Reply("money_conversion", Rates);
            wallet.MoneyManagmentScreen.SetActive(false);
            wallet.Action_MoneyManagment_Open();
            Assert.Equal("request: POST /money_conversion token=tok-7", Sent("/money_conversion"));
        }

        void FillWithdrawal(string amount)
        {
            withdrawal.AccName.text = "Asha Rao";
            withdrawal.BankName.text = "State Bank";
            withdrawal.AccountNo.text = "12345678";
            withdrawal.IfscCode.text = "SBIN0001";
            withdrawal.BranchCode.text = "042";
            withdrawal.Amount.text = amount;
        }

        void PickDocuments()
        {
            Set("CAMERA_IMAGE", WritePng());
            withdrawal.DocimentUploadClick(0);
            withdrawal.DocimentUploadClick(1);
        }

        string WritePng()
        {
            Texture2D image = new Texture2D(2, 2);
            string path = System.IO.Path.Combine(DataFolder, "doc.png");
            System.IO.File.WriteAllBytes(path, image.EncodeToPNG());
            return path;
        }

        static string Push(string method, string key, string id, string action)
        {
            return "{\"title\":\"Club\",\"body\":\"request\",\"actionID\":\"" + action + "\",\"additionalData\":{\"method\":\"" +
                method + "\",\"" + key + "\":\"" + id + "\"}}";
        }

        // ---- jobs ----

        // The money screen fetches the rates (money_conversion) and shows them; buying and selling chips at a rate sends it
        // and saves the chips and wallet the server answers.
        [Fact]
        public void MoneyScreenShowsRatesThenBuyAndSellChipsUpdateWalletAndChips()
        {
            Lobby();
            OpenMoneyScreen();
            Assert.True(wallet.MoneyManagmentScreen.activeSelf);
            Assert.Equal(3, GameConstant.MoneyConeversationData.chipsToMoney.Count);
            Assert.Equal("5000", wallet.chipstomoney[1].Chips.text);
            Assert.Equal("₹ 50", wallet.chipstomoney[1].Money.text);
            Assert.Equal("5500", wallet.moneytochips[1].Chips.text);
            Assert.True(wallet.moneytochips[2].Chips.transform.parent.gameObject.activeSelf);
            Assert.False(wallet.moneytochips[3].Chips.transform.parent.gameObject.activeSelf);
            Assert.False(wallet.chipstomoney[5].Chips.transform.parent.gameObject.activeSelf);

            Reply("money_to_chips", Bought);
            wallet.Action_AddChipsOpen();
            wallet.Action_AddChips(1);
            Assert.Equal("request: POST /money_to_chips token=tok-7 money=50", Sent("/money_to_chips"));
            Assert.Equal(10500, GameConstant.CHIPS);
            Assert.Equal(450f, GameConstant.WALLET);
            Assert.Equal("Sccuess", OBTATIAHud.Instance.HudMessage.text);

            Reply("chips_to_money", Sold);
            wallet.Action_SellChipsOpen();
            wallet.Action_SellChips(1);
            Assert.Equal("request: POST /chips_to_money token=tok-7 chips=5000", Sent("/chips_to_money"));
            Assert.Equal(9500, GameConstant.CHIPS);
            Assert.Equal(460f, GameConstant.WALLET);
            Assert.Empty(Exceptions);
        }

        // Withdrawal: the six fields and two documents from the camera go out as one multipart request; the reply's message
        // is shown and the wallet reduced by the amount.
        [Fact]
        public void WithdrawalSendsFieldsAndDocumentsAndReducesWallet()
        {
            Reply("add_withdrawal_request", "{\"status\":1,\"message\":\"Withdrawal request sent\"}");
            Lobby();
            withdrawal.Action_Withdrawal_Open();
            FillWithdrawal("120");
            PickDocuments();
            Assert.True(withdrawal.DocUploadStatus.All(s => s));
            Assert.Same(withdrawal.SucessSpirt, withdrawal.UploadInfo[1].sprite);
            withdrawal.WithDrawal_Click();
            string request = Sent("/add_withdrawal_request");
            Assert.StartsWith("request: POST /add_withdrawal_request token=tok-7 amount=120 bank_name=State Bank acc_name=Asha Rao " +
                "acc_number=12345678 ifsc_code=SBIN0001 branch_code=042 file=doc1:image0.png(", request);
            Assert.Contains("file=doc2:image1.png(", request);
            Assert.Equal("Withdrawal request sent", withdrawal.txtWithDrwalInfo.text);
            Assert.Equal(380f, GameConstant.WALLET);
        }

        // The payment page opens on addMoney with the key; a page message closes it and the lobby's wallet refreshes.
        [Fact]
        public void PaymentPageOpensOnAddMoneyAndPageMessageClosesItAndRefreshesWallet()
        {
            Reply("addMoney/tok-7", "<html>pay</html>");
            Lobby();
            int views = Object.FindObjectsOfType<UniWebView>().Length;
            Find<PaymentManager>().LoadFromFile();
            Assert.Equal("request: GET /addMoney/tok-7", Sent("/addMoney/tok-7"));
            Assert.Equal(views + 1, Object.FindObjectsOfType<UniWebView>().Length);
            Assert.Contains("webview: load http://203.0.113.10:3001/addMoney/tok-7", Lines);

            Reply("users/me", Me.Replace("\"chips\":5000", "\"chips\":7000"));
            int before = Count("/users/me");
            UniWebView.ReceivePageMessage("close?status=success");
            Sent("/users/me", before + 1);
            Assert.Equal(views, Object.FindObjectsOfType<UniWebView>().Length);
            Assert.Contains("webview: closed", Lines);
            Assert.Equal(7000, GameConstant.CHIPS);
            Assert.Equal(7000.ConvertToCurrency(), LevelScreen.Instance.txtUserChips.text);
        }

        // Push: the push id goes out at login; an opened chip request answers request_chip_response and shows the reply's
        // message; a join request answers join_response.
        [Fact]
        public void PushIdAtLoginAndOpenedRequestsAreAnswered()
        {
            Reply("login", "{\"status\":1,\"token\":\"tok-7\"}");
            Reply("users/me", Me);
            Reply("request_chip_response", "{\"status\":1,\"message\":\"Chips sent to Ravi\"}");
            Reply("join_response", "{\"status\":1,\"message\":\"Member added\"}");
            LoadScene(0);
            Assert.True(RunUntil(() => ActiveScene == "Game", 5f));
            Run(0.2f);
            LoginActivity.Instance.TxtEmail.text = "a@b.c";
            LoginActivity.Instance.TxtPassword.text = "secret";
            LoginActivity.Instance.Action_Login2();
            Assert.EndsWith("onesignal_id=push-user-0001", Sent("/login"));

            OneSignal.OpenNotification(Push("chipsrequest", "req_id", "r9", "allow"));
            Assert.Equal("request: POST /request_chip_response token=tok-7 req_id=r9 response=true", Sent("/request_chip_response"));
            Assert.Equal("Chips sent to Ravi", ToastMessage.Instance.Message);

            OneSignal.OpenNotification(Push("joinrequest", "user_id", "u55", "deny"));
            Assert.Equal("request: POST /join_response token=tok-7 groupCode=" + GameConstant.GROUPID + " user=u55 response=false",
                Sent("/join_response"));
            Assert.Empty(Exceptions);
        }

        // Local notifications: at start every pending one is cancelled, then one is scheduled 7 days ahead.
        [Fact]
        public void LocalNotificationIsScheduledSevenDaysAheadAfterCancellingOthers()
        {
            LoadScene(0);
            Assert.True(RunUntil(() => Find<LocalNotifications>() != null, 0.1f));
            LocalNotifications notifications = Find<LocalNotifications>();
            notifications.Title = "Teen Patti";
            notifications.Message = "Your chips are waiting";
            Run(0.1f);
            int cancelled = Lines.IndexOf("notifications cancelled");
            int scheduled = Lines.FindIndex(l => l.EndsWith(" in 604800s: Teen Patti: Your chips are waiting"));
            Assert.InRange(cancelled, 0, scheduled - 1);
        }

        // The watchdog with no network: 15 s after start the first dialog, 10 s later the failure dialog; Action_Home
        // hides both and loads the login scene.
        [Fact]
        public void WatchdogShowsItsDialogsWithoutNetworkAndHomeReturnsToLogin()
        {
            Set("NO_NETWORK", "1");
            LoadScene(0);
            Assert.True(RunUntil(() => Find<CheckInternet>() != null, 0.1f));
            CheckInternet watchdog = Find<CheckInternet>();
            Run(14f);
            Assert.False(watchdog.NetFailedFirst.activeSelf);
            Assert.True(RunUntil(() => watchdog.NetFailedFirst.activeSelf, 2f));
            Assert.Contains("log: Internet not availble", Lines);
            Assert.False(watchdog.NetfailedUI.activeSelf);
            Assert.True(RunUntil(() => watchdog.NetfailedUI.activeSelf, 10.5f));
            Assert.False(watchdog.NetFailedFirst.activeSelf);

            int loads = Lines.Count(l => l == "scene: Game (1)");
            watchdog.Action_Home();
            Run(0.1f);
            Assert.False(watchdog.NetfailedUI.activeSelf);
            Assert.False(watchdog.NetFailedFirst.activeSelf);
            Assert.Equal(loads + 1, Lines.Count(l => l == "scene: Game (1)"));
            Assert.Equal("Game", ActiveScene);
        }

        // ---- rules ----

        // The rates count only from a reply with status "1": another status leaves them unset and the HUD says so.
        [Fact]
        public void RatesNotSetWithoutAGoodReply()
        {
            Lobby();
            Reply("money_conversion", "{\"status\":\"0\",\"message\":\"no rates\"}");
            wallet.Action_MoneyManagment_Open();
            Sent("/money_conversion");
            Assert.Null(GameConstant.MoneyConeversationData);
            Assert.Equal("Failed", OBTATIAHud.Instance.HudMessage.text);
            Assert.False(OBTATIAHud.Instance.Hud.activeSelf);
        }

        // Buying needs the rate's money in the wallet, selling the rate's chips; no request otherwise. A reply other than
        // status 1 keeps chips and wallet.
        [Fact]
        public void ChipTradesNeedEnoughAndStatusOne()
        {
            Lobby();
            OpenMoneyScreen();
            wallet.Action_AddChips(2);
            wallet.Action_SellChips(2);
            Run(0.5f);
            Assert.Equal(0, Count("/money_to_chips"));
            Assert.Equal(0, Count("/chips_to_money"));

            Reply("money_to_chips", "{\"status\":0,\"message\":\"failed\"}");
            Reply("chips_to_money", "{\"status\":0,\"message\":\"failed\"}");
            wallet.Action_AddChips(0);
            Sent("/money_to_chips");
            wallet.Action_SellChips(0);
            Sent("/chips_to_money");
            Assert.Equal(5000, GameConstant.CHIPS);
            Assert.Equal(500f, GameConstant.WALLET);
            Assert.Equal("Failed", OBTATIAHud.Instance.HudMessage.text);
        }

        // Withdrawal checks in order: every field filled, the amount within the wallet, both documents picked (a failed
        // pick marks its slot failed); none of them sends a request.
        [Fact]
        public void WithdrawalChecksFieldsAmountAndDocuments()
        {
            Lobby();
            FillWithdrawal("120");
            withdrawal.IfscCode.text = "";
            withdrawal.WithDrawal_Click();
            Assert.Equal("Please fill all the filled", withdrawal.txtWithDrwalInfo.text);

            FillWithdrawal("600");
            withdrawal.WithDrawal_Click();
            Assert.Equal("Amount is not sufficient", withdrawal.txtWithDrwalInfo.text);

            FillWithdrawal("120");
            withdrawal.DocimentUploadClick(0);
            Assert.Same(withdrawal.FailedSprite, withdrawal.UploadInfo[0].sprite);
            Assert.Contains("camera: no image picked", Lines);
            withdrawal.WithDrawal_Click();
            Assert.Equal("Documents is not selected", withdrawal.txtWithDrwalInfo.text);
            Run(0.5f);
            Assert.Equal(0, Count("/add_withdrawal_request"));
        }

        // A withdrawal refused by the server (status 0) shows its message and keeps the wallet; with no reply (404) the HUD
        // says it failed and the wallet stays.
        [Theory]
        [InlineData("{\"status\":0,\"message\":\"Documents unreadable\"}", "Documents unreadable")]
        [InlineData(null, "")]
        public void RefusedWithdrawalKeepsWallet(string reply, string message)
        {
            if (reply != null)
                Reply("add_withdrawal_request", reply);
            Lobby();
            FillWithdrawal("120");
            PickDocuments();
            withdrawal.WithDrawal_Click();
            Sent("/add_withdrawal_request");
            Assert.Equal(message, withdrawal.txtWithDrwalInfo.text);
            Assert.Equal(500f, GameConstant.WALLET);
            Assert.False(OBTATIAHud.Instance.Hud.activeSelf);
        }

        // A notification tapped without a button, or with a method it does not know, answers nothing; a refused chip
        // request still shows the reply's message.
        [Fact]
        public void PushAnswersOnlyKnownMethodsWithAButton()
        {
            Reply("request_chip_response", "{\"status\":0,\"message\":\"Request expired\"}");
            LoadScene(0);
            Run(0.1f);
            OneSignal.OpenNotification("{\"body\":\"hi\",\"additionalData\":{\"method\":\"chipsrequest\",\"req_id\":\"r1\"}}");
            OneSignal.OpenNotification(Push("bonus", "req_id", "r1", "allow"));
            Run(0.5f);
            Assert.Equal(0, Count("/request_chip_response") + Count("/join_response"));
            OneSignal.OpenNotification(Push("chipsrequest", "req_id", "r2", "deny"));
            Assert.EndsWith("req_id=r2 response=false", Sent("/request_chip_response"));
            Assert.Equal("Request expired", ToastMessage.Instance.Message);
        }

        // ShowOther(1) (the table's seat-out case) shows the failure dialog at once; the first dialog goes after 10 s.
        [Fact]
        public void WatchdogShowOtherShowsFailureAtOnce()
        {
            LoadScene(0);
            Run(0.1f);
            CheckInternet watchdog = Find<CheckInternet>();
            watchdog.ShowOther(1);
            Assert.True(watchdog.NetfailedUI.activeSelf);
            Assert.True(watchdog.NetFailedFirst.activeSelf);
            Run(10.1f);
            Assert.False(watchdog.NetFailedFirst.activeSelf);
            Assert.True(watchdog.NetfailedUI.activeSelf);
        }
    }
}
