/*
 * Options popup for music, effect sound, Facebook login and external store and fan pages.
 * SettingInit copies the global SoundList flags into local fields and shows the matching on/off
 * objects. Each sound click flips the local flag, saves it to EncryptedPlayerPrefs as 1 or 0,
 * updates SoundList and starts or stops the current scene's sounds. The login button is shown only
 * in LobbyScene, where its label follows the global login state.
 */
using UnityEngine;
using DorteRia.Networks;

public class Popup_Option : MonoBehaviour {
	
	public tk2dTextMesh		LogInOutText;
	public GameObject	Music_On;
	public GameObject	Music_Off;
	public GameObject	Effect_On;
	public GameObject	Effect_Off;
	public GameObject	FackBookLogin;

	private bool		isNotification	=	true;	
	/// <summary>
	/// Local copies seeded by SettingInit; the toggles branch on these rather than on SoundList.
	/// </summary>
	private bool		isMusicSound	=	true;
	private bool		isEffectSound	=	true;
	private bool		isVisitFanPage	=	true;
	private bool		isFacebookLogin =	true;


	void Start ()
	{
		if(StaticSet.CurrentSceneName.Equals("LobbyScene"))
		{
				if(!DorteRia.Global.GlobalVariable.c_gv.bLogin)
				{
						LogInOutText.text = "LOGIN";
				}
				else
				{
						LogInOutText.text = "LOGOUT";
				}


		}
		else
		{
				// Outside the lobby the login button is hidden, so LogInOutText keeps its prefab
				// text.
				FackBookLogin.SetActive(false);
		}

		SettingInit();
	}
	
	void Update () {
	}

	public void SettingInit()
	{
		isMusicSound = SoundList.isMusicSound;
		isEffectSound = SoundList.isEffectSound;
		if(SoundList.isMusicSound)
		{
			Music_On.SetActive (true);
			Music_Off.SetActive (false);
		}
		else
		{
			Music_On.SetActive (false);
			Music_Off.SetActive (true);
		}
		if(SoundList.isEffectSound)
		{
			Effect_On.SetActive (true);
			Effect_Off.SetActive (false);
		}
		else
		{
			Effect_On.SetActive (false);
			Effect_Off.SetActive (true);
		}
	}
	
	public void Click_Close()		
	{
		if(SoundList.isEffectSound)		AudioController.Play (SoundList.Sound_Lobby_Close);
	
		GameObject.Destroy(this.gameObject);

	}
	public void Click_MusicSound()	
	{
		if(SoundList.isEffectSound)		AudioController.Play (SoundList.Sound_Lobby_Click);

		// Turning music off saves 0 under "isMusic" and stops the current scene's background
		// music; turning it on saves 1 and restarts it.
		if(isMusicSound)
		{
				Music_On.SetActive (false);
				Music_Off.SetActive (true);
				isMusicSound	=	false;

				EncryptedPlayerPrefs.SetInt("isMusic", 0);
				SoundList.isMusicSound = false;
				if(!SoundList.isMusicSound)
				{
						// Scenes are matched by name, and a scene not listed stops nothing; Slot4
						// stops both tracks since either may be playing.
						if (StaticSet.CurrentSceneName.Equals("GamePlay_Slot1"))
						{
								AudioController.Stop(SoundList.Sound_Slot1_BGM);
						}
						else if (StaticSet.CurrentSceneName.Equals("GamePlay_Slot2"))
						{
								AudioController.Stop(SoundList.Sound_Slot2_BGM);
						}
						else if (StaticSet.CurrentSceneName.Equals("GamePlay_Slot3"))
						{
								AudioController.Stop(SoundList.Sound_Slot3_BGM);
						}
						else if (StaticSet.CurrentSceneName.Equals("GamePlay_Slot4"))
						{
								AudioController.Stop(SoundList.Sound_Slot4_BGM);
								AudioController.Stop(SoundList.Sound_Slot4_BonusBGM);
						}
			
						else if (StaticSet.CurrentSceneName.Equals("LobbyScene"))
						{
								AudioController.Stop(SoundList.Sound_Lobby_BGM);
						}
				}



		}
		else
		{
				Music_On.SetActive (true);
				Music_Off.SetActive (false);
				isMusicSound	=	true;

				EncryptedPlayerPrefs.SetInt("isMusic", 1);
				SoundList.isMusicSound = true;
				if(SoundList.isMusicSound)
				{
						if (StaticSet.CurrentSceneName.Equals("GamePlay_Slot1"))
						{

								AudioController.Play (SoundList.Sound_Slot1_BGM);
						}
						else if (StaticSet.CurrentSceneName.Equals("GamePlay_Slot2"))
						{
								AudioController.Play (SoundList.Sound_Slot2_BGM);
						}
						else if (StaticSet.CurrentSceneName.Equals("GamePlay_Slot3"))
						{
								AudioController.Play (SoundList.Sound_Slot3_BGM);
						}
						else if (StaticSet.CurrentSceneName.Equals("GamePlay_Slot4"))
						{
								// Slot4 resumes whichever track fits its mode: the bonus music in
								// STATE_BONUS, otherwise the normal track.
								if(GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_4>().SlotMode == GamePlayDatas.STATE_BONUS)
								{
										AudioController.Play (SoundList.Sound_Slot4_BonusBGM);
								}
								else
								{
										AudioController.Play (SoundList.Sound_Slot4_BGM);
								}
						}
						else if (StaticSet.CurrentSceneName.Equals("LobbyScene"))
						{
								AudioController.Play (SoundList.Sound_Lobby_BGM);
						}
				}
		}
	}
	public void Click_EffectSound()	
	{

		// No click plays when turning effects off; turning them on plays one after SoundList is
		// set, as an audible confirmation.
		if(isEffectSound)
		{
				Effect_On.SetActive (false);
				Effect_Off.SetActive (true);
				isEffectSound	=	false;
			
				EncryptedPlayerPrefs.SetInt("isEffect", 0);
				SoundList.isEffectSound = false;
				if(!SoundList.isEffectSound)
				{
						// Stops the shared and the machine's own effect clips so nothing keeps
						// sounding after muting; the lobby has no branch here.
						if (StaticSet.CurrentSceneName.Equals("GamePlay_Slot1"))
						{
								AudioController.Stop(SoundList.Sound_Common_LevelUp);
								AudioController.Stop(SoundList.Sound_Common_Count);
								AudioController.Stop(SoundList.Sound_Common_BigwinChange);
								AudioController.Stop(SoundList.Sound_Slot1_Spin);
								AudioController.Stop(SoundList.Sound_Slot1_BigWin);
								AudioController.Stop(SoundList.Sound_Slot1_BigWinEnd);
								AudioController.Stop(SoundList.Sound_Slot1_BonusPopup);
								AudioController.Stop(SoundList.Sound_Slot1_Jackpot);
								AudioController.Stop(SoundList.Sound_Slot1_JackpotSpin);
								AudioController.Stop(SoundList.Sound_Slot1_Spin);
								AudioController.Stop(SoundList.Sound_Slot1_SpinPoint);
								AudioController.Stop(SoundList.Sound_Slot1_Win);
						}
						else if (StaticSet.CurrentSceneName.Equals("GamePlay_Slot2"))
						{
								AudioController.Stop(SoundList.Sound_Common_LevelUp);
								AudioController.Stop(SoundList.Sound_Common_Count);
								AudioController.Stop(SoundList.Sound_Common_BigwinChange);
								AudioController.Stop(SoundList.Sound_Slot2_Spin);
								AudioController.Stop(SoundList.Sound_Slot2_BigWin);
								AudioController.Stop(SoundList.Sound_Slot2_BigWinEnd);
								AudioController.Stop(SoundList.Sound_Slot2_BonusPopup);
								AudioController.Stop(SoundList.Sound_Slot2_Jackpot);
								AudioController.Stop(SoundList.Sound_Slot2_JackpotEnd);
								AudioController.Stop(SoundList.Sound_Slot2_Spin);
								AudioController.Stop(SoundList.Sound_Slot2_SpinPoint);
								AudioController.Stop(SoundList.Sound_Slot2_Win);
						}
						else if (StaticSet.CurrentSceneName.Equals("GamePlay_Slot3"))
						{
								AudioController.Stop(SoundList.Sound_Common_LevelUp);
								AudioController.Stop(SoundList.Sound_Common_Count);
								AudioController.Stop(SoundList.Sound_Common_BigwinChange);
								AudioController.Stop(SoundList.Sound_Slot3_Spin);
								AudioController.Stop(SoundList.Sound_Slot3_BigWin);
								AudioController.Stop(SoundList.Sound_Slot3_BigWinEnd);
								AudioController.Stop(SoundList.Sound_Slot3_BonusPopup);
								AudioController.Stop(SoundList.Sound_Slot3_Jackpot);
								AudioController.Stop(SoundList.Sound_Slot3_JackpotSpin);
								AudioController.Stop(SoundList.Sound_Slot3_Spin);
								AudioController.Stop(SoundList.Sound_Slot3_SpinPoint);
								AudioController.Stop(SoundList.Sound_Slot3_Win);
						}
						else if (StaticSet.CurrentSceneName.Equals("GamePlay_Slot4"))
						{
								AudioController.Stop(SoundList.Sound_Common_LevelUp);
								AudioController.Stop(SoundList.Sound_Common_Count);
								AudioController.Stop(SoundList.Sound_Common_BigwinChange);
								AudioController.Stop(SoundList.Sound_Slot4_Spin);
								AudioController.Stop(SoundList.Sound_Slot4_BigWin);
								AudioController.Stop(SoundList.Sound_Slot4_BigWinEnd);
								AudioController.Stop(SoundList.Sound_Slot4_BonusPopup);
								AudioController.Stop(SoundList.Sound_Slot4_Jackpot);
								AudioController.Stop(SoundList.Sound_Slot4_JackpotEnd);
								AudioController.Stop(SoundList.Sound_Slot4_Spin);
								AudioController.Stop(SoundList.Sound_Slot4_SpinPoint);
								AudioController.Stop(SoundList.Sound_Slot4_Win);
						}
				}
		}
		else
		{
				Effect_On.SetActive (true);
				Effect_Off.SetActive (false);
				isEffectSound	=	true;
			
				EncryptedPlayerPrefs.SetInt("isEffect", 1);
				SoundList.isEffectSound = true;
				if(SoundList.isEffectSound)		AudioController.Play (SoundList.Sound_Lobby_Click);
		}
	}
	
	public void Click_Loginout()	
	{
		if(SoundList.isEffectSound)		AudioController.Play (SoundList.Sound_Lobby_Click);
	
		if(DorteRia.Global.GlobalVariable.c_gv.bLogin)
		{
				// Logging out saves 0 under "isLogin" and asks c_facebook to log out; the label
				// flips at once, before any result arrives.
				EncryptedPlayerPrefs.SetInt("isLogin", 0);
				LogInOutText.text = "LOGIN";
				c_facebook.logOutFacebook();
		}
		else
		{
				EncryptedPlayerPrefs.SetInt("isLogin", 1);
				// Logging in goes through the lobby bottom bar's login handler, so the BOTTOM
				// object must exist; the button is only shown in the lobby.
				GameObject.Find ("BOTTOM").GetComponent<sc_LobbyBottomUI>().touchBtnFaceBookLogin();
				LogInOutText.text = "LOGOUT";
		}
  
	}
	
	public void Click_RateUs()		
	{

		// Opens the store page for the running platform; on any other platform nothing happens.
		if(Application.platform == RuntimePlatform.Android)
		{
				Application.OpenURL("market://details?id=com.example.slotsapp");
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
				Application.OpenURL("https://itunes.apple.com/us/app/example-slots-app/id000000000");
		}


	}
	
	public void Click_FanPage()		
	{

		Application.OpenURL ("https://www.facebook.com/exampleslotspage?fref=ts");

	}
}
