using System.Collections.Generic;
using System.Linq;
using DorteRia.Networks;
using UnityEngine;
using Xunit;
using static Game;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

// The lobby's jobs L2-L7 as the Player runs them: hourly bonus, Facebook login and logout, the friend bar, a friend's
// bonus, invites and the message center (data: tests/data/lobby, a player with 9 friends, 3 invitees (9 after a login from
// the lobby), 3 messages).
public class LobbyTests
{
	GameServer server;
	/// <summary>
	/// Every line the engine logs during a test, filled through the log action given to Boot.
	/// </summary>
	List<string> log = new List<string>();

	/// <summary>
	/// Boots on tests/data/lobby with logging into log, then presses the named start button in
	/// MainScene.
	/// </summary>
	void Start(string button)
	{
		server = Boot("lobby", log.Add);
		Click("MAIN_UI", button);
	}

	// A click whose answer is awaited frame by frame, so that a 3-second effect it starts is still on.
	static void ClickAndAwait(string objectName, string method, System.Func<bool> answered)
	{
		// RunUntilIdle keeps framing while a WaitForSeconds ends within 3 s, so it would outlast
		// the effect the click starts. Frames run only until the answer arrives (at most 300),
		// plus one more frame.
		Program.Click(objectName, method, null);
		for (int i = 0; i < 300 && !answered(); i++) EngineHost.Frame();
		EngineHost.Frame();
	}

	/// <summary>
	/// Reads as hh:mm:ss from the three text meshes of the hourly countdown.
	/// </summary>
	static string Countdown() { return Text("num_h") + ":" + Text("num_m") + ":" + Text("num_s"); }
	static FriendList_Obj Cell(int i) { return GameObject.Find("f_slot_" + i).GetComponent<FriendList_Obj>(); }
	/// <summary>
	/// Profile picture requests are rewritten to the same server, so they are skipped to find the
	/// game's last post.
	/// </summary>
	KeyValuePair<string, Dictionary<string, string>> LastPost() { return server.Requests.Last(r => !r.Key.EndsWith("/picture")); }

	[Fact]
	public void L2_HourlyBonus_CountsDown_ThenThePlayerCollectsIt()
	{
		Start("Click_FacebookStart");
		try {
			// Right after the start, the hourly countdown shows less than 10 seconds.
			Assert.StartsWith("00:00:0", Countdown());
			Click("BOTTOM", "touchBtnBonusChips");
			// While the countdown runs, the button only refreshes the game info and collects
			// nothing.
			Assert.Equal("m_game_info", LastPost().Key);

			// After 5 seconds the countdown has ended and its display is gone, so the bonus can be
			// collected.
			EngineHost.RunFor(5f);
			Assert.Null(GameObject.Find("collect_time"));
			ClickAndAwait("BOTTOM", "touchBtnBonusChips", () => c_gv.myInfo.coin != 80000);

			Assert.Equal("m_collect_bonus", LastPost().Key);
			Assert.Equal(c_facebook.s_userAccessToken, LastPost().Value["access_token"]);
			// 80,000 plus the 2,000 hourly bonus gives 82,000. The button then gives way to a
			// fresh one-hour countdown.
			Assert.Equal("82,000", Text("num_chips_13chars"));
			Assert.Null(GameObject.Find("btn_collect_chip"));
			Assert.Equal("01:00:00", Countdown());
			Assert.NotNull(GameObject.Find("collect_chip_effect"));
			// The collect effect is gone within 3 seconds.
			EngineHost.RunFor(3f);
			Assert.Null(GameObject.Find("collect_chip_effect"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void L2_L4_TheCountdownsGoOnWhileThePlayerIsInASlot()
	{
		Start("Click_FacebookStart");
		try {
			EngineHost.RunFor(2f);
			Assert.NotNull(GameObject.Find("collect_time"));
			// Friend 2's countdown starts near two hours: after 2 s it reads 01:59:5x.
			Assert.StartsWith("01:59:5", Text("f_slot_2/Collect_Time/frd_collecttime"));

			// RunFor adds about 23.5 s more, plus the frames of entering and leaving the slot. The
			// friend's countdown then reads 01:59:3x, so it kept running while the lobby was
			// unloaded. The hourly countdown that started under 10 s has also ended.
			EnterSlot(1);
			EngineHost.RunFor(20f);
			Click("GamePlay_UIManager", "MoveToLobby");
			EngineHost.RunFor(1.5f);
			Assert.StartsWith("01:59:3", Text("f_slot_2/Collect_Time/frd_collecttime"));
			Assert.Null(GameObject.Find("collect_time"));
			Assert.NotNull(GameObject.Find("btn_collect_chip"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void L3_FacebookLoginFromTheLobby_ReloadsAsThePlayer_LogoutFromOptionsGoesBackToMainScene()
	{
		Start("Click_GuestStart");
		try {
			// A guest has no message button.
			Assert.Null(GameObject.Find("btn_message"));
			Click("BOTTOM", "touchBtnFaceBookLogin");

			// The login from the lobby turns the guest into the Facebook player, sending the
			// guest's unique_id, and reloads the lobby.
			Assert.Equal("m_game_start_guest_to_login", LastPost().Key);
			Assert.Equal(c_gv.sUnique_id, LastPost().Value["unique_id"]);
			Assert.Equal("LobbyScene", Application.loadedLevelName);
			Assert.True(c_gv.bLogin);
			Assert.Equal("Alex Kim", c_gv.myInfo.fb_name);
			Assert.Equal("2  Alex", Text("txt_user_info"));
			// The message count from the data is 3, and the Facebook login button is no longer
			// shown.
			Assert.Equal("3", Text("num_count"));
			Assert.Null(GameObject.Find("btn_facebook_login"));
			// The guest marker in the encrypted prefs is cleared by the login.
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("isPlayedGuest"));

			Click("TOP_bar", "Click_Option");
			Assert.Equal("LOGOUT", Text("LogInOutText"));
			Click("Popup_Option(Clone)", "Click_Loginout");

			// Logging out from the options goes back to MainScene, with both the game's and
			// Facebook's login state cleared.
			Assert.Equal("MainScene", Application.loadedLevelName);
			Assert.False(c_gv.bLogin);
			Assert.False(FB.IsLoggedIn);
			Assert.NotNull(GameObject.Find("btn_guest_start"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void L4_FriendBar_ShowsRankNameCountdown_SlidesInAndOut_Scrolls()
	{
		Start("Click_FacebookStart");
		try {
			EngineHost.RunFor(2f);
			Assert.Equal("3", Text("f_slot_2/frd_rank"));
			Assert.Equal("Cho Lee", Text("f_slot_2/frd_name"));
			Assert.StartsWith("01:59:5", Text("f_slot_2/Collect_Time/frd_collecttime"));
			Assert.Equal("Jin Ko", Text("f_slot_8/frd_name"));
			// The first cell uses the player's own cell frame.
			Assert.Equal("bottom_friends_mycell", GameObject.Find("f_slot_1/frd_case").GetComponent<tk2dSprite>().CurrentSprite.name);
			// Of the nine friend cells, only those whose bonus can be collected show a button.
			Assert.Equal(new[] { true, false, false, true, false, false, true, false, true }, Enumerable.Range(0, 9).Select(i => Cell(i).Collect_Btn.activeSelf));

			Vector3 down = GameObject.Find("FRIEND_bar").transform.position;
			Click("FRIEND_bar", "touchBtnFriendList");
			// Opening the list slides the bar up by 150 and hides the BOTTOM bar.
			Assert.Equal(down.y + 150, GameObject.Find("FRIEND_bar").transform.position.y, 3);
			Assert.Null(GameObject.Find("BOTTOM"));

			Transform content = GameObject.Find("FriendsContent").transform;
			// The content stays between 0 and -155, moving 105 per single step. From -105,
			// touchBtnMoveRight stops at -155; from -155, touchBtnMoveLeft1 gives -50;
			// touchBtnMoveLeft goes back to 0.
			Click("FRIEND_bar", "touchBtnMoveRight1");
			Assert.Equal(-105f, content.position.x);
			Click("FRIEND_bar", "touchBtnMoveRight");
			Assert.Equal(-155f, content.position.x);
			Click("FRIEND_bar", "touchBtnMoveLeft1");
			Assert.Equal(-50f, content.position.x);
			Click("FRIEND_bar", "touchBtnMoveLeftEnd");
			Assert.Equal(0f, content.position.x);
			Click("FRIEND_bar", "touchBtnMoveRightEnd");
			Assert.Equal(-155f, content.position.x);
			Click("FRIEND_bar", "touchBtnMoveLeft");
			Assert.Equal(0f, content.position.x);

			// A second touch slides the bar back down and shows BOTTOM again.
			Click("FRIEND_bar", "touchBtnFriendList");
			Assert.Equal(down.y, GameObject.Find("FRIEND_bar").transform.position.y, 3);
			Assert.NotNull(GameObject.Find("BOTTOM"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void L5_FriendBonus_AppRequestThenServer_ChipsAndANewCountdown_AWaitingFriendGivesNothing()
	{
		Start("Click_FacebookStart");
		try {
			EngineHost.RunFor(2f);
			// Friend 2 is still counting down, so the click only refreshes the game info.
			Click("f_slot_2", "ClickCollect_Btn");
			Assert.Equal("m_game_info", LastPost().Key);

			// Friend 3's bonus is ready. The click sends a Facebook app request to that friend,
			// then the server request.
			ClickAndAwait("f_slot_3", "ClickCollect_Btn", () => c_gv.myInfo.coin != 80000);

			Assert.Contains("FB.AppRequest message=\"AceCasino Invite Mobile\" to=100000000000004", log);
			Assert.Equal("m_collect_friend_bonus", LastPost().Key);
			Assert.Equal("100000000000004", LastPost().Value["target_uid"]);
			// 80,000 plus the friend bonus of 500 gives 80,500. The friend's entry in
			// bCollect_friendList and its button are cleared.
			Assert.Equal("80,500", Text("num_chips_13chars"));
			Assert.False(c_gv.bCollect_friendList[3]);
			Assert.False(Cell(3).Collect_Btn.activeSelf);
			Assert.True(Cell(3).Collect_Chip_Effect.activeSelf);
			EngineHost.RunFor(3f);
			Assert.False(Cell(3).Collect_Chip_Effect.activeSelf);
			// The friend's next bonus starts a 24-hour countdown.
			Assert.StartsWith("23:59:5", Text("f_slot_3/Collect_Time/frd_collecttime"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void L6_Invite_SelectedFriendsGetAnAppRequest_SelectAllTogglesAll_SendingToNobodyCloses()
	{
		Start("Click_FacebookStart");
		try {
			Click("FRIEND_bar", "touchBtnInvite");
			Popup_Invite popup = GameObject.Find("Popup_Invite").GetComponent<Popup_Invite>();
			// The three invitees from the data fill rows 0 to 2.
			Assert.Equal(new[] { "Dana", "Eli", "Fran" }, new[] { "0", "1", "2" }.Select(i => Text("invitecontent/" + i + "/friends_name")));

			// Every row starts selected. Unselecting row 1 turns the select-all check off, and the
			// send goes to the other two.
			Click("invitecontent/1", "ClickList");
			Assert.False(popup.check_btn.activeSelf);
			Click("Popup_Invite", "Click_Send");
			Assert.Contains("FB.AppRequest message=\"AceCasino Invite Mobile\" to=100000000000021,100000000000023", log);
			Assert.Equal("m_invite", LastPost().Key);
			// The server's m_invite post lists the invited ids in recvURL.
			Assert.Contains("100000000000023", LastPost().Value["recvURL"]);

			// Selecting row 1 again makes every row selected, which turns the check on.
			Click("invitecontent/1", "ClickList");
			Assert.True(popup.check_btn.activeSelf);
			// With every row selected, SelectAll unselects them all.
			Click("Popup_Invite", "Click_SelectAll");
			Assert.False(popup.check_btn.activeSelf);
			Assert.DoesNotContain(GameObject.Find("invitecontent").GetComponentsInChildren<InviteList_Obj>(), row => row.isCheck);

			int posts = server.Requests.Count;
			// With nobody selected, sending closes the popup and posts nothing.
			Click("Popup_Invite", "Click_Send");
			Assert.Null(GameObject.Find("Popup_Invite"));
			Assert.Equal(posts, server.Requests.Count);

			Click("FRIEND_bar", "touchBtnInvite");
			// After reopening, SelectAll turns the check back on: the rows were still unselected,
			// so the cleared selection survived the close.
			Click("Popup_Invite", "Click_SelectAll");
			Assert.True(popup.check_btn.activeSelf);
			Click("Popup_Invite", "Popup_Invite_Close");
			Assert.Null(GameObject.Find("Popup_Invite"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void L6_NineInvitees_TheListScrollsDownToTheLastRow()
	{
		Start("Click_GuestStart");
		try {
			// A login from the lobby brings 9 invitees instead of 3.
			Click("BOTTOM", "touchBtnFaceBookLogin");
			Click("FRIEND_bar", "touchBtnInvite");

			float length = GameObject.Find("Invite_ScrollableArea_Horizontal").GetComponent<tk2dUIScrollableArea>().ContentLength;
			// The scroll length reaches the depth of the last invitee's row, so scrolling to the
			// end shows it.
			Assert.Equal(-GameObject.Find("invitecontent/8").transform.localPosition.y, length);   // 5 rows of 90
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void L7_MessageCenter_AcceptOne_ThenAll_TheMailCountFollows()
	{
		Start("Click_FacebookStart");
		try {
			Click("BOTTOM", "touchBtnMessageCenter");
			Assert.Equal("Cho Lee sent : 100 Free Chips for you.", Text("messagecontent/1/friends_name"));

			// Accepting one message sends accept_only with that message's sendKey.
			Click("messagecontent/1", "ClickList");
			Assert.Equal("m_message", LastPost().Key);
			Assert.Equal("accept_only", LastPost().Value["accept_type"]);
			Assert.Equal("k2", LastPost().Value["sendKey"]);
			// The count drops from 3 to 2, and 80,000 plus 100 gives 80,100.
			Assert.Equal("2", Text("num_count"));
			Assert.Equal("80,100", Text("num_chips_13chars"));
			// The two remaining messages stay in c_xml.MCObj, and the list is rebuilt, so row 1
			// now shows the last one.
			Assert.Equal(new[] { "Ben Park", "Dae Han" }, c_xml.MCObj.Select(m => m["fb_name"]));
			Assert.StartsWith("Dae Han", Text("messagecontent/1/friends_name"));

			// Accepting all sends accept_type all. The remaining 200 raise the chips to 80,300 and
			// the count to 0, and the empty list shows its no-message text.
			Click("Popup_MessageCenter", "Click_AcceptAll");
			Assert.Equal("all", LastPost().Value["accept_type"]);
			Assert.Equal("0", Text("num_count"));
			Assert.Equal("80,300", Text("num_chips_13chars"));
			Assert.Null(GameObject.Find("messagecontent/0"));
			Assert.NotNull(GameObject.Find("Popup_MessageCenter/NoMessage_Txt"));

			Click("Popup_MessageCenter", "Popup_MessageCenter_Close");
			Assert.Null(GameObject.Find("Popup_MessageCenter"));
		} finally {
			server.Stop();
		}
	}
}
