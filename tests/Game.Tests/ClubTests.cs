/*
 * Drives the club screens end to end. Each test registers canned server answers with Reply and
 * signs in through Lobby. It then calls the screen's public actions the way buttons would and
 * checks the request line the client wrote, plus the UI fields and GameConstant values the answer
 * left behind. Request lines have the form "request: METHOD /path key=value ...", and Count and
 * Sent depend on that layout. Sent both waits for a request and lets its reply be handled, so
 * asserts after it see the state after the reply. The rules section reuses StartJob to trigger
 * several different requests against one canned status.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Clubs ("groups") in the lobby (scene 2, LevelScreen) and the chip counter at the table (scene 3, InGameExchange):
    // the member side, the manager side, then the rules they rest on. The signed-in user (token tok5) owns group 123456
    // and is a member of group 222222.
    public class ClubTests : Harness
    {
        /// <summary>
        /// The users/me answer that Lobby feeds in. Its groupid, grouplevel, groupname and diamond
        /// values are the baseline the tests compare against: 123456, 1, "Aces" and 500. For
        /// example, 500 diamonds minus a transfer of 40 gives the asserted 460.
        /// </summary>
        const string Me = "{\"status\":1,\"data\":{\"chips\":50000,\"diamond\":500,\"key\":\"\",\"silver\":1200,\"groupicon\":1," +
            "\"groupid\":123456,\"grouplevel\":1,\"groupname\":\"Aces\",\"profile_pic\":\"\",\"best_hand\":[1,2,3]," +
            "\"best_hand_type\":\"Trail\",\"country\":\"India\",\"_id\":\"u1\",\"numeric_id\":1001,\"language\":\"english\"}}";
        /// <summary>
        /// Room r2's noOfPlayers of -1 is what the joined-group test expects to read as "Players
        /// 0". On the manager page, silverTotal 125000 is expected as "1,25,000", and membersCount
        /// with maxMembers gives "MEMBERS :12/50".
        /// </summary>
        const string Detail = "{\"status\":1,\"data\":{\"name\":\"Kings\",\"rooms\":[{\"boot\":50,\"noOfPlayers\":3,\"id\":\"r1\"}," +
            "{\"boot\":500,\"noOfPlayers\":-1,\"id\":\"r2\"}],\"membersCount\":12,\"maxMembers\":50,\"silverTotal\":125000,\"silverToday\":4200}}";
        /// <summary>
        /// Two active members, one with positive and one with negative winnings, so the sign the
        /// list shows ("+5000", "-1500") can be checked. There is also one join request, whose name
        /// the new-member list shows upper-cased.
        /// </summary>
        const string Members = "{\"status\":1,\"groupData\":{\"activeMembers\":[{\"id\":\"u1\",\"name\":\"Me\",\"numeric_id\":1001,\"winnings\":5000," +
            "\"profile_pic\":\"\",\"profile_icon\":1},{\"id\":\"u2\",\"name\":\"Ravi\",\"numeric_id\":1002,\"winnings\":-1500,\"profile_pic\":\"\"," +
            "\"profile_icon\":2}],\"requestMembers\":[{\"id\":\"u3\",\"name\":\"Asha\",\"profile_pic\":\"\",\"profile_icon\":3}]}}";
        /// <summary>
        /// Two room members, Asha with 0 chips. The tests expect roomChips 900000 as "900000" at
        /// the table but with grouping in the lobby.
        /// </summary>
        const string RoomMembers = "{\"status\":1,\"members\":[{\"id\":\"u2\",\"name\":\"Ravi\",\"chips\":20000},{\"id\":\"u3\",\"name\":\"Asha\",\"chips\":0}],\"roomChips\":900000}";
        /// <summary>
        /// One give record, which both counter tests read back as name, chips and type.
        /// </summary>
        const string CounterHistory = "{\"status\":1,\"records\":[{\"name\":\"Ravi\",\"chips\":5000,\"type\":\"give\",\"timestamp\":1700000000000}]}";

        // Room r1 (boot 50) with tables t1..tN; table i has players[i] players, min buy-in 6600.
        static string Room(params int[] players)
        {
            // Index i is zero-based, so table names run t1, t2, ... and the entry at index 4
            // becomes t5, the id the stop test expects in delete_table. Example: Room(2, 5) gives
            // t1 playing 2 and t2 playing 5, and the join test treats t2 as full.
            string tables = string.Join(",", players.Select((p, i) =>
                "{\"type\":\"normal\",\"playing\":" + p + ",\"room\":\"t" + (i + 1) + "\",\"minBuy\":6600,\"maxBuy\":10000}"));
            // The tests expect myChips 20000 as the user's chips in the room
            // (LevelScreen.MyChipsintable after a room opens) and roomChips 900000 as the
            // manager's room total.
            return "{\"status\":1,\"roomData\":{\"name\":\"Room 1\",\"boot\":50,\"group\":\"Kings\",\"myChips\":20000,\"roomChips\":900000,\"tables\":[" + tables + "]}}";
        }

        static string Ok(string message)
        {
            // The message is pasted in without escaping, so a caller must not pass quotes or
            // backslashes.
            return "{\"status\":1,\"message\":\"" + message + "\"}";
        }

        /// <summary>
        /// Set by Lobby. Every test that touches ls calls Lobby first.
        /// </summary>
        LevelScreen ls;

        // Scene 0 for the app-wide objects, then the lobby, signed in, after users/me has answered.
        LevelScreen Lobby()
        {
            // Registered before scene 0 loads so the users/me request made while signing in finds
            // its answer.
            Reply("users/me", Me);
            // The token every asserted request line carries as token=tok5.
            PlayerPrefs.SetString("auth_key", "tok5");
            LoadScene(0);
            Run(0.1f);
            LoadScene(2);
            // GROUPID reaching 123456 shows the users/me answer was applied. The wait is capped at
            // 5 seconds of run time, and the test fails if it runs out.
            Assert.True(RunUntil(() => GameConstant.GROUPID == 123456, 5f));
            // Extra time for the lobby to finish setting up before the test acts.
            Run(0.2f);
            ls = Find<LevelScreen>();
            return ls;
        }

        int Count(string path)
        {
            // Splitting "request: POST /join_group ..." on spaces puts the path with its leading
            // slash at index 2, which is why callers pass "/join_group" and not "join_group".
            return Requests.Count(l => l.Split(' ')[2] == path);
        }

        // Waits until the n-th request to path has come and the reply has been handled; returns the request line.
        string Sent(string path, int n = 1)
        {
            // Counting includes earlier requests, so a test that hits the same path again passes n
            // to wait for the newer one. The 0.2 s run afterwards lets that reply be handled
            // before the caller asserts.
            Assert.True(RunUntil(() => Count(path) >= n, 5f), "no request to " + path);
            Run(0.2f);
            return RequestTo(path);
        }

        static void Tap(GameObject parent)
        {
            // Invokes the Button's click listeners directly, so a GameObject without a Button
            // throws here.
            parent.GetComponent<Button>().onClick.Invoke();
        }

        // ---- member side ----

        [Fact]
        public void JoinGroupSendsTheCodeAndShowsTheReply()
        {
            // Registered before anything is sent, so the answer is ready whenever the request goes
            // out.
            Reply("join_group", Ok("Request sent"));
            Lobby();
            ls.Action_JoinUI_Open();
            // With the id field still empty the send is refused on the client: after 0.3 s no
            // join_group request exists.
            ls.Action_Send_Req();
            Run(0.3f);
            Assert.Equal(0, Count("/join_group"));

            ls.inpGroupId.text = "222222";
            ls.Action_Send_Req();
            // The typed id is sent as the code field.
            Assert.Equal("request: POST /join_group token=tok5 code=222222", Sent("/join_group"));
            Assert.Equal("Request sent", ls.txtjoinreqinfo.text);
        }

        [Fact]
        public void CreateGroupSavesAndShowsTheNewGroup()
        {
            // An empty answer must leave the user's group as it was (123456), hide the HUD and
            // raise no exception.
            Reply("create_group", "");
            Lobby();
            ls.Action_Create_Group();
            Sent("/create_group");
            Assert.False(OBTATIAHud.Instance.Hud.activeSelf);
            Assert.Equal(123456, GameConstant.GROUPID);
            Assert.Empty(Exceptions);

            // A second, successful answer. GroupCreated is hidden first so the assert below proves
            // the answer turned it back on.
            Reply("create_group", "{\"status\":1,\"name\":\"Club 77\",\"code\":777777}");
            ls.GroupCreated.SetActive(false);
            ls.Action_Create_Group();
            Assert.Equal("request: POST /create_group token=tok5", Sent("/create_group", 2));
            Assert.Equal(777777, GameConstant.GROUPID);
            Assert.Equal("Club 77", GameConstant.GROUPNAME);
            // The reply carries no level, and GROUPLEVEL is expected to become 0.
            Assert.Equal(0, GameConstant.GROUPLEVEL);
            Assert.True(ls.GroupCreated.activeSelf);
            Assert.False(ls.GroupNotCreated.activeSelf);
            Assert.Equal("ID: 777777", ls.txtMyGroupId.text);
            Assert.Equal("Club 77", ls.txtMyGroupName.text);
        }

        [Fact]
        public void JoinedGroupsListOthersAndATapOpensTheGroupAndARoom()
        {
            // The list includes the user's own group 123456 as well as Kings, so the screen has
            // something to filter out.
            Reply("my_groups", "{\"status\":1,\"data\":[{\"icon\":2,\"code\":\"222222\",\"name\":\"Kings\",\"level\":1}," +
                "{\"icon\":1,\"code\":\"123456\",\"name\":\"Aces\",\"level\":1}]}");
            Reply("get_group_detail", Detail);
            Reply("get_room_details", Room(2, 5));
            Lobby();
            // Opening the joined list sends my_groups; rows fill from index 0.
            ls.Action_MyJoinedGroup_Open();
            Sent("/my_groups");
            Assert.Equal("Kings", ls.groupUIs[0].GroupName.text);
            Assert.Equal("ID: 222222", ls.groupUIs[0].GroupID.text);
            Assert.Equal("LEVEL: 1", ls.groupUIs[0].GroupLevel.text);
            Assert.False(ls.groupUIs[1].Parent.activeSelf);   // the user's own group is hidden
            Assert.False(ls.groupUIs[2].Parent.activeSelf);

            // Tapping the row sends its code and stores it as SelectedGroupID.
            Tap(ls.groupUIs[0].Parent);
            Assert.Equal("request: POST /get_group_detail token=tok5 group_code=222222", Sent("/get_group_detail"));
            Assert.Equal("222222", LevelScreen.SelectedGroupID);
            Assert.Equal("Kings", ls.txtGroupName.text);
            Assert.Equal("Boot 50", ls.grouproomlist[0].txtboot.text);
            // Room r2 reports -1 players and is expected to show as 0.
            Assert.Equal("Players 0", ls.grouproomlist[1].txtroomno.text);
            Assert.False(ls.grouproomlist[2].Parent.gameObject.activeSelf);

            // Taps r2, then r1. Sent with n = 2 waits for both requests, and the line checked is
            // r1's.
            ls.grouproomlist[1].Parent.onClick.Invoke();
            ls.grouproomlist[0].Parent.onClick.Invoke();
            Assert.Equal("request: POST /get_room_details token=tok5 room=r1", Sent("/get_room_details", 2));
            Assert.Equal("r1", LevelScreen.SelectedRoomID);
            Assert.Equal(0, LevelScreen.ChipsImageID);
            // After the r1 tap, ChipsImageID is 0 and MyChipsintable holds Room's myChips of
            // 20000.
            Assert.Equal(20000, LevelScreen.MyChipsintable);
            Assert.Equal("Room 1 (Boot 50)", ls.txtRoomNo.text);
            // Table t1's 2 players are shown over 5, and its type is upper-cased.
            Assert.Equal("2/5", ls.othertablelist[0].txtplayers.text);
            Assert.Equal("NORMAL", ls.othertablelist[0].txttype.text);
            Assert.False(ls.othertablelist[2].Parent.activeSelf);
        }

        [Fact]
        public void DataPageOpensTheGroupInTheWebViewAndClosesOnCancel()
        {
            // Each data row carries an id (g222), and the id, not the code, is what get_data_group
            // sends as group.
            Reply("my_groups_data", "{\"status\":1,\"data\":[{\"icon\":2,\"code\":\"222222\",\"name\":\"Kings\",\"level\":1,\"id\":\"g222\"}]}");
            Reply("get_data_group", "<html>data</html>");
            Lobby();
            ls.Action_Open_Data1();
            Sent("/my_groups_data");
            Assert.Equal("Kings", ls.DataList[0].GroupName.text);
            Assert.False(ls.DataList[1].Parent.activeSelf);

            Tap(ls.DataList[0].Parent);
            Assert.Equal("request: GET /get_data_group token=tok5 group=g222", Sent("/get_data_group"));
            // Printed is asserted for the web view's show line. The page message "cancel" must
            // then produce the hide line.
            Assert.True(Printed("webview: show"));
            UniWebView.ReceivePageMessage("cancel");
            Assert.True(Printed("webview: hide"));
        }

        [Fact]
        public void LeaveGroupSendsTheCodeAndReloadsTheJoinedList()
        {
            Reply("get_group_detail", Detail);
            Reply("leave_group", Ok("You left the group"));
            Reply("my_groups", "{\"status\":1,\"data\":[]}");
            Lobby();
            // Loading the detail first sets the selected group (222222) that leave_group sends as
            // groupCode.
            ls.Action_GetJoinedGroupDetails("222222");
            Sent("/get_group_detail");
            ls.Action_GroupQuitOpen();
            // Argument 0 only closes the dialog, and nothing is sent. Argument 1 confirms.
            ls.Action_GroupQuitClose(0);
            Assert.False(ls.GroupQuitUI.activeSelf);
            Assert.Equal(0, Count("/leave_group"));

            ls.Action_GroupQuitClose(1);
            Assert.Equal("request: POST /leave_group token=tok5 groupCode=222222", Sent("/leave_group"));
            // After leaving, the joined list reloads. Its empty data hides row 0 and the group
            // page closes.
            Sent("/my_groups");
            Assert.False(ls.OtherGroupUI.activeSelf);
            Assert.False(ls.groupUIs[0].Parent.activeSelf);
        }

        // The buy-in the slider writes carries Indian grouping ("15,000"); the table then opens with it.
        [Fact]
        public void JoinGroupTableWithABuyInLoadsTheTable()
        {
            // Table t1 has 2 players and t2 has 5, which counts as full.
            Reply("get_room_details", Room(2, 5));
            Lobby();
            ls.Action_Other_Room_Open("r1");
            Sent("/get_room_details");

            ls.Action_JoinPredefineTableOpen(1);   // full
            Assert.Equal("Table is full you can't join", ls.txtminmaxbuyinfo.text);

            // Opening t1 sets PrivateTableID and fills the buy-in with the table's minBuy of 6600.
            ls.Action_JoinPredefineTableOpen(0);
            Assert.Equal("t1", LevelScreen.PrivateTableID);
            Assert.Equal("6600", ls.inpjoinbootamount.text);
            // 5000 is below 6600 and is refused with the range message. 25000 exceeds the 20000
            // chips the user holds in the room and gets the chips message.
            ls.inpjoinbootamount.text = "5000";
            ls.JoinTable();
            Assert.StartsWith("Buy in amount must be between 6600", ls.txtjointableinfo.text);
            ls.inpjoinbootamount.text = "25000";
            ls.JoinTable();
            Assert.Equal("you don't have enough chips to join table", ls.txtjointableinfo.text);

            // The handler writes the value back with Indian grouping, so JoinTable must read
            // "15,000" as 15000.
            ls.buyinSlider.value = 15000;
            ls.OnBuyinSliderChange(15000);
            Assert.Equal("15,000", ls.inpjoinbootamount.text);
            ls.JoinTable();
            Run(0.2f);
            Assert.Empty(Exceptions);
            Assert.Equal("Table", ActiveScene);
            Assert.Equal(15000, LevelScreen.userBuyin);
            // 20000 in the room minus a buy-in of 15000 leaves 5000.
            Assert.Equal(5000, LevelScreen.MyChipsintable);
        }

        [Fact]
        public void AskForChipsSendsRoomAndAmount()
        {
            Reply("get_room_details", Room(2));
            Reply("request_chips", Ok("Chips requested"));
            Lobby();
            ls.Action_Other_Room_Open("r1");
            Sent("/get_room_details");
            ls.Action_Send_Chip_Req_Open();
            // "0" is refused on the client with no request.
            ls.inpchipreq.text = "0";
            ls.Action_Send_Chip_Req();
            Assert.Equal("Incorrect amount entered", ls.txtChipReqinfo.text);

            ls.inpchipreq.text = "5000";
            ls.Action_Send_Chip_Req();
            Assert.Equal("request: POST /request_chips token=tok5 room=r1 amount=5000", Sent("/request_chips"));
            Assert.Equal("Chips requested", ls.txtChipReqinfo.text);
            // The input is cleared once the server confirms.
            Assert.Equal("", ls.inpchipreq.text);
        }

        [Fact]
        public void TransferDiamondsToTheManagerAfterConfirming()
        {
            Reply("transfer_to_admin", Ok("Diamonds transferred"));
            Lobby();
            // Set directly with no group detail loaded; the transfer sends it as group_code.
            LevelScreen.SelectedGroupID = "222222";
            ls.Action_TransfAdminUI_Open();
            ls.inpTransDiamonds.text = "600";
            // 600 exceeds the 500 diamonds from Me.
            ls.Action_TransferDiamond();
            Assert.Equal("you don't have enough diamonds to transfer", ls.txtTransferDiamonds.text);

            ls.inpTransDiamonds.text = "40";
            // Hidden first so the assert shows that the valid amount opened the confirmation;
            // nothing is sent until yes.
            ls.TransAdminConfUI.SetActive(false);
            ls.Action_TransferDiamond();
            Assert.True(ls.TransAdminConfUI.activeSelf);
            Assert.Equal("are you sure you want to transfer 40 diamonds to manager", ls.txtTransfCnf.text);
            Assert.Equal(0, Count("/transfer_to_admin"));
            ls.Action_TrnsCnfYes();
            Assert.Equal("request: POST /transfer_to_admin token=tok5 group_code=222222 diamond=40", Sent("/transfer_to_admin"));
            // 500 diamonds minus 40 leaves 460.
            Assert.Equal(460, GameConstant.DIAMOND);
            Assert.Equal("Diamonds transferred", ls.txtTransferDiamonds.text);
        }

        // Id 0 is the own group's history, any other the selected group's; timestamps are ms, shown in UTC.
        [Fact]
        public void DiamondHistoryFillsRowsForOwnOrSelectedGroup()
        {
            Reply("get_diamond_history", "{\"status\":1,\"diamond_records\":[{\"name\":\"Ravi\",\"diamond\":50,\"timestamp\":1700000000000}]}");
            Lobby();
            LevelScreen.SelectedGroupID = "222222";
            ls.Action_DaimondRecords_Open(1);
            // Sent with n = 2 below picks out the second request. The rows asserted after it come
            // from the own group's answer.
            Assert.Equal("request: POST /get_diamond_history token=tok5 group_code=222222", Sent("/get_diamond_history"));
            ls.Action_DaimondRecords_Open(0);
            Assert.Equal("request: POST /get_diamond_history token=tok5 group_code=123456", Sent("/get_diamond_history", 2));
            Assert.Equal("Ravi", ls.DiamondList[0].txtname.text);
            Assert.Equal("50", ls.DiamondList[0].txtchips.text);
            // The millisecond timestamp is expected as day/month/year with a 24-hour time.
            Assert.Equal("14/11/2023 10:13:20", ls.DiamondList[0].txtdate.text);
            Assert.False(ls.DiamondList[1].Parent.activeSelf);
            Assert.True(ls.DiamondsReordsUI.activeSelf);
        }

        // ---- manager side ----

        [Fact]
        public void MyGroupShowsRoomsMembersAndSilver()
        {
            Reply("get_group_detail", Detail);
            Reply("get_room_details", Room(2));
            Lobby();
            // Opening the own group sends its id, sets SelectedGroupID to it and swaps the bottom
            // menus.
            ls.Action_MyGroup_Open();
            Assert.Equal("request: POST /get_group_detail token=tok5 group_code=123456", Sent("/get_group_detail"));
            Assert.Equal("123456", LevelScreen.SelectedGroupID);
            Assert.Equal("MEMBERS :12/50", ls.txtTotalGroupMember.text);
            // 125000 with Indian grouping becomes 1,25,000.
            Assert.Equal("1,25,000", ls.txtSliverTotal.text);
            Assert.True(ls.BottomMenu2.activeSelf);
            Assert.False(ls.BottomMenu1.activeSelf);
            // Rows are named by position, so index 1 reads "Room 2".
            Assert.Equal("Room 2", ls.MyRoomList[1].txtroomid.text);
            ls.MyRoomList[0].Parent.onClick.Invoke();
            Assert.Equal("request: POST /get_room_details token=tok5 room=r1", Sent("/get_room_details"));
            Assert.Equal("r1", LevelScreen.myOpenRoomID);
            Assert.Equal("Room 1 (Boot 50)", ls.txtmyroomname.text);
            // 900000 with Indian grouping becomes 9,00,000.
            Assert.Equal("9,00,000", ls.txtTotalChipsOfRoom.text);
            ls.Action_MyGroup_Close();
            Assert.True(ls.BottomMenu1.activeSelf);
        }

        [Fact]
        public void RenameAndIconChangeAreSavedOnSuccess()
        {
            Reply("update_group_name", Ok("Name updated"));
            Reply("update_group_icon", Ok("Icon updated"));
            Lobby();
            // The field is set before the handler runs, matching what typing would leave.
            ls.InpMyGrouPname.text = "Aces";
            ls.OnGropuNameChanged("Aces");
            ls.InpMyGrouPname.text = "Queens";
            ls.OnGropuNameChanged("Queens");
            Assert.Equal("request: POST /update_group_name token=tok5 groupCode=123456 name=Queens", Sent("/update_group_name"));
            Assert.Equal(1, Count("/update_group_name"));   // an unchanged name is not sent
            Assert.Equal("Queens", GameConstant.GROUPNAME);
            Assert.Equal("Queens", ls.txtMyGroupName.text);

            ls.Action_Group_Icon_Open();
            // Icon 3 is sent, stored in GROUPICON, and the picker closes.
            ls.Action_Group_Icon_Change(3);
            Assert.Equal("request: POST /update_group_icon token=tok5 groupCode=123456 icon=3", Sent("/update_group_icon"));
            Assert.Equal(3, GameConstant.GROUPICON);
            Assert.False(ls.GroupIconChangeUI.activeSelf);
        }

        // The gap mended: the dialog's first "yes" asks again, the second sends delete_group.
        [Fact]
        public void DeleteGroupIsSentOnTheSecondConfirmingTap()
        {
            Reply("delete_group", Ok("Group deleted"));
            Lobby();
            ls.Action_DeleteMyGroup();
            Assert.Equal("Are you sure you want to delete group?", ls.txtDeletecnftext.text);
            // No closes the dialog without sending anything.
            ls.Action_DeleteGroup_No();
            Assert.False(ls.DeleteGroupCnfUI.activeSelf);

            ls.Action_DeleteMyGroup();
            ls.Action_DeleteGroup_Yes();
            // After the first yes, 0.3 s passes with no delete_group request; only the dialog text
            // changes to the second warning.
            Run(0.3f);
            Assert.Equal(0, Count("/delete_group"));
            Assert.Equal("By deleting group your data may be lost. Still want to continue ?", ls.txtDeletecnftext.text);
            ls.Action_DeleteGroup_Yes();
            Assert.Equal("request: POST /delete_group token=tok5", Sent("/delete_group"));
            Assert.False(ls.DeleteGroupCnfUI.activeSelf);
            // On success GROUPID and GROUPICON drop to -1, and the no-group panel replaces the
            // group panel.
            Assert.Equal(-1, GameConstant.GROUPID);
            Assert.Equal(-1, GameConstant.GROUPICON);
            Assert.True(ls.GroupNotCreated.activeSelf);
            Assert.False(ls.GroupCreated.activeSelf);
        }

        [Fact]
        public void MembersAndJoinRequestsAcceptedAndRejected()
        {
            Reply("get_group_detail", Detail);
            Reply("get_group_members", Members);
            Reply("join_response", Ok("Done"));
            Lobby();
            // The active list and the request list both come from get_group_members. Row 0 is the
            // user himself (u1).
            ls.Action_MyOldMember();
            Sent("/get_group_members");
            Assert.Equal("Ravi", ls.MyActiveMemberList[1].txtMemberName.text);
            Assert.Equal("ID: 1002", ls.MyActiveMemberList[1].txtMemberId.text);
            Assert.Equal("+5000", ls.MyActiveMemberList[0].txtMemberChips.text);
            Assert.Equal("-1500", ls.MyActiveMemberList[1].txtMemberChips.text);
            Assert.False(ls.MyActiveMemberList[2].Parent.activeSelf);

            ls.Action_MyNewMember();
            Sent("/get_group_members", 2);
            Assert.Equal("MEMBERS :12/50", ls.txtTotalGroupMember2.text);
            // The requester's name is shown upper-cased.
            Assert.Equal("ASHA", ls.MyNewMemberList[0].txtMemberName.text);
            Assert.True(ls.NewMemberParentUI.activeSelf);
            // Accept sends the requester's user id u3 with response=true. The member list then
            // reloads as the third get_group_members request.
            ls.MyNewMemberList[0].BtnAccept.onClick.Invoke();
            Assert.Equal("request: POST /join_response token=tok5 groupCode=123456 user=u3 response=true", Sent("/join_response"));
            Sent("/get_group_members", 3);   // back to the member list
            // The reloaded canned answer still holds Asha, so row 0 can be rejected as well.
            ls.MyNewMemberList[0].BtnReject.onClick.Invoke();
            Assert.Equal("request: POST /join_response token=tok5 groupCode=123456 user=u3 response=false", Sent("/join_response", 2));
        }

        [Fact]
        public void MemberDetailAndRemoval()
        {
            Reply("get_group_members", Members);
            Reply("get_member_detail", "{\"status\":1,\"member\":{\"numeric_id\":1002,\"name\":\"Ravi\",\"winnings\":-1500,\"diamonds_given\":30,\"profile_pic\":\"\",\"profile_icon\":2}}");
            Reply("delete_member", Ok("Member removed"));
            Lobby();
            ls.Action_MyOldMember();
            Sent("/get_group_members");
            // Tapping row 1 asks for u2's detail, with u2 as memberId.
            Tap(ls.MyActiveMemberList[1].Parent);
            Assert.Equal("request: POST /get_member_detail token=tok5 groupCode=123456 memberId=u2", Sent("/get_member_detail"));
            Assert.Equal("Ravi", ls.txtmemName.text);
            Assert.Equal("-1500", ls.txtmemWinings.text);
            Assert.Equal("30", ls.txtmemGivenDiamonds.text);
            // Removing another member is allowed.
            Assert.True(ls.BtnMemberDelete.interactable);

            ls.Action_MemberDelete();
            // The yes sends the member's id as user. The list reloads and the detail panel closes.
            ls.Action_MemberDelete_Yes();
            Assert.Equal("request: POST /delete_member token=tok5 groupCode=123456 user=u2", Sent("/delete_member"));
            Sent("/get_group_members", 2);
            Assert.False(ls.MemberDetailsUI.activeSelf);

            ls.Action_MemberInfoOpen("u1");   // the user himself cannot be removed
            Sent("/get_member_detail", 2);
            Assert.False(ls.BtnMemberDelete.interactable);
        }

        // Only from the fifth table on is there a Stop button, and only an empty table is stopped.
        [Fact]
        public void AddTableAndStopAnEmptyTable()
        {
            // Tables t1 to t5 are at indexes 0 to 4. Index 3 (t4) has 1 player and index 4 (t5) is
            // empty.
            Reply("get_room_details", Room(2, 5, 0, 1, 0));
            Reply("add_table", Ok("Table added"));
            Reply("delete_table", Ok("Table deleted"));
            Lobby();
            ls.Action_MyRoom_Open("r1");
            Sent("/get_room_details");
            Assert.False(ls.MyTableList[3].btnStop.gameObject.activeSelf);
            Assert.True(ls.MyTableList[4].btnStop.gameObject.activeSelf);

            ls.Action_Add_Table_Open();
            // The minimum field is filled with 6600.
            Assert.Equal("6600", ls.inpMinBuy.text);
            // 6000 fails the minimum check first. After that, 7000 passes it but 600000 is above
            // 500000. With 60000 and the normal type, the table is sent.
            ls.inpMinBuy.text = "6000";
            ls.inpMaxBuy.text = "600000";
            ls.Action_Add_Table();
            Assert.Equal("Min buy in can't be less than 6600", ls.txtaddtableinfo.text);
            ls.inpMinBuy.text = "7000";
            ls.Action_Add_Table();
            Assert.Equal("Max buy in can't be more than 500000", ls.txtaddtableinfo.text);
            ls.inpMaxBuy.text = "60000";
            ls.tglNormal.isOn = true;
            ls.Action_Add_Table();
            Assert.Equal("request: POST /add_table token=tok5 room=r1 type=normal minBuy=7000 maxBuy=60000", Sent("/add_table"));
            Sent("/get_room_details", 2);
            Assert.False(ls.AddTableUI.activeSelf);

            // Hidden first so the assert shows that stopping t4, which has 1 player, opens nothing
            // and only prints the toast.
            ls.TableStopCnfUI.SetActive(false);
            ls.Action_Stop_Table(3);
            Assert.False(ls.TableStopCnfUI.activeSelf);
            Assert.True(Printed("toast: table cannot be closed when players are playing on it"));
            // The stop button on t5 opens the confirmation. Yes sends tableId t5 and reloads the
            // room.
            ls.MyTableList[4].btnStop.onClick.Invoke();
            Assert.True(ls.TableStopCnfUI.activeSelf);
            ls.Action_tab_stop_Yes();
            Assert.Equal("request: POST /delete_table token=tok5 tableId=t5", Sent("/delete_table"));
            Sent("/get_room_details", 3);
            Assert.False(ls.TableStopCnfUI.activeSelf);
        }

        // Rows with an amount are sent as JSON; the list and the room's chips reload after.
        [Fact]
        public void LobbyCounterGiveAndRecords()
        {
            Reply("get_room_details", Room(2));
            Reply("get_room_members_list", RoomMembers);
            Reply("update_counter", Ok("Counter updated"));
            Reply("get_counter_history", CounterHistory);
            Lobby();
            ls.Action_MyRoom_Open("r1");
            Sent("/get_room_details");
            // Opening the counter sends the room opened earlier (r1) and fills the rows from the
            // members list.
            ls.Action_Counter_Open();
            Assert.Equal("request: POST /get_room_members_list token=tok5 room=r1", Sent("/get_room_members_list"));
            Assert.Equal("Ravi", ls.listoftakegive[0].txtname.text);
            // Chips are shown with grouping, so 20000 reads 20,000.
            Assert.Equal("20,000", ls.listoftakegive[0].txtavailablechips.text);
            Assert.True(ls.CountertUI.activeSelf);

            // Only row 0 has an amount. Rows are sent as a JSON array with the amount as a string.
            ls.listoftakegive[0].givetakechips.text = "100";
            ls.Action_Give_Take("give");
            Assert.Equal("request: POST /update_counter token=tok5 room=r1 members=[{\"id\":\"u2\",\"amount\":\"100\"}] type=give",
                Sent("/update_counter"));
            // After the update, both the members list and the room details reload.
            Sent("/get_room_members_list", 2);
            Sent("/get_room_details", 2);
            Assert.Equal("Counter updated", ls.txtExchangeinfo.text);

            // Opening records hides the exchange panel.
            ls.Action_Records_Open();
            Assert.Equal("request: POST /get_counter_history token=tok5 room=r1", Sent("/get_counter_history"));
            Assert.Equal("Ravi", ls.listofrecords[0].txtname.text);
            Assert.Equal("5000", ls.listofrecords[0].txtchips.text);
            Assert.Equal("give", ls.listofrecords[0].txttransStatus.text);
            Assert.True(ls.RecordsUI.activeSelf);
            Assert.False(ls.ExchangeUI.activeSelf);
        }

        [Fact]
        public void TableCounterTakeAndRecords()
        {
            Reply("get_room_details", Room(2));
            Reply("get_room_members_list", RoomMembers);
            Reply("update_counter", Ok("Counter updated"));
            Reply("get_counter_history", CounterHistory);
            Lobby();
            ls.Action_MyRoom_Open("r1");
            Sent("/get_room_details");
            // The table scene loads after the room was opened in the lobby, and its counter asks
            // for that same room, r1.
            LoadScene(3);
            Run(0.1f);
            InGameExchange ex = Find<InGameExchange>();
            ex.Action_Counter_Open();
            Assert.Equal("request: POST /get_room_members_list token=tok5 room=r1", Sent("/get_room_members_list"));
            // At the table the room's chips are shown without grouping.
            Assert.Equal("900000", ex.txtroomCurrentChips.text);
            Assert.Equal("Asha", ex.listoftakegive[1].txtname.text);
            Assert.False(ex.listoftakegive[2].Parent.activeSelf);

            // Row 1's negative amount and hidden row 2's amount are both left out; only row 0 is
            // sent.
            ex.listoftakegive[0].givetakechips.text = "250";
            ex.listoftakegive[1].givetakechips.text = "-5";
            ex.listoftakegive[2].givetakechips.text = "9";   // a hidden row
            ex.Action_Give_Take("take");
            Assert.Equal("request: POST /update_counter token=tok5 room=r1 members=[{\"id\":\"u2\",\"amount\":\"250\"}] type=take",
                Sent("/update_counter"));
            Sent("/get_room_members_list", 2);
            Assert.Equal("Counter updated", ex.txtExchangeinfo.text);

            ex.Action_Records_Open();
            Assert.Equal("request: POST /get_counter_history token=tok5 room=r1", Sent("/get_counter_history"));
            Assert.Equal("5000", ex.listofrecords[0].txtchips.text);
            Assert.True(ex.RecordsUI.activeSelf);
            // Closing hides the counter panel.
            ex.Action_Counter_Close();
            Assert.False(ex.CountertUI.activeSelf);
        }

        [Fact]
        public void ConvertDiamondsToRoomChips()
        {
            Reply("get_room_details", Room(2));
            Reply("convert_diamonds_to_chips", "{\"status\":1,\"message\":\"Converted\",\"diamond\":400,\"roomChips\":901000}");
            Lobby();
            ls.Action_MyRoom_Open("r1");
            Sent("/get_room_details");
            ls.Action_Convert_dia_Open();
            // 501 exceeds the 500 diamonds held.
            ls.inpDiamonds.text = "501";
            ls.Action_Convert_Diamonds();
            Assert.Equal("Incorrect amount entered", ls.txtConvertedInfo.text);

            ls.inpDiamonds.text = "100";
            // The typed 100 diamonds fill the chips field with 1000.
            ls.OnDiamondEnd("100");
            Assert.Equal("1000", ls.inpChips.text);
            ls.Action_Convert_Diamonds();
            Assert.Equal("request: POST /convert_diamonds_to_chips token=tok5 room_id=r1 diamond=100", Sent("/convert_diamonds_to_chips"));
            // The new diamond and room chip values come from the reply: 400 and 901000, the latter
            // shown as 9,01,000.
            Assert.Equal(400, GameConstant.DIAMOND);
            Assert.Equal("9,01,000", ls.txtTotalChipsOfRoom.text);
            Assert.Equal("Converted", ls.txtConvertedInfo.text);
            Assert.Equal("", ls.inpDiamonds.text);
        }

        [Fact]
        public void IncomingChipRequestsAcceptedAndRejected()
        {
            Reply("get_room_details", Room(2));
            // The lower-case name "ravi" is expected upper-cased in the list.
            Reply("request_list", "{\"status\":1,\"records\":[{\"id\":\"q1\",\"name\":\"ravi\",\"profile_pic\":\"\",\"profile_icon\":2,\"amount\":5000}]}");
            Reply("request_chip_response", Ok("Accepted"));
            Lobby();
            ls.Action_MyRoom_Open("r1");
            Sent("/get_room_details");
            ls.Action_ChipReqRecOpen();
            Assert.Equal("request: POST /request_list token=tok5 room=r1", Sent("/request_list"));
            Assert.Equal("RAVI", ls.ChipsReqsList[0].txtMemberName.text);
            Assert.Equal("5000", ls.ChipsReqsList[0].txtChips.text);
            // Parent is a component on these rows, so the check goes through its gameObject.
            Assert.False(ls.ChipsReqsList[1].Parent.gameObject.activeSelf);

            // Accept sends the request's id q1. The request list reloads after each answer.
            ls.ChipsReqsList[0].BtnAccept.onClick.Invoke();
            Assert.Equal("request: POST /request_chip_response token=tok5 req_id=q1 response=true", Sent("/request_chip_response"));
            Sent("/request_list", 2);
            ls.ChipsReqsList[0].BtnReject.onClick.Invoke();
            Assert.Equal("request: POST /request_chip_response token=tok5 req_id=q1 response=false", Sent("/request_chip_response", 2));
            Sent("/request_list", 3);
            // The HUD is expected hidden once the answers are handled.
            Assert.False(OBTATIAHud.Instance.Hud.activeSelf);

            // Even with an empty answer the HUD must end up hidden.
            Reply("request_chip_response", "");
            ls.ChipsReqsList[0].BtnAccept.onClick.Invoke();
            Sent("/request_chip_response", 3);
            Assert.False(OBTATIAHud.Instance.Hud.activeSelf);
        }

        // Levels cost the scene's grouplevelList[id].Diamonds; no downgrade, no same level, not more than the user has.
        [Fact]
        public void LevelUpgradeAfterConfirmingWithItsChecks()
        {
            Reply("upgrade_level", Ok("Level upgraded"));
            Lobby();
            ls.Action_GroupUpOpen();
            ls.Action_LevelUpgrade(0);
            Assert.Equal("You can't downgrade level", ls.txtLevelinfoStatus.text);
            ls.Action_LevelUpgrade(1);
            Assert.Equal("Your group is already at that level", ls.txtLevelinfoStatus.text);
            ls.Action_LevelUpgrade(9);
            Assert.Equal("You don't have enough diamonds", ls.txtLevelinfoStatus.text);

            ls.Action_LevelUpgrade(3);
            Assert.Equal("You will now be able to add 200 members in your group.", ls.txtLevelcnfInfo1.text);
            Assert.Equal("300 Diamonds will be automatically deducted after every 30 days.", ls.txtLevelcnfInfo2.text);
            Assert.True(ls.LevelUpgradeCnfUI.activeSelf);
            ls.Action_LevelU_Yes();
            Assert.Equal("request: POST /upgrade_level token=tok5 groupCode=123456 level=3", Sent("/upgrade_level"));
            Assert.Equal(3, GameConstant.GROUPLEVEL);
            Assert.Equal(200, GameConstant.DIAMOND);
            Assert.Equal("Level upgraded", ls.txtLevelinfoStatus.text);
        }

        [Fact]
        public void SilverHistoryFillsRows()
        {
            Reply("get_silver_history", "{\"status\":1,\"silver_records\":[{\"silver\":300,\"date\":\"2026-12-01\"},{\"silver\":120,\"date\":\"2026-12-02\"}]}");
            Lobby();
            ls.Action_SilverGenUI_Open();
            Assert.Equal("request: POST /get_silver_history token=tok5", Sent("/get_silver_history"));
            Assert.Equal("120", ls.SilverList[1].txtSilver.text);
            Assert.Equal("2026-12-02", ls.SilverList[1].txtdate.text);
            Assert.Equal("2", ls.SilverList[1].txtsrno.text);
            Assert.False(ls.SilverList[2].Parent.activeSelf);
            Assert.True(ls.SilverGenUI.activeSelf);
        }

        // ---- rules ----

        // Starts the club job that posts to path, with what it needs set up first.
        void StartJob(string path)
        {
            // Set for every job, so the paths that send the selected group (leave_group,
            // transfer_to_admin) have one.
            LevelScreen.SelectedGroupID = "222222";
            switch (path)
            {
                // Any non-empty id gets past the client-side check.
                case "join_group": ls.inpGroupId.text = "5"; ls.Action_Send_Req(); break;
                case "my_groups": ls.Action_MyJoinedGroup_Open(); break;
                case "get_group_detail": ls.Action_GetJoinedGroupDetails("222222"); break;
                case "leave_group": ls.Action_GroupQuitClose(1); break;
                // Two yes taps are needed before delete_group goes out.
                case "delete_group": ls.Action_DeleteMyGroup(); ls.Action_DeleteGroup_Yes(); ls.Action_DeleteGroup_Yes(); break;
                // Confirms without opening the dialog. 40 is within the 500 diamonds.
                case "transfer_to_admin": ls.inpTransDiamonds.text = "40"; ls.Action_TrnsCnfYes(); break;
                case "get_member_detail": ls.Action_MemberInfoOpen("u2"); break;
                // The open member id is set directly instead of loading the detail.
                case "delete_member": ls.memberOpenID = "u2"; ls.Action_MemberDelete_Yes(); break;
                case "upgrade_level": ls.Action_LevelU_Yes(); break;
            }
        }

        // Status 4 is a deactivated account: the settings' dialog shows the server's message.
        [Theory]
        [InlineData("my_groups")]
        [InlineData("get_group_detail")]
        [InlineData("delete_group")]
        [InlineData("upgrade_level")]
        public void StatusFourShowsTheDeactivatedDialog(string path)
        {
            // Status 4 carries the message the settings dialog must show.
            Reply(path, "{\"status\":4,\"message\":\"Account blocked\"}");
            Lobby();
            StartJob(path);
            Sent("/" + path);
            SettingsManager settings = Find<SettingsManager>();
            Assert.Equal("Account blocked", settings.txtDeactivatedText.text);
            Assert.True(settings.DeactivateMenu.activeSelf);
            // The group values from Me must stay as they were.
            Assert.Equal(123456, GameConstant.GROUPID);
            Assert.Equal(1, GameConstant.GROUPLEVEL);
            Assert.Empty(Exceptions);
        }

        // An empty answer is a lost connection: a toast, nothing changed, no exception.
        [Theory]
        [InlineData("join_group")]
        [InlineData("my_groups")]
        [InlineData("get_group_detail")]
        [InlineData("leave_group")]
        [InlineData("delete_group")]
        [InlineData("transfer_to_admin")]
        [InlineData("get_member_detail")]
        [InlineData("delete_member")]
        public void EmptyReplyShowsTheConnectionToast(string path)
        {
            // An empty body for the path under test.
            Reply(path, "");
            Lobby();
            StartJob(path);
            Sent("/" + path);
            Assert.True(Printed("toast: Please check your internet connection"));
            Assert.False(OBTATIAHud.Instance.Hud.activeSelf);
            Assert.Equal(123456, GameConstant.GROUPID);
            // The diamonds from Me must stay at 500.
            Assert.Equal(500, GameConstant.DIAMOND);
            Assert.Empty(Exceptions);
        }

        // Any other status: the server's message where the screen has a place for it, and nothing saved.
        [Fact]
        public void FailedStatusKeepsStateAndShowsTheMessage()
        {
            // Four failing answers, each checked by a separate job below.
            Reply("transfer_to_admin", "{\"status\":0,\"message\":\"Not a member\"}");
            Reply("delete_group", "{\"status\":0,\"message\":\"Tables running\"}");
            Reply("join_response", "{\"status\":0,\"message\":\"Group is full\"}");
            Reply("convert_diamonds_to_chips", "{\"status\":0,\"message\":\"No room\"}");
            Lobby();
            StartJob("transfer_to_admin");
            Sent("/transfer_to_admin");
            Assert.Equal("Not a member", ls.txtTransferDiamonds.text);
            Assert.Equal(500, GameConstant.DIAMOND);
            // The typed amount stays in the field.
            Assert.Equal("40", ls.inpTransDiamonds.text);

            StartJob("delete_group");
            Sent("/delete_group");
            Assert.Equal(123456, GameConstant.GROUPID);
            Assert.Equal("Aces", GameConstant.GROUPNAME);

            // Accept is called directly. With a failed answer the member list must not reload.
            ls.Action_GroupJoinAccept("u3");
            Sent("/join_response");
            Assert.True(Printed("toast: Group is full"));
            Assert.Equal(0, Count("/get_group_members"));

            // Converting runs without a room having been opened first.
            ls.inpDiamonds.text = "100";
            ls.Action_Convert_Diamonds();
            Sent("/convert_diamonds_to_chips");
            Assert.Equal(500, GameConstant.DIAMOND);
            // The input is not cleared on failure.
            Assert.Equal("100", ls.inpDiamonds.text);
            Assert.Empty(Exceptions);
        }
    }
}
