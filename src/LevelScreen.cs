/*
 * Runs the lobby scene after login. Start shows cached balances from GameConstant, then
 * GetUserBalance reloads the wallet, profile and group data from the server and redraws every
 * label that shows them. Almost every feature follows one path: a public Action_ handler, wired to
 * a UI button, plays a sound and starts a coroutine. That coroutine posts a form carrying
 * GameConstant.AUTH_KEY, waits for the reply and parses its JSON. Status 1 updates GameConstant
 * and the UI, and status 4 passes the message to SettingsManager.Action_ShowDeactivated. Static
 * fields such as SelectedGroupID, myOpenRoomID, PrivateTableID, userBuyin, LEVELTABLETYPE and
 * ISRandomJoin keep their values across SceneManager.LoadScene. Row widgets in the list screens
 * are pooled: existing rows are refilled, more are instantiated from a prefab when needed, and the
 * rest are hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ANMiniJSON;
using SA.Common.Graphics.Math;
using SA.Common.Models;
using SA.Common.Pattern;
using SA.iOS.Chat;
using SA.iOS.LocalNotifications;
using SA.iOS.Media;
using SA.iOS.UIKit;
using SA.IOSNative.StoreKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Level screen.
/// </summary>
public class LevelScreen : MonoBehaviour {

	/// <summary>
	/// Set in OnEnable and cleared in OnDisable, so it is non-null only while this screen is
	/// enabled.
	/// </summary>
	public static LevelScreen Instance;

	/// <summary>
	/// Panel for picking an avatar or a gallery photo; the upload coroutines close it once they
	/// finish.
	/// </summary>
	public GameObject UserProfilePicUI;

	/// <summary>
	/// Name field; OnNameEdit compares its text with oldname to decide whether to call the server.
	/// </summary>
	public InputField inpusername;
	public Text txtUserCountryName;
	/// <summary>
	/// The last user name the server accepted. An empty or rejected edit restores the field to this
	/// value, and UpdateUsername copies it back into GameConstant.USERNAME.
	/// </summary>
	public string oldname;

	// Image loaded into Texture2D
	public Texture2D docs;
  
	/// <summary>
	/// Player avatar. It shows either an AvatarList entry or a remote picture loaded by LoadImage.
	/// </summary>
	public RawImage Profileimg;
	/// <summary>
	/// Built-in avatars indexed by icon id. The profile picker uses ids 0 to 6, and a PICICON of -1
	/// falls back to entry 0, so the list needs at least seven entries.
	/// </summary>
	public List<Texture2D> AvatarList;
	/// <summary>
	/// Group icons indexed by GameConstant.GROUPICON and by the "icon" field of group rows, so
	/// every icon id the server returns must be a valid index.
	/// </summary>
	public List<Texture2D> GroupAvtarList;

	/// <summary>
	/// Reset to classic in Start.
	/// </summary>
	public static TABLETYPE tabletype;

	/// <summary>
	/// OnButtons, OffButtons and ScreenList are parallel lists indexed by the same tab id in
	/// Action_OffButton, so they must be the same length; ScreenList entries may be null.
	/// </summary>
	public List<GameObject> OnButtons;
	public List<GameObject> OffButtons;

	/// <summary>
	/// Parallel lists for the second bottom menu, used by Action_OffButton2 the same way as the
	/// first set.
	/// </summary>
	public List<GameObject> OnButtons2;
	public List<GameObject> OffButtons2;

	/// <summary>
	/// Screens of the first menu; other code also toggles entry 2 directly when the own-group view
	/// opens or closes.
	/// </summary>
	public List<GameObject> ScreenList;
	/// <summary>
	/// Screens of the second menu; GroupDeleteProccess hides entry 4 directly.
	/// </summary>
	public List<GameObject> ScreenList2;

	/// <summary>
	/// GroupCreated and GroupNotCreated are always set to opposite states, depending on whether the
	/// player owns a group.
	/// </summary>
	public GameObject GroupCreated;
	public GameObject GroupNotCreated;

	[Header("MyGroup Data")]
	public RawImage MyGroupIcon;
	public RawImage MyGroupIcon2;
	public Text txtMyGroupName;
	public Text txtMyGroupLevel;
	public Text txtMyGroupId;
	public Text txtMyGroupId2;

	/// <summary>
	/// Set just before scene 3 loads for a random-join game. Static fields survive the scene
	/// change, so the next scene can read them.
	/// </summary>
	public static TABLETYPE LEVELTABLETYPE;
	public static bool ISRandomJoin;

	/// <summary>
	/// Diamond total on the main screen; SetMyDiamonds keeps it in step with GameConstant.DIAMOND.
	/// </summary>
	public Text txtUserDiamond;
	public Text txtUserChips;
	public Text txtUserSilver;

	/// <summary>
	/// Card faces indexed by the card values in GameConstant.BestHandCard.
	/// </summary>
	public List<Sprite> 	UICard;
	/// <summary>
	/// Card back, shown for a best-hand slot that holds -1.
	/// </summary>
	public Sprite 			FrontCard;
	/// <summary>
	/// Three card images for the best hand, filled in the same order as BestHandCard.
	/// </summary>
	public List<Image> BestHandCards;
	public Text 			txtbestHand;
	public Text 			txtPlayerID;

	/// <summary>
	/// Quit dialog; Update opens it on the Escape key.
	/// </summary>
	public GameObject QuitGameUI;
	public GameObject SiverUI;
	// INFO UI
	public GameObject InfoUI;
  

	// Contact US
	public GameObject ContactsUsUI;

	// Feed Back Ui
	public GameObject FeedBackUI;
	/// <summary>
	/// Feedback text; an empty field sends nothing.
	/// </summary>
	public InputField InpFeedback;
	public Text FeedBackReplyText;
  
	// Info Opple Join
	public GameObject JoinInfoUI;
	// Info Opple Create
	public GameObject CreateInfoUI;

	public GameObject JoinGroupUI;
	public Text txtjoinreqinfo;
	/// <summary>
	/// Group code the player enters to ask to join a group.
	/// </summary>
	public InputField inpGroupId;
  
	// Message UI
	[Header("Message UI")]
	public GameObject MesaageUI;
	public GameObject MessagePrefab;
	public Button BtnImpMsg;
	public Button BtnRegMsg;
	public GameObject MessageListParent;
	/// <summary>
	/// Pooled message rows shared by both message tabs. Each tab refills rows from index 0, grows
	/// the pool when it needs more, and hides the rest.
	/// </summary>
	public List<MessageBox> listmessageBox;
	  
	/// <summary>
	/// RegMessage and ImpMessage are rebuilt from scratch on every fetch of system messages.
	/// </summary>
	public List<string> RegMessage;
	public List<string> ImpMessage;
	/// <summary>
	/// Raw JSON list from the last message fetch, before it is split by type.
	/// </summary>
	public List<object> SystemMessageList;
  
	/// <summary>
	/// Set only when the gallery option is chosen, so OnImagePicked uploads only pictures requested
	/// from this screen.
	/// </summary>
	public bool CustomImage;
  
	/// <summary>
	/// Logout confirmation dialog.
	/// </summary>
	public GameObject LogoutConfUI;

	[Header("My JOined Group")]

	public List<object>	MyJoinedGroupList;
	/// <summary>
	/// Pooled rows for joined groups; they grow on demand and are never destroyed.
	/// </summary>
	public List<GroupUI>	groupUIs;
	public Transform 		groupUIParent;
	public GameObject 		groupUIPrefab;

	public GameObject MyJoinedGroupUI;
	public GameObject PlayNowUI;
	public GameObject PlayNowFailedUI;

	[Header("DATA SCREEN")]
	public Transform 		DataScreenParent;
	public GameObject 		DataSceenPrefab;
	/// <summary>
	/// Pooled rows for the data screen, reused like groupUIs.
	/// </summary>
	public List<GroupUI>	DataList;

	[Header("Other Group Room List")]
	public List<GRoom> grouproomlist;
	public Text txtGroupName;
	public Text txtgroupid;
	public Text txtgroupDiamond;

	public GameObject OtherGroupUI;
	public GameObject GroupQuitUI;

	/// <summary>
	/// Code of the group whose rooms are open. Leaving a group, transferring diamonds and diamond
	/// records with a non-zero id all send this value.
	/// </summary>
	public static string SelectedGroupID;
	/// <summary>
	/// Room opened from another group; ChipReSendProcess sends chip requests to this room.
	/// </summary>
	public static string SelectedRoomID;

	/// <summary>
	/// Panel listing the tables of another group's room.
	/// </summary>
	public GameObject OtherGroupTableListUI;

	/// <summary>
	/// Fixed table rows for another group's room; SetTableData fills them by index.
	/// </summary>
	public List<GOTable> othertablelist;

	/// <summary>
	/// Index of the room row last clicked; Change_Chips also uses it to pick the chip sprite.
	/// </summary>
	public static int ChipsImageID;

	public Text txtGroupName2;
	public Text txtRoomNo;

	/// <summary>
	/// Chip count shown for the open room; both labels take their value from MyChipsintable.
	/// </summary>
	public Text txtMyChipsintable;
	public Text txtMyAvliablechipsintable;

	/// <summary>
	/// Player's chips inside the open room, reloaded from the "myChips" field on each room fetch.
	/// JoinTable subtracts the buy-in from it before loading the game scene.
	/// </summary>
	public static int MyChipsintable;

	/// <summary>
	/// Chip art indexed by room row position, so it needs one entry for each room row that can
	/// appear.
	/// </summary>
	public List<Sprite> ChipsIamges;

	public Image TablesChipsImageOther;
	public Image TablesChipsImageMine;
	public Image TablesChipsImageMine2;
	public Image TablesJoinImageChips;

	public GameObject TableStopCnfUI;

	/// <summary>
	/// Table id saved by Action_Stop_Table and sent only after the user confirms.
	/// </summary>
	private string MyDeleteTableId;

	[Header("Join Group Game")]

	public GameObject JointableUI;

	public InputField inpjoinbootamount;
	public Text txtminmaxbuyinfo;
	public Text txtjointableinfo;

	/// <summary>
	/// Static join settings, read after the scene change.
	/// </summary>
	public static bool IsPrivatTable;

	/// <summary>
	/// Server id of the table chosen in Action_JoinPredefineTableOpen.
	/// </summary>
	public static string PrivateTableID;

	/// <summary>
	/// Buy-in the player committed in JoinTable.
	/// </summary>
	public static int userBuyin;

	/// <summary>
	/// Slider whose range runs from the table's minimum buy-in to the chips the player holds in the
	/// room.
	/// </summary>
	public Slider buyinSlider;

	/// <summary>
	/// Index into userTablesList of the table whose join dialog is open.
	/// </summary>
	public int OpentableID;
	public Button BtnJoinGame;


	[Header("Transfer To Admin")]

	public GameObject TransAdminUI;
	public GameObject TransAdminConfUI;

	public Text txtTransferDiamonds;
	/// <summary>
	/// Number of diamonds typed for a transfer; it is parsed again after the server confirms.
	/// </summary>
	public InputField inpTransDiamonds;
	public Text txtTransfCnf;

	public Text txtOtherRoomDiamonds;
	public Text txtTransferDaimonds;


	[Space(5)]
	[Header("Diamond Reords")]
	[Space(5)]

	public GameObject DiamondsReordsUI;
	public GameObject DaimondsPrefab;
	public GameObject DiamondListParent;
	/// <summary>
	/// Pooled diamond record rows, managed like the other lists.
	/// </summary>
	public List<GRecords>	DiamondList;


	[Header("MyOwnGroup")]

	public GameObject BottomMenu1;
	public GameObject BottomMenu2;
  
	public Text txtOwngroupname2;
	public Text txtMyDiamonds;

	public RawImage userowngroupimage;

	//OWN GROUP ROOM LIST
	public GameObject MyGroupRoomListUI;

	/// <summary>
	/// Fixed room rows for the player's own group.
	/// </summary>
	public List<GRoom> MyRoomList;


	public Button BtnMyOldMember;
	public Button BtnMyNewmember;
	/// <summary>
	/// Parent panels for the active-member and join-request lists; exactly one of them is shown at
	/// a time.
	/// </summary>
	public GameObject OldMemberParentUI;
	public GameObject NewMemberParentUI;

	public Text txtTotalGroupMember;


	[Space(10)]
	[Header("MyGroup Edit")]

	public Text txtTotalGroupMember2;
	public InputField InpMyGrouPname;
	/// <summary>
	/// Icon preview in the group edit screen; ChangeMyGroupIcon_Name sets it.
	/// </summary>
	public RawImage MyGroupIconEdit;
	public Text txtmyGroupID;
	public Text txtSliverTotal;
	public Text txtSliverToday;

	public GameObject GroupIconChangeUI;

	/// <summary>
	/// Room in the player's own group that is open. Adding tables, the counter, records, conversion
	/// and chip-request lists all send this id.
	/// </summary>
	public static string myOpenRoomID;

	/// <summary>
	/// True once a group-detail reply for the player's own group has arrived; Action_MyGroup_Close
	/// clears it.
	/// </summary>
	public static bool MyGroupIsOpen;

	/// <summary>
	/// Last group name the server accepted; an empty edit restores it.
	/// </summary>
	string oldGroupName;

	// DELETE CNF
	public GameObject DeleteGroupCnfUI;
	/// <summary>
	/// Text of the delete dialog, changed between the first and second confirmation.
	/// </summary>
	public Text txtDeletecnftext;

	/// <summary>
	/// Counts taps on "yes" in the delete dialog; deletion starts on the second tap.
	/// </summary>
	int deletecndcounter;

	/// <summary>
	/// Filled by GetMyMemberCount from the server's member count and capacity.
	/// </summary>
	int MyGroupActiveMembers;
	int MyGroupMemeberCapacity;

	/// <summary>
	/// Pooled rows for active members.
	/// </summary>
	public List<GMemberUI> 		MyActiveMemberList;
	/// <summary>
	/// Pooled rows for pending join requests.
	/// </summary>
	public List<GMemberRequest> MyNewMemberList;

	public GameObject MemberPrefab;
	public GameObject MemberRequestPrefab;
	public Transform MemberListParent;
	public Transform MemberRequestListParent;

	[Space(5)]
	[Header("Member Details")]
	[Space(5)]

	public GameObject MemberDetailsUI;
	/// <summary>
	/// Confirmation dialog for removing the member in memberOpenID.
	/// </summary>
	public GameObject MemberDeleteConfirmUI;

	public Text txtmemName;
	public Text txtmemId;

	public RawImage imgmemProfile;

	public Text txtmemWinings;
	public Text txtmemGivenDiamonds;

	public Text txtmemberdeleteinfo;
	/// <summary>
	/// Disabled when the open member is the current user.
	/// </summary>
	public Button BtnMemberDelete;

	[HideInInspector]
	public string memberOpenID;



	[Header("MyTable List")]
	public GameObject MyTableListUI;

	/// <summary>
	/// Heading for the open room in the player's own group, with its boot value.
	/// </summary>
	public Text 		txtmyroomname;
	public Text			txtTotalChipsOfRoom;
	public Text			txtTotalChipsOfRoom2;
	public Text txtOwngroupname3;
	/// <summary>
	/// Fixed table rows for the player's own room, each with a stop button.
	/// </summary>
	public List<GOTable>	MyTableList;

	/// <summary>
	/// Boot value of the last room loaded. Add-table limits come from it: minimum buy-in is boot ×
	/// 132 and maximum is boot × 10000.
	/// </summary>
	public int CurrentRoomBoot;



	[Space(10)]
	[Header("Add Table")]

	public GameObject AddTableUI;

	public InputField inpMinBuy;
	public InputField inpMaxBuy;

	/// <summary>
	/// When tglNormal is on the new table is sent as "normal"; otherwise it is sent as
	/// "variations".
	/// </summary>
	public Toggle tglNormal;
	public Toggle tglVariation;
	public Text txtaddtableinfo;



	[Space(10)]
	[Header("Convert")]

	public GameObject CountertUI;
	public GameObject ExchangeUI;
	public GameObject RecordsUI;
  
  
	public GameObject PrefabExchange;
	public GameObject PrefabRecords;

	public GameObject 	ExchangeParent;
	public GameObject 	RecordstParent;
  
  
	public Button BtnRecords;
	public Button BtnExchange;

	/// <summary>
	/// Total chips in the open room; MyroomChipsUpdate sets it.
	/// </summary>
	public Text txtroomCurrentChips;

	/// <summary>
	/// Pooled exchange rows. Each keeps the member id and an amount field, which GiveChipsProcess
	/// reads back.
	/// </summary>
	public List<GChipsOP> listoftakegive;
	/// <summary>
	/// Pooled counter-history rows.
	/// </summary>
	public List<GRecords> listofrecords;

	public Text txtExchangeinfo;



	[Space(10)]
	[Header("Convert Dimonds")]
	[Space(5)]
	public GameObject ConvertUI;

	/// <summary>
	/// Diamond amount typed for conversion; OnDiamondEnd fills inpChips with a preview.
	/// </summary>
	public InputField inpDiamonds;
	public InputField inpChips;

	public Image ChipsImageCnv1;
	public Image ChipsImageCnv2;

	public Text txtcnvtdiamond;
	public Text txtConvertedInfo;

	/// <summary>
	/// Key labels; SetMyKey clears them or sets them to "N/A".
	/// </summary>
	public Text txtmykey1;
	public Text txtmykey2;
	public Text txtmykey3;

	public Text txtmySilver1;

	/// <summary>
	/// Fill images showing how much of a 30-day key period is left.
	/// </summary>
	public List<Image> keyFillImages;

	public Text txtEmojiLeft;
	public Text		txtChangeDealerLeft;
	public Text		txtChangeDeckLeft;
	public Text		txttipDelaer;

	/// <summary>
	/// Exactly one of the purchased and unpurchased key panels is shown at a time.
	/// </summary>
	public GameObject PurchasedKeyUI;
	public GameObject UnPurchasedKeyUI;


	/// <summary>
	/// Every label that shows the group level; SetMylevel writes them all.
	/// </summary>
	public List<Text> txtlevels;
  
	[Header("CHIPS REQUSTS")]

	public GameObject 	ChipReqRecUI;
	public Transform 	ChipReqParent;
	public GameObject 	ChipReqPrefab;
	/// <summary>
	/// Pooled chip-request rows.
	/// </summary>
	public List<GChipsReq> ChipsReqsList;

	public GameObject ChipReqSendUI;
	/// <summary>
	/// Amount of chips to request from the room owner.
	/// </summary>
	public InputField inpchipreq;
	public Text txtChipReqinfo;

	[Space(10)]
	[Header("SHOP")]

	public GameObject DiamondShopUI;
	public GameObject GoldShopUI;
	public GameObject KeyShopUI;


	public Text txtShopDiamonds;
	public Text txtShopChips;
	public Text	txtShopKeys;

	[Header("Group Upgrad")]

	public GameObject LevelUpgradUI;

	public GameObject LevelUpgradeCnfUI;

	public Text txtLevelcnfInfo1;
	public Text txtLevelcnfInfo2;

	public Text txtLevelinfoStatus;

	/// <summary>
	/// Level chosen in Action_LevelUpgrade and sent after the user confirms.
	/// </summary>
	int levelupgradeid;

	[Header("Silver Gen UI")]


	public GameObject SilverGenUI;
	public GameObject SilverGenPrefab;
	public Transform SilverGenListParent;
	/// <summary>
	/// Pooled silver-history rows.
	/// </summary>
	public List<GSilver> SilverList;


	/// <summary>
	/// Table data rebuilt on every room load. Its indexes match the table row indexes that the join
	/// and stop buttons capture.
	/// </summary>
	public List<UserTable> userTablesList;
	/// <summary>
	/// Level table indexed by level id; it supplies the diamond cost and member cap.
	/// </summary>
	public List<GROUPLEVEL> grouplevelList;


	/// <summary>
	/// Runs as a coroutine. It first fills the UI from cached GameConstant values so the screen is
	/// not blank, then starts a server refresh, and waits one frame before trying the profile
	/// picture upload.
	/// </summary>
	IEnumerator Start ()
    {
        SoundManager.Instance.TimerSoundoff();
        SoundManager.Instance.CardGiveOff();
		
		Application.runInBackground = true;


		// Shows the cached values until GetUserBalance replaces them with fresh ones.
		txtUserDiamond.text = GameConstant.DIAMOND.ConvertToCurrency();
		txtUserSilver.text = GameConstant.SILVER.ConvertToCurrency();

		InAppManager.Instance.Init ();

		SetMySilver ();
		SetMyGold ();
		SetMyDiamonds ();
		SetMylevel ();

		// Clears the static join flags left over from an earlier visit, so a later scene load does
		// not reuse them.
		IsPrivatTable = false;
		ISRandomJoin = false;
		MyGroupIsOpen = false;

		tabletype = TABLETYPE.classic;
		oldname = GameConstant.USERNAME;
		oldGroupName = GameConstant.GROUPNAME;
		inpusername.text = GameConstant.USERNAME;

		// A GROUPICON of -1 means the player owns no group; any other value is used as an index
		// into GroupAvtarList.
		if (GameConstant.GROUPICON != -1)
		{
			GroupNotCreated.SetActive (false);
			GroupCreated.SetActive (true);
			txtMyGroupId.text = "ID".TranslateifAvailable () + ": " + GameConstant.GROUPID.ToString ();
			txtMyGroupId2.text = "ID".TranslateifAvailable () + ": " + GameConstant.GROUPID.ToString ();
			txtMyGroupLevel.text = "LEVEL".TranslateifAvailable () + " " + GameConstant.GROUPLEVEL.ToString ();
			txtMyGroupName.text =  "" + GameConstant.GROUPNAME;
			InpMyGrouPname.text =  "" + GameConstant.GROUPNAME;
			txtUserCountryName.text = "COUNTRY".TranslateifAvailable () + ": " +  GameConstant.COUNTRY;
			ChangeMyGroupIcon_Name ();
		} 
		else
		{
			GroupNotCreated.SetActive (true);
			GroupCreated.SetActive (false);
		}

		// An empty picture URL means a built-in avatar. A PICICON of -1 becomes avatar 0, so the
		// index is never negative.
		if (GameConstant.PROFILEPIC == string.Empty || GameConstant.PROFILEPIC == null)
		{
			int id = GameConstant.PICICON;
			if (id == -1)
			{
				id = 0;
			}
			Profileimg.texture = AvatarList [id];
		} 
		else
		{
			StartCoroutine (LoadImage (GameConstant.PROFILEPIC));
		}

		txtPlayerID.text = "ID".TranslateifAvailable () + ": " + GameConstant.PLAYERID;

		OBTATIAHud.Instance.HudHide ();
		// Started by name, and runs alongside the rest of Start.
		StartCoroutine ("GetUserBalance");

		// Waits one frame before the upload check below.
		yield return null;

		// If FaceBookManager reports a login, FBPICUPLOAD sends that profile picture to the server
		// without a busy overlay.
		if (FaceBookManager.Instance.IsLoggedIn)
		{
			StartCoroutine ("FBPICUPLOAD");
		}
	}

	// SILVER

	public void SilverInfo_Open()
	{
		SiverUI.SetActive (true);
		SoundManager.Instance.PlayTapSound ();
	}

	public void SilverInfo_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		SiverUI.SetActive (false);
	}

	/// <summary>
	/// Checks the Escape key once per frame; on Android the back button arrives as Escape. It only
	/// opens the quit dialog and never closes it.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) 
		{
			if (!QuitGameUI.activeSelf) {
				QuitGameUI.SetActive (true);
			}

		}
	}

	/// <summary>
	/// Application.Quit does nothing in the editor, so the dialog is hidden afterwards either way.
	/// </summary>
	public void Quit_Yes()
	{
		SoundManager.Instance.PlayTapSound ();
		Application.Quit ();
		QuitGameUI.SetActive (false);
	}


	public void Quit_No()
	{
		SoundManager.Instance.PlayBackSound ();
		QuitGameUI.SetActive (false);
	}


	// MAIN MENU BUTTONS
	public void Action_OffButton(int id)
	{
		// Exclusive tab selection: the chosen index turns on and every other index turns off.
		// Example with 5 tabs and id 2: index 2 shows its on button and screen, and indexes 0, 1,
		// 3 and 4 show off buttons with their screens hidden.
		for (int i = 0; i < OnButtons.Count; i++)
		{
			if (i == id)
			{
				OnButtons[i].SetActive (true);
				OffButtons[i].SetActive (false);

				// Tab 4 also reloads the data screen each time it is selected.
				if (id == 4)
				{
					Action_Open_Data1 ();
				}

				if (ScreenList [i] != null) 
				{
					ScreenList [i].SetActive (true);
				}
			} 
			else
			{
				OffButtons [i].SetActive (true);
				OnButtons[i].SetActive (false);
				if (ScreenList [i] != null) 
				{
					ScreenList [i].SetActive (false);
				}
			}
		}
	}

	public void Action_OffButton2(int id)
	{
		// Same exclusive selection for the second menu. Some tabs also fetch data when they open:
		// 1 loads active members, 2 reloads the group details and 3 reloads the data screen.
		for (int i = 0; i < OnButtons2.Count; i++)
		{
			if (i == id)
			{
				OnButtons2[i].SetActive (true);
				OffButtons2[i].SetActive (false);

				if (id == 1)
				{
					Action_MyOldMember ();
				}
				else if(id == 2)
				{
					Action_MyGroup_Open ();
				}
				else if(id == 3)
				{
					Action_Open_Data1 ();
				}



				// A null screen entry is allowed; the tab then only switches its button art.
				if (ScreenList2 [i] != null) 
				{
					ScreenList2 [i].SetActive (true);
				}
			} 
			else
			{
				OffButtons2 [i].SetActive (true);
				OnButtons2[i].SetActive (false);
				if (ScreenList2 [i] != null) 
				{
					ScreenList2 [i].SetActive (false);
				}
			}
		}
	}

	// RATE US UPP
	public void Action_Rate()
	{
		// Opens the store listing in the system browser.
		SoundManager.Instance.PlayTapSound ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.mera3patti");
	}

	public void Action_Info_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		InfoUI.SetActive (true);
	}
	public void Action_Info_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		InfoUI.SetActive (false);
	}

	public void Action_ContactUs_Open()
	{
		// Shows the contact panel; the link buttons inside call Action_ContactUsLink.
		Debug.Log ("call");
		SoundManager.Instance.PlayTapSound ();
		ContactsUsUI.SetActive (true);
	}
	public void Action_ContactUs_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		ContactsUsUI.SetActive (false);
	}

	// CONTACT US LINKS


	public void Action_ContactUsLink(string url = "https://www.google.co.in/")
	{
		// Opens the given link in the system browser; the default parameter is used when the
		// button passes no argument.
		SoundManager.Instance.PlayTapSound ();
		Application.OpenURL (url);
	}


	//FEEDBACK UPP
	public void Action_FeedBack_Open()
	{
		// Both text fields are cleared on every opening, so an earlier reply never shows with a
		// new message.
		FeedBackUI.SetActive (true);
		SoundManager.Instance.PlayTapSound ();
		FeedBackReplyText.text = string.Empty;
		InpFeedback.text = string.Empty;
	}

	public void Action_FeedBack_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		FeedBackUI.SetActive (false);
	}

	public void Action_sendFeedBack()
	{
		SoundManager.Instance.PlayTapSound ();
		// An empty or null message is ignored without any notice.
		if (InpFeedback.text != null && InpFeedback.text != string.Empty) 
		{
			StartCoroutine (SendFeedbackProcess ());
		}
	}

	IEnumerator SendFeedbackProcess()
	{
		// Posts the message and shows the server's reply text, translated when a translation
		// exists. Only status 1 clears the input, so a failed send keeps the text for another try.
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("message", InpFeedback.text);
		WWW www = new WWW ("http://203.0.113.10:3001/send_feedback", form);
		yield return www;
		Debug.Log (www.text);
		if (www.text != null && www.text != string.Empty)
		{
			// The reply is parsed without a null check; the "status" key must be present.
			var dict = Json.Deserialize(www.text) as Dictionary<string, object>;
			int status = int.Parse (dict ["status"].ToString ());
			if (status == 1) {
				InpFeedback.text = string.Empty;
				FeedBackReplyText.text = dict ["message"].ToString ().TranslateifAvailable ();
				InpFeedback.text = string.Empty;
			}
			else
			{
				FeedBackReplyText.text = dict ["message"].ToString ().TranslateifAvailable ();
			}

			// Status 4 also goes through the else branch above, so the message text is set before
			// the deactivated screen opens.
			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());

			}
		}
		OBTATIAHud.Instance.HudHide ();
	}

	// JOIN INFO UPP


	public void Action_Join_info_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		JoinInfoUI.SetActive (true);
	}
	public void Action_Join_info_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		JoinInfoUI.SetActive (false);
	}

	//JOIN GROUP


	public void Action_JoinUI_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		inpGroupId.text = string.Empty;
		txtjoinreqinfo.text = string.Empty;
		JoinGroupUI.SetActive (true);

	}

	public void Action_JoinUI_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		JoinGroupUI.SetActive (false);
	}

	public void Action_Send_Req()
	{
		SoundManager.Instance.PlayTapSound ();
		// An empty group code sends nothing.
		if (inpGroupId.text != null && inpGroupId.text != string.Empty) 
		{
			StartCoroutine (SendJoinProcess ());
		}
	}

	/// <summary>
	/// Sends the group code and shows the server's message whatever the status is. An empty reply
	/// is treated as no connection and shows a toast instead.
	/// </summary>
	IEnumerator SendJoinProcess()
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("code", inpGroupId.text);
		WWW www = new WWW ("http://203.0.113.10:3001/join_group", form);
		yield return www;
		Debug.Log (www.text);
		if (www.text != null && www.text != string.Empty) 
		{
			// Parsed into the typed WebServiceBack class with JsonUtility, not into a dictionary
			// as elsewhere.
			var webservicecallback = JsonUtility.FromJson<LoginClasses.WebServiceBack> (www.text);
			txtjoinreqinfo.text = webservicecallback.message;
		} 
		else 
		{
			AndroidToast.ShowToastNotification ("Please check your internet connection");
		}
		OBTATIAHud.Instance.HudHide ();
	}


	// CREATE GROUP 

	public void Action_Create_Group()
	{
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine (GroupCreateProcess ());
	}
    
    /// <summary>
    /// Asks the server to create a group for the player. On status 1 the group is cached in
    /// GameConstant with level 0 and icon 1, and the id comes from the "code" field.
    /// </summary>
    IEnumerator GroupCreateProcess()
    {
        OBTATIAHud.Instance.ShowHud();
        WWWForm form = new WWWForm();
        form.AddField("token", GameConstant.AUTH_KEY);
        WWW www = new WWW("http://203.0.113.10:3001/create_group", form);
        yield return www;
        Debug.Log(www.text);

        Debug.Log("call chips response");

        var dict = Json.Deserialize(www.text) as Dictionary<string, object>;

		// A reply that is not a JSON object gives status 0, which leads to the not-created branch
		// instead of an exception.
		int status = dict != null ? int.Parse (dict ["status"].ToString ()) : 0;
        
		if (status == 1) {
			GroupCreated.SetActive (true);
			GroupNotCreated.SetActive (false);
			string name = dict ["name"].ToString ();
			int code = int.Parse (dict ["code"].ToString ());
			GameConstant.GROUPLEVEL = 0;
			// Icon 1 is set before ChangeMyGroupIcon_Name runs, since that method indexes
			// GroupAvtarList by GROUPICON.
			GameConstant.GROUPICON = 1;
			GameConstant.GROUPID = code;
			GameConstant.GROUPNAME = name;
			txtMyGroupId.text = "ID".TranslateifAvailable () + ": " + GameConstant.GROUPID.ToString ();
			txtMyGroupId2.text = "ID".TranslateifAvailable () + ": " + GameConstant.GROUPID.ToString ();
			txtMyGroupLevel.text = "LEVEL".TranslateifAvailable () + " " + GameConstant.GROUPLEVEL.ToString ();
			txtMyGroupName.text = GameConstant.GROUPNAME;
			InpMyGrouPname.text = GameConstant.GROUPNAME;
			ChangeMyGroupIcon_Name ();
		} 
		else 
		{
			GroupCreated.SetActive (false);
			GroupNotCreated.SetActive (true);
		}

		if (status == 4) 
		{
			SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
		}
        OBTATIAHud.Instance.HudHide();
    }

	public void Action_Create_info_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		CreateInfoUI.SetActive (true);
	}
	public void Action_Create_info_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		CreateInfoUI.SetActive (false);
	}
    // BALANCE PROCESS
    IEnumerator GetUserBalance()
    {
        WWWForm form = new WWWForm();
        form.AddField("token", GameConstant.AUTH_KEY);
        WWW www = new WWW("http://203.0.113.10:3001/users/me", form);
        yield return www;
        Debug.Log(www.text);
		if (www.text != string.Empty && www.text != null) 
		{
			// Uses the typed UserDetails class; a status other than 1 or 4 leaves all cached
			// values untouched.
			var user = JsonUtility.FromJson<LoginClasses.UserDetails> (www.text);

			if (user.status == 1) 
			{
				GameConstant.CHIPS = user.data.chips;
				GameConstant.DIAMOND = user.data.diamond;
				GameConstant.KEY = user.data.key;
				GameConstant.SILVER = user.data.silver;

				txtUserSilver.text = GameConstant.SILVER.ConvertToCurrency();
				txtUserChips.text = GameConstant.CHIPS.ConvertToCurrency();

				GameConstant.GROUPICON = user.data.groupicon;
				GameConstant.GROUPID = user.data.groupid;
				GameConstant.GROUPLEVEL = user.data.grouplevel;
				GameConstant.GROUPNAME = user.data.groupname;

				GameConstant.PROFILEPIC = user.data.profile_pic;

				GameConstant.BestHandCard = user.data.best_hand;
				GameConstant.BestHand = user.data.best_hand_type;
				GameConstant.COUNTRY = user.data.country;
				GameConstant.DEALER = user.data.dealers;
				GameConstant.EMOJIS = user.data.emojis;
				GameConstant.USERID = user.data._id;
				GameConstant.DECK = user.data.decks;
				GameConstant.TIPDEALER = user.data.tips;
				GameConstant.PLAYERID = user.data.numeric_id;

				// Repeats the avatar choice from Start, since the server may have changed the
				// picture URL.
				if (GameConstant.PROFILEPIC == string.Empty || GameConstant.PROFILEPIC == null)
				{
					int id = GameConstant.PICICON;
					if (id == -1)
					{
						id = 0;
					}
					Profileimg.texture = AvatarList [id];
				} 
				else
				{
					StartCoroutine (LoadImage (GameConstant.PROFILEPIC));
				}
				// Maps the language name, ignoring case, to a language id: gujarati 3, marathi 2,
				// hindi 1, and any other name 0.
				if (user.data.language.ToLower () == "gujarati")
				{
					GameConstant.LANGID = 3;
				}
				else if (user.data.language.ToLower () == "marathi")
				{
					GameConstant.LANGID = 2;
				} 
				else if (user.data.language.ToLower () == "hindi") {
					GameConstant.LANGID = 1;
				} 
				else
				{
					GameConstant.LANGID = 0;
				}

				SetMyDiamonds();
				SetMyKey ();
				SetMySilver ();
				SetMylevel ();
				SetMyGold ();
				// Fills the three best-hand slots; a card value of -1 shows the card back. The
				// label is rewritten on every pass, so the last slot decides its text. Example:
				// cards [12, 5, -1] end with plain "Best Hand", while [12, 5, 7] end with "Best
				// Hand( type )".
				for (int i = 0; i < 3; i++)
				{
					if (GameConstant.BestHandCard [i] != -1) {
						BestHandCards [i].sprite = UICard [GameConstant.BestHandCard [i]];
						txtbestHand.text = "Best Hand( " + GameConstant.BestHand + " )";
					} 
					else 
					{
						BestHandCards [i].sprite = FrontCard;
						txtbestHand.text = "Best Hand";
					}
				}

			}

			if (user.status == 4) 
			{
				SettingsManager.Instance.Action_ShowDeactivated (user.message);
			}
		}
    }

    #region profileUI

    /// <summary>
    /// Bound to the name field's end-edit event. An empty name restores the last accepted one at
    /// once, and an unchanged name skips the server call.
    /// </summary>
    public void OnNameEdit(string s)
	{
		if (inpusername.text != null && inpusername.text != string.Empty) 
		{
			if (oldname != inpusername.text) 
			{
				StartCoroutine (UpdateUsername ());
			}
		}
		else 
		{
			inpusername.text = oldname;
		}
	}

	/// <summary>
	/// Sends the new name. On success the new name becomes oldname; on failure the field reverts to
	/// it. Either way GameConstant.USERNAME ends equal to oldname.
	/// </summary>
	IEnumerator UpdateUsername()
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("name", inpusername.text);
		WWW www = new WWW ("http://203.0.113.10:3001/update_profile", form);
		yield return www;
		Debug.Log (www.text);
		var webservicecallback = JsonUtility.FromJson<LoginClasses.WebServiceBack> (www.text);
		if (webservicecallback != null && webservicecallback.status == 1) {
			oldname = inpusername.text;
		} else {
			inpusername.text = oldname;
		}
		GameConstant.USERNAME = oldname;
		OBTATIAHud.Instance.HudHide ();
	}
    #endregion
    
    
    
    #region SYSTEMMESSAGES
    
    
    /// <summary>
    /// The panel opens only after a successful fetch, inside GetSysytemMessages.
    /// </summary>
    public void Action_MsgOpen()
    {
		StartCoroutine (GetSysytemMessages ());
    }
    
    public void Action_MsgClose()
    {
		SoundManager.Instance.PlayBackSound ();
        MesaageUI.SetActive(false);
    }
    
    public void Action_Imp_Msg()
    {
		// Copies the button colour and writes it back with alpha 0.5 for the other tab and 1 for
		// this one, so the selected tab looks brighter.
		var temp = BtnImpMsg.image.color;
		temp.a = 0.5f;
		BtnRegMsg.image.color = temp;

		temp.a = 1;
		BtnImpMsg.image.color = temp;

		SoundManager.Instance.PlayTapSound ();
        int i  =0;
        // Fills pooled rows from index 0. When the pool is short, rows are instantiated and
        // appended at the same index. Example: 3 messages and 5 rows fill rows 0–2 and hide rows
        // 3–4; 7 messages and 5 rows fill all 5 and add 2 more.
        if (ImpMessage.Count > 0)
        {
            for (i = 0; i < ImpMessage.Count; i++)
            {
                if (i < listmessageBox.Count)
                {
                    listmessageBox[i].Parent.SetActive(true);
                    listmessageBox[i].txtMesssage.text = ImpMessage[i].ToString();
                }
                else
                {
                    GameObject go = Instantiate(MessagePrefab);
                    go.transform.SetParent(MessageListParent.transform);
                    go.transform.localScale = Vector3.one;
                    go.SetActive(true);

                    MessageBox msg = go.GetComponent<MessageBox>();
                    listmessageBox.Add(msg);

                    listmessageBox[i].Parent.SetActive(true);
                    listmessageBox[i].txtMesssage.text = ImpMessage[i].ToString();
                }
            }
            // After the loop, i equals the message count, so every row from that index on is
            // hidden.
            if (i < listmessageBox.Count)
            {
                for (; i < listmessageBox.Count; i++)
                {
                    if (i < listmessageBox.Count)
                    {
                        listmessageBox[i].Parent.SetActive(false);
                    }

                }
            }
        }
        else
        {
            // With no messages, every pooled row is hidden.
            for (int j = 0; j < listmessageBox.Count; j++)
            {
                if (j < listmessageBox.Count)
                {
                    listmessageBox[j].Parent.SetActive(false);
                }

            }
        }
        
    }
    
    
    // regular
    public void Action_Reg_Msg()
    {
		// Same as Action_Imp_Msg but for regular messages, with the opposite tab dimmed.
		var temp = BtnImpMsg.image.color;
		temp.a = 0.5f;
		BtnImpMsg.image.color = temp;

		temp.a = 1;
		BtnRegMsg.image.color = temp;

		SoundManager.Instance.PlayTapSound ();
        int i  =0;
        // Same pooling as the important tab: rows are reused, extra rows are instantiated, and
        // leftover rows are hidden.
        if (RegMessage.Count > 0)
        {
            for (i = 0; i < RegMessage.Count; i++)
            {
                if (i < listmessageBox.Count)
                {
                    listmessageBox[i].Parent.SetActive(true);
                    listmessageBox[i].txtMesssage.text = RegMessage[i].ToString();
                }
                else
                {
                    GameObject go = Instantiate(MessagePrefab);
                    go.transform.SetParent(MessageListParent.transform);
                    go.transform.localScale = Vector3.one;
                    go.SetActive(true);
                    
                    MessageBox msg = go.GetComponent<MessageBox>();
                    listmessageBox.Add(msg);
                    
                    listmessageBox[i].Parent.SetActive(true);
                    listmessageBox[i].txtMesssage.text = RegMessage[i].ToString();
                }
            }
            if (i < listmessageBox.Count)
            {
                for (; i < listmessageBox.Count; i++)
                {
                    if (i < listmessageBox.Count)
                    {
                        listmessageBox[i].Parent.SetActive(false);
                    }
                    
                }
            }
        }
        else
        {
            for (int j = 0; j < listmessageBox.Count; j++)
            {
                if (j < listmessageBox.Count)
                {
                    listmessageBox[j].Parent.SetActive(false);
                }
                
            }
        }
        
    }
    
    // Get System Import 
    
    IEnumerator GetSysytemMessages()
    {
        
        // Fetches every system message and splits it by its "type" field. A type of "regular" goes
        // to RegMessage and any other type goes to ImpMessage. On success the panel opens on the
        // important tab.
        OBTATIAHud.Instance.ShowHud();
        WWWForm form = new WWWForm();
        form.AddField("token", GameConstant.AUTH_KEY);
        WWW www = new WWW("http://203.0.113.10:3001/get_system_messages", form);
        yield return www;
        Debug.Log(www.text);
        
        
        Debug.Log("call chips response");
        
        var dict = Json.Deserialize(www.text) as Dictionary<string, object>;
        
		// A reply that is not a JSON object gives status 0, so the panel stays closed.
		int status = dict != null ? int.Parse (dict ["status"].ToString ()) : 0;
		if (status == 1) {
			SystemMessageList = (List<object>)dict ["messages"];
			Debug.Log (SystemMessageList.Count.ToString () + " Total");
			MesaageUI.SetActive (true);
			// Both lists are cleared before refilling, so repeated opens do not duplicate
			// messages.
			RegMessage.Clear ();
			ImpMessage.Clear ();

			for (int x = 0; x < SystemMessageList.Count; x++) {
				Dictionary<string, object> data = (Dictionary<string, object>)SystemMessageList [x];
				if (data ["type"].ToString () == "regular") {
					RegMessage.Add (data ["message"].ToString ());
				} else {
					ImpMessage.Add (data ["message"].ToString ());
				}
			}

			Action_Imp_Msg ();
		}
        OBTATIAHud.Instance.HudHide();
        
    }
    
    
    
    
    #endregion
    
    
    
    // Settings
    
    public void Action_Settings()
    {
        SettingsManager.Instance.Action_Settings_Open(0);
    }
    
    
    public void RefreshUserWallet()
    {
        // Public entry point that reloads the wallet from the server.
        StartCoroutine("GetUserBalance");
    }

	/// <summary>
	/// Splits on the delimiter (a double quote by default) and returns the second piece. Example:
	/// {"name":"x"} splits into {, name, :, x, } and gives name. Without any delimiter there is
	/// only one piece, and index 1 throws.
	/// </summary>
	private string JsonToString(string target, string s = "\"")
	{
		var words = Regex.Split(target, s);
		return words[1];
	}
    
	/// <summary>
	/// Downloads a picture and sets it as the player avatar. If the download reports an error, or
	/// anything throws, the current texture stays in place.
	/// </summary>
	IEnumerator LoadImage(string url)
	{
		WWW www = new WWW(url);
		yield return www;

		try {

			if(www.error == null)
			{
				Profileimg.texture = www.texture.RoundCrop();
			}
		} catch(Exception) {

		}
		yield return null;
	}

	/// <summary>
	/// Same as LoadImage but for any RawImage; member and request rows use it.
	/// </summary>
	IEnumerator LoadOtherImage(RawImage img, string url)
	{
		WWW www = new WWW(url);
		yield return www;

		try {

			if(www.error == null)
			{
				img.texture = www.texture.RoundCrop();
			}
		} catch(Exception) {

		}

		yield return null;
	}

	#region PROFILEPIC MODULE

	public void Action_Profile_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		UserProfilePicUI.SetActive (true);
	}

	public void Action_Profile_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		UserProfilePicUI.SetActive (false);
	}

	/// <summary>
	/// Ids 0–6 pick a built-in avatar, which is shown and cached before the server confirms it. Id
	/// 7 opens the device gallery, and any other id does nothing.
	/// </summary>
	public void Action_Profile_Selected(int id)
	{
		SoundManager.Instance.PlayTapSound ();
		if (id >= 0 && id <= 6) {
			Profileimg.texture = AvatarList [id];
			StartCoroutine (ProfileIconUpload (id));
			GameConstant.PICICON = id;
		} else if (id == 7) {
			// Marks that the next picked image should be uploaded as the profile picture.
			CustomImage = true;
			GetImageFromGallery ();
		}
	}

	public void GetImageFromGallery()
	{
		// Only Android and iPhone players open a picker; other platforms do nothing.
		switch (Application.platform) 
		{
		case RuntimePlatform.Android:
			AndroidCamera.Instance.GetImageFromGallery ();
			break;
		case RuntimePlatform.IPhonePlayer:
			IOSCamera.Instance.PickImage (ISN_ImageSource.Library);
			break;
		}

	}



	#endregion

	# region UNITY CALLBACK


	/// <summary>
	/// Registers this instance and its event handlers. UM_Camera may not exist, so its subscription
	/// is guarded; the InAppManager subscription is not guarded.
	/// </summary>
	void OnEnable() 
	{
		Instance = this;

		LocalizationController.OnLanguageChange += LangChange;

		if (UM_Camera.Instance != null) {
			UM_Camera.Instance.OnImagePicked += OnImagePicked;
		}

		InAppManager.Instance.OnPurchasesComplete += OnPurchasesComplete;
	}

	/// <summary>
	/// Removes exactly the handlers that OnEnable added, so events do not reach a disabled screen.
	/// </summary>
	void OnDisable()
	{
		Instance = null;

		LocalizationController.OnLanguageChange -= LangChange;

		if (UM_Camera.Instance != null) {
			UM_Camera.Instance.OnImagePicked -= OnImagePicked;
		}

		InAppManager.Instance.OnPurchasesComplete -= OnPurchasesComplete;
	}





	#endregion

	/// <summary>
	/// Handles a finished store purchase. The product at position n in InappPrdoducts is credited
	/// through BuyDiamondProcress with id n+1, and the store transaction id is passed along.
	/// Example: a purchase of product 2 sends id 3.
	/// </summary>
	void OnPurchasesComplete(UM_PurchaseResult result) 
	{
		Debug.Log ("Call2");

		if (result.isSuccess) {
			if (result.product.id == InAppManager.Instance.InappPrdoducts [0]) {
				StartCoroutine (BuyDiamondProcress (1, result.TransactionId));
			} else if (result.product.id == InAppManager.Instance.InappPrdoducts [1]) {
				StartCoroutine (BuyDiamondProcress (2,result.TransactionId));
			} else if (result.product.id == InAppManager.Instance.InappPrdoducts [2]) {
				StartCoroutine (BuyDiamondProcress (3,result.TransactionId));
			} else if (result.product.id == InAppManager.Instance.InappPrdoducts [3]) {
				StartCoroutine (BuyDiamondProcress (4,result.TransactionId));
			} else if (result.product.id == InAppManager.Instance.InappPrdoducts [4]) {
				StartCoroutine (BuyDiamondProcress ( 5,result.TransactionId));
			}


			// The busy overlay is hidden on every path, whatever the result.
			OBTATIAHud.Instance.HudHide ();


		} else {
			OBTATIAHud.Instance.HudHide ();
		}


		OBTATIAHud.Instance.HudHide ();
	}

	/// <summary>
	/// Event handler that rewrites the translated labels after a language change. Any exception is
	/// caught here, so a failure never stops the language-change event.
	/// </summary>
	public void LangChange()
	{ 
		try {
		txtMyGroupLevel.text = "LEVEL".TranslateifAvailable () + " " + GameConstant.GROUPLEVEL.ToString ();
		txtMyGroupId.text = "ID".TranslateifAvailable () +": " +GameConstant.GROUPID.ToString ();
		txtMyGroupId2.text = "ID".TranslateifAvailable () +": " +GameConstant.GROUPID.ToString ();
		txtPlayerID.text = "ID".TranslateifAvailable () + ": " + GameConstant.PLAYERID;
		SetMylevel ();
			txtUserCountryName.text = "COUNTRY".TranslateifAvailable () + ": " +  GameConstant.COUNTRY;
		}
		catch(Exception) {
		}
	}

	/// <summary>
	/// Stores the picked image whenever a pick succeeds, but uploads it only if this screen asked
	/// for it. The flag is cleared after the upload starts.
	/// </summary>
	void OnImagePicked(UM_ImagePickResult obj) 
	{
		if (obj.IsSucceeded) {
			docs = obj.image;
			if (CustomImage) {
				StartCoroutine (ProfilePicUpload (true));
				CustomImage = false;
			}
		}
	}

	/// <summary>
	/// Does its work only when showhood is true, which is how OnImagePicked calls it. It uploads
	/// the PNG as multipart form data; on success it shows the picture and reloads the user record,
	/// and it closes the picker either way.
	/// </summary>
	IEnumerator ProfilePicUpload(bool showhood = false)
	{
		if (showhood) 
		{
			OBTATIAHud.Instance.ShowHud ();

			WWWForm form = new WWWForm ();
			form.AddField ("token", GameConstant.AUTH_KEY);

			form.AddBinaryData ("profile", docs.EncodeToPNG(), "pic.png", "image/png");
			WWW www = new WWW ("http://203.0.113.10:3001/add_profile_pic", form);
			yield return www;
			Debug.Log (www.text);
			var webservicecallback = JsonUtility.FromJson<LoginClasses.WebServiceBack> (www.text);
			if (webservicecallback != null && webservicecallback.status == 1) {
				Profileimg.texture = docs.RoundCrop();
				StartCoroutine ("GetUserBalance");
			}
			UserProfilePicUI.SetActive (false);
			OBTATIAHud.Instance.HudHide ();
		}

	}

	/// <summary>
	/// Uploads the profile picture that FaceBookManager holds, without a busy overlay. If no
	/// picture is loaded it sends nothing.
	/// </summary>
	IEnumerator FBPICUPLOAD()
	{
		if (FaceBookManager.Instance.ProfilePic != null) {
			WWWForm form = new WWWForm ();
			form.AddField ("token", GameConstant.AUTH_KEY);

			form.AddBinaryData ("profile", FaceBookManager.Instance.ProfilePic.EncodeToPNG(), "pic.png", "image/png");
			WWW www = new WWW ("http://203.0.113.10:3001/add_profile_pic", form);
			yield return www;
			Debug.Log (www.text);
			var webservicecallback = JsonUtility.FromJson<LoginClasses.WebServiceBack> (www.text);
			if (webservicecallback != null && webservicecallback.status == 1) {
				Profileimg.texture = FaceBookManager.Instance.ProfilePic.RoundCrop ();
			}
		}

	}

	/// <summary>
	/// Saves the chosen built-in icon on the server. The avatar was already changed in
	/// Action_Profile_Selected, so only a deactivation reply is handled here. The picker closes in
	/// every case.
	/// </summary>
	IEnumerator ProfileIconUpload(int iconid)
	{
		OBTATIAHud.Instance.ShowHud ();

		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("icon", iconid.ToString ());
		WWW www = new WWW ("http://203.0.113.10:3001/add_profile_icon", form);
		yield return www;
		Debug.Log (www.text);
		var webservicecallback = JsonUtility.FromJson<LoginClasses.WebServiceBack> (www.text);

		if (webservicecallback != null && webservicecallback.status == 4) 
		{
			SettingsManager.Instance.Action_ShowDeactivated (webservicecallback.message);
		}
		UserProfilePicUI.SetActive (false);
		OBTATIAHud.Instance.HudHide ();
	}

	public void Action_Logout()
	{
		SoundManager.Instance.PlayTapSound ();
		LogoutConfUI.SetActive (true);
	}

	/// <summary>
	/// Clears the cached session and group values, wipes every saved PlayerPrefs key, logs out of
	/// FaceBookManager and loads scene 1.
	/// </summary>
	public void Action_Login_Yes()
	{
		SoundManager.Instance.PlayTapSound ();

		GameConstant.AUTH_KEY = string.Empty;
		GameConstant.GROUPID = -1;
		GameConstant.GROUPNAME = string.Empty;
		GameConstant.GROUPICON = -1;
		GameConstant.GROUPLEVEL = 0;
		GameConstant.DEALER = 0;
		GameConstant.CHIPS = 0;


		PlayerPrefs.DeleteKey ("email");
		PlayerPrefs.DeleteKey ("password");
		// DeleteAll removes every saved preference, including the two keys deleted just above.
		PlayerPrefs.DeleteAll ();


		FaceBookManager.Instance.LogOut ();

		SceneManager.LoadScene (1);

	}

	public void Action_Login_No()
	{
		SoundManager.Instance.PlayBackSound ();
		LogoutConfUI.SetActive (false);
	}


	//MYJOINED GROUPs

	public void Action_MyJoinedGroup_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine (GetMyJoinedGeroupDetails ());
		MyJoinedGroupUI.SetActive (true);
	}

	public void Action_MyJoinedGroup_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		MyJoinedGroupUI.SetActive (false);
	}

	// play Now


	public void Action_PlayNowOpen()
	{
		SoundManager.Instance.PlayTapSound ();
		// Opening the play menu needs a positive chip balance; otherwise the failure panel is
		// shown.
		if (GameConstant.CHIPS > 0) 
		{
			PlayNowUI.SetActive (true);
		}
		else 
		{
			PlayNowFailedUI.SetActive (true);
		}
	}

	public void Action_PlayNowClose()
	{
		SoundManager.Instance.PlayBackSound ();
		PlayNowUI.SetActive (false);
	}


	/// <summary>
	/// Sets the static table type and random-join flag before loading scene 3, because static
	/// fields keep their values across the scene change.
	/// </summary>
	public void Action_Normal_Play()
	{
		OBTATIAHud.Instance.ShowHud ();
		SoundManager.Instance.PlayTapSound ();
		LEVELTABLETYPE = TABLETYPE.classic;
		ISRandomJoin = true;
		SceneManager.LoadScene (3);
	}

	public void Action_Variatation_Play()
	{
		OBTATIAHud.Instance.ShowHud ();
		SoundManager.Instance.PlayTapSound ();
		LEVELTABLETYPE = TABLETYPE.variations;
		ISRandomJoin = true;
		SceneManager.LoadScene (3);
	}

	public void Action_Managerial()
	{
		OBTATIAHud.Instance.ShowHud ();
		SoundManager.Instance.PlayTapSound ();
		SceneManager.LoadScene (4);
	}

	/// <summary>
	/// Loads the groups the player has joined into pooled rows. Rows are reused, extra rows are
	/// instantiated and spare rows are hidden. Example: 4 groups and 2 rows refill 2 rows and
	/// create 2 more. A status other than 1 hides every row.
	/// </summary>
	IEnumerator GetMyJoinedGeroupDetails()
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		WWW www = new WWW ("http://203.0.113.10:3001/my_groups", form);
		yield return www;
		Debug.Log (www.text);
		if (www.error == null && www.text != null && www.text != string.Empty) {
			
			MyJoinedGroupUI.SetActive (true);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;
			int status = int.Parse (dict ["status"].ToString ());
			if (status == 1) {
				MyJoinedGroupList = (List<object>)dict ["data"];
				Debug.Log ("MyJoinedTableList: " + MyJoinedGroupList.Count.ToString () + " Total");

				int mincount = 0;
				if (MyJoinedGroupList.Count > 0) {
					
					if (MyJoinedGroupList.Count < groupUIs.Count) {
						mincount = MyJoinedGroupList.Count;
					} else {
						mincount = groupUIs.Count;
					}
					int i = 0;
					for (; i < mincount; i++) {
						Dictionary<string, object> clubeitem = (Dictionary<string, object>)MyJoinedGroupList [i];
						Debug.Log ("i " + i + " Count" + groupUIs.Count + "Mincount " + mincount);
						SetGroupList (groupUIs [i], clubeitem);
					}
					// When the group list is longer than the pool, i continues from mincount and
					// each new row is filled at the index it was appended to.
					if (i < MyJoinedGroupList.Count) 
					{
						for (; i < MyJoinedGroupList.Count; i++) {
								GameObject go = Instantiate (groupUIPrefab);
								go.transform.SetParent (groupUIParent);
								go.transform.localScale = Vector3.one;
								go.SetActive (true);

								GroupUI data = go.GetComponent<GroupUI> ();
								groupUIs.Add (data);
								Dictionary<string, object> clubeitem = (Dictionary<string, object>)MyJoinedGroupList [i];
								SetGroupList (groupUIs [i], clubeitem);
						}
					}
					if (i < groupUIs.Count) 
					{
						for (; i < groupUIs.Count; i++) {
							groupUIs [i].Parent.SetActive (false);
						}
					}

				} 
				else 
				{
					for (int i = 0; i < groupUIs.Count; i++) 
					{
						groupUIs [i].Parent.SetActive (false);
					}
				}						
			} 
			else 
			{
				for (int i = 0; i < groupUIs.Count; i++) 
				{
					groupUIs [i].Parent.SetActive (false);
				}
			}
						
			if (status == 4) 
			{
				
				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
		} 
		else 
		{
			AndroidToast.ShowToastNotification ("Please check your internet connection");
		}
		OBTATIAHud.Instance.HudHide ();
	}

	/// <summary>
	/// Fills one joined-group row. Clearing listeners first stops old click handlers from stacking
	/// up when a row is reused. A row for the player's own group is hidden by comparing its code
	/// with GameConstant.GROUPID.
	/// </summary>
	void SetGroupList(GroupUI group, Dictionary<string, object> clubeitem)
	{
		group.Parent.SetActive (true);

		int id = int.Parse (clubeitem ["icon"].ToString ());
		group.GroupID.text = "ID".TranslateifAvailable () + ": " + clubeitem ["code"].ToString ();
		// The "icon" value indexes GroupAvtarList directly.
		group.GroupIcon.texture = GroupAvtarList [id];
		group.GroupName.text = clubeitem ["name"].ToString ();
		group.GroupLevel.text = "LEVEL".TranslateifAvailable () + ": " + clubeitem ["level"].ToString ();
		group.Parent.GetComponent<Button> ().onClick.RemoveAllListeners ();
		group.Parent.GetComponent<Button> ().onClick.AddListener (() => {
			Action_GetJoinedGroupDetails (clubeitem["code"].ToString ());
		});

		if (clubeitem ["code"].ToString () == GameConstant.GROUPID.ToString ()) {
			group.Parent.SetActive (false);
		}
	}

	public void Action_Open_Data1()
	{
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine (Data_Screen_Process ());
	}

	/// <summary>
	/// Fetches group data for the data screen and fills DataList with the same pooling as the
	/// joined-groups list. It reuses MyJoinedGroupList as its source.
	/// </summary>
	IEnumerator Data_Screen_Process()
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		WWW www = new WWW ("http://203.0.113.10:3001/my_groups_data", form);
		yield return www;
		Debug.Log (www.text);

		if (www.error == null && www.text != null && www.text != string.Empty)
		{
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;
			int status = int.Parse (dict ["status"].ToString ());
			if (status == 1) {
				MyJoinedGroupList = (List<object>)dict ["data"];
				Debug.Log ("MyJoinedTableList: " + MyJoinedGroupList.Count.ToString () + " Total");

				int mincount = 0;
				if (MyJoinedGroupList.Count > 0) {

					if (MyJoinedGroupList.Count < DataList.Count) {
						mincount = MyJoinedGroupList.Count;
					} else {
						mincount = DataList.Count;
					}
					int i = 0;
					for (; i < mincount; i++) {
						Dictionary<string, object> clubeitem = (Dictionary<string, object>)MyJoinedGroupList [i];
						SetDataList (DataList [i], clubeitem);
					}
					if (i < MyJoinedGroupList.Count) 
					{
						for (; i < MyJoinedGroupList.Count; i++) {
							GameObject go = Instantiate (DataSceenPrefab);
							go.transform.SetParent (DataScreenParent);
							go.transform.localScale = Vector3.one;
							go.SetActive (true);

							GroupUI data = go.GetComponent<GroupUI> ();
							DataList.Add (data);
							Dictionary<string, object> clubeitem = (Dictionary<string, object>)MyJoinedGroupList [i];
							SetDataList (DataList [i], clubeitem);
						}
					}
					if (i < DataList.Count) 
					{
						for (; i < DataList.Count; i++) {
							DataList [i].Parent.SetActive (false);
						}
					}

				} 
				else 
				{
					for (int i = 0; i < DataList.Count; i++) 
					{
						DataList [i].Parent.SetActive (false);
					}
				}						
			} 
			else 
			{
				for (int i = 0; i < DataList.Count; i++) 
				{
					DataList [i].Parent.SetActive (false);
				}
			}

			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
		}

		OBTATIAHud.Instance.HudHide ();

	}

	/// <summary>
	/// Fills one data-screen row. Unlike SetGroupList, a click passes the group's "id" field (not
	/// its "code") to Open_Data2, and the player's own group is not hidden.
	/// </summary>
	void SetDataList(GroupUI group, Dictionary<string, object> clubeitem)
	{
		group.Parent.SetActive (true);

		int id = int.Parse (clubeitem ["icon"].ToString ());
		group.GroupID.text ="ID".TranslateifAvailable () + ": " + clubeitem ["code"].ToString ();
		group.GroupIcon.texture = GroupAvtarList [id];
		group.GroupName.text = clubeitem ["name"].ToString ();
		group.GroupLevel.text = "LEVEL".TranslateifAvailable () + ": " + clubeitem ["level"].ToString ();
		group.Parent.GetComponent<Button> ().onClick.RemoveAllListeners ();
		group.Parent.GetComponent<Button> ().onClick.AddListener (() => {
			Open_Data2 (clubeitem["id"].ToString ());
		});
	}

	/// <summary>
	/// Passes the clicked group id to DataScreen.Instance.
	/// </summary>
	public void Open_Data2(string s)
	{
		Debug.Log ("data2 " + s);
		SoundManager.Instance.PlayTapSound ();
		DataScreen.Instance.ShowClicked (s);
	}


	// OTHER GROUP 

	public void Action_GetJoinedGroupDetails(string id)
	{
		SoundManager.Instance.PlayTapSound ();
		// Stored before the request, so quit and transfer actions use this group even if the fetch
		// fails.
		SelectedGroupID = id;
		StartCoroutine (GetJoinGroupRoom (id));
	}

	public void Action_GroupJoinedDetailsClose()
	{
		SoundManager.Instance.PlayBackSound ();
		OtherGroupUI.SetActive (false);
	}

	public void Action_GroupQuitOpen()
	{
		SoundManager.Instance.PlayTapSound ();
		GroupQuitUI.SetActive (true);
	}

	/// <summary>
	/// id 1 means the user confirmed leaving and starts the request; any other id just closes the
	/// dialog.
	/// </summary>
	public void Action_GroupQuitClose(int id = 0)
	{
		if (id == 1) 
		{
			StartCoroutine (GroupQuitProcess ());
		} 
		else 
		{
			GroupQuitUI.SetActive (false);
		}
	}

	/// <summary>
	/// Leaves SelectedGroupID. On success both panels close and the joined-groups list reloads, and
	/// that reload hides the busy overlay. Failures hide it here.
	/// </summary>
	IEnumerator GroupQuitProcess()
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("groupCode", SelectedGroupID);
		WWW www = new WWW ("http://203.0.113.10:3001/leave_group", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) {
			Debug.Log (www.text);
			var dict = Json.Deserialize(www.text) as Dictionary<string, object>;
			int status = int.Parse(dict["status"].ToString());
			if (status == 1) {
				OtherGroupUI.SetActive (false);
				GroupQuitUI.SetActive (false);
				Action_MyJoinedGroup_Open ();
				
			}
			else
			{
				OBTATIAHud.Instance.HudHide ();
			}
		}else {
			AndroidToast.ShowToastNotification ("Please check your internet connection");
			OBTATIAHud.Instance.HudHide ();
		}
		yield return null;
	}


	/// <summary>
	/// Loads another group's rooms into the fixed grouproomlist rows, in order, and hides the
	/// unused rows.
	/// </summary>
	IEnumerator GetJoinGroupRoom(string id)
	{
		// Waits one frame before showing the overlay and sending the request.
		yield return null;
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("group_code", id);
		WWW www = new WWW ("http://203.0.113.10:3001/get_group_detail", form);
		yield return www;

		if (www.text != null && www.text != string.Empty) {
			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) {
				SelectedGroupID = id;
				OtherGroupUI.SetActive (true);
				Dictionary<string, object> gdata = (Dictionary<string, object>)dict ["data"];
				txtGroupName.text = gdata ["name"].ToString ();
				List<object> Rooms = (List<object>)gdata ["rooms"];
				int counter = 0;
				foreach (object room in Rooms) {
					
					Dictionary<string, object> roomdata = (Dictionary<string, object>)room;
					
					grouproomlist [counter].Parent.gameObject.SetActive (true);
					grouproomlist [counter].txtboot.text = "Boot".TranslateifAvailable () + " " + roomdata ["boot"].ToString ();
					grouproomlist [counter].txtroomid.text = "Room".TranslateifAvailable () + " " + (counter + 1).ToString ();
					int playercount = int.Parse (roomdata ["noOfPlayers"].ToString ());

					// A negative player count is shown as 0.
					if (playercount < 0) 
					{
						grouproomlist [counter].txtroomno.text = "Players".TranslateifAvailable () + " 0";
					} 
					else
					{
						grouproomlist [counter].txtroomno.text = "Players".TranslateifAvailable () + " " + roomdata ["noOfPlayers"].ToString ();
					}

					grouproomlist [counter].Parent.GetComponent<Button> ().onClick.RemoveAllListeners ();

					// Each room row gets two click handlers: one opens the room, the other picks
					// that row's chip art.
					grouproomlist [counter].Parent.GetComponent<Button> ().onClick.AddListener (() => {
						Action_Other_Room_Open (roomdata ["id"].ToString ());
					});

					// Copies the index into a local so each closure keeps its own row number.
					// counter itself keeps changing.
					int chipsid = counter;

					grouproomlist [counter].Parent.GetComponent<Button> ().onClick.AddListener (() => {
						Change_Chips (chipsid);
					});
					counter++;
				}

				for (int i = counter; i < grouproomlist.Count; i++) {
					grouproomlist [i].Parent.gameObject.SetActive (false);
				}

				OBTATIAHud.Instance.HudHide ();
			} 
			else 
			{
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}

		} 
		else 
		{
			AndroidToast.ShowToastNotification ("Please check your internet connection");
			OBTATIAHud.Instance.HudHideFailed ();
		}

	}

	/// <summary>
	/// Sets both room ids. Chip requests read SelectedRoomID, and table stop, add-table and counter
	/// actions read myOpenRoomID.
	/// </summary>
	public void Action_Other_Room_Open(string roomid)
	{
		SoundManager.Instance.PlayTapSound ();
		SelectedRoomID = roomid;
		myOpenRoomID = roomid;
		StartCoroutine (GetOtherRoomDetailsProcess(roomid));
	}

	/// <summary>
	/// Puts the same chip sprite on all six chip images and remembers its index. The id is the room
	/// row position, so ChipsIamges must be at least as long as the longest room list.
	/// </summary>
	public void Change_Chips(int id)
	{
		TablesChipsImageOther.sprite = ChipsIamges [id];
		TablesChipsImageMine.sprite = ChipsIamges [id];
		TablesChipsImageMine2.sprite = ChipsIamges [id];
		ChipsImageCnv1.sprite = ChipsIamges [id];
		ChipsImageCnv2.sprite = ChipsIamges [id];
		TablesJoinImageChips.sprite = ChipsIamges [id];
		ChipsImageID = id;
	}

	public void Action_Other_Room_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		OtherGroupTableListUI.SetActive (false);
	}

	/// <summary>
	/// Loads the tables of another group's room. It sets MyChipsintable and CurrentRoomBoot and
	/// rebuilds userTablesList so its index matches each table row.
	/// </summary>
	IEnumerator GetOtherRoomDetailsProcess(string id)
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("room", id);
		WWW www = new WWW ("http://203.0.113.10:3001/get_room_details", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) {

			Debug.Log ("other room details " + www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) {
				OtherGroupTableListUI.SetActive (true);
				Dictionary<string, object> roomData = (Dictionary<string, object>)dict ["roomData"];
				txtRoomNo.text = roomData ["name"].ToString () + " (Boot".TranslateifAvailable() + " " + roomData ["boot"].ToString () + ")";
				txtGroupName2.text = roomData ["group"].ToString ();

				// MYCHIPS
				MyChipsintable = int.Parse (roomData ["myChips"].ToString ());
				txtMyChipsintable.text = MyChipsintable.ConvertToIndian ();



				// AVAILABLE
				txtMyAvliablechipsintable.text = MyChipsintable.ConvertToIndian ();

				CurrentRoomBoot = int.Parse (roomData ["boot"].ToString ());

				List<object> tables = (List<object>)roomData ["tables"];
				int counter = 0;

				// Cleared before the rows are filled, because SetTableData appends one entry per
				// table.
				userTablesList.Clear ();
				foreach (object table in tables) {
					Dictionary<string, object> tabledata = (Dictionary<string, object>)table;
					SetTableData (othertablelist [counter], tabledata, counter);
					counter++;
				}

				for (int i = counter; i < othertablelist.Count; i++) {
					othertablelist [i].Parent.SetActive (false);
				}

				OBTATIAHud.Instance.HudHide ();
			} 
			else 
			{
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{
				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}


		} else {
			AndroidToast.ShowToastNotification ("Please check your internet connection");
			OBTATIAHud.Instance.HudHideFailed ();
		}


	}

	/// <summary>
	/// Fills one table row and appends its data to userTablesList, so call order decides list
	/// index. Players are shown out of five seats, and the click handler captures the row index.
	/// </summary>
	void SetTableData(GOTable gTable, Dictionary<string, object> tabledata, int count)
	{
		gTable.Parent.gameObject.SetActive (true);

		gTable.txttype.text = tabledata ["type"].ToString ().ToUpper ();
		gTable.txttableno.text = "#" + (count + 1).ToString ();
		gTable.txtplayers.text = tabledata ["playing"].ToString () + "/5";

		gTable.Parent.GetComponent<Button> ().onClick.RemoveAllListeners ();
		int tableIndex = count;
		gTable.Parent.GetComponent<Button> ().onClick.AddListener (() => {
			Action_JoinPredefineTableOpen (tableIndex);
		});

		UserTable userTable = new UserTable ();
		userTable.tableid = tabledata ["room"].ToString();
		userTable.tabletype = tabledata ["type"].ToString ().ToUpper ();
		userTable.tableminbuy = int.Parse (tabledata ["minBuy"].ToString ());
		userTable.tablemaxbuy = int.Parse (tabledata ["maxBuy"].ToString ());
		userTable.PlayerCount = int.Parse (tabledata ["playing"].ToString ());
		userTablesList.Add (userTable);

	}

	public void Action_Stop_Table(int tableid)
	{
		SoundManager.Instance.PlayTapSound ();
		Debug.Log ("Delete Table" + tableid);

		// Only a table with no players can be stopped. Its id is saved until the user confirms.
		if (userTablesList [tableid].PlayerCount <= 0) 
		{
			MyDeleteTableId = userTablesList [tableid].tableid;
			TableStopCnfUI.SetActive (true);
		} 
		else 
		{
			AndroidToast.ShowToastNotification ("table cannot be closed when players are playing on it");
		}
	}

	public void Action_tab_stop_Yes()
	{
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine (Table_StopProcess (MyDeleteTableId));
	}

	public void Action_tab_stop_No()
	{
		SoundManager.Instance.PlayBackSound ();
		TableStopCnfUI.SetActive (false);
	}

	/// <summary>
	/// Deletes the saved table. On success it reloads the owner's room, which hides the overlay;
	/// the confirmation closes on every path.
	/// </summary>
	IEnumerator Table_StopProcess(string tid)
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("tableId", tid);
		WWW www = new WWW ("http://203.0.113.10:3001/delete_table", form);
		yield return www;
		Debug.Log ("Table Delete" + www.text);

		if (www.text != null && www.text != string.Empty) {

			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) {
				StartCoroutine (MyRoomOpenProcess (myOpenRoomID));
			} 
			else
			{
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());

			}

		} 
		else 
		{
			AndroidToast.ShowToastNotification ("Please check your internet connection");
			OBTATIAHud.Instance.HudHide ();
		}
		TableStopCnfUI.SetActive (false);
	}

	/// <summary>
	/// Prepares the join dialog for the table at this index. A table with 5 players is full.
	/// Otherwise the slider runs from the table minimum to the chips held in the room. Example:
	/// minimum 1320 and 5000 chips give a slider from 1320 to 5000 starting at 1320. With a minimum
	/// of 6000 the join button is disabled.
	/// </summary>
	public void Action_JoinPredefineTableOpen(int tableid)
	{
		SoundManager.Instance.PlayTapSound ();
		Debug.Log ("Join Table " + userTablesList [tableid].tableid);

		// Saved before the full-table check, so the id is set even when joining is refused.
		PrivateTableID = userTablesList [tableid].tableid;
		OpentableID = tableid;


		if (userTablesList [tableid].PlayerCount == 5) 
		{
			txtminmaxbuyinfo.text = "Table is full you can't join";
			buyinSlider.gameObject.SetActive (false);
			AndroidToast.ShowToastNotification ("sorry, this table is full, you cannot join right now");
		} 
		else 
		{
			if (userTablesList [tableid].tableminbuy <= MyChipsintable) 
			{
				txtminmaxbuyinfo.text = "Min Buy In :". TranslateifAvailable ()  + " " + userTablesList [tableid].tableminbuy.ToString ();
				buyinSlider.gameObject.SetActive (true);

				buyinSlider.minValue = userTablesList [tableid].tableminbuy;
				buyinSlider.maxValue = MyChipsintable;
				txtjointableinfo.text = string.Empty;
				inpjoinbootamount.text = (userTablesList [tableid].tableminbuy).ToString ();
				buyinSlider.value = userTablesList [tableid].tableminbuy;
				BtnJoinGame.interactable = true;
			} 
			else 
			{
					txtminmaxbuyinfo.text = "Min Buy In :". TranslateifAvailable ()  + " " + userTablesList [tableid].tableminbuy.ToString ();
					inpjoinbootamount.text = string.Empty;
					buyinSlider.gameObject.SetActive (false);
					txtjointableinfo.text = "Insufficient chip balance, request manager for chips";
					BtnJoinGame.interactable = false;
			}

			JointableUI.SetActive (true);

		}

	}

	/// <summary>
	/// The parameter is not read; the slider's current value is formatted into the amount field
	/// instead.
	/// </summary>
	public void OnBuyinSliderChange(int val)
	{
		inpjoinbootamount.text = buyinSlider.value.ConvertToIndian ();
	}

	public void Action_JoinPredefineTableClose()
	{
		SoundManager.Instance.PlayBackSound ();
		JointableUI.SetActive (false);
	}

	/// <summary>
	/// Checks the typed buy-in against the table minimum and the chips held in the room, then
	/// subtracts it locally and loads scene 3. Example: 5000 chips and a buy-in of 2000 leave
	/// MyChipsintable at 3000 and set userBuyin to 2000.
	/// </summary>
	public void JoinTable()
	{
		SoundManager.Instance.PlayTapSound ();
		if (inpjoinbootamount.text != string.Empty && inpjoinbootamount.text != null) 
		{
			// Strips commas first, since the slider handler writes a formatted number into this
			// field.
			int buy = int.Parse (inpjoinbootamount.text.Replace (",", ""));
			if (buy >= userTablesList [OpentableID].tableminbuy) 
			{
				if(MyChipsintable >= buy)
				{
					
					userBuyin = buy;

					MyChipsintable -= userBuyin;
					Debug.Log ("Join Group Table " + PrivateTableID);
					OBTATIAHud.Instance.ShowHud ();
					SceneManager.LoadScene (3);

				}
				else
				{
					txtjointableinfo.text ="you don't have enough chips to join table".TranslateifAvailable ();
				}
			}
			else
			{
				txtjointableinfo.text = "Buy in amount must be between " + userTablesList [OpentableID].tableminbuy + "-" + userTablesList [OpentableID].tablemaxbuy;
			}
		} 
		else 
		{
			txtjointableinfo.text = "Please enter buy in amount".TranslateifAvailable ();
		}
	}

	// TRANSFER TO ADMIN

	public void Action_TransfAdminUI_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		txtTransferDiamonds.text = string.Empty;
		inpTransDiamonds.text = string.Empty;
		TransAdminUI.SetActive (true);
	}

	/// <summary>
	/// Checks the typed amount against the cached diamond balance before opening the confirmation.
	/// A non-numeric entry makes int.Parse throw.
	/// </summary>
	public void Action_TransferDiamond()
	{
		SoundManager.Instance.PlayTapSound ();
		if (inpTransDiamonds.text != null && inpTransDiamonds.text != string.Empty) 
		{
			int reqdiamond = int.Parse (inpTransDiamonds.text);
			if (reqdiamond <= GameConstant.DIAMOND) 
			{
				Debug.Log ("Call here DIAMOND " + GameConstant.DIAMOND);
				TransAdminConfUI.SetActive (true);
				txtTransfCnf.text = "are you sure you want to transfer".TranslateifAvailable () + " " + inpTransDiamonds.text + " " + "diamonds to manager".TranslateifAvailable();
			} 
			else 
			{
				txtTransferDiamonds.text = "you don't have enough diamonds to transfer".TranslateifAvailable ();
			}
		} 
		else 
		{
			txtTransferDiamonds.text = "Please check diamond value".TranslateifAvailable ();
		}
	}

	/// <summary>
	/// Sends the typed amount to the selected group. On success the same amount is subtracted from
	/// the cached balance; the server message is shown for every status.
	/// </summary>
	IEnumerator TransferDiamondProcess()
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("group_code", SelectedGroupID);
		form.AddField ("diamond", inpTransDiamonds.text);
		WWW www = new WWW ("http://203.0.113.10:3001/transfer_to_admin", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) {


			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) {
				GameConstant.DIAMOND -= int.Parse (inpTransDiamonds.text);
				SetMyDiamonds ();
				inpTransDiamonds.text = string.Empty;
			}

			if (status == 4) 
			{
				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
			txtTransferDiamonds.text = dict ["message"].ToString ();
		} 
		else 
		{
			AndroidToast.ShowToastNotification ("Please check your internet connection");
		}

		OBTATIAHud.Instance.HudHide ();
	}

	public void Action_TransfAdminUI_Close()
	{
		SoundManager.Instance.PlayTapSound ();
		TransAdminUI.SetActive (false);
	}

	public void Action_TrnsCnfYes()
	{
		SoundManager.Instance.PlayTapSound ();
		TransAdminConfUI.SetActive (false);
		txtTransferDiamonds.text = string.Empty;
		StartCoroutine (TransferDiamondProcess ());
	}

	public void Action_TrnsCnfNo()
	{
		txtTransferDiamonds.text = string.Empty;
		SoundManager.Instance.PlayBackSound ();
		TransAdminConfUI.SetActive (false);
	}

	public void Action_DaimondRecords_Open(int id)
	{
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine (DiamondsRecordsOpenProcess (id));
	}

	public void Action_DaimondRecords_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		DiamondsReordsUI.SetActive (false);
	}




	/// <summary>
	/// Loads diamond records into pooled rows. Id 0 asks for the player's own group; any other id
	/// asks for SelectedGroupID. Timestamps arrive in milliseconds and are converted by
	/// UnixTimestampToDateTime.
	/// </summary>
	IEnumerator DiamondsRecordsOpenProcess(int id)
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);

		if (id == 0) {
			form.AddField ("group_code", GameConstant.GROUPID);
		} else {
			form.AddField ("group_code", SelectedGroupID);
		}

		WWW www = new WWW ("http://203.0.113.10:3001/get_diamond_history", form);
		yield return www;
		Debug.Log (www.text);
		if (www.text != null && www.text != string.Empty && www.error == null) {
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;
			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1)
			{
				List<object> userlist = (List<object>)dict ["diamond_records"];
				Debug.Log ("diamond_records .Count :" + userlist.Count);

				if (userlist.Count > 0) {
					int i = 0;
					int istop = 0;
					if (userlist.Count < DiamondList.Count) 
					{
						istop = userlist.Count;
					}
					else 
					{
						istop = DiamondList.Count;
					}
						for (; i < istop; i++) {
							Dictionary<string, object> user = (Dictionary<string, object>)userlist [i];

							DiamondList [i].Parent.SetActive (true);
							DiamondList [i].txtno.text = (i + 1).ToString ();
							DiamondList [i].txtname.text = user ["name"].ToString ().TranslateifAvailable();
							DiamondList [i].txtchips.text = user ["diamond"].ToString ();
							DiamondList [i].txtdate.text = UnixTimestampToDateTime (long.Parse (user ["timestamp"].ToString ())).ToString ("dd/MM/yyyy hh:mm:ss");

						}
					
					// Rows created here are activated through go.SetActive instead of their Parent
					// field.
					if (i < userlist.Count) {
						for (; i < userlist.Count; i++) {
								GameObject go = Instantiate (DaimondsPrefab);
								go.transform.SetParent (DiamondListParent.transform);
								go.transform.localScale = Vector3.one;
								go.SetActive (true);

								GRecords record = go.GetComponent<GRecords> ();
								DiamondList.Add (record);
								Dictionary<string, object> user = (Dictionary<string, object>)userlist [i];

								DiamondList [i].txtno.text = (i + 1).ToString ();
								DiamondList [i].txtname.text = user ["name"].ToString ().TranslateifAvailable();
								DiamondList [i].txtchips.text = user ["diamond"].ToString ();
								DiamondList [i].txtdate.text = UnixTimestampToDateTime (long.Parse (user ["timestamp"].ToString ())).ToString ("dd/MM/yyyy hh:mm:ss");
						}
					}


					if (i < DiamondList.Count) 
					{
						for (; i < DiamondList.Count; i++) {
							DiamondList [i].Parent.SetActive (false);
						}
					}
				} else {
					for (int i = 0; i < DiamondList.Count; i++) {
						DiamondList [i].Parent.SetActive (false);
					}
				}
				DiamondsReordsUI.SetActive (true);
				OBTATIAHud.Instance.HudHide ();
			}
			else 
			{
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}

		} 
		else 
		{
			OBTATIAHud.Instance.HudHideFailed ();
		}
	}

	/// <summary>
	/// Redraws the cached group name and icon first, so the view is not stale while the details
	/// load.
	/// </summary>
	public void Action_MyGroup_Open()
	{
		ChangeMyGroupIcon_Name ();
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine (MyGroupOpenProcess ());
	}

	/// <summary>
	/// Bound to the group-name field. An empty name restores the last accepted one, and a name
	/// equal to GROUPNAME sends nothing.
	/// </summary>
	public void OnGropuNameChanged(string newname)
	{
		if (InpMyGrouPname.text != null && InpMyGrouPname.text != string.Empty) 
		{
			if (InpMyGrouPname.text != GameConstant.GROUPNAME) 
			{
				StartCoroutine (ChanageGroupNameProcess (InpMyGrouPname.text));
			}
		}
		else 
		{
			InpMyGrouPname.text = oldGroupName;
		}
	}

	/// <summary>
	/// Sends the new name without a busy overlay. On status 1 it becomes both GROUPNAME and
	/// oldGroupName, and every name label is redrawn.
	/// </summary>
	IEnumerator ChanageGroupNameProcess(string newname) 
	{
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("groupCode", GameConstant.GROUPID);
		form.AddField ("name", newname);
		WWW www = new WWW ("http://203.0.113.10:3001/update_group_name", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) 
		{
			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;
			int status = int.Parse (dict ["status"].ToString ());
			if (status == 1) {
				GameConstant.GROUPNAME = newname;
				oldGroupName = newname;
				ChangeMyGroupIcon_Name ();
			}
			if (status == 4) 
			{
				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
		}
		else {
			AndroidToast.ShowToastNotification ("Please check your internet connection");
		}
	}

	/// <summary>
	/// Needs two taps on yes. The first changes the warning text and the second starts deletion.
	/// Example: counter 0 becomes 1 and shows the warning; on the next tap it becomes 2 and the
	/// request starts.
	/// </summary>
	public void Action_DeleteGroup_Yes()
	{
		SoundManager.Instance.PlayTapSound ();
		deletecndcounter++;
		if (deletecndcounter == 2) {
			StartCoroutine (GroupDeleteProccess ());

			DeleteGroupCnfUI.SetActive (false);
		}
		else
		{
			txtDeletecnftext.text = "By deleting group your data may be lost. Still want to continue ?";
		}
	}

	public void Action_DeleteGroup_No()
	{
		SoundManager.Instance.PlayBackSound ();
		DeleteGroupCnfUI.SetActive (false);
	}

	/// <summary>
	/// Resets the tap count each time the dialog opens, so a fresh delete always asks twice.
	/// </summary>
	public void Action_DeleteMyGroup()
	{
		deletecndcounter = 0;
		txtDeletecnftext.text = "Are you sure you want to delete group?";
		SoundManager.Instance.PlayTapSound ();
		DeleteGroupCnfUI.SetActive (true);
	}

	/// <summary>
	/// Deletes the player's group. On success the cached group values are reset to their no-group
	/// state, which matches the defaults used at logout, and the own-group view closes.
	/// </summary>
	IEnumerator GroupDeleteProccess()
	{
		deletecndcounter = 0;
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		WWW www = new WWW ("http://203.0.113.10:3001/delete_group", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) 
		{
			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;
			int status = int.Parse (dict ["status"].ToString ());
			if (status == 1) {
				GameConstant.GROUPID = -1;
				GameConstant.GROUPNAME = string.Empty;
				GameConstant.GROUPICON = -1;
				GameConstant.GROUPLEVEL = 0;
				GroupNotCreated.SetActive (true);
				GroupCreated.SetActive (false);
				ScreenList2 [4].SetActive (false);
				Action_MyGroup_Close ();
			}
			if (status == 4) 
			{
				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
		} 
		else 
		{
			AndroidToast.ShowToastNotification ("Please check your internet connection");
		}
		OBTATIAHud.Instance.HudHide ();
	}

	public void Action_Group_Icon_Open()
	{
		GroupIconChangeUI.SetActive (true);
		SoundManager.Instance.PlayTapSound ();
	}

	public void Action_Group_Icon_Change(int iconid)
	{
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine (Group_IconChaneg_Process (iconid));
	}

	public void Action_Group_Icon_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		GroupIconChangeUI.SetActive (false);
	}

	/// <summary>
	/// Sends the chosen icon. Only on success is GROUPICON updated and every group icon redrawn.
	/// </summary>
	IEnumerator Group_IconChaneg_Process(int iconid)
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("groupCode", GameConstant.GROUPID);
		form.AddField ("icon", iconid.ToString ());
		WWW www = new WWW ("http://203.0.113.10:3001/update_group_icon", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) 
		{
			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;
			int status = int.Parse (dict ["status"].ToString ());
			if (status == 1) {
				GameConstant.GROUPICON =iconid;
				ChangeMyGroupIcon_Name ();
				GroupIconChangeUI.SetActive (false);
			}
			if (status == 4) 
			{
				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
		} 
		else 
		{
			AndroidToast.ShowToastNotification ("Please check your internet connection");
		}
		OBTATIAHud.Instance.HudHide ();
	}

	/// <summary>
	/// Indexes GroupAvtarList with GROUPICON, so it must not run while GROUPICON is -1. Start only
	/// calls it after checking that.
	/// </summary>
	void ChangeMyGroupIcon_Name()
	{
		MyGroupIcon.texture = GroupAvtarList [GameConstant.GROUPICON];
		MyGroupIconEdit.texture = GroupAvtarList [GameConstant.GROUPICON];
		MyGroupIcon2.texture = GroupAvtarList [GameConstant.GROUPICON];
		txtOwngroupname2.text =  GameConstant.GROUPNAME;
		txtOwngroupname3.text =  GameConstant.GROUPNAME;
		txtGroupName.text =  GameConstant.GROUPNAME;
		txtMyGroupName.text =  GameConstant.GROUPNAME;
	}

	/// <summary>
	/// Undoes the layout swap made by MyGroupOpenProcess and marks the own-group view closed.
	/// </summary>
	public void Action_MyGroup_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		MyGroupRoomListUI.SetActive (false);
		BottomMenu1.SetActive (true);
		BottomMenu2.SetActive (false);
		ScreenList [2].SetActive (true);
		MyGroupIsOpen = false;
	}


	/// <summary>
	/// Quietly fetches the member count and capacity of the player's group, with no overlay.
	/// GetMyNewGroupMember starts it alongside its own request.
	/// </summary>
	IEnumerator GetMyMemberCount()
	{
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("group_code", GameConstant.GROUPID);
		WWW www = new WWW ("http://203.0.113.10:3001/get_group_detail", form);
		yield return www;

		if (www.text != null && www.text != string.Empty) {
			MyGroupIsOpen = true;
			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) {
				Dictionary<string, object> gdata = (Dictionary<string, object>)dict ["data"];
				MyGroupActiveMembers = int.Parse (gdata ["membersCount"].ToString ());
				MyGroupMemeberCapacity = int.Parse (gdata ["maxMembers"].ToString ());
				txtTotalGroupMember.text = "MEMBERS".TranslateifAvailable ()  + " :"  + MyGroupActiveMembers.ToString () + "/" + MyGroupMemeberCapacity.ToString ();
				txtTotalGroupMember2.text ="MEMBERS".TranslateifAvailable ()  +  " :" +  MyGroupActiveMembers.ToString () + "/" + MyGroupMemeberCapacity.ToString ();
			}

			if (status == 4) 
			{
				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
		}
	}

	/// <summary>
	/// Loads the player's own group: member counts, room rows, silver totals, and the switch to the
	/// second bottom menu. SelectedGroupID is set to the player's group, so group actions target it
	/// while this view is open.
	/// </summary>
	IEnumerator MyGroupOpenProcess()
	{
		
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("group_code", GameConstant.GROUPID);
		WWW www = new WWW ("http://203.0.113.10:3001/get_group_detail", form);
		yield return www;

		if (www.text != null && www.text != string.Empty) {
			MyGroupIsOpen = true;
			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) {
				SelectedGroupID = GameConstant.GROUPID.ToString();
				MyGroupRoomListUI.SetActive (true);
				Dictionary<string, object> gdata = (Dictionary<string, object>)dict ["data"];
				List<object> Rooms = (List<object>)gdata ["rooms"];

				int membersCount;
				int maxMembers;

				// The member count keys are read inside try, so missing or bad values skip only
				// these labels and the room list still fills.
				try {
					membersCount = int.Parse (gdata ["membersCount"].ToString ());
					maxMembers = int.Parse (gdata ["maxMembers"].ToString ());
					txtTotalGroupMember.text = "MEMBERS".TranslateifAvailable()  + " :"  + membersCount.ToString () + "/" + maxMembers.ToString ();
					txtTotalGroupMember2.text = "MEMBERS".TranslateifAvailable()  +  " :" +  membersCount.ToString () + "/" + maxMembers.ToString ();
				}
				catch(Exception) {
				}

				int counter = 0;
				foreach (object room in Rooms) {
					Dictionary<string, object> roomdata = (Dictionary<string, object>)room;

					MyRoomList [counter].Parent.gameObject.SetActive (true);
					MyRoomList [counter].txtboot.text = "Boot".TranslateifAvailable() + " " + roomdata ["boot"].ToString ();

					MyRoomList [counter].txtroomid.text = "Room".TranslateifAvailable() + " " + (counter + 1).ToString ();
					int playercount = int.Parse (roomdata ["noOfPlayers"].ToString ());

					if (playercount < 0) {
						MyRoomList [counter].txtroomno.text = "Players".TranslateifAvailable() + " 0";
					} else {
						MyRoomList [counter].txtroomno.text = "Players".TranslateifAvailable() + " " + roomdata ["noOfPlayers"].ToString ();
					}

					MyRoomList [counter].Parent.GetComponent<Button> ().onClick.RemoveAllListeners ();

					MyRoomList [counter].Parent.GetComponent<Button> ().onClick.AddListener (() => {
						Action_MyRoom_Open (roomdata ["id"].ToString ());
					});


					// A per-row copy of the index for the chip-art closure, as in
					// GetJoinGroupRoom.
					int chipsid = counter;
					MyRoomList [counter].Parent.GetComponent<Button> ().onClick.AddListener (() => {
						Change_Chips (chipsid);
					});

					counter++;
				}

				for (int i = counter; i < MyRoomList.Count; i++) {
					MyRoomList [i].Parent.gameObject.SetActive (false);
				}

				BottomMenu1.SetActive (false);
				BottomMenu2.SetActive (true);
				ScreenList [2].SetActive (false);

				txtSliverTotal.text = int.Parse (gdata ["silverTotal"].ToString ()).ConvertToIndian ();
				txtSliverToday.text = int.Parse (gdata ["silverToday"].ToString ()).ConvertToIndian ();

				OBTATIAHud.Instance.HudHide ();
			} 
			else 
			{
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{
				
				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}

		} else {
			OBTATIAHud.Instance.HudHideFailed ();
			Debug.Log ("Internet Problem");
			AndroidToast.ShowToastNotification ("Please check your internet connection");
		}

	}

	/// <summary>
	/// Highlights the active-members tab by dimming the other one, then reloads the list.
	/// </summary>
	public void Action_MyOldMember()
	{

		var temp = BtnMyOldMember.image.color;
		temp.a = 0.5f;
		BtnMyNewmember.image.color = temp;

		temp.a = 1;
		BtnMyOldMember.image.color = temp;
		StartCoroutine (GetMyActiveGroupMember ());
	}

	public void Action_MyNewMember()
	{

		var temp = BtnMyOldMember.image.color;
		temp.a = 0.5f;
		BtnMyOldMember.image.color = temp;

		temp.a = 1;
		BtnMyNewmember.image.color = temp;

		StartCoroutine (GetMyNewGroupMember ());
	}


	/// <summary>
	/// Loads the active members into pooled rows, with the same reuse, grow and hide pattern as the
	/// other lists, and shows the active panel.
	/// </summary>
	IEnumerator GetMyActiveGroupMember()
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("group_code", GameConstant.GROUPID);
		WWW www = new WWW ("http://203.0.113.10:3001/get_group_members", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) {

			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());
			if (status == 1) {
				NewMemberParentUI.SetActive (false);
				OldMemberParentUI.SetActive (true);
				Dictionary<string, object> groupData = (Dictionary<string, object>)dict ["groupData"];
				List<object> members = (List<object>)groupData ["activeMembers"];
				int mincount = 0;
				int i = 0;
				if (members.Count > 0) {
					if (members.Count < MyActiveMemberList.Count) 
					{
						mincount = members.Count;
					}
					else 
					{
						mincount = MyActiveMemberList.Count;
					}
						for (; i < mincount; i++) {
							Dictionary<string, object> member = (Dictionary<string, object>)members [i];
							SetPlayerData (MyActiveMemberList [i], member);
						}

					if (i < members.Count) 
					{
						for (; i < members.Count; i++) {
								GameObject go = Instantiate (MemberPrefab);
								go.transform.SetParent (MemberListParent);
								go.transform.localScale = Vector3.one;
								go.SetActive (true);

								GMemberUI memberUI = go.GetComponent<GMemberUI> ();
								MyActiveMemberList.Add (memberUI);
								Dictionary<string, object> member = (Dictionary<string, object>)members [i];
								SetPlayerData (MyActiveMemberList [i], member);
						}
					}

					if (i < MyActiveMemberList.Count) 
					{
						for (; i < MyActiveMemberList.Count; i++) {
							MyActiveMemberList [i].Parent.SetActive (false);
						}
					}
				} else {
					for (int x = 0; x < MyActiveMemberList.Count; x++) {
						MyActiveMemberList [x].Parent.SetActive (false);
					}
				}

				OBTATIAHud.Instance.HudHide ();
			}
			else
			{
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{
				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
		} 
		else 
		{
			AndroidToast.ShowToastNotification ("Please check your internet connection");
			OBTATIAHud.Instance.HudHide ();
		}
	}


	/// <summary>
	/// Fills one member row. Winnings of zero or more are green with a "+" prefix and negative
	/// winnings are red. The picture comes from a URL when one is given; otherwise an AvatarList
	/// icon is used.
	/// </summary>
	void SetPlayerData(GMemberUI memberUI, Dictionary<string, object> member)
	{
		memberUI.gameObject.SetActive (true);
		memberUI.txtMemberName.text = member ["name"].ToString ();
		memberUI.txtMemberId.text = "ID".TranslateifAvailable () + ": " + member ["numeric_id"].ToString ();
		int win = int.Parse(member ["winnings"].ToString ());
		if (win >= 0) 
		{
			memberUI.txtMemberChips.color = Color.green;
			memberUI.txtMemberChips.text = "+" + win.ConvertToIndian ();
		} 
		else
		{
			memberUI.txtMemberChips.color = Color.red;
			memberUI.txtMemberChips.text = win.ConvertToIndian ();
		}

		memberUI.Parent.GetComponent<Button> ().onClick.RemoveAllListeners ();
		memberUI.Parent.GetComponent<Button> ().onClick.AddListener (() => {
			Action_MemberInfoOpen (member ["id"].ToString ());
		});

		if (member ["profile_pic"].ToString () != string.Empty && member ["profile_pic"].ToString () != null) {
			StartCoroutine (LoadOtherImage (memberUI.MemberImage, member ["profile_pic"].ToString ()));
		} 
		else 
		{
			int id = int.Parse (member ["profile_icon"].ToString ());
			memberUI.MemberImage.texture = AvatarList [id];
		}
	}


	public void Action_MemberInfoOpen(string memberid)
	{
		Debug.Log ("Open " + memberid);
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine (GetMemberDetail (memberid));
	}

	public void Action_MemberInfoClose()
	{
		SoundManager.Instance.PlayBackSound ();
		MemberDetailsUI.SetActive (false);
	}



	/// <summary>
	/// Loads one member's details and remembers the member id for deletion even if the status is
	/// not 1. Delete is disabled when the id matches the logged-in user.
	/// </summary>
	IEnumerator GetMemberDetail(string memberid)
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("groupCode", GameConstant.GROUPID);
		form.AddField ("memberId", memberid);
		Debug.Log (memberid);
		txtmemberdeleteinfo.text = string.Empty;
		WWW www = new WWW ("http://203.0.113.10:3001/get_member_detail", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) {
			
			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;
			int status = int.Parse (dict ["status"].ToString ());
			memberOpenID = memberid;
			if (status == 1) {
				MemberDetailsUI.SetActive (true);
				Dictionary<string, object> userdata = (Dictionary<string, object>)dict ["member"];

				txtmemId.text = "ID".TranslateifAvailable () + ": " + userdata ["numeric_id"].ToString ();
				txtmemName.text = userdata ["name"].ToString ();

				int win = int.Parse(userdata ["winnings"].ToString ());
				if (win >= 0) 
				{					
					txtmemWinings.color = Color.green;
					txtmemWinings.text = "+" + win.ConvertToIndian ();
				} 
				else
				{					
					txtmemWinings.color = Color.red;
					txtmemWinings.text = win.ConvertToIndian ();
				}

				txtmemGivenDiamonds.text = userdata ["diamonds_given"].ToString ();



				if (userdata ["profile_pic"].ToString () != string.Empty && userdata ["profile_pic"].ToString () != null) {
					StartCoroutine (LoadOtherImage (imgmemProfile, userdata ["profile_pic"].ToString ()));
				} 
				else 
				{
					int id = int.Parse (userdata ["profile_icon"].ToString ());
					imgmemProfile.texture = AvatarList [id];
				}
			}

			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}

			if (memberid == GameConstant.USERID) 
			{
				BtnMemberDelete.interactable = false;
			} else 
			{
				BtnMemberDelete.interactable = true;
			}

		} else {
			AndroidToast.ShowToastNotification ("Please check your internet connection");
		}

		OBTATIAHud.Instance.HudHide ();
	}


	public void Action_MemberDelete()
	{
		SoundManager.Instance.PlayTapSound ();
		MemberDeleteConfirmUI.SetActive (true);
	}

	public void Action_MemberDelete_Yes()
	{
		SoundManager.Instance.PlayTapSound ();
		MemberDeleteConfirmUI.SetActive (false);
		StartCoroutine (MemberDeleteProcess ());
	}

	public void Action_MemberDelete_No()
	{
		SoundManager.Instance.PlayBackSound ();
		MemberDeleteConfirmUI.SetActive (false);
	}

	/// <summary>
	/// Removes memberOpenID from the group. On success the detail panel closes and the member list
	/// reloads, and that reload hides the overlay.
	/// </summary>
	IEnumerator MemberDeleteProcess()
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("groupCode", GameConstant.GROUPID);
		form.AddField ("user", memberOpenID);
		WWW www = new WWW ("http://203.0.113.10:3001/delete_member", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) {
			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) {
				MemberDetailsUI.SetActive (false);
				Action_MyOldMember ();
			}
			else 
			{
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());

			}


		} 
		else 
		{
			AndroidToast.ShowToastNotification ("Please check your internet connection");
			OBTATIAHud.Instance.HudHide ();
		}
	}


	/// <summary>
	/// Starts the member-count refresh by name, waits one frame, then loads pending join requests
	/// into pooled rows and shows the request panel.
	/// </summary>
	IEnumerator GetMyNewGroupMember()
	{
		StartCoroutine ("GetMyMemberCount");

		yield return null;

		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("group_code", GameConstant.GROUPID);
		WWW www = new WWW ("http://203.0.113.10:3001/get_group_members", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) {

			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());
			if (status == 1) {
				Dictionary<string, object> groupData = (Dictionary<string, object>)dict ["groupData"];
				List<object> members = (List<object>)groupData ["requestMembers"];

				NewMemberParentUI.SetActive (true);
				OldMemberParentUI.SetActive (false);
				int mincount = 0;
				int i = 0;
				if (members.Count > 0) {
					if (members.Count < MyNewMemberList.Count) {
						mincount = members.Count;
					} else {
						mincount = MyNewMemberList.Count;
					}
						for (; i < mincount; i++) {
							Dictionary<string, object> memberdata = (Dictionary<string, object>)members [i];
							SetNewMemberData (MyNewMemberList [i], memberdata);
						}
					if (i < members.Count) 
					{
						for (; i < members.Count; i++) {
								GameObject go = Instantiate (MemberRequestPrefab);
								go.transform.SetParent (MemberRequestListParent);
								go.transform.localScale = Vector3.one;
								go.SetActive (true);

								GMemberRequest memberRequest = go.GetComponent<GMemberRequest> ();
								MyNewMemberList.Add (memberRequest);
								Dictionary<string, object> memberdata = (Dictionary<string, object>)members [i];
								SetNewMemberData (MyNewMemberList [i], memberdata);
						}

					}

					if (i < MyNewMemberList.Count) 
					{
						for (; i < MyNewMemberList.Count; i++) {
							MyNewMemberList [i].Parent.SetActive (false);
						}
					}
				} 
				else 
				{
					for (int x = 0; x < MyNewMemberList.Count; x++) {
						MyNewMemberList [x].Parent.SetActive (false);
					}
				}
				OBTATIAHud.Instance.HudHide ();
			}
			else
			{
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{
				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
		} 
		else 
		{
			AndroidToast.ShowToastNotification ("Please check your internet connection");
			OBTATIAHud.Instance.HudHide ();
		}
	}

	/// <summary>
	/// Fills one join-request row, binding accept and reject to that request's id. Old listeners
	/// are removed so reused rows do not fire for earlier requests.
	/// </summary>
	void SetNewMemberData(GMemberRequest memberRequest, Dictionary<string, object> memberdata)
	{
		memberRequest.Parent.gameObject.SetActive (true);
		memberRequest.txtMemberName.text = memberdata ["name"].ToString ().ToUpper ();

		if (memberdata ["profile_pic"].ToString () != string.Empty && memberdata ["profile_pic"].ToString () != null) {
			StartCoroutine (LoadOtherImage (memberRequest.MemberImage, memberdata ["profile_pic"].ToString ()));
		} 
		else 
		{
			int id = int.Parse (memberdata ["profile_icon"].ToString ());
			memberRequest.MemberImage.texture = AvatarList [id];
		}

		memberRequest.BtnAccept.onClick.RemoveAllListeners ();
		memberRequest.BtnAccept.onClick.AddListener (() => {
			Action_GroupJoinAccept (memberdata ["id"].ToString ());
		});

		memberRequest.BtnReject.onClick.RemoveAllListeners ();
		memberRequest.BtnReject.onClick.AddListener (() => {
			Action_GroupJoinReject (memberdata ["id"].ToString ());
		});
	}


	public void Action_GroupJoinAccept(string id)
	{
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine (GroupJoinProcess (id, true));
	}

	public void Action_GroupJoinReject(string id)
	{
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine (GroupJoinProcess (id, false));
	}

	/// <summary>
	/// Sends accept or reject for a join request. The bool becomes "true" or "false" through
	/// ToLower. Success reloads the active members; failure shows the server message as a toast.
	/// </summary>
	IEnumerator GroupJoinProcess(string userid, bool state)
	{
		yield return null;
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("groupCode", GameConstant.GROUPID);
		form.AddField ("user", userid);
		form.AddField ("response", state.ToString().ToLower());
		WWW www = new WWW ("http://203.0.113.10:3001/join_response", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) {
			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) {
				OBTATIAHud.Instance.ShowHud ();
				Action_MyOldMember ();
			} 
			else 
			{
				OBTATIAHud.Instance.HudHideFailed ();
				AndroidToast.ShowToastNotification (dict ["message"].ToString ());
			}
			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());

			}
		}
		else
		{
			OBTATIAHud.Instance.HudHide ();
		}
	}

	public void Action_MyRoom_Open(string roomid)
	{
		SoundManager.Instance.PlayTapSound ();
		Debug.Log ("OPen My Room " + roomid);
		StartCoroutine (MyRoomOpenProcess (roomid));
	}

	public void Action_MyRoom_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		MyTableListUI.SetActive (false);
	}

	/// <summary>
	/// Quietly refreshes the chips held in the open room and the room total, without an overlay. It
	/// runs after a counter update.
	/// </summary>
	IEnumerator quickTablesinf(string roomid)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("room", roomid);
		WWW www = new WWW ("http://203.0.113.10:3001/get_room_details", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) {

			Debug.Log ("My Table List " + www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) {
				Dictionary<string, object> roomData = (Dictionary<string, object>)dict ["roomData"];
				MyChipsintable = int.Parse (roomData ["myChips"].ToString ());
				txtMyAvliablechipsintable.text = MyChipsintable.ToString ();
				MyroomChipsUpdate (roomData ["roomChips"].ToString ());
			}
		}
	}
 
	/// <summary>
	/// Loads the player's own room and its tables. Stop buttons appear only from the fifth table
	/// on. Example: with 6 tables, rows 0–3 have no stop button and rows 4–5 each stop their own
	/// table.
	/// </summary>
	IEnumerator MyRoomOpenProcess(string roomid)
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("room", roomid);
		WWW www = new WWW ("http://203.0.113.10:3001/get_room_details", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) {

			Debug.Log ("My Table List " + www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) {
				// Saved only on success, so later counter, add-table and conversion calls target
				// the room that actually loaded.
				myOpenRoomID = roomid;
				MyTableListUI.SetActive (true);
				Dictionary<string, object> roomData = (Dictionary<string, object>)dict ["roomData"];
				txtmyroomname.text = roomData ["name"].ToString () + " (Boot".TranslateifAvailable() + " " + roomData ["boot"].ToString () +")";
				CurrentRoomBoot = int.Parse (roomData ["boot"].ToString ());
				MyChipsintable = int.Parse (roomData ["myChips"].ToString ());
				txtMyAvliablechipsintable.text = MyChipsintable.ConvertToIndian ();
				MyroomChipsUpdate (roomData ["roomChips"].ToString ());


				List<object> tables = (List<object>)roomData ["tables"];
				int counter = 0;

				userTablesList.Clear ();
				foreach (object table in tables) {
					Dictionary<string, object> tabledata = (Dictionary<string, object>)table;
					SetTableData (MyTableList [counter], tabledata, counter);
					MyTableList [counter].btnStop.gameObject.SetActive (false);
					counter++;
					if (counter > 4) {
						MyTableList [counter-1].btnStop.gameObject.SetActive (true);
						int tableIndex = counter - 1;
						MyTableList [counter-1].btnStop.GetComponent<Button> ().onClick.RemoveAllListeners ();
						MyTableList [counter-1].btnStop.GetComponent<Button> ().onClick.AddListener (() => {
							Action_Stop_Table (tableIndex);
						});
					}

				}

				for (int i = counter; i < MyTableList.Count; i++) {
					MyTableList [i].Parent.SetActive (false);
				}


				OBTATIAHud.Instance.HudHide ();
				// Closes the add-table dialog, since AddTableProcess ends by calling this refresh.
				AddTableUI.SetActive (false);
			} 
			else 
			{
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());

			}

		} else {
			OBTATIAHud.Instance.HudHideFailed ();
		}
	}

	//Add Table

	public void Action_Add_Table_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		inpMaxBuy.text = string.Empty;
		inpMinBuy.text = string.Empty;
		txtaddtableinfo.text = string.Empty;
		AddTableUI.SetActive (true);
		// Pre-fills the lowest allowed minimum buy-in. Example: boot 10 gives 1320.
		inpMinBuy.text = (CurrentRoomBoot * 132).ToString();
	}

	public void Action_Add_Table_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		AddTableUI.SetActive (false);
	}

	/// <summary>
	/// Checks the typed limits against the current boot before sending them. Example with boot 10:
	/// a minimum of 1000 is refused (below 1320), and a maximum of 120000 is refused (above
	/// 100000). An empty or non-numeric field makes int.Parse throw.
	/// </summary>
	public void Action_Add_Table()
	{
		SoundManager.Instance.PlayBackSound ();
				int minbuyin = int.Parse (inpMinBuy.text);
				int maxbuyin = int.Parse (inpMaxBuy.text);

				if (minbuyin < CurrentRoomBoot * 132) {
					txtaddtableinfo.text = "Min buy in can't be less than".TranslateifAvailable () + " " + (CurrentRoomBoot * 132).ToString ();
				} else if (maxbuyin > CurrentRoomBoot * 10000) {
					txtaddtableinfo.text = "Max buy in can't be more than".TranslateifAvailable () + " " + (CurrentRoomBoot*10000).ToString ();
				} else {
					StartCoroutine (AddTableProcess (minbuyin, maxbuyin));
				}
	}

	/// <summary>
	/// Adds a table to myOpenRoomID with the selected type and buy-in limits. On success the room
	/// reloads, and that reload hides the overlay and closes the dialog.
	/// </summary>
	IEnumerator AddTableProcess(int minbuy, int maxbuy)
	{
		yield return null;
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("room", myOpenRoomID);
	
		if (tglNormal.isOn) {
			form.AddField ("type", "normal");
		} else {
			form.AddField ("type", "variations");
		}

		form.AddField ("minBuy", minbuy.ToString ());
		form.AddField ("maxBuy", maxbuy.ToString ());

		WWW www = new WWW ("http://203.0.113.10:3001/add_table", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) {
			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) {
				txtaddtableinfo.text = dict ["message"].ToString ();
				StartCoroutine (MyRoomOpenProcess (myOpenRoomID));
			}
			else 
			{
				txtaddtableinfo.text = dict ["message"].ToString ();
				OBTATIAHud.Instance.HudHide ();
			}
		}
		else 
		{
			OBTATIAHud.Instance.HudHide ();
		}
	}

	//Counter UI


	public void Action_Counter_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		Action_Exchange_Open ();
	}

	public void Action_Counter_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		CountertUI.SetActive (false);
	}

	/// <summary>
	/// Dims the records tab and loads the exchange list, which opens the counter panel when it
	/// succeeds.
	/// </summary>
	public void Action_Exchange_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		var temp = BtnExchange.image.color;
		temp.a = 0.5f;
		BtnRecords.image.color = temp;

		temp.a = 1;
		BtnExchange.image.color = temp;
		StartCoroutine (ExchangeOpenProcess ());
	}

	public void Action_Records_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		var temp = BtnRecords.image.color;
		temp.a = 0.5f;
		BtnExchange.image.color = temp;

		temp.a = 1;
		BtnRecords.image.color = temp;
		StartCoroutine (RecordsOpenProcess ());
	}


	/// <summary>
	/// Loads the counter history for the open room into pooled rows and switches to the records
	/// tab. Timestamps are converted with the FromUnixTime extension.
	/// </summary>
	IEnumerator RecordsOpenProcess()
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("room", myOpenRoomID);
		WWW www = new WWW ("http://203.0.113.10:3001/get_counter_history", form);
		yield return www;
		Debug.Log (www.text);
		if (www.text != null && www.text != string.Empty && www.error == null) {
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;
			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) 
			{
				List<object> userlist = (List<object>)dict ["records"];
				Debug.Log ("records.Count :" + userlist.Count);

				if (userlist.Count > 0) {
					int i = 0;
					int istop = 0;
					if (userlist.Count < listofrecords.Count) 
					{
						istop = userlist.Count;
					}
					else 
					{
						istop = listofrecords.Count;
					}
					for (; i < istop; i++) {
						Dictionary<string, object> user = (Dictionary<string, object>)userlist [i];

						listofrecords [i].Parent.SetActive (true);
						listofrecords [i].txtno.text = (i + 1).ToString ();
						listofrecords [i].txtname.text = user ["name"].ToString ();
						listofrecords [i].txtchips.text =int.Parse (user ["chips"].ToString ()).ConvertToIndian ();
						listofrecords [i].txttransStatus.text = user ["type"].ToString ();
						listofrecords [i].txtdate.text =  user ["timestamp"].ToString ().FromUnixTime().ToString("dd/MM/yyyy hh:mm:ss");
					}
					if (i < userlist.Count) 
					{
						for (; i < userlist.Count; i++) {
								GameObject go = Instantiate (PrefabRecords);
								go.transform.SetParent (RecordstParent.transform);
								go.transform.localScale = Vector3.one;
								go.SetActive (true);

								GRecords record = go.GetComponent<GRecords> ();
								listofrecords.Add (record);
								Dictionary<string, object> user = (Dictionary<string, object>)userlist [i];

								listofrecords [i].txtno.text = (i + 1).ToString ();
								listofrecords [i].txtname.text = user ["name"].ToString ();
								listofrecords [i].txtchips.text =int.Parse (user ["chips"].ToString ()).ConvertToIndian ();
								listofrecords [i].txttransStatus.text = user ["type"].ToString ();
								listofrecords [i].txtdate.text =  user ["timestamp"].ToString ().FromUnixTime().ToString("dd/MM/yyyy hh:mm:ss");
						}
					}

					if (i < listofrecords.Count) 
					{
						for (; i < listofrecords.Count; i++) {
							listofrecords [i].Parent.SetActive (false);
						}
					}
				} else {
					for (int i = 0; i < listofrecords.Count; i++) {
						listofrecords [i].Parent.SetActive (false);
					}
				}
				RecordsUI.SetActive (true);
				ExchangeUI.SetActive (false);
				OBTATIAHud.Instance.HudHide ();
			} 
			else 
			{
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}

		} 
		else 
		{
			OBTATIAHud.Instance.HudHideFailed ();
		}
	}

	void SetChipRecords(GRecords records, Dictionary<string, object> member)
	{
	}

	/// <summary>
	/// Treats the input as milliseconds since the Unix epoch and returns UTC. Integer division
	/// drops the sub-second part. Example: 1700000000123 becomes 1700000000 seconds.
	/// </summary>
	public DateTime UnixTimestampToDateTime( long unixTime )
	{
		System.DateTime dtDateTime = new DateTime(1970,1,1,0,0,0,0,System.DateTimeKind.Utc);
		long longDateTime = unixTime/1000 * TimeSpan.TicksPerSecond;
		DateTime dt = new System.DateTime(dtDateTime.Ticks + longDateTime, System.DateTimeKind.Utc);
		return dt;
	}

	/// <summary>
	/// Loads the members of the open room with their chips into pooled exchange rows. Each row
	/// keeps the member id and its amount field is cleared. The room total is updated too.
	/// </summary>
	IEnumerator ExchangeOpenProcess()
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("room", myOpenRoomID);
		WWW www = new WWW ("http://203.0.113.10:3001/get_room_members_list", form);
		yield return www;
		Debug.Log (www.text);
		if (www.text != null && www.text != string.Empty && www.error == null) {
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;
			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1)
			{
				List<object> userlist = (List<object>)dict ["members"];
				Debug.Log ("members.Count :" + userlist.Count);

				MyroomChipsUpdate (dict ["roomChips"].ToString ());

				if (userlist.Count > 0) {
					int i = 0;
					int istop = 0;

					if (userlist.Count < listoftakegive.Count) 
					{
						istop = userlist.Count;
					}
					else 
					{
						istop = listoftakegive.Count;
					}

						for (; i < istop; i++) {
							Dictionary<string, object> user = (Dictionary<string, object>)userlist [i];

							listoftakegive [i].id = user ["id"].ToString ();

							listoftakegive [i].txtno.text = (i + 1).ToString ();
							listoftakegive [i].txtname.text = user ["name"].ToString ();
							listoftakegive [i].txtavailablechips.text = int.Parse (user ["chips"].ToString ()).ConvertToIndian ();
							listoftakegive [i].givetakechips.text = string.Empty;
							listoftakegive [i].Parent.SetActive (true);
						}
					if (i < userlist.Count) {
						for (; i < userlist.Count; i++) {
								GameObject go = Instantiate (PrefabExchange);
								go.transform.SetParent (ExchangeParent.transform);
								go.transform.localScale = Vector3.one;
								go.SetActive (true);

								GChipsOP chipsOP = go.GetComponent<GChipsOP> ();
								listoftakegive.Add (chipsOP);
								Dictionary<string, object> user = (Dictionary<string, object>)userlist [i];

								listoftakegive [i].id = user ["id"].ToString ();

								listoftakegive [i].txtno.text = (i + 1).ToString ();
								listoftakegive [i].txtname.text = user ["name"].ToString ();
								listoftakegive [i].txtavailablechips.text = int.Parse (user ["chips"].ToString ()).ConvertToIndian ();
								listoftakegive [i].givetakechips.text = string.Empty;
						}
					}


					if (i < listoftakegive.Count) {
						for (; i < listoftakegive.Count; i++) {
							listoftakegive [i].Parent.SetActive (false);
						}
					}
				} else {
					for (int i = 0; i < listoftakegive.Count; i++) {
						listoftakegive [i].Parent.SetActive (false);
					}
				}
				RecordsUI.SetActive (false);
				ExchangeUI.SetActive (true);
				CountertUI.SetActive (true);
				OBTATIAHud.Instance.HudHide ();
			} 
			else 
			{
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}

		} 
		else 
		{
			OBTATIAHud.Instance.HudHideFailed ();
		}

	}

	public void Action_Give_Take(string type)
	{
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine (GiveChipsProcess (type));
	}

	/// <summary>
	/// Collects every visible exchange row with a typed, non-negative amount and sends them as a
	/// JSON list of id and amount pairs, with the give or take type. Example: amounts "100", "" and
	/// "50" send two entries. A non-numeric amount makes int.Parse throw.
	/// </summary>
	IEnumerator GiveChipsProcess(string type)
	{
		List<Dictionary<string, object>> objs = new List<Dictionary<string, object>> ();

		for (int i = 0; i < listoftakegive.Count; i++) {
			if (listoftakegive[i].Parent.activeSelf && listoftakegive [i].givetakechips.text != null && listoftakegive [i].givetakechips.text != string.Empty) 
			{
				if (int.Parse (listoftakegive [i].givetakechips.text) >= 0) 
				{
					Dictionary<string, object> data = new Dictionary<string, object> ();
					data.Add ("id", listoftakegive [i].id);
					data.Add ("amount", listoftakegive [i].givetakechips.text);
					objs.Add (data);
				}
			}
		}

		string jsonString = Json.Serialize (objs);
		Debug.Log (jsonString);

		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("room", myOpenRoomID);
		form.AddField ("members", jsonString);
		form.AddField ("type", type);
		WWW www = new WWW ("http://203.0.113.10:3001/update_counter", form);
		yield return www;
		Debug.Log(www.text);
		if (www.text != null && www.text != string.Empty) 
		{
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) 
			{
				// On success the exchange list and the room chip figures are both reloaded.
				StartCoroutine (ExchangeOpenProcess ());
				txtExchangeinfo.text = dict["message"].ToString();
				StartCoroutine (quickTablesinf (myOpenRoomID));
			} 
			else 
			{
				txtExchangeinfo.text = dict["message"].ToString();
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}

		}
		else
		{
			OBTATIAHud.Instance.HudHide ();
		}
		yield return null;
	}


	//Other Activity
	public void Action_Convert_dia_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		txtConvertedInfo.text = string.Empty;
		inpDiamonds.text = string.Empty;
		inpChips.text = string.Empty;
		ConvertUI.SetActive (true);
	}

	public void Action_Convert_dia_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		ConvertUI.SetActive (false);
	}

	/// <summary>
	/// Previews the conversion at 10 chips per diamond. Example: 5 diamonds show 50.
	/// </summary>
	public void OnDiamondEnd(string s)
	{
		if (inpDiamonds.text != null && inpDiamonds.text != string.Empty) {
				inpChips.text = (10 * int.Parse (inpDiamonds.text)).ToString ();
		}
	}

	public void OnChipsEnd(string s)
	{
	}

	/// <summary>
	/// Accepts from 1 up to the cached diamond balance; an empty field does nothing.
	/// </summary>
	public void Action_Convert_Diamonds()
	{
		if (inpDiamonds.text != null && inpDiamonds.text != string.Empty) {
			int reqdiamond = int.Parse (inpDiamonds.text);
			if (reqdiamond <= GameConstant.DIAMOND && reqdiamond > 0) {
				StartCoroutine (Diamonds_ConverProcess (reqdiamond));
			} else {
				txtConvertedInfo.text = "Incorrect amount entered".TranslateifAvailable ();
			}
		}
	}

	/// <summary>
	/// Converts diamonds into chips for myOpenRoomID. The server returns the new diamond balance
	/// and the new room chip total, and both are shown.
	/// </summary>
	IEnumerator Diamonds_ConverProcess(int diamonds)
	{
		yield return null;
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("room_id", myOpenRoomID);
		form.AddField ("diamond", diamonds.ToString ());
		WWW www = new WWW ("http://203.0.113.10:3001/convert_diamonds_to_chips", form);
		yield return www;
		Debug.Log (www.text);
		if (www.text != null && www.text != string.Empty && www.error == null) 
		{
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;
			int status = int.Parse (dict ["status"].ToString ());
			if (status == 1)
			{
				GameConstant.DIAMOND = int.Parse (dict ["diamond"].ToString ());
				MyroomChipsUpdate (dict ["roomChips"].ToString ());
				SetMyDiamonds ();
				inpDiamonds.text = string.Empty;
				inpChips.text = string.Empty;
				txtConvertedInfo.text = dict ["message"].ToString ().TranslateifAvailable ();
			} 
			else
			{
				OBTATIAHud.Instance.HudHide ();
			}
			if (status == 4) 
			{
				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
		}
		OBTATIAHud.Instance.HudHide ();
	}



	/// <summary>
	/// KEY holds the key expiry time in milliseconds. The fill bars show the remaining days divided
	/// by 30. Example: 15 days left gives a fill of 0.5. An expired key empties the bars and shows
	/// the buy panel. An empty key shows "N/A" with the purchased panel. The perk counters are
	/// redrawn on every path.
	/// </summary>
	private void SetMyKey()
	{
		if (GameConstant.KEY != string.Empty && GameConstant.KEY != null) 
		{
			string date;
			DateTime d = UnixTimestampToDateTime(long.Parse (GameConstant.KEY));
			date = d.ToString("dd/MM/yyyy");

			txtmykey1.text = string.Empty;
			txtmykey2.text = string.Empty;
			txtmykey3.text = string.Empty;
			txtShopKeys.text = date;
			TimeSpan temp = UnixTimestampToDateTime (long.Parse (GameConstant.KEY)) - DateTime.Now;

			if (temp.TotalDays > 0) 
			{
				float left =(float)temp.TotalDays / 30.0f;

				for (int i = 0; i < keyFillImages.Count; i++) 
				{
					keyFillImages [i].fillAmount = left;
				}

				PurchasedKeyUI.SetActive (true);
				UnPurchasedKeyUI.SetActive (false);
			} 
			else 
			{
				for (int i = 0; i < keyFillImages.Count; i++) 
				{
					keyFillImages [i].fillAmount = 0;
				}
				PurchasedKeyUI.SetActive (false);
				UnPurchasedKeyUI.SetActive (true);
			}


		} 
		else 
		{
			txtmykey1.text = "N/A";
			txtmykey2.text = "N/A";
			txtmykey3.text = "N/A";
			txtShopKeys.text = "N/A";
			for (int i = 0; i < keyFillImages.Count; i++) 
			{
				keyFillImages [i].fillAmount = 0;
			}
			PurchasedKeyUI.SetActive (true);
			UnPurchasedKeyUI.SetActive (false);
		}


		txtEmojiLeft.text = GameConstant.EMOJIS.ToString();
		txtChangeDealerLeft.text = GameConstant.DEALER.ToString () + " " + "times" .TranslateifAvailable ();
		txtChangeDeckLeft.text = GameConstant.DECK.ToString () + " " + "times" .TranslateifAvailable ();
		txttipDelaer.text = GameConstant.TIPDEALER.ToString () + " " + "times".TranslateifAvailable ();
	}



	private void SetMySilver()
	{
		txtUserSilver.text = GameConstant.SILVER.ConvertToCurrency ();
		txtmySilver1.text = GameConstant.SILVER.ConvertToCurrency ();

	}

	private void SetMyDiamonds()
	{
		txtMyDiamonds.text = GameConstant.DIAMOND.ConvertToCurrency ();
		txtUserDiamond.text = GameConstant.DIAMOND.ConvertToCurrency ();
		txtcnvtdiamond.text = GameConstant.DIAMOND.ConvertToCurrency ();
		txtShopDiamonds.text = GameConstant.DIAMOND.ConvertToCurrency ();
		txtOtherRoomDiamonds.text = GameConstant.DIAMOND.ConvertToCurrency ();
		txtTransferDaimonds.text = GameConstant.DIAMOND.ConvertToCurrency ();
	}

	private void SetMyGold()
	{
		txtUserChips.text = GameConstant.CHIPS.ConvertToCurrency ();
		txtShopChips.text = GameConstant.CHIPS.ConvertToCurrency();
	}

	/// <summary>
	/// A negative group level is shown as 0 on every level label.
	/// </summary>
	private void SetMylevel()
	{
		for (int i = 0; i < txtlevels.Count; i++) {
			if (GameConstant.GROUPLEVEL >= 0) {
				txtlevels [i].text = "LEVEL".TranslateifAvailable () + ": " + GameConstant.GROUPLEVEL.ToString ();
			}
			else 
			{
				txtlevels [i].text = "LEVEL".TranslateifAvailable () + ": " + 0.ToString ();
			}
		}

	}

	/// <summary>
	/// Parses the server's room chip total and shows it on all three room-total labels; a
	/// non-numeric string makes int.Parse throw.
	/// </summary>
	private void MyroomChipsUpdate(string chips)
	{
		txtTotalChipsOfRoom.text = int.Parse(chips).ConvertToIndian ();
		txtTotalChipsOfRoom2.text = int.Parse(chips).ConvertToIndian ();
		txtroomCurrentChips.text = int.Parse(chips).ConvertToIndian();
	}

	//CHIPS REQUST

	public void Action_ChipReqRecOpen()
	{
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine (GetChipsRequestProcess ());
	}

	public void Action_ChipReqRecClose()
	{
		SoundManager.Instance.PlayBackSound ();
		ChipReqRecUI.SetActive (false);
	}



	/// <summary>
	/// Loads pending chip requests for myOpenRoomID into pooled rows. The panel opens even before
	/// the reply is checked.
	/// </summary>
	IEnumerator GetChipsRequestProcess()
	{
		yield return null;
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("room", myOpenRoomID);
		WWW www = new WWW ("http://203.0.113.10:3001/request_list", form);
		yield return www;
		ChipReqRecUI.SetActive (true);

		if (www.text != null && www.text != string.Empty) 
		{
			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) {
				List<object> requests = (List<object>)dict ["records"];

				int mincount = 0;
				if (requests.Count > 0) {
					if (requests.Count < ChipsReqsList.Count) {
						mincount = requests.Count;
					} else {
						mincount = ChipsReqsList.Count;
					}
					int counter = 0;
					for (; counter < mincount; counter++) {
						
						Dictionary<string, object> requestdata = (Dictionary<string, object>)requests [counter];
						SetChipReqData (ChipsReqsList [counter], requestdata);
					}
					if (counter < requests.Count) 
					{
						for (; counter < requests.Count; counter++) {
								GameObject go = Instantiate (ChipReqPrefab);
								go.transform.SetParent (ChipReqParent);
								go.transform.localScale = Vector3.one;
								go.SetActive (true);

								GChipsReq data = go.GetComponent<GChipsReq> ();
								ChipsReqsList.Add (data);
								Dictionary<string, object> requestdata = (Dictionary<string, object>)requests [counter];
								SetChipReqData (ChipsReqsList [counter], requestdata);
						}
					}
					if (counter < ChipsReqsList.Count) 
					{
						for (; counter < ChipsReqsList.Count; counter++) {
							ChipsReqsList [counter].Parent.SetActive (false);
						}
					}
				} else {
					for (int i = 0; i < ChipsReqsList.Count; i++) {
						ChipsReqsList [i].Parent.SetActive (false);
					}
				}

				OBTATIAHud.Instance.HudHide ();
			} 
			else 
			{
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
			OBTATIAHud.Instance.HudHide ();

		}
		else
		{
			OBTATIAHud.Instance.HudHide ();
		}

	}

	/// <summary>
	/// Fills one chip-request row, binding accept and reject to the request's id. Old listeners are
	/// cleared first so reused rows do not answer old requests.
	/// </summary>
	void SetChipReqData(GChipsReq ChipRequest, Dictionary<string, object> memberdata)
	{
		ChipRequest.Parent.gameObject.SetActive (true);
		ChipRequest.txtMemberName.text = memberdata ["name"].ToString ().ToUpper ();

		if (memberdata ["profile_pic"].ToString () != string.Empty && memberdata ["profile_pic"].ToString () != null) {
			StartCoroutine (LoadOtherImage (ChipRequest.MemberImage, memberdata ["profile_pic"].ToString ()));
		} 
		else 
		{
			int id = int.Parse (memberdata ["profile_icon"].ToString ());
			ChipRequest.MemberImage.texture = AvatarList [id];
		}

		ChipRequest.txtChips.text = int.Parse (memberdata ["amount"].ToString ()).ConvertToIndian ();

		ChipRequest.BtnAccept.onClick.RemoveAllListeners ();
		ChipRequest.BtnAccept.onClick.AddListener (() => {
			Action_Chip_Acc (memberdata ["id"].ToString ());
		});

		ChipRequest.BtnReject.onClick.RemoveAllListeners ();
		ChipRequest.BtnReject.onClick.AddListener (() => {
			Action_Chip_Rej (memberdata ["id"].ToString ());
		});
	}

	public void Action_Chip_Acc(string reqid)
	{
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine (ChipRequestResponseProcess (reqid, true));
	}

	public void Action_Chip_Rej(string reqid)
	{
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine (ChipRequestResponseProcess (reqid, false));
	}

	/// <summary>
	/// Sends the answer as "true" or "false" and reloads the request list whatever the status.
	/// </summary>
	IEnumerator ChipRequestResponseProcess(string req_id, bool state)
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("req_id", req_id);
		form.AddField ("response", state.ToString().ToLower());
		WWW www = new WWW ("http://203.0.113.10:3001/request_chip_response", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) {
			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) {
				OBTATIAHud.Instance.ShowHud ();
				StartCoroutine (GetChipsRequestProcess ());
			} 
			else 
			{
				StartCoroutine (GetChipsRequestProcess ());
				OBTATIAHud.Instance.ShowHud ();
			}

			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
		}
		OBTATIAHud.Instance.HudHide ();
	}

	//SEND CHIP REQUEST

	public void Action_Send_Chip_Req_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		ChipReqSendUI.SetActive (true);
		inpchipreq.text = string.Empty;
		txtChipReqinfo.text = string.Empty;
	}

	public void Action_Send_Chip_Req_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		ChipReqSendUI.SetActive (false);
	}

	/// <summary>
	/// Only a positive whole amount is sent. The request coroutine is started by name and reads the
	/// field again itself.
	/// </summary>
	public void Action_Send_Chip_Req()
	{
		SoundManager.Instance.PlayTapSound ();
		if (inpchipreq.text != null && inpchipreq.text != string.Empty) 
		{
			int reqchips = int.Parse (inpchipreq.text);
			if (reqchips > 0) {
				StartCoroutine ("ChipReSendProcess");
			} else {
				txtChipReqinfo.text = StringExtended.TranslateifAvailable ("Incorrect amount entered");
			}
		}
		else 
		{
			txtChipReqinfo.text = StringExtended.TranslateifAvailable ("Incorrect amount entered");
		}
	}

	/// <summary>
	/// Sends a chip request to SelectedRoomID, the room opened from another group, and clears the
	/// amount field after any reply.
	/// </summary>
	IEnumerator ChipReSendProcess()
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("room", SelectedRoomID);
		form.AddField ("amount", inpchipreq.text);
		WWW www = new WWW ("http://203.0.113.10:3001/request_chips", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) 
		{
			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) 
			{
				txtChipReqinfo.text = dict["message"].ToString().TranslateifAvailable ();
				inpchipreq.text = string.Empty;
				OBTATIAHud.Instance.HudHide ();
			} 
			else 
			{
				inpchipreq.text = string.Empty;
				txtChipReqinfo.text = dict["message"].ToString().TranslateifAvailable ();
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
		} 
		else
		{
			OBTATIAHud.Instance.HudHide ();
		}
		OBTATIAHud.Instance.HudHide ();

		yield return null;
	}

	// SHOP UI

	public void Action_Dia_Shop_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		DiamondShopUI.SetActive (true);
	}

	public void Action_Dia_Shop_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		DiamondShopUI.SetActive (false);
	}

	public void Action_Gold_Shop_Open()

	{
		SoundManager.Instance.PlayTapSound ();
		GoldShopUI.SetActive (true);
	}

	public void Action_Gold_Shop_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		GoldShopUI.SetActive (false);
	}

	public void Action_Key_Shop_Open()
	{
		SetMyKey ();

		SoundManager.Instance.PlayTapSound ();
		KeyShopUI.SetActive (true);
	}

	/// <summary>
	/// Shows the buy panel directly without reading the key state through SetMyKey.
	/// </summary>
	public void Action_Key_Shop_Open2()
	{		
		PurchasedKeyUI.SetActive (false);
		UnPurchasedKeyUI.SetActive (true);
		KeyShopUI.SetActive (true);
	}

	public void Action_Key_Shop_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		KeyShopUI.SetActive (false);
	}

	//buy UI



	public void Action_Buy_diamond(int id)
	{
		SoundManager.Instance.PlayTapSound ();
		// The id indexes InappPrdoducts; the store reply arrives in OnPurchasesComplete.
		InAppManager.Instance.Purchase (InAppManager.Instance.InappPrdoducts [id]);
	}

	/// <summary>
	/// The id is the diamond price. The chip amounts follow: 20 → 200000, 50 → 1000000, 100 →
	/// 5000000, 200 → 20000000, 500 → 10000000, and any other price gives 20 chips. The price is
	/// checked against the cached diamonds before the request.
	/// </summary>
	public void Action_Buy_Gold(int id)
	{
		SoundManager.Instance.PlayTapSound ();

		if (id <= GameConstant.DIAMOND) 
		{
			int chips = 20;
			if (id == 20) 
			{
				chips = 200000;
			} 
			if (id == 50) 
			{
				chips = 1000000;
			} 
			if (id == 100) 
			{
				chips = 5000000;
			}
			if (id == 200) 
			{
				chips = 20000000;
			} 
			if (id == 500) 
			{
				chips = 10000000;
			} 
			StartCoroutine (BuyGoldProcress (id, chips));
		}
		else 
		{
			Debug.Log ("You don't have enough diamonds please purchase");
			AndroidToast.ShowToastNotification ("You don't have enough diamonds please purchase");
		}


	}

	public void Action_Buy_Key(int id)
	{
		SoundManager.Instance.PlayTapSound ();
		// A key needs at least 50 cached diamonds. The id is sent as the diamond field and the key
		// count is always 1.
		if (GameConstant.DIAMOND >= 50) 
		{
			StartCoroutine (BuyKeyProcress (id, 1));
		}
		else 
		{
			Debug.Log ("You don't have enough diamonds please purchase");
			AndroidToast.ShowToastNotification ("You don't have enough diamonds please purchase");
		}
	}


	/// <summary>
	/// Turns the purchase id into a diamond count and sends both with the store transaction id. The
	/// "amount" field carries the id itself. An id that is not in the list sends 0 diamonds. On
	/// success the diamond balance comes from the server.
	/// </summary>
	IEnumerator BuyDiamondProcress(int id, string trans_i = "")
	{
		
		OBTATIAHud.Instance.ShowHud ();

		WWWForm form = new WWWForm ();

		int diamond = 0;
		if (id == 0) 
		{
			diamond = 50;
		} 
		else if (id == 1)
		{
			diamond = 70;
		}
		else if (id == 2) 
		{
			diamond = 350;
		}
		else if (id == 3) 
		{
			diamond = 1475;
		}
		else if (id == 5) 
		{
			diamond = 3675;
		}
		else if (id == 6) 
		{
			diamond = 7500;
		}
		else if (id == 7) 
		{
			diamond = 15000;
		}

		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("diamond", diamond . ToString ());
		form.AddField ("amount", id.ToString ());
		form.AddField ("trans_id", trans_i);
		WWW www = new WWW ("http://203.0.113.10:3001/buy_diamonds", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) 
		{
			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) 
			{
				txtaddtableinfo.text = dict["message"].ToString().TranslateifAvailable ();
				GameConstant.DIAMOND = int.Parse (dict ["diamond"].ToString ());
				SetMyDiamonds ();
				OBTATIAHud.Instance.HudHide ();
				AndroidToast.ShowToastNotification ("Diamond purchased successfully");
			} 
			else
			{
				txtaddtableinfo.text = dict["message"].ToString().TranslateifAvailable ();
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{
				
				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
		} 
		else
		{
			OBTATIAHud.Instance.HudHide ();
		}
		OBTATIAHud.Instance.HudHide ();
	}


	/// <summary>
	/// Sends a diamond price and a chip amount. On success both balances are taken from the server
	/// reply and redrawn.
	/// </summary>
	IEnumerator BuyGoldProcress(int diamond, int Chips)
	{

		OBTATIAHud.Instance.ShowHud ();

		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("chips", Chips . ToString ());
		form.AddField ("diamond", diamond.ToString ());

		WWW www = new WWW ("http://203.0.113.10:3001/buy_chips", form);
		yield return www;
		if (www.text != null && www.text != string.Empty) 
		{
			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1) 
			{
				txtaddtableinfo.text = dict["message"].ToString();
				GameConstant.DIAMOND = int.Parse (dict ["diamond"].ToString ());
				GameConstant.CHIPS = int.Parse (dict ["chips"].ToString ());
				txtUserChips.text = GameConstant.CHIPS.ConvertToCurrency ();
				SetMyDiamonds ();
				SetMyGold ();
				OBTATIAHud.Instance.HudHide ();
				AndroidToast.ShowToastNotification ("Gold purchased successfully");
			} 
			else
			{
				txtaddtableinfo.text = dict["message"].ToString();
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{
				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
		}
		else 
		{
			OBTATIAHud.Instance.HudHide ();
		}
		OBTATIAHud.Instance.HudHide ();
	}

	/// <summary>
	/// Buys a key. On success the key expiry, the diamonds and the four perk counters all come from
	/// the server reply, and the key view is redrawn.
	/// </summary>
	IEnumerator BuyKeyProcress(int diamond, int key)
	{

		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("key", key.ToString());
		form.AddField ("diamond", diamond.ToString());
		WWW www = new WWW ("http://203.0.113.10:3001/buy_key", form);
		yield return www;
		if (www.text != null && www.text != string.Empty && www.error == null)
		{
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if(status == 1)
			{
				GameConstant.DIAMOND = int.Parse (dict ["diamond"].ToString ());
				GameConstant.KEY = dict ["key"].ToString ();
				GameConstant.EMOJIS = int.Parse (dict ["emojis"].ToString ());
				GameConstant.DEALER = int.Parse (dict ["dealers"].ToString ());
				GameConstant.DECK = int.Parse (dict ["decks"].ToString ());
				GameConstant.TIPDEALER = int.Parse (dict ["tips"].ToString ());
				SetMyKey ();
				SetMyDiamonds ();
				OBTATIAHud.Instance.HudHide ();
				AndroidToast.ShowToastNotification ("Key purchased successfully");
			}
			else
			{
				OBTATIAHud.Instance.HudHide ();
				Debug.Log ("fail");
			}


			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
		} 
		else 
		{
			OBTATIAHud.Instance.HudHide ();
		}
		OBTATIAHud.Instance.HudHide ();
	}


	public void Action_GroupUpOpen()
	{
		LevelUpgradUI.SetActive (true);
		txtLevelcnfInfo1.text = string.Empty;
		txtLevelcnfInfo2.text = string.Empty;
		txtLevelinfoStatus.text = string.Empty;

		SoundManager.Instance.PlayTapSound ();
	}

	public void Action_GroupUpClose()
	{
		LevelUpgradUI.SetActive (false);
		SoundManager.Instance.PlayBackSound ();
	}

	/// <summary>
	/// Refuses a lower level before anything else. Affordability is checked before the same-level
	/// case, so staying on the current level without enough diamonds shows the not-enough message.
	/// Example: at level 2, id 1 shows the downgrade message, and id 2 with enough diamonds shows
	/// "already at that level".
	/// </summary>
	public void Action_LevelUpgrade(int id)
	{
		SoundManager.Instance.PlayTapSound ();

		if (GameConstant.GROUPLEVEL > id) {
			txtLevelinfoStatus.text = "You can't downgrade level".TranslateifAvailable ();
			return;
		}

		if (GameConstant.DIAMOND >= grouplevelList [id].Diamonds) {
			if (GameConstant.GROUPLEVEL == id) {
				txtLevelinfoStatus.text = "Your group is already at that level".TranslateifAvailable ();
			} else {
				levelupgradeid = id;
				txtLevelcnfInfo1.text = "You will now be able to add".TranslateifAvailable () + " " + grouplevelList [id].Member.ToString () + " "  + "members in your group.".TranslateifAvailable ();
				txtLevelcnfInfo2.text = grouplevelList [id].Diamonds.ToString () + " " + "Diamonds will be automatically deducted after every 30 days." .TranslateifAvailable ();
				LevelUpgradeCnfUI.SetActive (true);
			}
		} else {
			txtLevelinfoStatus.text = "You don't have enough diamonds".TranslateifAvailable ();
		}
	}

	public void Action_LevelU_Yes()
	{
		SoundManager.Instance.PlayTapSound ();
		StartCoroutine ("LevelUpgradeProcess");
		LevelUpgradeCnfUI.SetActive (false);
	}

	public void Action_LevelU_No()
	{
		SoundManager.Instance.PlayTapSound ();
		LevelUpgradeCnfUI.SetActive (false);
	}

	/// <summary>
	/// Sends the chosen level. On success the level's diamond cost is subtracted locally and the
	/// new level is cached; the server message is shown for every status.
	/// </summary>
	IEnumerator LevelUpgradeProcess()
	{
		OBTATIAHud.Instance.ShowHud ();

		WWWForm form = new WWWForm ();

		form.AddField ("token", GameConstant.AUTH_KEY);
		form.AddField ("groupCode", GameConstant.GROUPID.ToString());
		form.AddField ("level", levelupgradeid.ToString ());
		WWW www = new WWW ("http://203.0.113.10:3001/upgrade_level", form);


		yield return www;
		if (www.text != null && www.text != string.Empty) {

			Debug.Log (www.text);
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;

			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1)
			{
				GameConstant.DIAMOND -= grouplevelList [levelupgradeid].Diamonds;
				GameConstant.GROUPLEVEL = levelupgradeid;
				SetMylevel ();
				SetMyDiamonds ();
				OBTATIAHud.Instance.HudHide ();
			}
			else
			{
				OBTATIAHud.Instance.HudHide ();
			}
			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}
			txtLevelinfoStatus.text =  dict ["message"].ToString ();
		}
		else {
			OBTATIAHud.Instance.HudHide ();
		}
		OBTATIAHud.Instance.HudHide ();
	}

	//SILVER GEN UI

	public void Action_SilverGenUI_Open()
	{
		SoundManager.Instance.PlayTapSound ();
		SilverGenUI.SetActive (true);
		StartCoroutine ("GetSilverGenProcess");
	}

	public void Action_SilverGenUI_Close()
	{
		SoundManager.Instance.PlayBackSound ();
		SilverGenUI.SetActive (false);
	}

	/// <summary>
	/// Loads the player's silver history into pooled rows, with the same reuse, grow and hide
	/// pattern as the other lists.
	/// </summary>
	IEnumerator GetSilverGenProcess()
	{
		OBTATIAHud.Instance.ShowHud ();
		WWWForm form = new WWWForm ();
		form.AddField ("token", GameConstant.AUTH_KEY);
		WWW www = new WWW ("http://203.0.113.10:3001/get_silver_history", form);
		yield return www;
		Debug.Log (www.text);
		if (www.text != null && www.text != string.Empty && www.error == null) {
			var dict = Json.Deserialize (www.text) as Dictionary<string, object>;
			int status = int.Parse (dict ["status"].ToString ());

			if (status == 1)
			{
				List<object> userlist = (List<object>)dict ["silver_records"];
				Debug.Log ("silver_records .Count :" + userlist.Count);

				if (userlist.Count > 0) {
					int i = 0;
					int istop = 0;
					if (userlist.Count < SilverList.Count) 
					{
						istop = userlist.Count;
					}
					else 
					{
						istop = SilverList.Count;
					}
					for (; i < istop; i++) {
						Dictionary<string, object> user = (Dictionary<string, object>)userlist [i];

						SilverList [i].Parent.SetActive (true);
						SilverList [i].txtSilver.text = user ["silver"].ToString ();
						SilverList [i].txtdate.text = user ["date"].ToString ();
						SilverList [i].txtsrno.text = (i + 1).ToString ();
					}
					if (i < userlist.Count) 
					{
						for (; i < userlist.Count; i++) {
								GameObject go = Instantiate (SilverGenPrefab);
								go.transform.SetParent (SilverGenListParent);
								go.transform.localScale = Vector3.one;
								go.SetActive (true);

								GSilver silver = go.GetComponent<GSilver> ();
								SilverList.Add (silver);
								Dictionary<string, object> user = (Dictionary<string, object>)userlist [i];

								SilverList [i].Parent.SetActive (true);
								SilverList [i].txtSilver.text = user ["silver"].ToString ();
								SilverList [i].txtdate.text = user ["date"].ToString ();
								SilverList [i].txtsrno.text = (i + 1).ToString ();
						}
					}


					if (i < SilverList.Count) 
					{
						for (; i < SilverList.Count; i++) {
							SilverList [i].Parent.SetActive (false);
						}
					}
				} else {
					for (int i = 0; i < SilverList.Count; i++) {
						SilverList [i].Parent.SetActive (false);
					}
				}
				SilverGenUI.SetActive (true);
				OBTATIAHud.Instance.HudHide ();
			} 
			else 
			{
				OBTATIAHud.Instance.HudHide ();
			}

			if (status == 4) 
			{

				SettingsManager.Instance.Action_ShowDeactivated (dict ["message"].ToString ());
			}

		} 
		else 
		{
			OBTATIAHud.Instance.HudHideFailed ();
		}
	}

}
