/*
 * xUnit tests that drive the game's start flow through the static Game helpers. Each test boots
 * the scenes against a GameServer that serves a named data folder. It then clicks UI handlers by
 * object and method name and checks scene names, global state and the requests the server
 * recorded. Every test stops its server in a finally block, so a failed assert does not leave one
 * running for the next test.
 */
using System.Collections.Generic;
using System.Linq;
using DorteRia.Networks;
using UnityEngine;
using Xunit;
using static Game;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

// The start as the Player runs it: boot, version check, guest start into the lobby, a cancelled Facebook login, the top
// bar, a failed request.
public class StartTests
{
	[Fact]
	public void B1_Boot_SetsUpAndMovesToMainScene()
	{
		// The "start" data folder supplies the server answers that the guest-start and top-bar
		// tests also rely on.
		GameServer server = Boot("start");
		try {
			Assert.Equal("MainScene", Application.loadedLevelName);
			Assert.Equal("MainScene", StaticSet.CurrentSceneName);
			Assert.Equal(1, c_gv.iGameState);
			Assert.NotNull(GameObject.Find("MAIN_UI"));
			foreach (string kept in new[] { "SceneManager", "WebClient", "InAppManager", "FacebookManager" })
				Assert.NotNull(GameObject.Find(kept));
			Assert.Equal("PREFS_KEY_1", EncryptedPlayerPrefs.keys[0]);
			Assert.Equal(60, Application.targetFrameRate);
			Assert.True(SoundList.isMusicSound && SoundList.isEffectSound);
			Assert.True(c_facebook.isInit);
			Assert.False(string.IsNullOrEmpty(c_gv.sUnique_id));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void B2_NewVersion_ShowsUpdatePopup_CloseShowsTheStartButtons()
	{
		GameServer server = Boot("update");
		try {
			// Single() fails if more than one request was sent, so a newer version must stop the
			// boot after the version check.
			Assert.Equal("m_xml_version", server.Requests.Single().Key);
			Assert.Null(GameObject.Find("btn_guest_start"));
			// The loading overlay has to be hidden while the update popup waits for input.
			Assert.False(GameObject.Find("WebClient").GetComponent<WebClient>().UI_Loading.activeSelf);
			GameObject popup = GameObject.Find("Popup_Update(Clone)");
			Assert.True(popup.GetComponent<Popup_Update>().Close_BT.activeSelf);

			Click("Popup_Update(Clone)", "Click_Update");
			Assert.Equal("market://details?id=com.dorteria.acecasino", Application.lastOpenedURL);

			Click("Popup_Update(Clone)", "Click_Close");
			// Unity overloads == so that a destroyed object compares equal to null even though the
			// C# reference still exists.
			Assert.True(popup == null);
			Assert.NotNull(GameObject.Find("btn_guest_start"));
			Assert.NotNull(GameObject.Find("btn_facebook_start"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void B3_GuestStart_FillsMyInfoAndMovesToTheLobby()
	{
		GameServer server = Boot("start");
		try {
			Click("MAIN_UI", "Click_GuestStart");

			// Last() takes the most recent request, which is the guest-start post made by the
			// click.
			KeyValuePair<string, Dictionary<string, string>> post = server.Requests.Last();
			Assert.Equal("m_game_info_nf", post.Key);
			Assert.Equal(c_gv.sUnique_id, post.Value["unique_id"]);
			Assert.Equal("1", post.Value["zip"]);
			Assert.Equal("LobbyScene", Application.loadedLevelName);
			Assert.Equal(2, c_gv.iGameState);
			Assert.False(c_gv.bLogin);
			// Level, exp, coin and free spins all come from the "start" data folder, so changing
			// that data changes these expected values.
			Assert.Equal(2, c_gv.myInfo.level);
			Assert.Equal(750, c_gv.myInfo.exp);
			Assert.Equal(123456, c_gv.myInfo.coin);
			Assert.Equal(4, c_gv.myInfo.lobby_freespin);
			Assert.Equal("guest-0042", c_gv.sCid);
			Assert.Equal(3, c_xml.userlevelinfoObj.Count);
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("isPlayedGuest"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void B4_CancelledFacebookLogin_TheStartButtonsStillWork()
	{
		GameServer server = Boot("start");
		try {
			// The flag is static, so it is cleared right after the click and again in finally so a
			// failure cannot leak into later tests.
			FB.CancelLoginForTest = true;
			Click("MAIN_UI", "Click_FacebookStart");
			FB.CancelLoginForTest = false;
			Assert.Equal("MainScene", Application.loadedLevelName);

			Click("MAIN_UI", "Click_GuestStart");
			Assert.Equal("LobbyScene", Application.loadedLevelName);
		} finally {
			FB.CancelLoginForTest = false;
			server.Stop();
		}
	}

	[Fact]
	public void L1_TopBar_ShowsLevelGaugeAndChips()
	{
		GameServer server = Boot("start");
		try {
			Click("MAIN_UI", "Click_GuestStart");

			Assert.Equal("2", Text("txt_user_info"));
			// The third argument is the precision in decimal places, so 0.5 only has to match to
			// three digits.
			Assert.Equal(0.5f, GameObject.Find("info_gauge").GetComponent<tk2dSlicedSprite>().scale.x, 3);
			// The chip count is shown with thousands separators, so 123456 is displayed as
			// "123,456".
			Assert.Equal("123,456", Text("num_chips_13chars"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void L12_ServerNotAnswering_OpensPopupRefresh_RefreshRecovers()
	{
		Reset();
		// The server is started and stopped before the scenes boot, so the first version check
		// gets no answer.
		GameServer gone = Serve("start");
		gone.Stop();
		BootScenes();

		Assert.Equal("MainScene", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Popup_Refresh(Clone)"));
		Assert.Null(GameObject.Find("btn_guest_start"));

		GameServer server = Serve("start");
		try {
			Click("Popup_Refresh(Clone)", "Click_Refresh");

			Assert.Null(GameObject.Find("Popup_Refresh(Clone)"));
			// The new server sees only the retried version check, since the first attempt went to
			// the stopped one.
			Assert.Equal("m_xml_version", server.Requests.Single().Key);
			Assert.NotNull(GameObject.Find("btn_guest_start"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void L12_AFailedVersionCheck_Reconnect_ShowsTheStartButtons()
	{
		Reset();
		GameServer server = Serve("start");
		try {
			server.DataDir = Data("none");   // no such folder: the version check fails
			BootScenes();
			Assert.NotNull(GameObject.Find("Popup_Refresh(Clone)"));

			// The data folder is restored before reconnecting, so the retried version check
			// succeeds.
			server.DataDir = Data("start");
			Click("WebClient", "Click_Reconnect");
			Assert.NotNull(GameObject.Find("btn_guest_start"));
		} finally {
			server.Stop();
		}
	}
}
