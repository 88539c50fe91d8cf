// The player's scene table: per build index and name, which of the project's scripts the scene holds, the list sizes
// the code's indices need where the loader's default (10) is wrong, and the few inspector values a run needs.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    public static List<SceneDef> Table = new List<SceneDef>
    {
        // The app-wide objects live here and persist (DontDestroyOnLoad); the splash then loads "Game".
        new SceneDef(0, "Splash", typeof(SpalshEnagler), typeof(OBTATIAHud), typeof(SoundManager), typeof(SettingsManager),
            typeof(PushManager), typeof(CheckInternet), typeof(APIFunc), typeof(LocalNotifications))
        {
            listCounts = { { "SettingsManager.LangToggle", 4 } },
            setup = SplashBar
        },
        new SceneDef(1, "Game", typeof(LoginActivity))
        {
            listCounts = { { "LoginActivity.LangToggle", 4 } }
        },
        new SceneDef(2, "LevelScreen", typeof(LevelScreen), typeof(WalletManage), typeof(WithdrawalScripts),
            typeof(PaymentManager), typeof(DataScreen))
        {
            listCounts =
            {
                { "LevelScreen.UICard", 52 },
                { "LevelScreen.RegMessage", 0 },
                { "LevelScreen.ImpMessage", 0 },
                { "WalletManage.chipstomoney", 6 },
                { "WalletManage.moneytochips", 6 },
                { "WithdrawalScripts.docs", 2 },
                { "WithdrawalScripts.DocUploadStatus", 2 },
                { "WithdrawalScripts.UploadInfo", 2 }
            },
            setup = GroupLevels
        },
        new SceneDef(3, "Table", typeof(NodeWork.TeenPatiNode), typeof(EmojiManagment), typeof(InGameExchange))
        {
            listCounts =
            {
                { "TeenPatiNode.UICards", 52 },
                { "TeenPatiNode.GamePlayersUI", 5 },
                { "TeenPatiNode.GamePlayersUI5", 5 },
                { "TeenPatiNode.OwnPlayer", 5 },
                { "TeenPatiNode.SeatButtons", 5 },
                { "TeenPatiNode.SeatButtons5", 5 },
                { "TeenPatiNode.SidePots", 3 },
                { "TeenPatiNode.SidePotsAnimPos", 3 },
                { "TeenPatiNode.SidePotAmounts", 3 },
                { "TeenPatiNode.AllInPlayers", 0 },
                { "TeenPatiNode.toggletype", 3 },
                { "UIPlayer.Cards", 3 },
                { "UIPlayer.VisibalCards", 3 },
                { "UIPlayer.EndTransform", 3 },
                { "EmojiManagment.DefaultPositions", 5 }
            },
            setup = DealerPrices
        },
        new SceneDef(4, "MasterMenu", typeof(Uihandler)),
        new SceneDef(5, "Title7UP", typeof(TitleScreen), typeof(SoundManagerIK)),
        // SoundManagerIK again, so the scene also runs when loaded first (a second one destroys itself).
        new SceneDef(6, "Playarea7UP", typeof(GameHandler), typeof(SoundManagerIK))
        {
            listCounts = { { "GameHandler.Cards", 52 }, { "GameHandler.Sp", 52 } },
            setup = SevenUpDeck
        },
        new SceneDef(7, "BlackJack", typeof(GameManager), typeof(GoldManager), typeof(UIManager), typeof(SoundHandlerNew),
            typeof(SoundManagerBJ), typeof(SaveLoadManager))
        {
            // GameManager shows the round's result through the UIManager on its own object.
            sameObject = { { typeof(UIManager), typeof(GameManager) } },
            listCounts =
            {
                { "GameManager.cards", 52 },
                { "GameManager.playCards", 0 },
                { "GameManager.computerCards", 0 },
                { "GameManager.humanCards", 0 },
                { "UIManager.uiObjects", 4 },
                { "UIManager.NewUI", 5 }
            },
            setup = BlackJackDeck
        },
        new SceneDef(8, "Slot", typeof(MxSlotMachine), typeof(BackToBack))
        {
            setup = SlotAudio
        },
        new SceneDef(9, "FortuneWheel", typeof(Obreria.FortuneWheel), typeof(Obreria.FortuneWheelConfig))
        {
            setup = WheelParts
        }
    };

    static Scenes()
    {
        SceneDef.added = DeveloperScript;
    }

    // The inspector values a developer sets on a test script attached with "add".
    static void DeveloperScript(MonoBehaviour script)
    {
        BlackJackCardLogic cardLogic = script as BlackJackCardLogic;
        if (cardLogic != null)
        {
            // The 14 values its Random.Range(0, 14) draws from (ace as 1, 2-10, three faces, ace as 11); no cards held yet.
            cardLogic.Cards = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 10, 10, 10, 11 };
            cardLogic.Havecard = new List<int>();
        }
        TestScript testScript = script as TestScript;
        if (testScript != null)
        {
            // The XML test cases it reads, as its text area holds them (from the file shipped beside the program under Resources/).
            testScript.jsondata = System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "TestCases.xml"));
        }
    }

    // A deck in suit order, ace to king per suit: rank = index % 13 + 1.
    static int Rank(int index)
    {
        return index % 13 + 1;
    }

    // The loading bar starts empty.
    static void SplashBar(MonoBehaviour script)
    {
        SpalshEnagler splash = script as SpalshEnagler;
        if (splash != null)
        {
            splash.loadingbar.fillAmount = 0f;
        }
        // The internet watchdog's dialogs start hidden.
        CheckInternet watchdog = script as CheckInternet;
        if (watchdog != null)
        {
            watchdog.NetfailedUI.SetActive(false);
            watchdog.NetFailedFirst.SetActive(false);
        }
    }

    // Club levels: level n takes 50 more members than the one below and costs 100 diamonds a level.
    static void GroupLevels(MonoBehaviour script)
    {
        LevelScreen lobby = script as LevelScreen;
        if (lobby == null)
        {
            return;
        }
        for (int i = 0; i < lobby.grouplevelList.Count; i++)
        {
            lobby.grouplevelList[i].Member = (i + 1) * 50;
            lobby.grouplevelList[i].Diamonds = i * 100;
        }
    }

    // The table's dealers: a change costs 500 chips on a public table, 5 diamonds on a club table.
    static void DealerPrices(MonoBehaviour script)
    {
        NodeWork.TeenPatiNode table = script as NodeWork.TeenPatiNode;
        if (table == null)
        {
            return;
        }
        for (int i = 0; i < table.delearprices.Count; i++)
        {
            table.delearprices[i].DlearName = "Dealer " + (i + 1);
            table.delearprices[i].ChipsPrice = 500;
            table.delearprices[i].DiamondPrice = 5;
        }
    }

    // The slot machine plays its sounds through an AudioSource on its own object.
    static void SlotAudio(MonoBehaviour script)
    {
        if (script is MxSlotMachine)
        {
            script.gameObject.AddComponent<AudioSource>();
        }
    }

    // The fortune wheel's parts, one per prize, children of one holder on the wheel in sibling order.
    static void WheelParts(MonoBehaviour script)
    {
        Obreria.FortuneWheel wheel = script as Obreria.FortuneWheel;
        if (wheel == null)
        {
            return;
        }
        GameObject parts = new GameObject("Parts");
        parts.transform.SetParent(wheel.transform, false);
        for (int i = 0; i < Object.FindObjectOfType<Obreria.FortuneWheelConfig>().prizes.Length; i++)
        {
            GameObject go = new GameObject("Part" + i);
            go.transform.SetParent(parts.transform, false);
            Obreria.WheelPart part = go.AddComponent<Obreria.WheelPart>();
            part.valueText = go.AddComponent<TextMesh>();
        }
    }

    // 7 Up 7 Down: below 7 is low, 7 is neutral, above 7 is high.
    static void SevenUpDeck(MonoBehaviour script)
    {
        GameHandler game = script as GameHandler;
        if (game == null)
        {
            return;
        }
        for (int i = 0; i < game.Cards.Count; i++)
        {
            int rank = Rank(i);
            game.Cards[i].cardvalue = rank < 7 ? CardValue.Low : rank == 7 ? CardValue.Neutral : CardValue.High;
        }
    }

    // Blackjack: number cards count their rank, faces 10, the ace is marked (the code counts it 11 or 1).
    static void BlackJackDeck(MonoBehaviour script)
    {
        // The table's bet limit and payout: bets from 10 silver, a win pays the bet once more.
        GoldManager gold = script as GoldManager;
        if (gold != null)
        {
            gold.minimumBet = 10;
            gold.howMuchToMultiplyOnWin = 1;
        }
        // The game opens on its main menu (uiObjects: 0 menu, 1 play, 2 pause, 3 out of silver); result panels hidden.
        UIManager ui = script as UIManager;
        if (ui != null)
        {
            for (int i = 0; i < ui.uiObjects.Count; i++)
            {
                ui.uiObjects[i].SetActive(i == 0);
            }
            ui.nomoney = ui.uiObjects[3];
            ui.PlayScreenUI.SetActive(false);
            ui.quitGameObject.SetActive(false);
            foreach (GameObject panel in ui.NewUI)
            {
                panel.SetActive(false);
            }
        }
        GameManager game = script as GameManager;
        if (game == null)
        {
            return;
        }
        for (int i = 0; i < game.cards.Count; i++)
        {
            int rank = Rank(i);
            game.cards[i].isAce = rank == 1;
            game.cards[i].value = rank == 1 ? 11 : Mathf.Min(rank, 10);
        }
    }
}
