/*
 * Drives the Teen Patti table scene through the shared harness. Each test sets the lobby's static
 * state, loads scenes 0 and 3 and feeds server events into the table's socket component with
 * Server. It then calls the table's UI actions and checks the "emit:" lines the socket prints, the
 * widgets' texts and the player's chip and diamond counters. Boot, User and Room compose the JSON
 * for joinResult, seatSuccess and startGame. Open and then Sit must run before any Server call or
 * table action, because Table is only found once scene 3 is loaded.
 */
using System;
using System.IO;
using System.Linq;
using NodeWork;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The Teen Patti table (scene 3, TeenPatiNode with UIPlayer and EmojiManagment): the socket stand-in prints each
    // emit ("emit: <event> <json>") and the test delivers the server's events. A 5-seat table: Ravi at 0, Meena at 1,
    // seat 2 for the player (Asha), seats 3 and 4 free.
    public class TableTests : Harness
    {
        /// <summary>
        /// Shared table settings, written without braces so Room can splice them into the middle of
        /// its object. bootAmount 100 is the base for the amounts the tests expect: a blind of 100,
        /// a seen chaal of 200, and an emoji or tip costing 100 chips on a public table.
        /// </summary>
        const string Boot = "\"stakeAmount\":100,\"potValue\":0,\"maxBlind\":4,\"maxMove\":3200,\"bootAmount\":100,\"hukam\":[11],"
            + "\"actiontime\":15,\"maxPlayers\":5,\"dealerIcon\":1,\"deckIcon\":2";

        /// <summary>
        /// Reply body for the users/me request. Its diamond count of 30 matches the
        /// GameConstant.DIAMOND value that Open sets.
        /// </summary>
        const string Me = "{\"status\":1,\"message\":\"ok\",\"data\":{\"_id\":\"u6\",\"name\":\"Asha\",\"numeric_id\":604,\"chips\":50000,"
            + "\"diamond\":30,\"silver\":100,\"key\":\"\",\"language\":\"english\",\"profile_pic\":\"\",\"profile_icon\":1,\"groupid\":7,\"best_hand\":[1,2,3]}}";

        /// <summary>
        /// Looked up anew on every access instead of being cached. A test that calls Sit twice
        /// reloads scene 3, so a kept reference would point at the previous scene's node.
        /// </summary>
        TeenPatiNode Table
        {
            get { return Find<TeenPatiNode>(); }
        }

        /// <summary>
        /// xUnit builds a fresh instance for each test, so every test starts with these two HTTP
        /// replies registered. A test can register another reply for the same path later, as the
        /// top-up test does when it switches to zero chips.
        /// </summary>
        public TableTests()
        {
            // The two message_data strings become the predefined chat buttons; the chat test
            // presses the one labelled "Hello".
            Reply("get_messages", "{\"status\":1,\"message\":\"ok\",\"message_code\":\"m\",\"message_data\":[\"Hello\",\"Good luck\"]}");
            Reply("users/me", Me);
        }

        /// <summary>
        /// Builds one entry of the room's users array. An empty name marks a free seat: isAvailable
        /// becomes false and numeric_id 0. Any other name gets numeric_id 600 plus the name's
        /// length, so a five-letter name gives 605, the "ID: 605" the player-info test expects.
        /// gamesWon 3, gamesCompleted 7 and totalBusiness -150 are the same for every user; they
        /// feed the "3 / 7" and "-150" checks.
        /// </summary>
        static string User(string name, int chips = 10000, string status = "waiting", string state = "none", string cards = "0,0,0")
        {
            bool free = name == "";
            return "{\"id\":\"" + name + "\",\"data_id\":\"d_" + name + "\",\"name\":\"" + name + "\",\"profile_pic\":\"\",\"profile_icon\":-1,"
                + "\"chips\":" + chips + ",\"chipWallet\":0,\"status\":\"" + status + "\",\"state\":\"" + state + "\",\"isAvailable\":"
                + (free ? "false" : "true") + ",\"cards\":[" + cards + "],\"gamesWon\":3,\"gamesCompleted\":7,\"totalBusiness\":-150,"
                + "\"showMyCards\":false,\"sitout\":false,\"numeric_id\":" + (free ? 0 : 600 + name.Length) + ",\"blind_move\":2,\"seen_move\":4}";
        }

        /// <summary>
        /// Builds a full room payload with five users in seat order, where seats 3 and 4 are always
        /// free. Seat 2 holds the player only when myPosition is 2, so a joinResult built with 0
        /// leaves seat 2 open for the seat button. When playing is true, every user is
        /// "playing"/"blind", potCurrent is 300 and gameStatus is true. asha is the player's chips:
        /// Sit passes 5000 to seatSuccess and 4900 to startGame, so a later blind of 100 leaves
        /// "4800".
        /// </summary>
        static string Room(int myPosition, string subType, bool playing, int asha = 5000)
        {
            // The status and state given to every occupied seat, chosen by whether a hand is in
            // play.
            string s = playing ? "playing" : "waiting", st = playing ? "blind" : "none";
            return "{\"room\":\"room9\"," + Boot + ",\"potCurrent\":" + (playing ? 300 : 0) + ",\"gameStatus\":" + (playing ? "true" : "false")
                + ",\"myPosition\":" + myPosition + ",\"subType\":\"" + subType + "\",\"users\":[" + User("Ravi", 9900, s, st, "10,11,12") + ","
                + User("Meena", 9900, s, st, "20,21,22") + "," + (myPosition == 2 ? User("Asha", asha, s, st, "1,14,27") : User("")) + ","
                + User("") + "," + User("") + "]}";
        }

        /// <summary>
        /// Hands an event to the socket component of whichever table is loaded now. json is null
        /// for events that carry no payload, such as showEnable.
        /// </summary>
        void Server(string ev, string json)
        {
            Table.socketIO.Deliver(ev, json);
        }

        // The last emit of an event ("emit: seat {...}" gives "{...}", a bare emit ""), or null.
        string Emit(string ev)
        {
            // The exact match or the trailing space keeps one event from matching another whose
            // name starts the same way. For example, Emit("sideShow") skips "emit:
            // sideShowResponse {...}". LastOrDefault returns the most recent matching emit.
            string line = Lines.LastOrDefault(l => l == "emit: " + ev || l.StartsWith("emit: " + ev + " "));
            // Strips "emit: <event>" and trims the separating space, so a bare emit yields ""
            // while a missing one yields null.
            return line == null ? null : line.Substring(("emit: " + ev).Length).Trim();
        }

        string Text(GameObject label)
        {
            // Reads the first Text found on the label or its children. This is used for labels
            // whose text sits on a child object.
            return label.GetComponentInChildren<Text>().text;
        }

        UIPlayer Seat(int position)
        {
            // Seats are indexed by the server's position numbers; once seated, the player's own UI
            // is entry 2, as the joining test checks against OwnPlayer[0].
            return Table.GamePlayersUI[position];
        }

        // The lobby's state for a table (what Action_Normal_Play or a group's JoinTable leave), the app-wide objects of
        // scene 0, then scene 3 up to its joinRequest.
        void Open(bool group = false, TABLETYPE type = TABLETYPE.classic)
        {
            // These lobby values are statics, so they outlive the scene loads below; they must be
            // set before scene 3 starts. AUTH_KEY is the token that shows up in every payload as
            // "tok6".
            GameConstant.AUTH_KEY = "tok6";
            GameConstant.USERNAME = "Asha";
            GameConstant.DIAMOND = 30;
            // One free use each of emoji, dealer change and deck change. The emoji and club-dealer
            // tests show the counter falling from 1 to 0 before diamonds are charged.
            GameConstant.EMOJIS = 1;
            GameConstant.DEALER = 1;
            GameConstant.DECK = 1;
            GameConstant.TIPDEALER = 1;
            GameConstant.KEY = "1893456000000";
            // A group table (group true) makes the join and seat payloads carry mainType "group",
            // roomCode from PrivateTableID and buyin from userBuyin, as the group-table test
            // checks.
            LevelScreen.ISRandomJoin = !group;
            LevelScreen.LEVELTABLETYPE = type;
            LevelScreen.PrivateTableID = "R77";
            LevelScreen.userBuyin = 3000;
            LevelScreen.SelectedGroupID = "8";
            // Selects ChipsSprites[1], which the group-table test expects on ChipsImage[0].
            LevelScreen.ChipsImageID = 1;
            // Counts joinRequest emits made before this load. Lines keeps earlier output, and a
            // test that opens a second table needs to wait for a new emit, not see the old one.
            int joins = Lines.Count(l => l.StartsWith("emit: joinRequest"));
            // Scene 0 is loaded first so its app-wide objects exist before the table scene starts;
            // the short run lets them start.
            LoadScene(0);
            Run(0.1f);
            LoadScene(3);
            // Waits up to five seconds of play time for the table's own joinRequest and fails the
            // test if none arrives.
            Assert.True(RunUntil(() => Lines.Count(l => l.StartsWith("emit: joinRequest")) > joins, 5f));
        }

        // Joins, takes seat 2 and, when dealt, has the server start a hand with Ravi first to move.
        void Sit(bool group = false, bool dealt = true, string subType = "classic", int asha = 5000)
        {
            // joinResult from the server's view of a table where the player is not yet seated
            // (myPosition 0, seat 2 free).
            Open(group);
            Server("joinResult", Room(0, subType, false));
            // Emits "seat" for position 2; the server then answers with seatSuccess carrying
            // myPosition 2 and the player's chips.
            Table.Action_SeatMeHere(2);
            Server("seatSuccess", Room(2, subType, false, asha));
            if (dealt)
            {
                // Starts the hand with the boot already taken from the player's chips, so 5000
                // becomes 4900 and the pot shows 300.
                Server("startGame", Room(2, subType, true, asha - 100));
                // The first move goes to seat 0, so the player is not to act until a test calls
                // Turn(2). The three seconds of run time pass before the test acts.
                Server("makeFirstMove", "{\"stakeAmount\":100,\"position\":0,\"dealer\":1}");
                Run(3f);
            }
        }

        void Turn(int position, int stake = 100)
        {
            // A move at position 2 opens the player's turn panel; any other position is another
            // seat's turn, where the auto toggles are offered. stake is the blind amount, and a
            // seen player's chaal is twice it. Calling Turn(2, 200) with too few chips brings up
            // the all-in panel.
            Server("makeYourMove", "{\"stakeAmount\":" + stake + ",\"position\":" + position + "}");
        }

        // --- Joining ---

        [Fact]
        public void LobbyPlayNowJoinsWithItsTableTypeAndSeatsThePlayer()
        {
            // Goes through the lobby instead of Open: scene 0, then scene 2, whose play button
            // moves to the "Table" scene. The joinRequest type "variations" then comes from the
            // button, not from LEVELTABLETYPE.
            LoadScene(0);
            Run(0.1f);
            GameConstant.AUTH_KEY = "tok6";
            LoadScene(2);
            Run(0.1f);
            Find<LevelScreen>().Action_Variatation_Play();
            Run(0.1f);
            Assert.Equal("Table", ActiveScene);
            Assert.True(RunUntil(() => Emit("joinRequest") != null, 5f));
            Assert.Equal("{\"token\":\"tok6\",\"type\":\"variations\",\"mainType\":\"public\"}", Emit("joinRequest"));

            Server("joinResult", Room(0, "variations", false));
            Assert.Equal("Ravi", Seat(0).PlayerName.text);
            // Seat buttons show only over free seats: seat 2 is free in this joinResult and seat 0
            // is taken.
            Assert.True(Table.SeatButtons[2].gameObject.activeSelf);
            Assert.False(Table.SeatButtons[0].gameObject.activeSelf);
            Table.SeatButtons[2].onClick.Invoke();
            Assert.Equal("{\"room\":\"room9\",\"position\":\"2\",\"token\":\"tok6\",\"mainType\":\"public\"}", Emit("seat"));

            Server("seatSuccess", Room(2, "variations", false));
            Assert.Same(Table.OwnPlayer[0], Seat(2));
            Assert.Equal("Asha", Seat(2).PlayerName.text);
            // The 5000 chips come from Room's default for the player; the boot text comes from
            // bootAmount in Boot.
            Assert.Equal("5000", Table.UserAmountText.text);
            Assert.Equal("100", Table.txtBootamount.text);
            Assert.True(Table.TableInfo.activeSelf);
            Assert.True(Table.BtnVarInfo.activeSelf);
            Assert.True(Table.TipButton.gameObject.activeSelf);
            Assert.Empty(Exceptions);
        }

        // --- Playing a hand ---

        [Fact]
        public void BlindSeeChaalPackAndShowEmitTheirAmounts()
        {
            Sit();
            Turn(2);
            Assert.True(Table.MyTurnPanel.activeSelf);
            // Before seeing cards, the blind equals the 100 stake from the makeYourMove event.
            Assert.Equal("100", Table.BlindText.text);
            Table.Action_Blind();
            Assert.Equal("{\"moveAmount\":\"100\",\"position\":\"2\"}", Emit("myMove"));
            Assert.Equal("You played blind of 100", Text(Table.GameInfotext));
            // 4900 after the boot in startGame, less this blind of 100, gives 4800.
            Assert.Equal("4800", Table.UserAmountText.text);

            Turn(2);
            Table.Action_Seen();
            // Seen is a bare emit with no payload.
            Assert.Equal("", Emit("seen"));
            Assert.Equal("Seen", Seat(2).PlayerGameStatus.text);
            // After seeing, the chaal doubles the 100 stake to 200.
            Assert.Equal("200", Table.ChalText.text);
            Assert.True(Seat(2).VisibalCards[0].gameObject.activeSelf);
            Table.Action_Chal();
            Assert.Equal("{\"moveAmount\":\"200\",\"position\":\"2\"}", Emit("myMove"));
            Assert.Equal("You played chaal of 200", Text(Table.GameInfotext));

            // showEnable carries no payload; it makes the show button appear on the player's next
            // turn.
            Server("showEnable", null);
            Turn(2);
            Assert.True(Table.ShowButton.gameObject.activeSelf);
            Table.Action_Show();
            Assert.Equal("{\"moveAmount\":\"200\",\"position\":\"2\"}", Emit("show"));
            Assert.Equal("Show 200", Seat(2).PlayerGameStatus.text);

            Turn(2);
            Table.Action_Pack();
            // The pack payload carries the table's current PotAmount as a string, so the expected
            // JSON is built from it.
            Assert.Equal("{\"outOfPosition\":\"false\",\"potValue\":\"" + Table.PotAmount + "\"}", Emit("pack"));
            Assert.Equal("Packed", Seat(2).PlayerGameStatus.text);
            Assert.Empty(Exceptions);
        }

        // The mended slip: halving the stake after doubling it left MeDoubleBat set, so the chaal said "double" and a
        // show sent half the stake.
        [Fact]
        public void DoubleThenHalveSendsThePlainStake()
        {
            Sit();
            Turn(2);
            Table.Action_Seen();
            // Doubling takes the seen chaal from 200 to 400, and halving brings it back to 200.
            // The emitted amount and the info text must then be the plain 200.
            Table.Action_BatPlus();
            Assert.Equal("400", Table.ChalText.text);
            Table.Action_Batminus();
            Assert.Equal("200", Table.ChalText.text);
            Table.Action_Chal();
            Assert.Equal("{\"moveAmount\":\"200\",\"position\":\"2\"}", Emit("myMove"));
            Assert.Equal("You played chaal of 200", Text(Table.GameInfotext));

            Turn(2);
            // The same double-then-halve before a show must still send 200.
            Table.Action_BatPlus();
            Table.Action_Batminus();
            Table.Action_Show();
            Assert.Equal("{\"moveAmount\":\"200\",\"position\":\"2\"}", Emit("show"));

            // Doubled and kept: the chaal is double, the show the plain stake.
            Turn(2);
            Table.Action_BatPlus();
            Table.Action_Chal();
            Assert.Equal("{\"moveAmount\":\"400\",\"position\":\"2\"}", Emit("myMove"));
            Assert.Equal("You played double chaal of 400", Text(Table.GameInfotext));
        }

        /// <summary>
        /// Other seats' moves change only their own seats and the pot. The pot starts at 300 from
        /// startGame, then adds 100 + 400 + 200, which gives the 1000 checked below. Seat 0's chips
        /// go from 9900 to 9800 after its blind.
        /// </summary>
        [Fact]
        public void OtherPlayersMovesUpdateSeatsAndPot()
        {
            Sit();
            Assert.Equal("300", Table.PotAmountText.text);
            Server("playerMove", "{\"moveAmount\":100,\"position\":0,\"double\":false,\"state\":\"blind\",\"reason\":\"\"}");
            Assert.Equal("Blind 100", Seat(0).PlayerGameStatus.text);
            Assert.Equal("9800", Seat(0).AmountText.text);
            Assert.Equal("Ravi played blind of 100", Text(Table.GameInfotext));
            Server("playerSeen", "{\"position\":1}");
            Assert.Equal("Seen", Seat(1).PlayerGameStatus.text);
            Server("playerMove", "{\"moveAmount\":400,\"position\":1,\"double\":true,\"state\":\"seen\",\"reason\":\"\"}");
            Assert.Equal("Meena played double chaal of 400", Text(Table.GameInfotext));
            Server("playerMove", "{\"moveAmount\":200,\"position\":1,\"double\":false,\"state\":\"seen\",\"reason\":\"show\"}");
            Assert.Equal("Meena asked for show", Text(Table.GameInfotext));
            Assert.Equal(1000f, Table.PotAmount);
            Server("playerPacked", "{\"position\":0,\"reason\":\"pack\"}");
            Assert.Equal("Packed", Seat(0).PlayerGameStatus.text);
            // A pack whose reason is "timeout" labels the seat "Timeout" instead of "Packed".
            Server("playerPacked", "{\"position\":1,\"reason\":\"timeout\"}");
            Assert.Equal("Timeout", Seat(1).PlayerGameStatus.text);
            Assert.Empty(Exceptions);
        }

        /// <summary>
        /// The winners list also holds an entry at position 10, outside the five seats; its amount
        /// of 30 is what DealerCut shows a second later. winBy 2 is shown as "pair" in the info
        /// line and "Pair" in the hand details.
        /// </summary>
        [Fact]
        public void PlayerWonShowsWinnerAndFillsHandHistory()
        {
            Sit();
            Server("playerWon", "{\"winners\":[{\"position\":2,\"amount\":700,\"animation_amount\":600,\"winBy\":2},"
                + "{\"position\":10,\"amount\":30,\"animation_amount\":30,\"winBy\":0}],\"hand_ranks\":["
                + "{\"name\":\"Asha\",\"id\":\"d_Asha\",\"cards\":[1,14,27],\"winBy\":2,\"amount\":600,\"show\":true},"
                + "{\"name\":\"Meena\",\"id\":\"d_Meena\",\"cards\":[20,21,22],\"winBy\":1,\"amount\":-300,\"show\":true}],\"room\":\"room9\"}");
            Assert.Equal(" You won the game with pair ", Text(Table.GameInfotext));
            Assert.True(Seat(2).WinRing.gameObject.activeSelf);
            Assert.Contains("audio: YouWinSound", Lines);
            Run(1f);
            Assert.Equal("30", Text(Table.DealerCut));

            Table.Action_Show_Hand_History();
            Assert.True(Table.UserVisibleHands[0].Parent.activeSelf);
            Assert.False(Table.UserVisibleHands[1].Parent.activeSelf);
            Assert.Equal("1", Table.UserVisibleHands[0].txtno.text);
            // Card values index UICards directly: the hand [1,14,27] puts UICards[14] in the
            // second card slot.
            Assert.Same(Table.UICards[14], Table.UserVisibleHands[0].Cards[1].sprite);
            Table.Action_ShowHandDetails(0);
            Assert.Equal("Asha", Table.handDetailList[0].txtPlayerName.text);
            // hand_ranks amounts are shown with a sign: +600 for the winner and -300 for the
            // loser.
            Assert.Equal("+600", Table.handDetailList[0].txtWinamount.text);
            Assert.Equal("Pair", Table.handDetailList[0].txtwinby.text);
            Assert.Equal("-300", Table.handDetailList[1].txtWinamount.text);
            Assert.True(Table.HandDetailsUI.activeSelf);
            Assert.Empty(Exceptions);
        }

        // --- Side show ---

        [Fact]
        public void SideShowRequestAcceptCancelTimeoutAndResult()
        {
            Sit();
            // With side show enabled, the side-show button becomes interactable once the player
            // has seen their cards.
            Server("sideShowStatus", "{\"status\":true}");
            Turn(2);
            Table.Action_Seen();
            Assert.True(Table.SideShowButton.interactable);
            Table.Action_SideShow();
            // A side-show request costs the seen chaal, 200 at a 100 stake.
            Assert.Equal("{\"moveAmount\":\"200\",\"position\":\"2\"}", Emit("sideShow"));
            Server("sideShowRequest", "{\"sender\":2,\"receiver\":1}");
            Assert.Equal("Sideshow request sent to Meena", Text(Table.GameInfotext));
            // Response "1" at the player's position reports the player's win and turns the
            // opponent's cards face up.
            Server("sideShowResult", "{\"position\":\"2\",\"response\":\"1\"}");
            Assert.Equal("You won the sideshow", Text(Table.GameInfotext));
            Assert.True(Seat(1).VisibalCards[0].gameObject.activeSelf);

            // A request whose receiver is seat 2 opens the request screen naming the sender.
            Server("sideShowRequest", "{\"sender\":1,\"receiver\":2}");
            Assert.True(Table.SideShowRequestScreen.activeSelf);
            Assert.Equal("Meena", Table.SideShowPlayerName.text);
            Table.Action_SideShow_Accept();
            // The response flag is sent as "True"/"False", the way a C# bool prints.
            Assert.Equal("{\"response\":\"True\",\"position\":\"2\",\"sender\":\"1\"}", Emit("sideShowResponse"));
            Server("sideShowRequest", "{\"sender\":1,\"receiver\":2}");
            Table.Action_SideShow_Cancel();
            Assert.Equal("{\"response\":\"False\",\"position\":\"2\",\"sender\":\"1\"}", Emit("sideShowResponse"));
            Server("sideShowResult", "{\"position\":\"2\",\"response\":\"0\"}");
            Assert.Equal("Asha rejected the sideshow", Text(Table.GameInfotext));

            Server("sideShowRequest", "{\"sender\":1,\"receiver\":2}");
            // Eleven seconds with no answer declines the request on its own. That adds the second
            // "False" response after the one Cancel sent, and closes the screen.
            Run(11f);
            Assert.Equal(2, Lines.Count(l => l.StartsWith("emit: sideShowResponse {\"response\":\"False\"")));
            Assert.False(Table.SideShowRequestScreen.activeSelf);
            // Position -1 in a result means the side show was canceled.
            Server("sideShowResult", "{\"position\":\"-1\",\"response\":\"0\"}");
            Assert.Equal(" Sideshow canceled", Text(Table.GameInfotext));
            Assert.Empty(Exceptions);
        }

        // --- Turn timer, timeouts, auto toggles ---

        [Fact]
        public void TurnTimerRunsOutPacksAndThirdTimeoutLeaves()
        {
            Sit();
            Turn(2);
            // With actiontime 15, seven seconds in puts the ring near 7/15 ≈ 0.47 spent or 8/15 ≈
            // 0.53 left; the range covers both.
            Run(7f);
            Assert.InRange(Seat(2).TurnImage.fillAmount, 0.4f, 0.55f);
            Run(9f);
            // Past the 15-second turn, the table packs by itself with reason "timeout".
            Assert.Equal("{\"outOfPosition\":\"false\",\"potValue\":\"0\",\"reason\":\"timeout\"}", Emit("pack"));
            Assert.Equal("Timeout", Seat(2).PlayerGameStatus.text);
            Assert.Contains("audio: TimerSound", Lines);
            Turn(2);
            Run(16f);
            Turn(2);
            Run(16f);
            // Three timed-out turns in a row bring the removal message, and two seconds later a
            // bare leftRoom and the return to the lobby.
            Assert.Equal(3, Lines.Count(l => l.Contains("\"reason\":\"timeout\"")));
            Assert.Equal("You have been removed from the table for not making any moves for 3 hands", Table.txtServerLeftMsg.text);
            Run(2f);
            Assert.Equal("LevelScreen", ActiveScene);
            Assert.Equal("", Emit("leftRoom"));
        }

        [Theory]
        [InlineData("blind", "myMove {\"moveAmount\":\"100\",\"position\":\"2\"}")]
        [InlineData("chaal", "myMove {\"moveAmount\":\"200\",\"position\":\"2\"}")]
        [InlineData("pack", "pack {\"outOfPosition\":\"false\"")]
        [InlineData("show", "show {\"moveAmount\":\"200\",\"position\":\"2\"}")]
        public void AutoToggleMakesTheMoveOnMyTurn(string auto, string emitted)
        {
            Sit();
            // Seat 1 is to move, so the auto toggles for the player's coming turn are offered.
            Turn(1);
            // Auto chaal and auto show need the player to have seen their cards; auto show also
            // needs showEnable first.
            if (auto == "chaal" || auto == "show")
            {
                Table.Action_Seen();
            }
            if (auto == "show")
            {
                Server("showEnable", null);
            }
            Toggle toggle = auto == "blind" ? Table.TglAutoBlind : auto == "chaal" ? Table.TglAutoChal : auto == "pack" ? Table.TglAutoPack : Table.TglAutoShow;
            Assert.True(toggle.gameObject.activeSelf);
            toggle.isOn = true;
            Turn(2);
            // The toggle turns itself off when the player's turn arrives. The move is not emitted
            // at once but within the next second.
            Assert.False(toggle.isOn);
            Assert.False(Printed("emit: " + emitted));
            Run(1f);
            Assert.True(Printed("emit: " + emitted));
        }

        // --- Top-up, sit out and in, stand up, leave, out of chips ---

        [Fact]
        public void TopUpAsksChipsInTableThenSendsReloadRequest()
        {
            // myChips 7000 becomes the slider's maximum and the available-chips text; myOpenRoomID
            // supplies the room parameter of the request.
            Reply("get_room_details", "{\"status\":1,\"roomData\":{\"myChips\":7000}}");
            LevelScreen.myOpenRoomID = "room9";
            Sit(dealt: false);
            Table.Action_TopOpen();
            Assert.True(RunUntil(() => Table.TopUpUI.activeSelf && RequestTo("/get_room_details") != null, 3f));
            Assert.Contains("token=tok6", RequestTo("/get_room_details"));
            Assert.Contains("room=room9", RequestTo("/get_room_details"));
            Assert.Equal(7000f, Table.sliderTopUp.maxValue);
            Assert.Equal("7000", Table.txtAvailableChips.text);
            Table.sliderTopUp.value = 1500;
            // The change handler is called by hand after setting the slider, so the amount the
            // reload uses is the 1500 set here.
            Table.TopUpChange(0);
            Table.Action_TopUp();
            Assert.Equal("{\"token\":\"tok6\",\"room\":\"room9\",\"amount\":\"1500\"}", Emit("reloadRequest"));
            Server("reloadRes", "{\"status\":1,\"reloadChips\":1500,\"message\":\"ok\"}");
            Assert.False(Table.TopUpUI.activeSelf);
            Assert.Equal("You reloaded for 1500", Text(Table.LeftJointext));
            // The 7000 reported by the room details less the 1500 reloaded gives 5500.
            Assert.Equal(5500, LevelScreen.MyChipsintable);
            // A reloadRes with status 0 shows the server's message in place of a reload line.
            Server("reloadRes", "{\"status\":0,\"reloadChips\":0,\"message\":\"Reload not allowed\"}");
            Assert.Equal("Reload not allowed", Text(Table.LeftJointext));
            Server("otherReload", "{\"position\":1,\"amount\":900}");
            Assert.Equal("Meena reloaded for 900", Text(Table.LeftJointext));

            // No chips left in the table: no slider, a message.
            Reply("get_room_details", "{\"status\":1,\"roomData\":{\"myChips\":0}}");
            Table.Action_TopOpen();
            Assert.True(RunUntil(() => Table.txtTopinfo.text != "", 3f));
            Assert.Equal("you don't have enough chips", Table.txtTopinfo.text);
            Assert.False(Table.sliderTopUp.gameObject.activeSelf);
        }

        [Fact]
        public void SitOutThenSitIn()
        {
            Sit();
            Table.Action_SeatOut();
            // Sitting out is sent as leftRoom with a sitout flag and shows the sit-in panel.
            Assert.Equal("{\"sitout\":\"true\"}", Emit("leftRoom"));
            Assert.True(Table.SeatInUI.activeSelf);
            Assert.True(Table.IamSeatOut);
            Assert.Equal("Sit out", Seat(2).PlayerGameStatus.text);
            // The position arrives quoted here and is still read as seat 1.
            Server("playerSitout", "{\"position\":\"1\"}");
            Assert.Equal("Meena is sitout", Text(Table.LeftJointext));
            Table.Action_SeatIn();
            Assert.Equal("", Emit("sitin"));
            Assert.False(Table.SeatInUI.activeSelf);
            Assert.Equal("Waiting", Seat(2).PlayerGameStatus.text);
            Server("playerSitin", "{\"position\":1}");
            Assert.Equal("Meena is sit in", Text(Table.LeftJointext));
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void StandUpFreesTheSeatAndOffersSeatsAgain()
        {
            Sit(dealt: false);
            // Standing up is sent as leftRoom with a stand flag. After two seconds the seat
            // buttons return over the free seats only.
            Table.Action_StandUp();
            Assert.Equal("{\"stand\":\"true\"}", Emit("leftRoom"));
            Assert.False(Table.IamInGame);
            Assert.False(Table.TipButton.gameObject.activeSelf);
            Run(2f);
            Assert.True(Table.SeatButtons[2].gameObject.activeSelf);
            Assert.False(Table.SeatButtons[0].gameObject.activeSelf);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void LeaveReturnsToLobby()
        {
            Sit(dealt: false);
            // Leaving emits two bare leftRoom lines and a bare disconnect, then loads the lobby
            // scene.
            Table.Action_Back();
            Run(0.1f);
            Assert.Equal("LevelScreen", ActiveScene);
            Assert.Equal(2, Lines.Count(l => l == "emit: leftRoom"));
            Assert.Equal("", Emit("disconnect"));
        }

        [Fact]
        public void OutOfChipsOffersAllInOrLeave()
        {
            // 250 chips less the 100 boot leaves 150. A seen chaal of 200 is above that, so seeing
            // is refused; a blind stake of 200 is too, so the all-in panel opens.
            Sit(asha: 250);
            Turn(2);
            Table.Action_Seen();
            Assert.Equal("You can't see cards because chaal amount is higher then your chip balance", Text(Table.GameInfotext));
            Turn(2, 200);
            Assert.True(Table.AllInPanel.activeSelf);
            Assert.True(Table.BtnAllin.gameObject.activeSelf);
            Table.Action_PackDueBalance();
            // The all-in pack is marked outOfPosition "true" and carries the pot of 300.
            Assert.Equal("{\"outOfPosition\":\"true\",\"potValue\":\"300\"}", Emit("pack"));
            Assert.Equal("All in 200", Seat(2).PlayerGameStatus.text);
            Server("all_in", "{\"name\":\"Asha\",\"position\":2,\"playerBet\":150,\"dealerBet\":50}");
            Assert.Equal("You went all in", Text(Table.GameInfotext));
            // The pot of 300 plus the player's 150 and the dealer's 50 gives 500.
            Assert.Equal(500f, Table.PotAmount);
            Server("youAreOutOfChips", "{\"message\":\"You are out of chips\"}");
            Assert.True(Table.ServerLeftUI.activeSelf);
            Assert.Equal("You are out of chips", Table.txtServerLeftMsg.text);
            Table.Action_LeftDueToBalance();
            Run(0.1f);
            Assert.Equal("LevelScreen", ActiveScene);
        }

        // --- Chat ---

        [Fact]
        public void ChatPredefinedCustomAndIncomingMessages()
        {
            Sit(dealt: false);
            // The message list is fetched from get_messages while the table opens; its strings
            // become the buttons under MessageboxParent.
            Assert.NotNull(RequestTo("/get_messages"));
            Button hello = Table.MessageboxParent.GetComponentsInChildren<Button>(true).First(b => b.GetComponentInChildren<Text>().text == "Hello");
            hello.onClick.Invoke();
            Assert.Equal("{\"token\":\"tok6\",\"message\":\"Hello\",\"message_type\":\"text\"}", Emit("sendMessage"));
            // The player's own message shows in seat 2's bubble at once and the message panel
            // closes.
            Assert.Equal("Hello", Seat(2).MesaggeBox.GetComponentInChildren<Text>().text);
            Assert.False(Table.MessageUI.activeSelf);

            Table.InpCustMsg.text = "see you all";
            // A custom message sends the input field's text and clears the field.
            Table.Action_Custme_Message("");
            Assert.Equal("{\"token\":\"tok6\",\"message\":\"see you all\",\"message_type\":\"text\"}", Emit("sendMessage"));
            Assert.Equal("", Table.InpCustMsg.text);

            Server("messageReceived", "{\"position\":1,\"message_type\":\"text\",\"message\":\"Thanks\"}");
            Assert.Equal("Thanks", Seat(1).MesaggeBox.GetComponentInChildren<Text>().text);
            Assert.True(Seat(1).MesaggeBox.activeSelf);
            // An incoming bubble is hidden again within seven and a half seconds.
            Run(7.5f);
            Assert.False(Seat(1).MesaggeBox.activeSelf);
            Assert.Empty(Exceptions);
        }

        /// <summary>
        /// Builds a one-second mono 16-bit PCM WAV at 8000 Hz: 8000 samples of two bytes make 16000
        /// data bytes. The RIFF size is 36 plus that, and the byte rate is 8000 × 2. Each char of
        /// the four-letter tags is written as one byte.
        /// </summary>
        static byte[] Wav()
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            int samples = 8000;
            w.Write("RIFF".ToCharArray()); w.Write(36 + samples * 2); w.Write("WAVEfmt ".ToCharArray());
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
            w.Write("data".ToCharArray()); w.Write(samples * 2);
            // A sine wave of amplitude 3000, so the clip is not silent.
            for (int i = 0; i < samples; i++) w.Write((short)(3000 * Math.Sin(i / 5.0)));
            return m.ToArray();
        }

        [Fact]
        public void VoiceMessageIsRecordedUploadedAndSentAndIncomingOnePlays()
        {
            // The upload path answers with the clip's URL, and that URL serves the WAV built
            // above. The sent message is therefore the URL, and the incoming one can be fetched
            // and played.
            Reply("test", "http://203.0.113.10:3001/voice/v1.wav");
            Reply("voice/v1.wav", Wav());
            Sit(dealt: false);
            Table.Action_Open_VoiceMsg();
            Assert.Equal("Click to record", Table.txtSeconds.text);
            Table.StartRecord();
            // After 2.1 seconds of recording, the counter reads two whole seconds.
            Run(2.1f);
            Assert.Equal("00:02", Table.txtSeconds.text);
            Table.StopRecord();
            Assert.True(Table.btnSendRecording.gameObject.activeSelf);
            Table.Action_Send_Record();
            Assert.False(Table.VoiceMesssageUI.activeSelf);
            Assert.True(RunUntil(() => Emit("sendMessage") != null, 8f));
            Assert.Matches("^request: POST /test file=audio:auido.wav\\(\\d+ bytes\\)$", RequestTo("/test"));
            Assert.Equal("{\"token\":\"tok6\",\"message\":\"http://203.0.113.10:3001/voice/v1.wav\",\"message_type\":\"voice\"}", Emit("sendMessage"));
            // The recording is also kept as a file under the harness's data folder.
            Assert.NotEmpty(Directory.GetFiles(Path.Combine(DataFolder, "recordings")));

            Server("messageReceived", "{\"position\":1,\"message_type\":\"voice\",\"message\":\"http://203.0.113.10:3001/voice/v1.wav\"}");
            // An incoming voice message plays on the sender's seat and shows its voice icon.
            Assert.True(RunUntil(() => Seat(1).ASVoice.isPlaying, 3f));
            Assert.True(Seat(1).VoiceMessageIcon.activeSelf);
            Assert.Empty(Exceptions);
        }

        // --- Emoji, dealer, deck, chips, player info, variation ---

        [Fact]
        public void EmojiCostsBootOnPublicTableAndCounterThenDiamondsOnGroupTable()
        {
            // On a public table an emoji costs the 100 boot: 5000 becomes 4900. When another seat
            // sends one, its chips drop the same way, from 9900 to 9800.
            Sit(dealt: false);
            Table.Action_PlayerInfoOpen(1);
            Table.Action_Animated_Emoji(4);
            Assert.Equal("{\"token\":\"tok6\",\"to\":\"1\",\"myId\":\"d_Asha\",\"emojiId\":\"4\"}", Emit("send_emoji"));
            Assert.Equal("4900", Table.UserAmountText.text);
            Server("emoji_received", "{\"from\":1,\"to\":2,\"emoji\":3}");
            Assert.Equal("9800", Seat(1).AmountText.text);

            // A second Sit loads a fresh group table. The first emoji there uses the free counter
            // (1 to 0) and the second one diamond (30 to 29), with no chip charge. At zero
            // diamonds nothing is sent and a toast appears; the emit count of 3 includes the
            // public-table emoji.
            Sit(group: true, dealt: false);
            Table.Action_PlayerInfoOpen(1);
            Table.Action_Animated_Emoji(1);
            Assert.Equal(0, GameConstant.EMOJIS);
            Table.Action_Animated_Emoji(1);
            Assert.Equal(29, GameConstant.DIAMOND);
            Assert.Equal(3, Lines.Count(l => l.StartsWith("emit: send_emoji")));
            Assert.Equal("5000", Table.UserAmountText.text);
            GameConstant.DIAMOND = 0;
            Table.Action_Animated_Emoji(1);
            Assert.Equal(3, Lines.Count(l => l.StartsWith("emit: send_emoji")));
            Assert.Contains("log: toast: To use this feature kindly purchase key", Lines);
        }

        [Fact]
        public void DealerTipDealerChangeAndDeckChange()
        {
            Sit(dealt: false);
            // A dealer tip costs the boot, 5000 becoming 4900; a tip from another seat charges
            // that seat's chips.
            Table.Action_GiveDelerTip();
            Assert.Equal("{\"token\":\"tok6\",\"myId\":\"d_Asha\"}", Emit("sendTip"));
            Assert.Equal("4900", Table.UserAmountText.text);
            Server("tip_received", "{\"from\":1}");
            Assert.Equal("9800", Seat(1).AmountText.text);

            Table.Action_DelearOpen();
            // The second dealer entry is listed at 500 chips, which the change takes: 4900 becomes
            // 4400.
            Assert.Equal("Dealer 2", Table.dlearUIs[1].txtName.text);
            Assert.Equal("500", Table.dlearUIs[1].txtPrice.text);
            Table.Action_DelearChange(1);
            Assert.Equal("{\"token\":\"tok6\",\"myId\":\"d_Asha\",\"dealer\":\"1\"}", Emit("change_dealer"));
            Assert.Equal("4400", Table.UserAmountText.text);
            Assert.Equal("You have changed dealer", Text(Table.LeftJointext));
            // dealer_changed activates only the chosen dealer's object.
            Server("dealer_changed", "{\"by\":1,\"dealer\":0}");
            Assert.Equal("Meena has changed dealer", Text(Table.LeftJointext));
            Assert.True(Find<EmojiManagment>().Delears[0].gameObject.activeSelf);
            Assert.False(Find<EmojiManagment>().Delears[1].gameObject.activeSelf);

            // The new deck index is picked in 0 to 5 but never the current deck 2 from Boot's
            // deckIcon. The change costs 1000 chips: 4400 becomes 3400.
            Table.Action_DeckChange();
            Assert.Matches("^\\{\"token\":\"tok6\",\"myId\":\"d_Asha\",\"deck\":\"[0-5]\"\\}$", Emit("change_deck"));
            Assert.DoesNotContain("\"deck\":\"2\"", Emit("change_deck"));
            Assert.Equal("3400", Table.UserAmountText.text);
            Server("deck_changed", "{\"by\":1,\"deck\":3}");
            // The deck button's sprite follows a deck_changed event once a second has passed.
            Run(1f);
            Assert.Same(Table.CardBackSprites[3], Table.DeckButton.image.sprite);
            Assert.Equal("Meena has changed deck", Text(Table.LeftJointext));
            Assert.Empty(Exceptions);
        }

        // A club table: dealer changes are free while the counter lasts, then the panel shows the diamond price it charges.
        [Fact]
        public void ClubTableDealerChangeCountsDownThenCostsDiamonds()
        {
            // On a club table, the first dealer change is free and shows no price; it uses the
            // counter (1 to 0). The next one shows a diamond price of 5 and takes it, 30 becoming
            // 25.
            Sit(group: true, dealt: false);
            Table.Action_DelearOpen();
            Assert.Equal(string.Empty, Table.dlearUIs[1].txtPrice.text);
            Table.Action_DelearChange(1);
            Assert.Equal(0, GameConstant.DEALER);
            Table.Action_DelearOpen();
            Assert.True(Table.dlearUIs[1].Diamond.activeSelf);
            Assert.Equal("5", Table.dlearUIs[1].txtPrice.text);
            Table.Action_DelearChange(1);
            Assert.Equal(25, GameConstant.DIAMOND);
            Assert.Equal(2, Lines.Count(l => l.StartsWith("emit: change_dealer")));
        }

        [Fact]
        public void BuyChipsWithDiamonds()
        {
            Sit(dealt: false);
            // The shop shows the player's 5000 chips. Buying with 15 diamonds asks for 2000 chips,
            // and the response leaves 30 - 15 = 15 diamonds and 5000 + 2000 = 7000 chips.
            Table.Action_Gold_Shop_Open();
            Assert.Equal("5000", Table.txtShopChips.text);
            Table.Action_Buy_Gold(15);
            Assert.Equal("{\"token\":\"tok6\",\"diamond\":\"15\",\"chips\":\"2000\"}", Emit("buyChips"));
            Server("buyChipResponse", "{\"status\":1,\"chips\":\"2000\",\"diamond\":\"15\",\"message\":\"Chips added\"}");
            Assert.Equal(15, GameConstant.DIAMOND);
            Assert.Equal("7000", Table.UserAmountText.text);
            Assert.Equal("Chips added", Table.txtBuyChipsInfo.text);
            // Twenty diamonds is more than the 15 left, so the purchase is refused on the table
            // without an emit.
            Table.Action_Buy_Gold(20);
            Assert.Equal("You don't have enough diamonds", Table.txtBuyChipsInfo.text);
            Server("userBoughtChips", "{\"position\":1,\"chips\":\"1000\",\"diamond\":\"10\"}");
            // 9900 plus the 1000 bought is shown with a thousands separator.
            Assert.Equal("10,900", Seat(1).AmountText.text);
            Assert.Equal("Meena reloaded for 1000", Text(Table.LeftJointext));
        }

        [Fact]
        public void PlayerInfoShowsStatsAndOwnCounters()
        {
            Sit(dealt: false);
            // Seat 1's card shows the fixed stats from User; the negative total is coloured red.
            Table.Action_PlayerInfoOpen(1);
            Assert.True(Table.PlayerInfo.activeSelf);
            Assert.False(Table.OwnProfileUI.activeSelf);
            Assert.Equal("Meena", Table.txtPlayername.text);
            Assert.Equal("ID: 605", Table.txtPlayerID.text);
            Assert.Equal("-150", Table.txttotalwon.text);
            Assert.Equal(Color.red, Table.txttotalwon.color);
            Assert.Equal("3 / 7", Table.txtgameplayeed.text);
            Assert.Equal("33.33%", Table.txtBlindPer.text);
            Assert.Equal("Each emoji cost 1X boot chips", Table.txtGiftbuyinfo.text);
            // The own profile shows the free counters set in Open.
            Table.Action_Open_Myinfo();
            Assert.True(Table.OwnProfileUI.activeSelf);
            Assert.Equal("Asha", Table.txtPlayername.text);
            Assert.Equal("1", Table.txtEmojiLeft.text);
            Assert.Equal("1 times", Table.txtDeckChangeLeft.text);
            Assert.Equal("01/01/2030", Table.txtKeyExpireDate.text);
            Table.Action_PlayerInfoClose();
            Assert.False(Table.PlayerInfo.activeSelf);
        }

        [Fact]
        public void DealerSelectsVariationOrTimerPicksJoker()
        {
            Sit(dealt: false);
            // A preStart naming the player's seat as dealer opens the variation picker. The second
            // toggle sends "muflish", and the confirmed choice is shown as "muflis".
            Server("preStart", "{\"dealer\":2,\"table_id\":\"tbl5\"}");
            Assert.True(Table.VariationSelectionUI.activeSelf);
            Table.toggletype[0].isOn = false;
            Table.toggletype[1].isOn = true;
            Table.SelectVariation();
            Assert.Equal("{\"table_id\":\"tbl5\",\"type\":\"muflish\"}", Emit("setVariation"));
            Server("variationSelected", "{\"variation\":\"muflish\"}");
            Assert.Equal("Game type muflis is selected", Text(Table.GameInfotext));

            // With no choice made, the countdown runs out and the table itself sends "joker" on
            // setVariationRestart.
            Server("preRestart", "{\"dealer\":2,\"table_id\":\"tbl5\"}");
            Run(5.5f);
            Assert.Equal("Select variation in 6 seconds", Table.txtVariationSelectiontime.text);
            Run(7f);
            Assert.Equal("{\"table_id\":\"tbl5\",\"type\":\"joker\"}", Emit("setVariationRestart"));
            Assert.False(Table.VariationSelectionUI.activeSelf);

            // When another seat is dealer, only an info line appears. Standing up during that
            // selection sends no leftRoom, because none is found in this test's lines.
            Server("preStart", "{\"dealer\":1,\"table_id\":\"tbl5\"}");
            Assert.Equal("Meena is selecting variation", Text(Table.GameInfotext));
            Table.Action_StandUp();
            Assert.Null(Emit("leftRoom"));
            Assert.Empty(Exceptions);
        }

        // --- The payloads and branches the jobs rest on ---

        [Fact]
        public void GroupTableSendsRoomCodeAndBuyIn()
        {
            // Both the join and the seat payloads carry the room code and buy-in from the lobby
            // statics, and the group menu and exchange button show.
            Sit(group: true, dealt: false);
            Assert.Equal("{\"token\":\"tok6\",\"type\":\"classic\",\"mainType\":\"group\",\"roomCode\":\"R77\",\"buyin\":\"3000\"}", Emit("joinRequest"));
            Assert.Equal("{\"room\":\"room9\",\"position\":\"2\",\"token\":\"tok6\",\"mainType\":\"group\",\"roomCode\":\"R77\",\"buyin\":\"3000\"}", Emit("seat"));
            Assert.True(Table.GroupGameMenu.activeSelf);
            Assert.True(Table.BtnExchange.activeSelf);
            Assert.Same(Table.ChipsSprites[1], Table.ChipsImage[0].sprite);
            // Taking seat 3 after standing up sends a buy-in of 5000 instead of the 3000 set in
            // Open.
            Table.Action_StandUp();
            Table.Action_SeatMeHere(3);
            Assert.Contains("\"position\":\"3\"", Emit("seat"));
            Assert.Contains("\"buyin\":\"5000\"", Emit("seat"));
        }

        [Theory]
        [InlineData("joinFail", "{\"message\":\"Table full\"}", "Table full")]
        [InlineData("JoinError", "{\"message\":\"No table\"}", "No table")]
        [InlineData("seatFailed", "{\"status\":0,\"error\":\"Seat taken\"}", "Seat taken")]
        [InlineData("authFailed", "{}", "authFailed")]
        [InlineData(null, null, "Connection Time Out")]
        public void JoinAndSeatFailuresShowTheReason(string ev, string json, string shown)
        {
            // Open leaves the table waiting for a join answer. The null case sends nothing and
            // waits past the ten-second connection timeout. Every case shows the failure panel,
            // and closing it returns to the lobby.
            Open();
            if (ev != null)
            {
                Server(ev, json);
            }
            else
            {
                Run(10.5f);
            }
            Assert.True(Table.JoinFaliedUI.activeSelf);
            Assert.Equal(shown, Table.txtJoinfalied.text);
            Table.Action_Join_Falied_Close();
            Run(0.1f);
            Assert.Equal("LevelScreen", ActiveScene);
        }

        [Fact]
        public void SeatNotTakenInTimeLeavesAndSeatFailedStatusOneRestartsTheCountdown()
        {
            Open();
            // After joinResult the player has a countdown to sit, which reads 11 seconds five
            // seconds in. A seatFailed with status 1 shows no failure and starts the countdown
            // again. The table then leaves by itself, with a bare leftRoom, only after the
            // seventeen further seconds.
            Server("joinResult", Room(0, "classic", false));
            Run(5.1f);
            Assert.Equal("Please take your seat in 11 seconds", Text(Table.GameInfotext));
            Table.Action_SeatMeHere(2);
            Server("seatFailed", "{\"status\":1,\"error\":\"\"}");
            Assert.False(Table.JoinFaliedUI.activeSelf);
            Run(17f);
            Assert.Equal("LevelScreen", ActiveScene);
            Assert.Equal("", Emit("leftRoom"));
        }

        [Theory]
        [InlineData("classic", "Variation", "Normal")]
        [InlineData("muflish", "MUFLIS", null)]
        [InlineData("joker", "JOKER", null)]
        [InlineData("faceoff", "FACEOFF", null)]
        [InlineData("hukam", "Variation", null)]
        public void SubTypeSetsTableLabel(string subType, string label, string info)
        {
            Open();
            // The subtype sets the table label. For joker and hukam the hukam card shows, with
            // Boot's hukam value 11 displayed as "J"; only the classic table is checked on the
            // info panel.
            Server("joinResult", Room(0, subType, false));
            Assert.Equal(label, Table.GameTypeText.text);
            if (subType == "joker" || subType == "hukam")
            {
                Assert.True(Table.HukamCard.activeSelf);
                Assert.Equal("J", Text(Table.HukamCard));
            }
            if (info != null)
            {
                Table.Action_Info_Open();
                Assert.Equal(info, Table.txtGameType.text);
            }
        }

        // Fields the code reads through JsonToString must arrive quoted; numbers and booleans bare.
        [Fact]
        public void QuotedAndBareFieldsAreReadAsTheServerSendsThem()
        {
            Sit();
            // Quoted values such as "false" and "450" are read as the server sends them: a stopped
            // start clears the pot text.
            Server("gameStartSoon", "{\"started\":\"true\",\"potCurrent\":\"450\"}");
            Assert.Equal("450", Table.PotAmountText.text);
            Server("gameStartSoon", "{\"started\":\"false\",\"potCurrent\":\"0\"}");
            Assert.Equal("", Table.PotAmountText.text);
            // A newPlayer fills the seat and posts a join line; playerLeft with a quoted position
            // clears it again.
            Server("newPlayer", "{\"position\":3,\"name\":\"Kiran\",\"profile_pic\":\"\",\"profile_icon\":1}");
            Assert.Equal("Kiran", Seat(3).PlayerName.text);
            Assert.Equal("Kiran joined the table", Text(Table.LeftJointext));
            Server("playerLeft", "{\"position\":\"3\"}");
            Assert.Equal("", Seat(3).PlayerName.text);
            Server("playerShowCards", "{\"position\":1,\"shoMyCards\":true}");
            Assert.True(Table.rootobjects.users[1].showMyCards);
            // emoji_response and youTimeout are checked only by their effects: the removal message
            // for youTimeout, and no exception for either.
            Server("emoji_response", "{\"status\":\"1\",\"type\":\"emoji\",\"message\":\"sent\"}");
            Server("youTimeout", "{\"message\":\"Removed for timeout\"}");
            Assert.Equal("Removed for timeout", Table.txtServerLeftMsg.text);
            Server("seatOutRemove", "{\"position\":1}");
            Assert.False(Table.rootobjects.users[1].isAvailable);
            Assert.Empty(Exceptions);
        }

        [Fact]
        public void ShowMyCardsToggleSendsItsState()
        {
            Sit();
            // Setting isOn alone is not relied on; the change handler is called directly, and it
            // emits the state as the string "true" or "false".
            Table.TglShowMycards.isOn = true;
            Table.ShowMyCardsChange(true);
            Assert.Equal("{\"show\":\"true\"}", Emit("showMyCards"));
            Table.TglShowMycards.isOn = false;
            Table.ShowMyCardsChange(false);
            Assert.Equal("{\"show\":\"false\"}", Emit("showMyCards"));
        }

        [Fact]
        public void SeveralWinnersAreNamedTogether()
        {
            Sit();
            // Both winners are named in one line joined by ", ". Since the player's seat is not
            // among them, the other-win sound plays.
            Server("playerWon", "{\"winners\":[{\"position\":0,\"amount\":150,\"animation_amount\":150,\"winBy\":6},"
                + "{\"position\":1,\"amount\":150,\"animation_amount\":150,\"winBy\":6}],\"hand_ranks\":[],\"room\":\"room9\"}");
            Assert.Equal("Ravi won the game with trail, Meena won the game with trail", Text(Table.GameInfotext));
            Assert.Contains("audio: OtherWinSound", Lines);
        }
    }
}
