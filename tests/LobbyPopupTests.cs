using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

// The lobby's popups as the Player runs them after a guest start: options, shop and billing, not enough chips, lucky bonus.
public class LobbyPopupTests
{
	/// <summary>
	/// Boots, starts as a guest and asserts that the lobby is the loaded level before the test goes
	/// on.
	/// </summary>
	static GameServer Start()
	{
		GameServer server = Boot("lobbypopups");
		Click("MAIN_UI", "Click_GuestStart");
		Assert.Equal("LobbyScene", Application.loadedLevelName);
		return server;
	}

	/// <summary>
	/// The scene manager's loading overlay, used to check that no request is waited on.
	/// </summary>
	static GameObject Loading { get { return GameObject.Find("SceneManager").GetComponent<ACSceneManager>().UI_Loading; } }

	[Fact]
	public void L8_Options_SoundTogglesFollowAndSaveTheState_LinksAndClose()
	{
		GameServer server = Start();
		try {
			Click("TOP_bar", "Click_Option");
			Popup_Option option = GameObject.Find("Popup_Option(Clone)").GetComponent<Popup_Option>();
			// A guest is not logged in, so the option popup offers LOGIN.
			Assert.Equal("LOGIN", option.LogInOutText.text);
			Click("Popup_Option(Clone)", "Click_MusicSound");
			Click("Popup_Option(Clone)", "Click_EffectSound");
			Assert.False(SoundList.isMusicSound);
			Assert.False(SoundList.isEffectSound);
			// Both switches are saved as 0 under isMusic and isEffect, next to the static flags.
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("isMusic"));
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("isEffect"));
			Click("Popup_Option(Clone)", "Click_Close");
			// A destroyed UnityEngine.Object compares equal to null. Click ran frames until idle,
			// so the end-of-frame destruction has already happened.
			Assert.True(option == null);

			// Opened again with the sound off, the toggles show off and the next click turns the sound back on.
			Click("TOP_bar", "Click_Option");
			option = GameObject.Find("Popup_Option(Clone)").GetComponent<Popup_Option>();
			Assert.True(option.Music_Off.activeSelf && !option.Music_On.activeSelf);
			Click("Popup_Option(Clone)", "Click_MusicSound");
			Assert.True(SoundList.isMusicSound);
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("isMusic"));
			Assert.True(option.Music_On.activeSelf);

			// Both links only set Application.lastOpenedURL, which the test reads back.
			Click("Popup_Option(Clone)", "Click_RateUs");
			Assert.Equal("market://details?id=com.example.slotsapp", Application.lastOpenedURL);
			Click("Popup_Option(Clone)", "Click_FanPage");
			Assert.Equal("https://www.facebook.com/exampleslotspage?fref=ts", Application.lastOpenedURL);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void L9_Shop_UnpaidPurchaseFails_OnlyATestCompletesIt_ChipsFollowTheServer()
	{
		GameServer server = Start();
		try {
			Click("TOP_bar", "Click_Shop");
			Click("Popup_Shop(Clone)", "Click_Buy_3");

			// Click_Buy_3 alone completes nothing: no loading overlay, no m_buy_chip request, and
			// the chips still read 50,000.
			Assert.False(Loading.activeSelf);
			Assert.DoesNotContain(server.Requests, r => r.Key.StartsWith("m_buy_chip"));
			Assert.Equal("50,000", Text("num_chips_13chars"));

			// Only this call finishes the billing for product chip_3. RunUntilIdle then lets the
			// game post the purchase to the server.
			Unibiller.CompletePurchaseForTest("chip_3");
			EngineHost.RunUntilIdle();

			// The last request is that post. It carries level id 3, the guest's cid, signed data
			// naming the product and a non-empty signature.
			KeyValuePair<string, Dictionary<string, string>> post = server.Requests.Last();
			Assert.Equal("m_buy_chip_nf", post.Key);
			Assert.Equal("3", post.Value["lid"]);
			Assert.Equal("guest-0061", post.Value["cid"]);
			Assert.Contains("chip_3", post.Value["signed_data"]);
			Assert.False(string.IsNullOrEmpty(post.Value["signature"]));
			// The chips go from 50,000 to 1,050,000 as the server answers, and the top bar shows
			// them with thousands separators.
			Assert.Equal(1050000, c_gv.myInfo.coin);
			Assert.Equal("1,050,000", Text("num_chips_13chars"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void L10_NeedChips_CloseOrGoToTheShop()
	{
		GameServer server = Start();
		try {
			// Open_NeedChip is called on TOP_bar directly, so the popup opens without the player
			// first running out of chips.
			Click("TOP_bar", "Open_NeedChip");
			Click("Popup_NeedChips(Clone)", "Close_NeedChip");
			Assert.Null(GameObject.Find("Popup_NeedChips(Clone)"));

			Click("TOP_bar", "Open_NeedChip");
			// Buying closes this popup and opens the shop in its place.
			Click("Popup_NeedChips(Clone)", "Click_BuyChips");
			Assert.Null(GameObject.Find("Popup_NeedChips(Clone)"));
			Assert.NotNull(GameObject.Find("Popup_Shop(Clone)"));
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void L11_LuckyBonus_SpinStopsOnTheServersSymbolsAndPays_RefusedWithNoFreeSpinLeft()
	{
		GameServer server = Start();
		try {
			Click("BOTTOM", "touchBtnLuckyBonus");
			Lucky_Bonus bonus = GameObject.Find("Popup_LuckyBonus").GetComponent<Lucky_Bonus>();
			Assert.Equal("WINNINGS : $ 0", bonus.get_Amount.text);

			Click("Popup_LuckyBonus", "StartReelSpin");

			// The spin asks the server through m_xml_bonus_spin_nf. lobby_freespin drops to 0 and
			// the counter reads X 0.
			Assert.Equal("m_xml_bonus_spin_nf", server.Requests.Last().Key);
			Assert.Equal(0, c_gv.myInfo.lobby_freespin);
			Assert.Equal("X 0", Text("num_spin_count"));
			// On each of the three reels, the middle symbol is the one at y = 0. Its sprite name
			// is read and compared with the names the server's answer gives.
			string[] middle = new[] { bonus.SymbolPos_1, bonus.SymbolPos_2, bonus.SymbolPos_3 }
				.Select(reel => reel.Single(s => s.transform.position.y == 0f).GetComponent<tk2dSprite>().CurrentSprite.name).ToArray();
			Assert.Equal(new[] { "46", "44", "45" }, middle);
			Assert.Equal("WINNINGS : $ 2500", bonus.get_Amount.text);
			// A pay of 2,500 on the guest's 50,000 gives 52,500, in the global state and in the
			// top bar alike.
			Assert.Equal(52500, c_gv.myInfo.coin);
			Assert.Equal("52,500", Text("num_chips_13chars"));

			// No free spin left: the spin is refused, nothing is asked or paid.
			int asked = server.Requests.Count;
			Click("Popup_LuckyBonus", "StartReelSpin");
			Assert.Equal(asked, server.Requests.Count);
			Assert.Equal(52500, c_gv.myInfo.coin);

			Click("Popup_LuckyBonus", "Click_Close");
			// Closing destroys the popup, so the reference now compares equal to null.
			Assert.True(bonus == null);
		} finally {
			server.Stop();
		}
	}

	[Fact]
	public void L12_AFailedRequestInTheLobby_ThenRefresh_TheLuckySpinStillGoes()
	{
		GameServer server = Start();
		try {
			Program.Click("SLOT_list", "touchBtnSlot", "1");   // no m_ingame_info_nf here: the request fails
			EngineHost.RunUntilIdle();
			// The failed request leaves a Popup_Refresh. Refreshing keeps the lobby loaded and
			// removes that popup.
			Click("Popup_Refresh(Clone)", "Click_Refresh");
			Assert.Equal("LobbyScene", Application.loadedLevelName);
			Assert.Null(GameObject.Find("Popup_Refresh(Clone)"));

			Click("BOTTOM", "touchBtnLuckyBonus");
			// The lucky spin afterwards still reaches the server and spends the free spin, so the
			// lobby keeps working after the failure.
			Click("Popup_LuckyBonus", "StartReelSpin");
			Assert.Equal("m_xml_bonus_spin_nf", server.Requests.Last().Key);
			Assert.Equal("X 0", Text("num_spin_count"));
		} finally {
			server.Stop();
		}
	}
}
