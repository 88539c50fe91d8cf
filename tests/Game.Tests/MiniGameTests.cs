using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Obreria;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The mini-games of the master menu: 7 Up 7 Down, blackjack, the slot machine and the fortune wheel, each reporting
    // its net through APIFunc's update_silver and going where the reply sends it.
    public class MiniGameTests : Harness
    {
        // Scene 0 brings the app-wide objects (APIFunc, OBTATIAHud ...); then the game's scene loads and its get_silver
        // reply sets the balance.
        void StartAt(string scene, int silver, int updatedSilver = 0)
        {
            Reply("get_silver", "{\"status\":1,\"silver\":" + silver + "}");
            Reply("update_silver", "{\"status\":1,\"silver\":" + updatedSilver + "}");
            GoldManager.loseammount = GoldManager.winaamount = GoldManager.finalresult = 0;
            GameManager.IsRestart = false;
            SoundManagerBJ.soundOn = SoundManagerBJ.musicOn = false;
            SoundManager.Sounds = true;
            LoadScene(0);
            Run(0.2f);
            LoadScene(scene);
            Assert.True(RunUntil(() => GameConstant.SILVER == silver && Requests.Count(r => r.Contains("/get_silver")) >= 1, 5f));
            Run(0.2f);
        }

        static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        void Gui(string label)
        {
            GUI.QueueClick(label);
            Engine.Frame();
        }

        // ---------------------------------------------------------------- master menu

        // The menu opens a game by its scene name (each load asks get_silver) and QuitGame goes back to the lobby.
        [Fact]
        public void MasterMenuOpensGamesAndQuitsToLobby()
        {
            StartAt("MasterMenu", 700);
            Uihandler menu = Find<Uihandler>();
            menu.OpenLevel("BlackJack");
            Run(0.2f);
            Assert.Equal("BlackJack", ActiveScene);
            Assert.Equal(2, Requests.Count(r => r.StartsWith("request: POST /get_silver")));

            LoadScene("MasterMenu");
            Run(0.2f);
            Find<Uihandler>().QuitGame();
            Run(0.1f);
            Assert.Equal("LevelScreen", ActiveScene);
            Assert.Contains("scene: LevelScreen (2)", Lines);
        }

        // ---------------------------------------------------------------- 7 Up 7 Down

        // Title: coins shown, the sound toggle saved, the daily bonus adds 300 to the silver and sends it, play opens
        // the table.
        [Fact]
        public void SevenUpTitleShowsCoinsSavesSoundAndPlays()
        {
            StartAt("Title7UP", 900);
            TitleScreen title = Find<TitleScreen>();
            Assert.Equal("900", title.CoinText.text);

            title.Action_Sound();
            Assert.False(SoundManager.Sounds);
            Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
            Assert.Equal(0f, AudioListener.volume);
            title.Action_Sound();
            Assert.Equal(1, PlayerPrefs.GetInt("Sound", 0));

            title.GetBouns();
            Assert.False(title.DailyUI.activeSelf);
            Assert.Equal("1200", title.CoinText.text);
            Assert.EndsWith(" silver=300", RequestTo("/update_silver"));

            title.Action_Play();
            Run(0.2f);
            Assert.Equal("Playarea7UP", ActiveScene);
            Assert.Empty(Exceptions);
        }

        // Table: stake window, bet, UP on a high card wins twice the stake back to the table; leaving sends the net and
        // the reply's balance goes back to the title.
        [Fact]
        public void SevenUpTableWinsAndLeavesWithUpdateSilver()
        {
            StartAt("Playarea7UP", 1000, 1020);
            GameHandler game = Find<GameHandler>();
            Assert.True(game.PlayAmountUI.activeSelf);
            Assert.Equal(1000f, game.SliderBat.maxValue);

            game.SliderBat.value = 102;
            game.OnValueChanged();
            Assert.Equal("$ 100", game.PlayAmountSelectamount.text);
            game.ClosebatAmountWindow();
            Assert.Equal(100, game.InPlayAmount);
            Assert.Equal("900", game.MainAmount.text);
            Assert.False(game.PlayAmountUI.activeSelf);

            game.InputBatamount.text = "-5";
            game.OnEndEdit("-5");
            Assert.Equal(5, game.BatAmount);
            game.InputBatamount.text = "12";
            game.OnEndEdit("12");
            game.SetNewBat(10);
            Assert.Equal(20, game.BatAmount);

            foreach (Cardx card in game.Cards)
            {
                card.cardvalue = CardValue.High;
            }
            game.ClickUP();
            Assert.True(RunUntil(() => !game.InProcess, 8f));
            Assert.Equal("YOU WIN 20 CHIPS", game.WinText.text);
            Assert.Equal(120, game.InPlayAmount);
            Assert.Equal("$ 120", game.InPlayAmountText.text);
            Assert.Equal("900", game.MainAmount.text);
            Assert.Equal(1020, GameConstant.SILVER);

            Reply("get_silver", "{\"status\":1,\"silver\":1020}");
            game.ActionGiveUp();
            Assert.True(game.LeaveGameUI.activeSelf);
            game.ActionLeaveGameYes();
            Assert.Equal(1020, GameConstans.GetChips());
            Assert.True(RunUntil(() => ActiveScene == "Title7UP", 3f));
            Assert.Matches("request: POST /update_silver token=\\S* silver=20$", RequestTo("/update_silver"));
            Run(0.2f);
            Assert.Equal("1020", Find<TitleScreen>().CoinText.text);
            Assert.Empty(Exceptions);
        }

        // The 7-up rule: the guess wins when it matches the card, and a 7 (neutral) wins either way; a win returns twice
        // the stake to the table, a loss keeps it. The net sent is winnings minus stakes.
        [Theory]
        [InlineData(CardValue.High, true, true)]
        [InlineData(CardValue.Neutral, false, true)]
        [InlineData(CardValue.Low, true, false)]
        public void SevenUpGuessWinsOnMatchOrSeven(CardValue drawn, bool up, bool wins)
        {
            StartAt("Playarea7UP", 500);
            GameHandler game = Find<GameHandler>();
            game.SliderBat.value = 50;
            game.ClosebatAmountWindow();
            game.BatReset();
            game.SetNewBat(5);
            foreach (Cardx card in game.Cards)
            {
                card.cardvalue = drawn;
            }
            if (up)
                game.ClickUP();
            else
                game.ClickDown();
            Assert.True(RunUntil(() => !game.InProcess, 8f));

            Assert.Equal(wins ? 60 : 40, game.InPlayAmount);
            Assert.Equal(wins ? 510 : 490, GameConstant.SILVER);
            Assert.Equal(wins, game.WinText.text == "YOU WIN 10 CHIPS");
            Assert.Equal(!wins, game.LossText.text == "YOU LOSS 10 CHIPS");
            game.Apiupdate();
            Assert.True(RunUntil(() => RequestTo("/update_silver") != null, 3f));
            Assert.EndsWith(" silver=" + (wins ? 10 : -10), RequestTo("/update_silver"));
        }

        // ---------------------------------------------------------------- blackjack

        // Puts the named ranks (1 = ace) first in the deck, in dealing order, after Deal has shuffled it.
        static void Stack(GameManager game, params int[] ranks)
        {
            List<Card> deck = game.cards;
            List<Card> picked = new List<Card>();
            foreach (int rank in ranks)
            {
                Card card = deck.First(c => !picked.Contains(c) && (rank == 1 ? c.isAce : !c.isAce && c.value == rank));
                picked.Add(card);
            }
            List<Card> rest = deck.Where(c => !picked.Contains(c)).ToList();
            deck.Clear();
            deck.AddRange(picked);
            deck.AddRange(rest);
        }

        // From the main menu to the play screen (New Game reloads the scene), bet 10 up and down, deal.
        GameManager DealRound(params int[] ranks)
        {
            Find<GameManager>().Action_NewGame();
            Run(0.2f);
            GameManager game = Find<GameManager>();
            Assert.True(UIManager.instant.PlayScreenUI.activeSelf);
            GoldManager gold = Find<GoldManager>();
            gold.AddGoldToBet(20);
            gold.RemoveGoldFromBet(10);
            game.Deal();
            Stack(game, ranks);
            Assert.True(RunUntil(() => Field(game, "comactive").Equals(true), 5f));
            Run(0.5f);
            return game;
        }

        // A round: deal, hit, stand, the dealer's turn, the result panel and the payout; pause and resume keep the
        // session's totals; sound and music are read from the save at start and saved (the gold comes from the silver);
        // Back sends the net and the reply reloads the game.
        [Fact]
        public void BlackJackRoundPaysOutAndBackSendsNet()
        {
            File.WriteAllText(Path.Combine(DataFolder, "save.bin"), "{\"savedGold\":5,\"savedSoundOn\":true,\"savedMusicOn\":true}");
            StartAt("BlackJack", 1000, 1020);
            // human 10, dealer 7 (up), human 2, dealer 10 (down); hit 8 -> 20; the dealer's reply: 17 stands, no card.
            GameManager game = DealRound(10, 7, 2, 10, 8);
            Assert.Equal(20f, GoldManager.currentBet);
            List<Card> human = (List<Card>)Field(game, "humanCards");
            Assert.Equal(2, human.Count);
            Assert.True(game.hitButton.interactable);

            game.HitHUmmancardAnimation();
            Run(2f);
            Assert.Equal(3, human.Count);
            Assert.Equal(2, ((List<Card>)Field(game, "computerCards")).Count);
            game.StandHuman();
            Run(1f);
            Assert.Equal(20, Field(game, "humanHandValue"));
            Assert.Contains("log: You win 2", Lines);
            Assert.Equal(1020f, GoldManager.currentGold);
            Assert.Equal("1020", Find<GoldManager>().currentGoldText.text);
            Assert.True(UIManager.instant.NewUI[2].activeSelf);
            Assert.True(game.newGameButton.interactable);
            Assert.Equal(1020, GameConstant.SILVER);

            game.Pause();
            Assert.True(UIManager.instant.uiObjects[2].activeSelf);
            game.UnPause();
            Assert.False(GameManager.gameStarted);
            Assert.Equal(20f, GoldManager.winaamount);

            Find<SoundManagerBJ>().Music();
            Assert.Contains("\"savedSoundOn\":true,\"savedMusicOn\":false", File.ReadAllText(Path.Combine(DataFolder, "save.bin")));
            Assert.Contains("\"savedGold\":1020", File.ReadAllText(Path.Combine(DataFolder, "save.bin")));
            // A save that does not parse is made anew, the rest of the data kept; with no save nor silver, none is made.
            File.WriteAllText(Path.Combine(DataFolder, "save.bin"), "{\"savedGold\":");
            Find<SaveLoadManager>().Load();
            Assert.True(File.Exists(Path.Combine(DataFolder, "prefs.json")));
            Assert.Contains("\"savedGold\":1020", File.ReadAllText(Path.Combine(DataFolder, "save.bin")));
            File.Delete(Path.Combine(DataFolder, "save.bin"));
            PlayerPrefs.DeleteKey("_sliver");
            Find<SoundManagerBJ>().Music();
            Assert.False(File.Exists(Path.Combine(DataFolder, "save.bin")));

            UIManager.instant.Action_BackButton();
            Assert.True(RunUntil(() => Lines.Count(l => l == "scene: BlackJack (7)") == 3, 3f));
            Assert.EndsWith(" silver=20", RequestTo("/update_silver"));
            Run(0.2f);
            Assert.False(UIManager.instant.PlayScreenUI.activeSelf);
            UIManager.instant.Action_BackButton();
            Run(0.1f);
            Assert.Equal("MasterMenu", ActiveScene);
            Assert.Empty(Exceptions);
        }

        // Hand values (an ace counts 11 when that fits, otherwise 1) and the dealer's rule (draws to 16, stands on 17,
        // busts over 21), with a bet of 20 paid once on a win.
        [Theory]
        // human 10+9=19, dealer 10+7=17 stands: win
        [InlineData(new[] { 10, 10, 9, 7 }, 19, 17, 2, 20)]
        // human 10+7=17, dealer 10+6=16 draws a 5: 21, loss
        [InlineData(new[] { 10, 10, 7, 6, 5 }, 17, 21, 3, -20)]
        // human A+K=21, dealer 10+10=20: win
        [InlineData(new[] { 1, 10, 10, 10 }, 21, 20, 2, 20)]
        // human A+A=12, dealer 10+6 draws 10: bust, win
        [InlineData(new[] { 1, 10, 1, 6, 10 }, 12, 26, 3, 20)]
        // human 10+8, dealer 9+9: tie
        [InlineData(new[] { 10, 9, 8, 9 }, 18, 18, 2, 0)]
        // dealer A+6 = 17 (ace 11) stands; human 10+8 wins
        [InlineData(new[] { 10, 1, 8, 6 }, 18, 17, 2, 20)]
        // dealer 10+5 draws A (16) and 6: 21 + ace = 22, bust, win
        [InlineData(new[] { 10, 10, 8, 5, 1, 6 }, 18, 22, 4, 20)]
        // human 10+5 hits A (16) and 6: 21 + ace = 22, bust, loss; dealer 10+7 stands
        [InlineData(new[] { 10, 10, 5, 7, 1, 6 }, 22, 17, 2, -20, 2)]
        public void BlackJackHandValuesAndDealerRule(int[] deck, int human, int dealer, int dealerCards, int change, int hits = 0)
        {
            StartAt("BlackJack", 1000);
            GameManager game = DealRound(deck);
            for (int i = 0; i < hits; i++)
            {
                game.HitHUmmancardAnimation();
                Run(2f);
            }
            game.StandHuman();
            Run(1f);
            Assert.Equal(human, Field(game, "humanHandValue"));
            Assert.Equal(dealer, Field(game, "computerHandValue"));
            Assert.Equal(dealerCards, ((List<Card>)Field(game, "computerCards")).Count);
            Assert.Equal(1000f + change, GoldManager.currentGold);
            Assert.Equal(change > 0 ? 20f : 0f, GoldManager.winaamount);
            Assert.Equal(change < 0 ? 20f : 0f, GoldManager.loseammount);
            Assert.Equal(change == 0, UIManager.instant.NewUI[4].activeSelf);
            Assert.Empty(Exceptions);
        }

        // A hit over 21 loses at once; a loss of all the silver shows the out-of-silver screen, and leaving it sends
        // the whole stake lost.
        [Fact]
        public void BlackJackBustLosesAndOutOfSilverSendsLoss()
        {
            StartAt("BlackJack", 10);
            GameManager game = DealRound(10, 10, 6, 7, 9);
            Assert.Equal(10f, GoldManager.currentBet);
            game.HitHUmmancardAnimation();
            Run(1.5f);
            Assert.Equal(25, Field(game, "humanHandValue"));
            Assert.Equal(2, ((List<Card>)Field(game, "computerCards")).Count);
            Assert.Equal(0f, GoldManager.currentGold);
            Assert.True(UIManager.instant.NewUI[3].activeSelf);
            Assert.True(UIManager.instant.nomoney.activeSelf);

            UIManager.instant.ChangeUI(0);
            Assert.True(RunUntil(() => RequestTo("/update_silver") != null, 3f));
            Assert.EndsWith(" silver=-10", RequestTo("/update_silver"));
        }

        // ---------------------------------------------------------------- slot machine

        // Coin three times, Spin: the reels stop on a line, the win counts up into the credits; Back sends the net and
        // the reply goes to the master menu.
        [Fact]
        public void SlotSpinsPaysAndBackGoesToMenu()
        {
            StartAt("Slot", 300, 305);
            MxSlotMachine slot = Find<MxSlotMachine>();
            Run(0.1f);
            Assert.Contains("[btnCoin]", GUI.DrawnLabels);
            Assert.Contains("300", GUI.DrawnLabels);
            Gui("btnCoin");
            Gui("btnCoin");
            Gui("btnCoin");
            Assert.Equal(3, slot.m_note);
            Assert.Equal(297, slot.m_credits);
            Assert.Contains("[btnSpin]", GUI.DrawnLabels);

            Gui("btnSpin");
            Assert.True(slot.m_isSpinOn || Lines.Contains("log: Spin_1"));
            int won = StopOn(slot, 9, 2, 0, 1, 0, 1);
            Assert.Equal(8, won);
            Assert.Equal(305, slot.m_credits);
            Assert.Equal(305, GameConstant.SILVER);
            Assert.Equal(3f, slot.loseammount);
            Assert.Equal(8f, slot.winaamount);
            Assert.Contains("audio: winAudio", Lines);

            Gui("backbutton");
            Assert.True(RunUntil(() => ActiveScene == "MasterMenu", 3f));
            Assert.EndsWith(" silver=5", RequestTo("/update_silver"));
            Assert.Empty(Exceptions);
        }

        // A free spin takes no credits and counts no loss; a repeat spin takes only its own bet from the credits and the
        // silver; Back sends the net of the bets charged.
        [Fact]
        public void SlotFreeAndRepeatSpinsCountOnlyTheirBet()
        {
            StartAt("Slot", 100);
            MxSlotMachine slot = Find<MxSlotMachine>();
            Run(0.1f);
            Gui("btnCoin");
            Gui("btnSpin");
            StopOn(slot, 0, 2, 0, 2, 2, 2);
            Gui("btnSpin");
            StopOn(slot, 1, 1, 1, 1, 1, 1);
            Gui("btnSpin");
            StopOn(slot, 1, 1, 1, 1, 1, 1);
            Assert.Equal(98, slot.m_credits);
            Assert.Equal(98, GameConstant.SILVER);
            Gui("backbutton");
            Assert.True(RunUntil(() => ActiveScene == "MasterMenu", 3f));
            Assert.EndsWith(" silver=-2", RequestTo("/update_silver"));
        }

        // Sets where the reels stop (index into the 12 symbols, position 2 = on the line), then runs until the won
        // count-up has gone into the credits; returns the win.
        int StopOn(MxSlotMachine slot, int i1, int p1, int i2, int p2, int i3, int p3)
        {
            SetField(slot, "m_stopIndex1", i1);
            SetField(slot, "m_stopPosition1", p1);
            SetField(slot, "m_stopIndex2", i2);
            SetField(slot, "m_stopPosition2", p2);
            SetField(slot, "m_stopIndex3", i3);
            SetField(slot, "m_stopPosition3", p3);
            Assert.True(RunUntil(() => !(bool)Field(slot, "m_isSpinColumn3"), 5f));
            int won = (int)Field(slot, "m_won");
            Run(3f);
            Assert.Equal(0, (int)Field(slot, "m_won"));
            return won;
        }

        // The pay table: a reel counts when it stops on the line; rules match their symbols in any order and add up.
        [Theory]
        [InlineData("8,8,8", 150)]
        [InlineData("8,8,6", 160)]
        [InlineData("3,1,2", 5)]
        [InlineData("5,5,4", 13)]
        [InlineData("5,null,5", 11)]
        [InlineData("null,4,null", 2)]
        [InlineData("8,4,null", 5)]
        [InlineData("null,null,null", 0)]
        public void SlotPayTableMatchesRules(string line, int payout)
        {
            StartAt("Slot", 10);
            MxSlotMachine slot = Find<MxSlotMachine>();
            Assert.Equal(payout, slot.WinGold(line, (string[])Field(slot, "m_payTable")));
        }

        // A spin's result: the payout times the bet, the bet-3 specials, and the free-spin results (5,5: spins equal to
        // the bet; 5,5,5: one more; 5,5,4: also pays 2 per coin), free spins reusing the bet without charging it.
        [Theory]
        [InlineData(1, 3, 3, 3, 150, 0)]
        [InlineData(3, 3, 3, 3, 500, 0)]
        [InlineData(3, 6, 6, 6, 300, 0)]
        [InlineData(3, 9, 9, 6, 20, 0)]
        [InlineData(2, 0, 0, 2, 0, 2)]
        [InlineData(2, 0, 0, 0, 0, 3)]
        [InlineData(2, 0, 0, 9, 4, 2)]
        public void SlotSpinPaysByBetAndGrantsFreeSpins(int coins, int i1, int i2, int i3, int won, int freeSpins)
        {
            StartAt("Slot", 100);
            MxSlotMachine slot = Find<MxSlotMachine>();
            Run(0.1f);
            for (int i = 0; i < coins; i++)
            {
                Gui("btnCoin");
            }
            Gui("btnSpin");
            Assert.Equal(won, StopOn(slot, i1, 2, i2, 2, i3, 2));
            Assert.Equal(freeSpins, Field(slot, "m_freeSpinCount"));
            Assert.Equal(100 - coins + won, slot.m_credits);
            if (freeSpins > 0)
            {
                Assert.Equal(coins, slot.m_note);
                Assert.Contains(freeSpins.ToString(), GUI.DrawnLabels);
                Gui("btnSpin");
                StopOn(slot, 1, 1, 1, 1, 1, 1);
                Assert.Equal(freeSpins - 1, Field(slot, "m_freeSpinCount"));
                Assert.Equal(100 - coins + won, slot.m_credits);
            }
        }

        // Game over when credits and bet are spent: quit sends the net and goes to the lobby (a reply of status 0 to
        // Refresh keeps the scene).
        [Fact]
        public void SlotGameOverQuitsToLobby()
        {
            StartAt("Slot", 2, 9);
            MxSlotMachine slot = Find<MxSlotMachine>();
            Run(0.1f);
            Gui("btnCoin");
            Gui("btnMax");
            Assert.Equal(2, slot.m_note);
            Assert.Equal(0, slot.m_credits);
            Gui("btnSpin");
            StopOn(slot, 1, 1, 1, 1, 1, 1);
            Assert.True(slot.m_isGameOver);
            Run(1.2f);
            Assert.Contains("[button]", GUI.DrawnLabels);

            Reply("update_silver", "{\"status\":0}");
            Gui("refreshbtn");
            Run(0.5f);
            Assert.Equal("Slot", ActiveScene);
            Assert.EndsWith(" silver=-2", RequestTo("/update_silver"));

            Reply("update_silver", "{\"status\":1,\"silver\":9}");
            Gui("button");
            Assert.True(RunUntil(() => ActiveScene == "LevelScreen", 3f));
        }

        // Sound off is saved; Refresh sends the net and reloads the slot with the reply's balance as credits.
        [Fact]
        public void SlotSoundAndRefreshReloadsWithReplyBalance()
        {
            StartAt("Slot", 50, 60);
            Reply("get_silver", "{\"status\":1,\"silver\":60}");
            Run(0.1f);
            Gui("soundon");
            Assert.False(SoundManager.Sounds);
            Assert.Equal(0, PlayerPrefs.GetInt("SoundOn", 1));
            Gui("refreshbtn");
            Assert.True(RunUntil(() => Lines.Count(l => l == "scene: Slot (8)") == 2, 3f));
            Assert.Equal(60, GameConstant.SILVER);
            Run(0.2f);
            Assert.Equal(60, Find<MxSlotMachine>().m_credits);
        }

        // ---------------------------------------------------------------- fortune wheel

        // A spin turns the wheel to a stop; the part under the pointer is the reward, sent as the net
        // (cost x prize - cost). (A reply of status 0 keeps the wheel in view; status 1 is below.)
        [Fact]
        public void FortuneWheelSpinsShowsRewardAndReports()
        {
            StartAt("FortuneWheel", 500);
            Reply("update_silver", "{\"status\":0}");
            FortuneWheel wheel = Find<FortuneWheel>();
            WheelPart[] parts = Object.FindObjectsOfType<WheelPart>();
            Assert.Equal(8, parts.Length);
            Assert.Contains(parts, p => p.valueText.text == "X10");

            wheel.StartSpin();
            Assert.True(RunUntil(() => RequestTo("/update_silver") != null, 8f));
            int prize = FortuneWheelConfig.Instance.prizes[wheel.SelectedReward];
            Assert.Equal(wheel.SelectedReward, Mathf.RoundToInt(wheel.transform.localEulerAngles.z / 45f) % 8);
            Assert.EndsWith(" silver=" + (prize * 100 - 100), RequestTo("/update_silver"));
        }

        // update_silver's reply: status 1 leaves the game, status 0 or no reply stays.
        [Theory]
        [InlineData("{\"status\":1,\"silver\":400}", "MasterMenu")]
        [InlineData("{\"status\":0,\"message\":\"no\"}", "FortuneWheel")]
        [InlineData(null, "FortuneWheel")]
        public void FortuneWheelFollowsUpdateSilverReply(string reply, string scene)
        {
            StartAt("FortuneWheel", 500);
            if (reply == null)
                File.Delete(Path.Combine(RepliesFolder, "update_silver"));
            else
                Reply("update_silver", reply);
            FortuneWheel wheel = Find<FortuneWheel>();
            wheel.StartSpin();
            Assert.True(RunUntil(() => RequestTo("/update_silver") != null, 8f));
            Run(0.5f);
            Assert.Equal(scene, ActiveScene);
            Assert.Equal(reply == null, Printed("API Not Working"));
        }
    }
}
