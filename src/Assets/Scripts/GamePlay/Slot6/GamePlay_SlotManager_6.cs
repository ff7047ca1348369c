/*
 * Runs the spin cycle of one five-reel machine. StartSlotSpin checks coins (normal mode only),
 * then SpinStart resets per-spin state, sends the spin request and starts every reel.
 * Protocol_ReelSpin_Response stores the answer, updates the player's info and the win, bonus,
 * scatter, stun and level-up flags. ReelSpinResponseCoroutine then hands each reel its result in
 * turn, or StopSlotSpin hands them all at once. SpinAllEnd picks the next step from SlotMode and
 * those flags. SetBonusMode, SetScatterMode and SetNormalMode switch SlotMode and spinType, and
 * Start restores a saved bonus, free-spin or stun state.
 */
using UnityEngine;
using System.Collections;

// 6번 슬롯머신 (Reel_Set) : GamePlay_SlotManager_2 와 같은 흐름
// 롱 와일드 77 은 릴(GamePlay_ReelManager_6)이 직접 만든다. 스턴 와일드 트리거는 80.
public class GamePlay_SlotManager_6 : MonoBehaviour
{
	public GamePlay_UIManager_6 gamePlay_UIManager;
	public GamePlay_EffectManager_6 gamePlay_EffectManager_6;
	public Popup_BonusScatter popup_BonusScatter;
	public Popup_LevelUp popup_LevelUp;
	public Popup_TotalWin popup_TotalWin;
	/// <summary>
	/// Set by SpinAllEnd to the last short symbol spawned over a sprite named "80", or to null when
	/// none is found; null makes SpinAllEnd register stunSymbolEffectPlayStart instead of
	/// stunSymbolEffectPlay.
	/// </summary>
	public GameObject stunWildSymbol;

	/// <summary>
	/// Filled by Start from the child objects: the sixth character of a reel's name is its 1-based
	/// number, so a child named "Reel_3" goes to index 2.
	/// </summary>
	public GamePlay_ReelManager_6[] Reel_Item = new GamePlay_ReelManager_6[5];
	/// <summary>
	/// Read as a grid of five columns: entry i lies on reel i % 5 and is placed at row value 4 - i
	/// / 5, so entry 7 goes to reel 2, row 3.
	/// </summary>
	public GameObject[] Symbol_Idx = new GameObject[15];

	/// <summary>
	/// Gates StartSlotSpin. Slot_Init clears it, and SpinAllEnd sets it again unless a stun wild
	/// respin is pending. SetNormalMode also sets it.
	/// </summary>
	public bool isAvailableSpin = true;
	public bool isAllEnd = true;
	/// <summary>
	/// Set only once the server has answered; StopSlotSpin and StopAutoSpin do nothing before that,
	/// because stopping hands the reels GamePlayDatas.xml_ReelSpin.
	/// </summary>
	public bool isResponse = false;
	public bool isAutoSpin = false;
	/// <summary>
	/// Marks that auto spin was switched off while reels were still turning; SpinAllEnd clears it.
	/// </summary>
	public bool isStopingAutoSpin = false;
	public bool isBonus = false;
	public bool isScatter = false;
	public bool isStunWild = false;
	public bool isLevelUp = false;
	/// <summary>
	/// While true, each answer's winPrice is added to total_win. SetBonusMode and SetScatterMode
	/// set it, and TotalWinPopup clears it.
	/// </summary>
	public bool isTotalWin = false;
	/// <summary>
	/// Latches isLevelUp at SpinAllEnd so the popup can wait: checkLevelUpPopup shows it only in
	/// normal mode, so a level-up during free spins is shown from SetNormalMode.
	/// </summary>
	public bool _levelup = false;
	public bool isWin = false;

	public tk2dUIItem BT_Auto;
	public tk2dUIItem BT_Spin;
	public tk2dUIItem BT_Stop;
	public GameObject BT_FreeSpin;
	public tk2dTextMesh BT_FreeSpin_Count;

	// Bonus, Scatter 릴 이펙트 (GamePlay_EffectManager_6.ReelEffect)
	public tk2dSprite reelEffect;

	public int SlotMode = GamePlayDatas.STATE_NORMAL;
	/// <summary>
	/// Sent with every spin request; it follows SlotMode through the three Set...Mode methods.
	/// </summary>
	private string spinType = GamePlayDatas.SPIN_NORMAL;

	public long total_win;
	public long winPrice;

	[HideInInspector]public int scatter_symbol_Count = 0;
	[HideInInspector]public int bonus_symbol_Count = 0;
	/// <summary>
	/// Reset by Slot_Init; SpinAllEnd hides reelEffect when either count is 2 or more.
	/// </summary>
	[HideInInspector]public int scatter_reelsymbol_Count = 0;
	[HideInInspector]public int bonus_reelsymbol_Count = 0;
	/// <summary>
	/// Remaining free spins shown on BT_FreeSpin_Count; SpinAllEnd spins again while the one for
	/// the current mode is above 0.
	/// </summary>
	[HideInInspector]public int scatter_spin_Count = 0;
	[HideInInspector]public int bonus_spin_Count = 0;
	/// <summary>
	/// Wait before each reel gets its result. Slot_Init resets it to 0.25 s, StopSlotSpin zeroes
	/// it, and the second scatter or bonus symbol raises it to 2 s.
	/// </summary>
	private float reel_Stop_time = 0.25f;
	private float delay_Stop_time = 1f;

	/// <summary>
	/// Cleared by destroySwitchAutoSpin, which cancels a pending switch to auto spin.
	/// </summary>
	private bool isAutoSwitch = false;

	void Start ()
	{
		// Clearing the last answer makes StartSlotSpin, SetBonusMode and SetScatterMode read spin
		// counts from the saved in-game info until the first answer arrives.
		GamePlayDatas.xml_ReelSpin = null;
		GameObject.Find ("SceneManager").GetComponent<ACSceneManager> ().UI_Loading.SetActive (false);

		GamePlayDatas.machineID = DorteRia.Global.GlobalVariable.c_gv.iSlotNum;

		GamePlayDatas.SetSlotBonus (GamePlayDatas.machineID);
		GamePlayDatas.SetSlotScatter (GamePlayDatas.machineID);

		for (int i = 0; i < gameObject.transform.childCount; i ++) {
			GamePlay_ReelManager_6 reel = gameObject.transform.GetChild (i).GetComponent<GamePlay_ReelManager_6> ();
			if (reel != null) {
				// Only the digit at position 5 is read, so this handles reels 1 to 9; for example
				// "Reel_5" maps to index 4.
				Reel_Item [int.Parse (reel.name.Substring (5, 1)) - 1] = reel;
			}
		}

		// Every one of the five slots must have been filled by a child reel before this loop.
		foreach (GamePlay_ReelManager_6 item in Reel_Item) {
			item.ReelInit ();
		}

		StartCoroutine (CheckStartSpinModeCoroutine ());
	}

	void Update ()
	{
		// The back key leaves for the lobby from any state.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GameObject.Find ("SceneManager").GetComponent<ACSceneManager> ().MoveToScene ("LobbyScene", 2);
		}
	}

	// UI 매니저의 Start (bet, line 설정) 가 끝난 다음 프레임에 이어하기 스핀을 시작
	IEnumerator CheckStartSpinModeCoroutine ()
	{
		yield return null;
		CheckStartSpinMode ();
	}

	/// <summary>
	/// Restores a session saved on the server. A non-empty save_data_1 means a stun wild respin is
	/// pending. A non-empty save_data_2 lists long wild positions, and they are rebuilt only when
	/// bonus spins remain. For example, "2,7" with bonus_spin 3 places long wilds at 2 and 7 and
	/// then enters bonus mode.
	/// </summary>
	public void CheckStartSpinMode ()
	{
		//stun wild respin
		bool isStunMode = DorteRia.Networks.c_xml.ingameInfoObj ["save_data_1"].Length != 0;

		//long wild list
		if (DorteRia.Networks.c_xml.ingameInfoObj ["save_data_2"].Length != 0) {
			isStunMode = false;
			if (int.Parse (DorteRia.Networks.c_xml.ingameInfoObj ["bonus_spin"]) > 0) {
				string[] NStr = DorteRia.Networks.c_xml.ingameInfoObj ["save_data_2"].Split (new char[]{','});
				for (int i = 0; i < NStr.Length; i++) {
					SetLongWild (int.Parse (NStr [i]));
				}
			}
		}

		//bonus & scatter spin
		if (int.Parse (DorteRia.Networks.c_xml.ingameInfoObj ["bonus_spin"]) > 0) {
			// Bonus spins win over free spins, and either one cancels the stun respin.
			isStunMode = false;
			SetBonusMode ();
		} else if (int.Parse (DorteRia.Networks.c_xml.ingameInfoObj ["free_spin"]) > 0) {
			isStunMode = false;
			SetScatterMode ();
		}

		// Spinning stays locked until the stun effect started here leads to StartSlotSpin_Sub.
		if (isStunMode) {
			isAvailableSpin = false;
			ActionLoopManager.RegistAction (new ActionLoopManager.ActionPackage (){mActionLoopDelegate = gamePlay_EffectManager_6.stunSymbolEffectPlayStart});
		}
	}

	// 저장된 롱 와일드를 릴에 붙인다 (GamePlay_SlotManager_2.CheckStartSpinMode, GamePlay_ReelManager_6.InsertSymbol 과 같이)
	void SetLongWild (int idx)
	{
		// idx covers the 15 positions: reel idx % 5, row value 4 - idx / 5, so 7 gives reel 2 and
		// row 3.
		GamePlay_ReelManager_6 reel = Reel_Item [idx % 5];
		// Spawns the prefab of entry 0 of this object's SpawnPool options from the "LongWild"
		// pool; SpawnShortSymbol uses entry 1.
		GameObject tempvo = PathologicalGames.PoolManager.Pools ["LongWild"].Spawn (gameObject.GetComponent<PathologicalGames.SpawnPool> ()._perPrefabPoolOptions [0].prefab.name).gameObject;

		tempvo.transform.parent = reel.transform;
		tempvo.GetComponent<tk2dSprite> ().scale = new Vector3 (1.15f, 1.02f, 1.0f);

		reel.longsymbol = tempvo;
		reel.longsymbol_Effect = tempvo.GetComponent<GamePlay_LongWildSymbol_6> ().symbol_win_effect;
		reel.SetSymbolPos (tempvo, 0f, 4 - idx / 5);

		// The same row value is given to the symbol so its move count matches where SetSymbolPos
		// placed it.
		tempvo.GetComponent<GamePlay_LongWildSymbol_6> ().SetMoveCount (4 - idx / 5);
		tempvo.GetComponent<GamePlay_LongWildSymbol_6> ().FindParent ();
	}

	/// <summary>
	/// Resets per-spin state before each request; isStunWild, isAutoSpin, SlotMode and the free
	/// spin counts are left as they are.
	/// </summary>
	public void Slot_Init ()
	{
		delay_Stop_time = 1f;
		reel_Stop_time = 0.25f;
		isAvailableSpin = false;
		isResponse = false;
		isAllEnd = false;
		scatter_symbol_Count = 0;
		bonus_symbol_Count = 0;
		scatter_reelsymbol_Count = 0;
		bonus_reelsymbol_Count = 0;

		// The win effect is stopped only when one exists.
		if (gamePlay_EffectManager_6.win != null) {
			gamePlay_EffectManager_6.playAnim = false;
			gamePlay_EffectManager_6.WinSymbolEffectStopDirect ();
		}
		isWin = false;
		isBonus = false;
		isScatter = false;
		isLevelUp = false;
	}

	void SetSpinButton (bool spin, bool stop, bool auto)
	{
		BT_Spin.gameObject.SetActive (spin);
		BT_Stop.gameObject.SetActive (stop);
		BT_Auto.gameObject.SetActive (auto);
	}

	public void SwitchAutoSpin ()
	{
		StartCoroutine (SwitchAutoSpinCoroutine ());
	}

	IEnumerator SwitchAutoSpinCoroutine ()
	{
		isAutoSwitch = true;
		// The switch happens only if the press is still held a second later; destroySwitchAutoSpin
		// in that time cancels it.
		yield return new WaitForSeconds (1f);
		if (isAutoSwitch) {
			SetSpinButton (false, false, true);
			isAutoSpin = true;
			StartSlotSpin ();
		}
	}

	public void destroySwitchAutoSpin ()
	{
		isAutoSwitch = false;
	}

	public void StopAutoSpin ()
	{
		// Before the answer arrives, the press is ignored and auto spin keeps running.
		if (isResponse) {
			StopSlotSpin ();
			isAutoSpin = false;
			// If reels are still turning, the stop button stays shown until SpinAllEnd.
			if (!isAllEnd) {
				isStopingAutoSpin = true;
			}
			if (isAvailableSpin || isAllEnd) {
				SetSpinButton (true, false, false);
			} else {
				SetSpinButton (false, true, false);
			}
		}
	}

	public void SendSpinProtocol ()
	{
		// Line count, machine id and bet go as strings; total cost is bet times lines.
		Protocol_Reel_Spin.Request (spinType, gamePlay_UIManager.lineCount.ToString (), GamePlayDatas.machineID.ToString (), gamePlay_UIManager.betPrice.ToString ());
	}

	public void StartSlotSpin ()
	{
		if (!isAvailableSpin) {
			return;
		}

		// Free spins cost nothing, so coins are checked only outside bonus and scatter mode; for
		// example, bet 100 on 20 lines needs 2000 coins.
		if (SlotMode != GamePlayDatas.STATE_BONUS && SlotMode != GamePlayDatas.STATE_SCATTER) {
			// total bet = bet x line
			if (DorteRia.Global.GlobalVariable.c_gv.myInfo.coin < gamePlay_UIManager.betPrice * gamePlay_UIManager.lineCount) {
				GameObject.Find ("TOP_bar").GetComponent<sc_TopUI> ().Open_NeedChip ();
				isAutoSpin = false;
				SetSpinButton (true, false, false);
				return;
			}
		}

		// The counter shows one less before the spin, for example free_spin "5" shows 4. The
		// answer then overwrites it with the server's own count.
		if (GamePlayDatas.xml_ReelSpin != null) {
			if (SlotMode == GamePlayDatas.STATE_BONUS) {
				setBonusSpinCount (int.Parse (GamePlayDatas.xml_ReelSpin.bonus_spin) - 1);
			} else if (SlotMode == GamePlayDatas.STATE_SCATTER) {
				setScatterSpinCount (int.Parse (GamePlayDatas.xml_ReelSpin.free_spin) - 1);
			}
		} else {
			if (SlotMode == GamePlayDatas.STATE_BONUS) {
				setBonusSpinCount (int.Parse (DorteRia.Networks.c_xml.ingameInfoObj ["bonus_spin"]) - 1);
			} else if (SlotMode == GamePlayDatas.STATE_SCATTER) {
				setScatterSpinCount (int.Parse (DorteRia.Networks.c_xml.ingameInfoObj ["free_spin"]) - 1);
			}
		}

		SpinStart ();
	}

	// 스턴 와일드 리스핀 (GamePlay_EffectManager_6.stunSymbolEffectPlay) : 칩 차감 없이 다시 스핀
	public void StartSlotSpin_Sub ()
	{
		SpinStart ();
	}

	/// <summary>
	/// Slot_Init runs before the request so the flags are reset before any answer sets them; the
	/// reels keep turning until each is given isResponse and mReel.
	/// </summary>
	void SpinStart ()
	{
		if (SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_SpinClick);
		}

		Slot_Init ();
		SendSpinProtocol ();

		if (!isAutoSpin && SlotMode == GamePlayDatas.STATE_NORMAL) {
			SetSpinButton (false, true, false);
		}

		//playback
		for (int i = 0; i < Reel_Item.Length; i ++) {
			Reel_Item [i].StartReelSpin ();
		}
	}

	public void StopSlotSpin ()
	{
		if (isResponse) {
			if (SoundList.isEffectSound) {
				AudioController.Play (SoundList.Sound_Common_StopClick);
			}

			// Stops ReelSpinResponseCoroutine, and any pending auto switch, so no reel is fed
			// twice. Reels fed through ReelSpinStop skip the scatter and bonus counting.
			StopAllCoroutines ();
			delay_Stop_time = 0f;
			reel_Stop_time = 0f;

			ReelSpinStop ();
		}
	}

	IEnumerator ReelSpinResponseCoroutine ()
	{
		// A first wait of delay_Stop_time, then reel_Stop_time before each reel. A change to
		// reel_Stop_time takes effect from the next reel; with scatters on reels 1 and 2, reels 3
		// to 5 each wait 2 s.
		yield return new WaitForSeconds (delay_Stop_time);
		for (int i = 0; i < Reel_Item.Length; i ++) {
			yield return new WaitForSeconds (reel_Stop_time);
			REEL reel = GamePlayDatas.xml_ReelSpin.REELINFO.REELs [i];
			string[] sids = new string[]{reel.sid_0, reel.sid_1, reel.sid_2};
			for (int j = 0; j < sids.Length; j++) {
				if (GamePlayDatas.ScatterSymbol == int.Parse (sids [j])) {
					setScatterSymbolCount ();
				}
				if (GamePlayDatas.BonusSymbol == int.Parse (sids [j])) {
					setBonusSymbolCount ();
				}
			}
			// Setting these two fields lets that reel stop on the server's three symbol ids.
			Reel_Item [i].isResponse = true;
			Reel_Item [i].mReel = reel;
		}
	}

	void ReelSpinStop ()
	{
		for (int i = 0; i < Reel_Item.Length; i++) {
			Reel_Item [i].isResponse = true;
			Reel_Item [i].mReel = GamePlayDatas.xml_ReelSpin.REELINFO.REELs [i];
		}
	}

	// Reel_5 의 마지막 심볼이 멈출 때 (GamePlay_ReelManager_6.SpinAllEnd),
	// 그리고 auto, bonus, scatter, stun 의 Win Effect 가 끝날 때 (GamePlay_EffectManager_6.WinSymbolEffectStop) 다시 불린다
	public void SpinAllEnd ()
	{
		isAllEnd = true;

		// reelEffect is hidden by moving it to y 1000 and stopping its animation.
		if (scatter_reelsymbol_Count >= 2 || bonus_reelsymbol_Count >= 2) {
			reelEffect.transform.position = new Vector3 (gameObject.transform.position.x, 1000f, 10);
			reelEffect.GetComponent<tk2dSpriteAnimator> ().Stop ();
		}

		SetUIController ();

		if (isStopingAutoSpin) {
			isStopingAutoSpin = false;
		}

		// A pending stun respin keeps spinning locked, so StartSlotSpin cannot run in between.
		if (!isStunWild) {
			isAvailableSpin = true;
			if (!isAutoSpin && SlotMode == GamePlayDatas.STATE_NORMAL) {
				SetSpinButton (true, false, false);
			}
		}

		if (isLevelUp) {
			_levelup = true;
		}

		// The win effect is registered here. In auto play, free spins or stun play, the rest waits
		// for the second call made when the effect ends; in manual normal play it goes on with the
		// effect still playing.
		if (isWin) {
			gamePlay_EffectManager_6.playAnim = true;
			ActionLoopManager.RegistAction (new ActionLoopManager.ActionPackage (){mActionLoopDelegate = gamePlay_EffectManager_6.WinSymbolEffectPlay});
			if (isAutoSpin || SlotMode != GamePlayDatas.STATE_NORMAL || isStunWild) {
				return;
			}
		}

		// Every position whose sprite is "80" gets a short symbol on top, and the last one spawned
		// is kept.
		if (isStunWild) {
			stunWildSymbol = null;
			for (int i = 0; i < Symbol_Idx.Length; i++) {
				if (Symbol_Idx [i].GetComponent<tk2dSprite> ().CurrentSprite.name.Equals ("80")) {
					stunWildSymbol = SpawnShortSymbol (i, "80");
				}
			}
			if (stunWildSymbol != null) {
				ActionLoopManager.RegistAction (new ActionLoopManager.ActionPackage (){mActionLoopDelegate = gamePlay_EffectManager_6.stunSymbolEffectPlay});
			} else {
				ActionLoopManager.RegistAction (new ActionLoopManager.ActionPackage (){mActionLoopDelegate = gamePlay_EffectManager_6.stunSymbolEffectPlayStart});
			}
		} else if (SlotMode == GamePlayDatas.STATE_NORMAL) {
			// In normal mode the level-up popup comes first, then bonus wins over scatter, and
			// auto spin continues only when neither is won.
			checkLevelUpPopup ();
			if (isBonus) {
				SetBonusSetting ();
			} else if (isScatter) {
				SetScatterSetting ();
			} else if (isAutoSpin) {
				StartSlotSpin ();
			}
		} else if (SlotMode == GamePlayDatas.STATE_BONUS) {
			if (isBonus) {
				SetBonusSetting ();
			} else if (bonus_spin_Count > 0) {
				StartSlotSpin ();
			} else {
				// Ending bonus mode resets the reels and removes every long wild before moving to
				// free spins or the total win popup.
				foreach (GamePlay_ReelManager_6 item in Reel_Item) {
					item.ReelInit ();
				}
				PathologicalGames.PoolManager.Pools ["LongWild"].DespawnAll ();
				if (int.Parse (GamePlayDatas.xml_ReelSpin.free_spin) > 0) {
					SetScatterMode ();
				} else {
					TotalWinPopup ();
				}
			}
		} else if (SlotMode == GamePlayDatas.STATE_SCATTER) {
			// In free spins, a new bonus or scatter opens its popup before the remaining spins go
			// on.
			if (isBonus) {
				SetBonusSetting ();
			} else if (isScatter) {
				SetScatterSetting ();
			} else if (scatter_spin_Count > 0) {
				StartSlotSpin ();
			} else {
				TotalWinPopup ();
			}
		}
	}

	// 스턴 와일드 트리거 위에 "LongWild" 풀의 짧은 심볼 ([1]) 을 올린다
	GameObject SpawnShortSymbol (int idx, string sid)
	{
		// Uses entry 1 of the SpawnPool options; sorting order 5 draws it over the reel symbols.
		GameObject tempvo = PathologicalGames.PoolManager.Pools ["LongWild"].Spawn (gameObject.GetComponent<PathologicalGames.SpawnPool> ()._perPrefabPoolOptions [1].prefab.name).gameObject;

		tempvo.transform.parent = Reel_Item [idx % 5].transform;
		tempvo.GetComponent<tk2dSprite> ().SetSprite (sid);
		tempvo.GetComponent<tk2dSprite> ().SortingOrder = 5;
		Reel_Item [idx % 5].SetSymbolPos (tempvo, 0f, 4 - idx / 5);
		return tempvo;
	}

	public void SetUIController ()
	{
		gamePlay_UIManager.SetResultUIControll ();
	}

	public void setScatterSymbolCount ()
	{
		scatter_symbol_Count++;
		// Only the second symbol changes the wait, so a third one leaves it at 2 s.
		if (scatter_symbol_Count == 2) {
			reel_Stop_time = 2f;
		}
	}

	public void setBonusSymbolCount ()
	{
		bonus_symbol_Count++;
		if (bonus_symbol_Count == 2) {
			reel_Stop_time = 2f;
		}
	}

	public void setScatterSpinCount (int count)
	{
		scatter_spin_Count = count;
		BT_FreeSpin_Count.text = scatter_spin_Count.ToString ();
	}

	public void setBonusSpinCount (int count)
	{
		// Bonus and scatter counts share the same label.
		bonus_spin_Count = count;
		BT_FreeSpin_Count.text = bonus_spin_Count.ToString ();
	}

	// Reel_Spin 응답 패킷 처리
	public void Protocol_ReelSpin_Response (ACECASINO_Reel_Spin xmlACECASINO_ReelSpin)
	{
		// From here on, the stop button can hand the reels this answer.
		isResponse = true;
		GamePlayDatas.xml_ReelSpin = xmlACECASINO_ReelSpin;
		GamePlayDatas.xml_WinInfo = xmlACECASINO_ReelSpin.WININFO;

		GameObject.Find ("TOP_bar").GetComponent<sc_TopUI> ().isFirstSpin = false;

		// The player's coins, lobby free spins, level and exp are replaced by the server's values,
		// not adjusted locally.
		DorteRia.Global.GlobalVariable.c_gv.myInfo.coin = long.Parse (xmlACECASINO_ReelSpin.coin);
		DorteRia.Global.GlobalVariable.c_gv.myInfo.lobby_freespin = int.Parse (xmlACECASINO_ReelSpin.lobby_freespin);
		DorteRia.Global.GlobalVariable.c_gv.myInfo.level = int.Parse (xmlACECASINO_ReelSpin.user_level);
		DorteRia.Global.GlobalVariable.c_gv.myInfo.exp = long.Parse (xmlACECASINO_ReelSpin.exp);

		// gameInfoObj is indexed by slot number minus 1, so slot 6 writes entry 5.
		DorteRia.Networks.c_xml.gameInfoObj [DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1] ["machine_level"] = xmlACECASINO_ReelSpin.machine_level;
		DorteRia.Networks.c_xml.gameInfoObj [DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1] ["machine_exp"] = xmlACECASINO_ReelSpin.machine_exp;

		winPrice = long.Parse (xmlACECASINO_ReelSpin.total_amount);

		GamePlayDatas.SlotLevel = int.Parse (xmlACECASINO_ReelSpin.machine_level);
		GamePlayDatas.UserLevel = int.Parse (xmlACECASINO_ReelSpin.user_level);

		// Wins are summed only during a bonus or free spin session, for TotalWinPopup.
		if (isTotalWin) {
			total_win = total_win + winPrice;
		}

		isWin = int.Parse (GamePlayDatas.xml_WinInfo.win_count) > 0;
		isBonus = int.Parse (xmlACECASINO_ReelSpin.BONUSINFO.bonus_freespin_count) > 0;
		isScatter = int.Parse (xmlACECASINO_ReelSpin.SCATTERINFO.scatter_freespin_count) > 0;
		isStunWild = xmlACECASINO_ReelSpin.is_stun_wild_spin.Equals ("Y");
		isLevelUp = xmlACECASINO_ReelSpin.is_machine_levelup.Equals ("Y");

		// The server's remaining count replaces the one decremented in StartSlotSpin.
		if (SlotMode == GamePlayDatas.STATE_BONUS) {
			setBonusSpinCount (int.Parse (xmlACECASINO_ReelSpin.bonus_spin));
		} else if (SlotMode == GamePlayDatas.STATE_SCATTER) {
			setScatterSpinCount (int.Parse (xmlACECASINO_ReelSpin.free_spin));
		}
		// The reels are fed after the delays, unless StopSlotSpin cancels this first.
		StartCoroutine (ReelSpinResponseCoroutine ());
	}

	// Popup_TotalWin.BackToSlot
	public void SetNormalMode ()
	{
		SlotMode = GamePlayDatas.STATE_NORMAL;
		spinType = GamePlayDatas.SPIN_NORMAL;

		BT_FreeSpin.SetActive (false);
		if (isAutoSpin) {
			SetSpinButton (false, false, true);
		} else {
			SetSpinButton (true, false, false);
		}
		isAvailableSpin = true;

		// A level-up latched during free spins is shown here, before auto spin goes on.
		checkLevelUpPopup ();
		if (isAutoSpin) {
			StartSlotSpin ();
		}
	}

	public void checkLevelUpPopup ()
	{
		if (_levelup && SlotMode == GamePlayDatas.STATE_NORMAL) {
			// slotinfoObj is indexed by level minus 1, so level 3 reads entry 2's reward spins,
			// chips and bet.
			popup_LevelUp.SetLevelUpText (GamePlayDatas.SlotLevel.ToString (),
			                              DorteRia.Networks.c_xml.slotinfoObj [GamePlayDatas.SlotLevel - 1] ["reward_spin"],
			                              DorteRia.Networks.c_xml.slotinfoObj [GamePlayDatas.SlotLevel - 1] ["reward_chip"],
			                              DorteRia.Networks.c_xml.slotinfoObj [GamePlayDatas.SlotLevel - 1] ["bet"]);
			popup_LevelUp.StartPopUpAnimation ();
			_levelup = false;
		}
	}

	public void TotalWinPopup ()
	{
		popup_TotalWin.SetTotalWinText (total_win.ToString ());
		popup_TotalWin.StartPopUpAnimation ();
		// Resetting here starts the next session's total from zero.
		isTotalWin = false;
		total_win = 0;
	}

	public void SetScatterSetting ()
	{
		// Both counts come from the last answer.
		popup_BonusScatter.SetFreeSpinText (GamePlayDatas.xml_ReelSpin.SCATTERINFO.scatter_count,
		                                    GamePlayDatas.xml_ReelSpin.SCATTERINFO.scatter_freespin_count);
		popup_BonusScatter.StartScatterAnimation ();
	}

	public void SetBonusSetting ()
	{
		popup_BonusScatter.SetBonusSpinText (GamePlayDatas.xml_ReelSpin.BONUSINFO.bonus_count,
		                                     GamePlayDatas.xml_ReelSpin.BONUSINFO.bonus_freespin_count);
		popup_BonusScatter.StartBonusAnimation ();
	}

	// Popup_BonusScatter.SetSlotMode
	public void SetBonusMode ()
	{
		// Starts adding wins into total_win for the whole session.
		isTotalWin = true;

		SetSpinButton (false, false, false);
		BT_FreeSpin.SetActive (true);

		SlotMode = GamePlayDatas.STATE_BONUS;
		spinType = GamePlayDatas.SPIN_BONUS;

		// Before any answer in this scene, the count comes from the saved in-game info.
		if (GamePlayDatas.xml_ReelSpin != null) {
			setBonusSpinCount (int.Parse (GamePlayDatas.xml_ReelSpin.bonus_spin));
		} else {
			setBonusSpinCount (int.Parse (DorteRia.Networks.c_xml.ingameInfoObj ["bonus_spin"]));
		}

		// StartSlotSpin then shows this count minus one.
		StartSlotSpin ();
	}

	// Popup_BonusScatter.SetSlotMode
	public void SetScatterMode ()
	{
		isTotalWin = true;

		SetSpinButton (false, false, false);
		BT_FreeSpin.SetActive (true);

		SlotMode = GamePlayDatas.STATE_SCATTER;
		spinType = GamePlayDatas.SPIN_SCATTER;

		if (GamePlayDatas.xml_ReelSpin != null) {
			setScatterSpinCount (int.Parse (GamePlayDatas.xml_ReelSpin.free_spin));
		} else {
			setScatterSpinCount (int.Parse (DorteRia.Networks.c_xml.ingameInfoObj ["free_spin"]));
		}

		StartSlotSpin ();
	}
}
