/*
 * Runs one slot machine scene. On start it reads saved session data to restore held wild symbols
 * and any unfinished bonus or free-spin round. Each spin goes from StartSlotSpin, which resets
 * per-spin flags, sends the spin request and sets the reels turning, to
 * Protocol_ReelSpin_Response. That method stores the reply in shared GamePlayDatas fields and
 * starts a coroutine that hands each reel its result after a delay. SpinAllEnd then settles the
 * spin from the reply flags and SlotMode: jackpot or win effects, stun-wild copies, the bonus or
 * scatter popup, another automatic or free spin, or the total-win popup. The public boolean fields
 * carry state between these calls, and Slot_Init clears most of them before each request.
 */
using UnityEngine;
using System.Collections;

public class GamePlay_SlotManager_2 : MonoBehaviour
{
	public GamePlay_ReelManager_2 gamePlay_ReelManager_2;
	public GamePlay_UIManager_2 gamePlay_UIManager;
	public GamePlay_EffectManager_2 gamePlay_EffectManager_2;
	public Popup_BonusScatter popup_BonusScatter;
	public Popup_LevelUp popup_LevelUp;
	public Popup_TotalWin popup_TotalWin;
	public JackPotNotSpin jackNotPotSpin;
	public tk2dSlicedSprite Black_BG;
	public GameObject BonusMode_Set;
	public GameObject[] stunWildArray;
	public GameObject stunWildSymbol;

	/// <summary>
	/// Filled in Start from the active child objects, indexed by the reel digit in each child's
	/// name; every method here loops over all five entries, so each must be set.
	/// </summary>
	public GamePlay_ReelManager_2[] Reel_Item = new GamePlay_ReelManager_2[5];
	/// <summary>
	/// Fifteen symbol cells whose transform parent is their reel; CheckStartSpinMode treats indices
	/// 0–4, 5–9 and 10–14 as three bands of five.
	/// </summary>
	public GameObject[] Symbol_Idx = new GameObject[15];

	/// <summary>
	/// Gate for StartSlotSpin: Slot_Init clears it, and it is set again in SpinAllEnd, in
	/// SetNormalMode, or when a spin is refused for lack of coins.
	/// </summary>
	public bool isAvailableSpin = true;
	/// <summary>
	/// False from Slot_Init until SpinAllEnd; StopAutoSpin uses it to tell whether reels are still
	/// running.
	/// </summary>
	public bool isAllEnd = true;
	/// <summary>
	/// True only once a server reply is stored; StopSlotSpin and StopAutoSpin do nothing before
	/// then because ReelSpinStop reads the reply's reel data.
	/// </summary>
	public bool isResponse = false;
	public bool isSlotStoping = false;
	public bool isAutoSpin = false;
	/// <summary>
	/// Set when auto spin is stopped while reels are still running, and cleared in SpinAllEnd;
	/// while set, StartSlotSpin and StartSlotSpin_Sub send no request.
	/// </summary>
	public bool isStopingAutoSpin = false;
	public bool isBonus = false;
	public bool isScatter = false;
	public bool isStunWild = false;
	public bool isLevelUp = false;
	public bool isUserLevelUp = false;
	public bool isTotalWin = false;
	/// <summary>
	/// Holds a machine level-up from SpinAllEnd until checkLevelUpPopup, which only shows it in
	/// normal mode.
	/// </summary>
	public bool _levelup = false;
	public bool isJackPot = false;
	public bool isWin = false;
	
	public tk2dUIItem BT_Auto;
	public tk2dUIItem BT_Spin;
	public tk2dUIItem BT_Stop;
	public GameObject BT_FreeSpin;
	public tk2dTextMesh BT_FreeSpin_Count;

	public tk2dUIUpDownButton BT_SpinState;
	public tk2dUIUpDownButton BT_LineDownstate;
	public tk2dUIUpDownButton BT_LineUpstate;
	public tk2dUIUpDownButton BT_BetDownstate;
	public tk2dUIUpDownButton BT_BetUpstate;
	public tk2dUIUpDownButton BT_MaxBetDownstate;
	public tk2dUIUpDownButton BT_PayTable;

	public Animator reelEffect_Anim;

	/// <summary>
	/// One of STATE_NORMAL, STATE_BONUS or STATE_SCATTER; SetNormalMode, SetBonusMode and
	/// SetScatterMode change it together with spinType, which is sent with each request.
	/// </summary>
	public int SlotMode = GamePlayDatas.STATE_NORMAL;
	private string spinType = GamePlayDatas.SPIN_NORMAL;

	/// <summary>
	/// Sum of total_amount over the replies received while isTotalWin is true, from SetBonusMode or
	/// SetScatterMode until TotalWinPopup resets it.
	/// </summary>
	public long total_win;

	/// <summary>
	/// Counts scatter symbols found on reels already handed their result; when this or the bonus
	/// count reaches 2, the remaining reels stop more slowly.
	/// </summary>
	[HideInInspector]public int scatter_symbol_Count = 0;
	[HideInInspector]public int bonus_symbol_Count = 0;
	/// <summary>
	/// Reset in Slot_Init and read in SpinAllEnd to hide the reel effect when either reaches 2.
	/// </summary>
	[HideInInspector]public int scatter_reelsymbol_Count = 0;
	[HideInInspector]public int bonus_reelsymbol_Count = 0;
	/// <summary>
	/// Spins left in the current scatter or bonus round; both setters write the same
	/// BT_FreeSpin_Count label.
	/// </summary>
	[HideInInspector]public int scatter_spin_Count = 0;
	[HideInInspector]public int bonus_spin_Count = 0;
	/// <summary>
	/// Seconds between one reel's result handover and the next; delay_Stop_time is the wait before
	/// the first. Slot_Init restores both, and StopSlotSpin sets both to 0.
	/// </summary>
	private float reel_Stop_time = 0.25f;
	private float delay_Stop_time = 1f;

	/// <summary>
	/// Total bet copied when the request is sent; winPrice is total_amount from the latest reply.
	/// </summary>
	public int betPrice;
	public long winPrice;

	/// <summary>
	/// Lets destroySwitchAutoSpin cancel a pending switch during the one-second wait in
	/// SwitchAutoSpinCoroutine.
	/// </summary>
	private bool isAutoSwitch = false;

	// Use this for initialization
	void Start ()
	{
		// Cleared so that code reading spin counts uses the session values in ingameInfoObj until
		// the first reply arrives.
		GamePlayDatas.xml_ReelSpin = null;
		GameObject.Find ("SceneManager").GetComponent<ACSceneManager> ().UI_Loading.SetActive (false);
		
		if (SoundList.isMusicSound) {
			AudioController.Play (SoundList.Sound_Slot2_BGM);
		}

		// The machine id must be set before the bonus and scatter symbols are looked up with it.
		GamePlayDatas.machineID = DorteRia.Global.GlobalVariable.c_gv.iSlotNum;

		GamePlayDatas.SetSlotBonus (GamePlayDatas.machineID);
		GamePlayDatas.SetSlotScatter (GamePlayDatas.machineID);
		
		// Only active children are used. The reel number is the single character at position 5 of
		// the child's name, so a child with '3' there goes to Reel_Item[2]. A non-digit throws
		// FormatException, and a digit outside 1–5 is out of range.
		for (int i = 0; i < gameObject.transform.childCount; i ++) {
			if (gameObject.transform.GetChild(i).gameObject.activeSelf){
				Reel_Item[int.Parse (gameObject.transform.GetChild (i).name.Substring (5, 1)) - 1]
					= gameObject.transform.GetChild (i).GetComponent<GamePlay_ReelManager_2> ();
			}
		}

		// ReelInit runs on all five entries, so every slot needs an active child; an empty one
		// throws here.
		foreach (GamePlay_ReelManager_2 item in Reel_Item) {
			item.ReelInit ();
		}

		// Runs after the reels are initialised because it places symbols on them and may start a
		// spin.
		CheckStartSpinMode ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The Escape key (Back on Android) always returns to the lobby scene.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GameObject.Find ("SceneManager").GetComponent<ACSceneManager> ().MoveToScene ("LobbyScene", 2);
		}
	}

	IEnumerator TestCoroutine() {
		while (true) {
			int rand = Random.Range (1, 15);

			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// Restores the state saved in ingameInfoObj. save_data_1 lists cells holding wilds,
	/// save_data_2 lists long-wild cells for a bonus round, and bonus_spin or free_spin resumes a
	/// round. The stun effect is only registered when save_data_1 is non-empty and none of the
	/// later branches run.
	/// </summary>
	public void CheckStartSpinMode(){
		
		bool isMaxBetMode = false;
		//long wild list
		if(DorteRia.Networks.c_xml.ingameInfoObj["save_data_1"].Length != 0){
			isMaxBetMode = true;
			// Sized by the comma-separated entries, so "2,7" gives an array of 2.
			stunWildArray = new GameObject[DorteRia.Networks.c_xml.ingameInfoObj["save_data_1"].ToString().Split (new char[]{','}).Length];
			
			string[] NStr1 = DorteRia.Networks.c_xml.ingameInfoObj["save_data_1"].ToString().Split (new char[]{','});
			for (int i = 0; i < NStr1.Length; i++)
			{
				string defPath = null;
				GameObject tempvo = null;
				
				// Each entry's cell picks its parent reel. The field is overwritten on every pass
				// and ends up pointing at the last entry's reel.
				gamePlay_ReelManager_2 = Symbol_Idx [int.Parse (NStr1 [i])].transform.parent.GetComponent<GamePlay_ReelManager_2> ();
				
				// Uses prefab option 1 of the SpawnPool on this object; the bonus branch below
				// uses option 0.
				defPath = gameObject.GetComponent<PathologicalGames.SpawnPool>()._perPrefabPoolOptions[1].prefab.name;
				
				tempvo = PathologicalGames.PoolManager.Pools ["LongWild"].Spawn (defPath).gameObject;
				
				tempvo.transform.parent = gamePlay_ReelManager_2.transform;
				
				stunWildArray[i] = tempvo;
				stunWildArray[i].GetComponent<tk2dSprite>().SetSprite("16");
				stunWildArray[i].GetComponent<tk2dSprite> ().SortingOrder = 5;
				stunWildArray[i].transform.position = Symbol_Idx[i].transform.position ;
				
				// The parsed cell index chooses the position argument: 0–4 gives 4, 5–9 gives 3
				// and 10–14 gives 2, so "7" gives 3. Indices of 15 or more have already thrown at
				// the Symbol_Idx lookup.
				if (int.Parse (NStr1 [i]) < 5) {
					gamePlay_ReelManager_2.SetSymbolPos (tempvo, 0f, 4 );
				} else if (int.Parse (NStr1 [i]) < 10) {
					gamePlay_ReelManager_2.SetSymbolPos (tempvo, 0f, 3);
				} else if (int.Parse (NStr1 [i]) < 15) {
					gamePlay_ReelManager_2.SetSymbolPos (tempvo, 0f, 2);
				}
			}
		}

		if(DorteRia.Networks.c_xml.ingameInfoObj["save_data_2"].Length != 0){
			isMaxBetMode = false;
			// Long wilds are only rebuilt while bonus spins remain.
			if(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]) > 0){
				//long wild list
				string[] NStr = DorteRia.Networks.c_xml.ingameInfoObj["save_data_2"].ToString().Split (new char[]{','});
				for (int i = 0; i < NStr.Length; i++)
				{
					string defPath = null;
					GameObject tempvo = null;
					
					gamePlay_ReelManager_2 = Symbol_Idx [int.Parse (NStr [i])].transform.parent.GetComponent<GamePlay_ReelManager_2> ();
					
					defPath = gameObject.GetComponent<PathologicalGames.SpawnPool>()._perPrefabPoolOptions[0].prefab.name;
					
					tempvo = PathologicalGames.PoolManager.Pools ["LongWild"].Spawn (defPath).gameObject;
					
					tempvo.transform.parent = gamePlay_ReelManager_2.transform;
					
					// Each spawned long wild is stored on its reel. A second entry on the same
					// reel replaces that reference.
					gamePlay_ReelManager_2.longsymbol = tempvo;
					
					// The index is shifted by five before banding, and the same value goes to
					// SetMoveCount. For example, "12" becomes 17, which is under 20, so both calls
					// get 2.
					if (int.Parse (NStr [i]) + 5 < 10) {
						gamePlay_ReelManager_2.SetSymbolPos (tempvo, 0f, 4 );
						tempvo.GetComponent<GamePlay_LongWildSymbol_2>().SetMoveCount(4);
					} else if (int.Parse (NStr [i]) + 5 < 15) {
						gamePlay_ReelManager_2.SetSymbolPos (tempvo, 0f, 3);
						tempvo.GetComponent<GamePlay_LongWildSymbol_2>().SetMoveCount(3);
					} else if (int.Parse (NStr [i]) + 5 < 20) {
						gamePlay_ReelManager_2.SetSymbolPos (tempvo, 0f, 2);
						tempvo.GetComponent<GamePlay_LongWildSymbol_2>().SetMoveCount(2);
					} else if (int.Parse (NStr [i]) + 5 < 25) {
						gamePlay_ReelManager_2.SetSymbolPos (tempvo, 0f, 1);
						tempvo.GetComponent<GamePlay_LongWildSymbol_2>().SetMoveCount(1);
					}
					tempvo.GetComponent<GamePlay_LongWildSymbol_2> ().FindParent ();
				}
			}
		}
				
		//bonus & scatter spin
		if(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]) > 0){
			isMaxBetMode = false;
			setBonusSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]));
			
			// Line, bet, max-bet and pay-table buttons are shown pressed and disabled for the
			// whole round.
			BT_LineDownstate.downStateGO.SetActive (true);
			BT_LineUpstate.downStateGO.SetActive (true);
			BT_BetDownstate.downStateGO.SetActive (true);
			BT_BetUpstate.downStateGO.SetActive (true);
			BT_MaxBetDownstate.downStateGO.SetActive (true);
			BT_PayTable.downStateGO.SetActive (true);
			
			BT_LineDownstate.upStateGO.SetActive (false);
			BT_LineUpstate.upStateGO.SetActive (false);
			BT_BetDownstate.upStateGO.SetActive (false);
			BT_BetUpstate.upStateGO.SetActive (false);
			BT_MaxBetDownstate.upStateGO.SetActive (false);
			BT_PayTable.upStateGO.SetActive (false);
			
			BT_LineDownstate.enabled = false;
			BT_LineUpstate.enabled = false;
			BT_BetDownstate.enabled = false;
			BT_BetUpstate.enabled = false;
			BT_MaxBetDownstate.enabled = false;
			BT_PayTable.enabled = false;
			
			// SetBonusMode sets the mode and count and then calls StartSlotSpin.
			SetBonusMode();
			
		}else if(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["free_spin"]) > 0){
			isMaxBetMode = false;
			setScatterSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["free_spin"]));
			
			BT_LineDownstate.downStateGO.SetActive (true);
			BT_LineUpstate.downStateGO.SetActive (true);
			BT_BetDownstate.downStateGO.SetActive (true);
			BT_BetUpstate.downStateGO.SetActive (true);
			BT_MaxBetDownstate.downStateGO.SetActive (true);
			BT_PayTable.downStateGO.SetActive (true);
			
			BT_LineDownstate.upStateGO.SetActive (false);
			BT_LineUpstate.upStateGO.SetActive (false);
			BT_BetDownstate.upStateGO.SetActive (false);
			BT_BetUpstate.upStateGO.SetActive (false);
			BT_MaxBetDownstate.upStateGO.SetActive (false);
			BT_PayTable.upStateGO.SetActive (false);
			
			BT_LineDownstate.enabled = false;
			BT_LineUpstate.enabled = false;
			BT_BetDownstate.enabled = false;
			BT_BetUpstate.enabled = false;
			BT_MaxBetDownstate.enabled = false;
			BT_PayTable.enabled = false;
			
			SetScatterMode ();
		}
		// Starts the stun symbol effect through ActionLoopManager for wilds restored from
		// save_data_1.
		if(isMaxBetMode) ActionLoopManager.RegistAction(new ActionLoopManager.ActionPackage(){mActionLoopDelegate = gamePlay_EffectManager_2.stunSymbolEffectPlayStart});
	}
	
	/// <summary>
	/// Resets per-spin state before each request. The stop timings come back to 1 s and 0.25 s
	/// because StopSlotSpin zeroes them.
	/// </summary>
	public void Slot_Init ()
	{
		delay_Stop_time = 1f;
		reel_Stop_time = 0.25f;
		isAvailableSpin = false;
		isResponse = false;
		isSlotStoping = false;
		isAllEnd = false;
		scatter_symbol_Count = 0;
		bonus_symbol_Count = 0;
		scatter_reelsymbol_Count = 0;
		bonus_reelsymbol_Count = 0;
		
		// The win symbol effect is only stopped if one exists.
		if(gamePlay_EffectManager_2.win != null){
			gamePlay_EffectManager_2.playAnim = false;
			gamePlay_EffectManager_2.WinSymbolEffectStopDirect();
		}
		isWin = false;
		isBonus = false;
		isScatter = false;
		isLevelUp = false;
		isJackPot = false;
		isUserLevelUp = false;
	}

	/// <summary>
	/// Switches to auto spin after one second, unless destroySwitchAutoSpin is called within that
	/// second.
	/// </summary>
	public void SwitchAutoSpin(){
		StartCoroutine(SwitchAutoSpinCoroutine());
	}

	IEnumerator SwitchAutoSpinCoroutine(){
		isAutoSwitch = true;
		yield return new WaitForSeconds(1f);
		// False here means destroySwitchAutoSpin ran during the wait, so nothing changes.
		if(isAutoSwitch){
			if(gamePlay_EffectManager_2.win != null){
				gamePlay_EffectManager_2.playAnim = false;
				gamePlay_EffectManager_2.WinSymbolEffectStopDirect();
			}
			
			BT_SpinState.upStateGO.SetActive (true);
			BT_SpinState.downStateGO.SetActive (false);
			BT_Auto.gameObject.SetActive (true);
			BT_Spin.gameObject.SetActive (false);
			BT_Stop.gameObject.SetActive (false);
			
			isAutoSpin = true;
			
			BT_LineDownstate.downStateGO.SetActive (true);
			BT_LineUpstate.downStateGO.SetActive (true);
			BT_BetDownstate.downStateGO.SetActive (true);
			BT_BetUpstate.downStateGO.SetActive (true);
			BT_MaxBetDownstate.downStateGO.SetActive (true);
			BT_PayTable.downStateGO.SetActive (true);
			
			BT_LineDownstate.upStateGO.SetActive (false);
			BT_LineUpstate.upStateGO.SetActive (false);
			BT_BetDownstate.upStateGO.SetActive (false);
			BT_BetUpstate.upStateGO.SetActive (false);
			BT_MaxBetDownstate.upStateGO.SetActive (false);
			BT_PayTable.upStateGO.SetActive (false);
			
			BT_LineDownstate.enabled = false;
			BT_LineUpstate.enabled = false;
			BT_BetDownstate.enabled = false;
			BT_BetUpstate.enabled = false;
			BT_MaxBetDownstate.enabled = false;
			BT_PayTable.enabled = false;
			
			// If a spin is still running, StartSlotSpin returns at once. isAutoSpin stays set, so
			// SpinAllEnd starts the next spin.
			StartSlotSpin ();
		}

	}
	
	public void destroySwitchAutoSpin(){
		isAutoSwitch = false;
	}
	
	/// <summary>
	/// Does nothing before the reply arrives. Afterwards it stops the reels at once and turns auto
	/// off. If the reels have not all finished, isStopingAutoSpin blocks any new spin until
	/// SpinAllEnd.
	/// </summary>
	public void StopAutoSpin(){
		if (isResponse){
			StopSlotSpin();
			isAutoSpin = false;
			if(!isAllEnd){
				isStopingAutoSpin = true;
			}
			// The Spin button shows when a new spin is allowed; the Stop button shows while the
			// reels still run.
			if (isAvailableSpin){
				BT_Auto.gameObject.SetActive (false);
				BT_Spin.gameObject.SetActive (true);
				BT_Stop.gameObject.SetActive (false);
			}else if(!isAllEnd){
				BT_Auto.gameObject.SetActive (false);
				BT_Spin.gameObject.SetActive (false);
				BT_Stop.gameObject.SetActive (true);
			}else if(isAllEnd){
				BT_Auto.gameObject.SetActive (false);
				BT_Spin.gameObject.SetActive (true);
				BT_Stop.gameObject.SetActive (false);
				
			}
		}
	}

	public void SendSpinProtocol ()
	{
		// The total bet is recorded here, while the request carries spinType, line count, machine
		// id and the per-line bet.
		betPrice = gamePlay_UIManager.totalbetPrice;
		Protocol_Reel_Spin.Request (spinType, gamePlay_UIManager.lineCount.ToString (), GamePlayDatas.machineID.ToString (), gamePlay_UIManager.betPrice.ToString ());
	}

	public void StartSlotSpin ()
	{
		
		// Blocks repeat calls while a spin is in progress; see isAvailableSpin.
		if (!isAvailableSpin) {
			return;
		}

		// Coins are only checked in normal mode, since bonus and scatter spins are not paid for.
		if(SlotMode != GamePlayDatas.STATE_BONUS && SlotMode != GamePlayDatas.STATE_SCATTER){

			// For example, 900 coins against a 1000 total bet refuses the spin, opens the
			// need-chip popup, turns auto off and re-enables the controls.
			if(DorteRia.Global.GlobalVariable.c_gv.myInfo.coin < gamePlay_UIManager.totalbetPrice){
				
				GameObject.Find("TOP_bar").GetComponent<sc_TopUI>().Open_NeedChip();
				isAutoSpin = false;

				BT_Stop.gameObject.SetActive (false);
				BT_Spin.gameObject.SetActive (true);
				BT_Auto.gameObject.SetActive (false);
				
				BT_LineDownstate.downStateGO.SetActive (false);
				BT_LineUpstate.downStateGO.SetActive (false);
				BT_BetDownstate.downStateGO.SetActive (false);
				BT_BetUpstate.downStateGO.SetActive (false);
				BT_MaxBetDownstate.downStateGO.SetActive (false);
				BT_PayTable.downStateGO.SetActive (false);
				
				BT_LineDownstate.upStateGO.SetActive (true);
				BT_LineUpstate.upStateGO.SetActive (true);
				BT_BetDownstate.upStateGO.SetActive (true);
				BT_BetUpstate.upStateGO.SetActive (true);
				BT_MaxBetDownstate.upStateGO.SetActive (true);
				BT_PayTable.upStateGO.SetActive (true);
				
				isAvailableSpin = true;
				
				BT_LineDownstate.enabled = true;
				BT_LineUpstate.enabled = true;
				BT_BetDownstate.enabled = true;
				BT_BetUpstate.enabled = true;
				BT_MaxBetDownstate.enabled = true;
				BT_PayTable.enabled = true;
				return;
			}
			gamePlay_UIManager.SetChip ();
		}
		gamePlay_EffectManager_2.StopWinTextEffect ();
		// The counter shows one fewer than the last known count, from the latest reply or else the
		// session data; for example, bonus_spin "5" shows 4. Protocol_ReelSpin_Response later sets
		// it to the server's value.
		if (GamePlayDatas.xml_ReelSpin != null) {
			if (SlotMode == GamePlayDatas.STATE_BONUS) {
				setBonusSpinCount (int.Parse (GamePlayDatas.xml_ReelSpin.bonus_spin) - 1);
			} else if (SlotMode == GamePlayDatas.STATE_SCATTER) {
				setScatterSpinCount (int.Parse (GamePlayDatas.xml_ReelSpin.free_spin) - 1);
			}
		} else {
			if (SlotMode == GamePlayDatas.STATE_BONUS) {
				setBonusSpinCount (int.Parse (DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]) - 1);
			} else if (SlotMode == GamePlayDatas.STATE_SCATTER) {
				setScatterSpinCount (int.Parse (DorteRia.Networks.c_xml.ingameInfoObj["free_spin"]) - 1);
			}
		}

		// isStunWild is set from the previous reply and is not cleared by Slot_Init, so while it
		// holds, this method sends no request; StartSlotSpin_Sub has no such check.
		if(!isStunWild && !isStopingAutoSpin){
			if (SoundList.isEffectSound) {
				AudioController.Play (SoundList.Sound_Common_SpinClick);
			}
			
			// Flags are cleared before the request so that the reply handler and SpinAllEnd only
			// see this spin's results.
			Slot_Init ();
			SendSpinProtocol ();
			
			Black_BG.SortingOrder = -3;
			
			if (!isAutoSpin && SlotMode == GamePlayDatas.STATE_NORMAL) {
				BT_Stop.gameObject.SetActive (true);
				BT_Spin.gameObject.SetActive (false);
				BT_Auto.gameObject.SetActive (false);
				
				BT_LineDownstate.downStateGO.SetActive (true);
				BT_LineUpstate.downStateGO.SetActive (true);
				BT_BetDownstate.downStateGO.SetActive (true);
				BT_BetUpstate.downStateGO.SetActive (true);
				BT_MaxBetDownstate.downStateGO.SetActive (true);
				BT_PayTable.downStateGO.SetActive (true);
				
				BT_LineDownstate.upStateGO.SetActive (false);
				BT_LineUpstate.upStateGO.SetActive (false);
				BT_BetDownstate.upStateGO.SetActive (false);
				BT_BetUpstate.upStateGO.SetActive (false);
				BT_MaxBetDownstate.upStateGO.SetActive (false);
				BT_PayTable.upStateGO.SetActive (false);
				
				BT_LineDownstate.enabled = false;
				BT_LineUpstate.enabled = false;
				BT_BetDownstate.enabled = false;
				BT_BetUpstate.enabled = false;
				BT_MaxBetDownstate.enabled = false;
				BT_PayTable.enabled = false;
			}
			
			if (SoundList.isEffectSound) {
				AudioController.Play (SoundList.Sound_Slot2_Spin);
			}
			
			//playback
			for (int i = 0; i < Reel_Item.Length; i ++) {
				Reel_Item [i].StartReelSpin ();
			}
		}

	}
	/// <summary>
	/// Does the request-and-spin part of StartSlotSpin. It skips the isAvailableSpin gate, the coin
	/// check, the counter update, the win-text stop, the isStunWild check and the Black_BG change.
	/// </summary>
	public void StartSlotSpin_Sub ()
	{
		if(!isStopingAutoSpin){
			if (SoundList.isEffectSound) {
				AudioController.Play (SoundList.Sound_Common_SpinClick);
			}
			
			Slot_Init ();
			SendSpinProtocol ();
			
			if (!isAutoSpin && SlotMode == GamePlayDatas.STATE_NORMAL) {
				BT_Stop.gameObject.SetActive (true);
				BT_Spin.gameObject.SetActive (false);
				BT_Auto.gameObject.SetActive (false);
				
				BT_LineDownstate.downStateGO.SetActive (true);
				BT_LineUpstate.downStateGO.SetActive (true);
				BT_BetDownstate.downStateGO.SetActive (true);
				BT_BetUpstate.downStateGO.SetActive (true);
				BT_MaxBetDownstate.downStateGO.SetActive (true);
				BT_PayTable.downStateGO.SetActive (true);
				
				BT_LineDownstate.upStateGO.SetActive (false);
				BT_LineUpstate.upStateGO.SetActive (false);
				BT_BetDownstate.upStateGO.SetActive (false);
				BT_BetUpstate.upStateGO.SetActive (false);
				BT_MaxBetDownstate.upStateGO.SetActive (false);
				BT_PayTable.upStateGO.SetActive (false);
				
				BT_LineDownstate.enabled = false;
				BT_LineUpstate.enabled = false;
				BT_BetDownstate.enabled = false;
				BT_BetUpstate.enabled = false;
				BT_MaxBetDownstate.enabled = false;
				BT_PayTable.enabled = false;
			}
			
			if (SoundList.isEffectSound) {
				AudioController.Play (SoundList.Sound_Slot2_Spin);
			}
			
			//playback
			for (int i = 0; i < Reel_Item.Length; i ++) {
				Reel_Item [i].StartReelSpin ();
			}
		}
	}

	public void StopSlotSpin ()
	{
		// Needs a stored reply because ReelSpinStop hands every reel its result from it.
		if (isResponse) {
			if (SoundList.isEffectSound) {
				AudioController.Play (SoundList.Sound_Common_StopClick);
			}
			
			// Cancels the staged handover coroutine and any other coroutine on this component,
			// including a pending SwitchAutoSpinCoroutine.
			StopAllCoroutines ();
			delay_Stop_time = 0f;
			reel_Stop_time = 0f;
			
			// All reels get their results at once. The scatter and bonus symbol counting in the
			// coroutine is skipped for reels it had not reached.
			ReelSpinStop();
		}
	}

	/// <summary>
	/// Waits delay_Stop_time, then hands reels their results one at a time, waiting reel_Stop_time
	/// before each. With defaults the last reel gets its result at 1 + 5 × 0.25 = 2.25 s.
	/// </summary>
	IEnumerator ReelSpinResponseCoroutine ()
	{
		yield return new WaitForSeconds (delay_Stop_time);
		isSlotStoping = true;
		for (int i = 0; i < Reel_Item.Length; i ++) {
			yield return new WaitForSeconds (reel_Stop_time);
			// Each reel's three visible positions, sid_0 to sid_2, are checked before its
			// handover. Once a second scatter or bonus is counted, the following reels each wait 2
			// s. For example, scatters on reels 1 and 2 give 1 + 0.25 + 0.25 + 2 + 2 + 2 = 7.5 s.
			if (GamePlayDatas.ScatterSymbol == int.Parse (GamePlayDatas.xml_ReelSpin.REELINFO.REELs [i].sid_0)) {
				setScatterSymbolCount ();
			}
			if (GamePlayDatas.BonusSymbol == int.Parse (GamePlayDatas.xml_ReelSpin.REELINFO.REELs [i].sid_0)) {
				setBonusSymbolCount ();
			}
			if (GamePlayDatas.ScatterSymbol == int.Parse (GamePlayDatas.xml_ReelSpin.REELINFO.REELs [i].sid_1)) {
				setScatterSymbolCount ();
			}
			if (GamePlayDatas.BonusSymbol == int.Parse (GamePlayDatas.xml_ReelSpin.REELINFO.REELs [i].sid_1)) {
				setBonusSymbolCount ();
			}
			if (GamePlayDatas.ScatterSymbol == int.Parse (GamePlayDatas.xml_ReelSpin.REELINFO.REELs [i].sid_2)) {
				setScatterSymbolCount ();
			}
			if (GamePlayDatas.BonusSymbol == int.Parse (GamePlayDatas.xml_ReelSpin.REELINFO.REELs [i].sid_2)) {
				setBonusSymbolCount ();
			}
			Reel_Item [i].isResponse = true;
			Reel_Item [i].mReel = GamePlayDatas.xml_ReelSpin.REELINFO.REELs [i];
		}
	}
		
	/// <summary>
	/// Requires a stored reply; both callers check isResponse first.
	/// </summary>
	void ReelSpinStop ()
	{	
		isSlotStoping = true;
		for (int i = 0; i < Reel_Item.Length; i++) {
			Reel_Item [i].isResponse = true;
			Reel_Item [i].mReel = GamePlayDatas.xml_ReelSpin.REELINFO.REELs [i];
		}
	}

	/// <summary>
	/// Called once all reels have stopped. It restores the UI, then acts on the first matching
	/// outcome: jackpot, win, stun wild, then the mode-specific next step.
	/// </summary>
	public void SpinAllEnd ()
	{
		isAllEnd = true;
		isSlotStoping = false;
		
		// The reel effect is hidden by moving it off to y = 1000, deactivating it and stopping
		// playback.
		if (scatter_reelsymbol_Count	>= 2 || bonus_reelsymbol_Count >= 2){
			reelEffect_Anim.gameObject.transform.position = new Vector3 (gameObject.transform.position.x, 1000f, 10);
			reelEffect_Anim.gameObject.SetActive(false);
			reelEffect_Anim.StopPlayback();
		}

		// Returns the wild copies from CheckStartSpinMode or the previous stun-wild spin to the
		// pool. Setting the array to null keeps them from being returned twice.
		if (stunWildArray != null && stunWildArray.Length > 0) {
			for (int i = 0; i < stunWildArray.Length; i++) {
				PathologicalGames.PoolManager.Pools ["LongWild"].Despawn (stunWildArray[i].transform);
			}
			stunWildArray = null;
		}

		SetUIController ();

		if (isStopingAutoSpin) {
			isStopingAutoSpin = false;
		}
		
		// In manual normal play the controls are re-enabled. In auto, bonus or scatter play only
		// the spin gate reopens, so the calls below can spin again.
		if (!isAutoSpin && SlotMode == GamePlayDatas.STATE_NORMAL) {
			
			BT_Stop.gameObject.SetActive (false);
			BT_Spin.gameObject.SetActive (true);
			BT_Auto.gameObject.SetActive (false);
			
			BT_LineDownstate.downStateGO.SetActive (false);
			BT_LineUpstate.downStateGO.SetActive (false);
			BT_BetDownstate.downStateGO.SetActive (false);
			BT_BetUpstate.downStateGO.SetActive (false);
			BT_MaxBetDownstate.downStateGO.SetActive (false);
			BT_PayTable.downStateGO.SetActive (false);
			
			BT_LineDownstate.upStateGO.SetActive (true);
			BT_LineUpstate.upStateGO.SetActive (true);
			BT_BetDownstate.upStateGO.SetActive (true);
			BT_BetUpstate.upStateGO.SetActive (true);
			BT_MaxBetDownstate.upStateGO.SetActive (true);
			BT_PayTable.upStateGO.SetActive (true);
			
			isAvailableSpin = true;
			BT_LineDownstate.enabled = true;
			BT_LineUpstate.enabled = true;
			BT_BetDownstate.enabled = true;
			BT_BetUpstate.enabled = true;
			BT_MaxBetDownstate.enabled = true;
			BT_PayTable.enabled = true;

			
		}else if (isAutoSpin || SlotMode == GamePlayDatas.STATE_BONUS || SlotMode == GamePlayDatas.STATE_SCATTER) {
			isAvailableSpin = true;
		}
		
		// The level-up is kept for checkLevelUpPopup unless a jackpot also happened.
		if(isLevelUp && !isJackPot){
			_levelup = true;
		}
		
		// On a jackpot, win or stun wild this method starts no further spin or popup itself.
		if(isJackPot){
			jackNotPotSpin.StartJackPotAnimation();
		}else if(isWin){
			// The win effect is only started when the reply paid more than zero.
			if (winPrice > 0){
				gamePlay_EffectManager_2.playAnim = true;
				gamePlay_EffectManager_2.isStopEffect = false;

				ActionLoopManager.RegistAction(new ActionLoopManager.ActionPackage(){mActionLoopDelegate = gamePlay_EffectManager_2.WinSymbolEffectPlay});
			}
		}else if(isStunWild){


			// Cells showing sprite "16" are counted first to size the array. A second pass spawns
			// a copy over each of them, plus a copy with sprite "19" over each cell showing that
			// sprite. The stunWildSymbol field keeps the last of those.
			int countwild = 0;
			int countstunwild = 0;
			for (int i = 0; i < Symbol_Idx.Length; i++)
			{
				if(Symbol_Idx[i].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("16")){
					countwild++;
				}
			}
			stunWildArray = new GameObject[countwild];

			for (int i = 0; i < Symbol_Idx.Length; i++)
			{
				if(Symbol_Idx[i].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("19")){
					stunWildSymbol = PathologicalGames.PoolManager.Pools ["LongWild"].Spawn ("Symbol_Slot_2_Short").gameObject;
					
					stunWildSymbol.GetComponent<tk2dSprite>().SetSprite ("19");
					stunWildSymbol.GetComponent<tk2dSprite>().SortingOrder = 5;
					stunWildSymbol.transform.position = Symbol_Idx[i].transform.position;
				}else if(Symbol_Idx[i].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("16")){
					stunWildArray[countstunwild] = PathologicalGames.PoolManager.Pools ["LongWild"].Spawn ("Symbol_Slot_2_Short").gameObject;
					
					stunWildArray[countstunwild].GetComponent<tk2dSprite>().SetSprite ("16");
					stunWildArray[countstunwild].GetComponent<tk2dSprite>().SortingOrder = 5;
					stunWildArray[countstunwild].transform.position = Symbol_Idx[i].transform.position;
					countstunwild++;
				}
			}
			ActionLoopManager.RegistAction(new ActionLoopManager.ActionPackage(){mActionLoopDelegate = gamePlay_EffectManager_2.stunSymbolEffectPlay});
		}else if (SlotMode == GamePlayDatas.STATE_NORMAL){
			if(isBonus == false && isScatter == false){
				if (isAutoSpin) {
					StartSlotSpin ();
				}
			}else if(isBonus == true){
				SetBonusSetting();
			}else if(isScatter == true){
				SetScatterSetting();
			}
		}else if (SlotMode == GamePlayDatas.STATE_BONUS){
			if(isBonus == false && isScatter == false){
				if(bonus_spin_Count > 0){
					StartSlotSpin();
				}else if(bonus_spin_Count == 0 && int.Parse(GamePlayDatas.xml_ReelSpin.free_spin) > 0){
					foreach (GamePlay_ReelManager_2 item in Reel_Item) {
						item.ReelInit ();
					}
					PathologicalGames.PoolManager.Pools ["LongWild"].DespawnAll();
					SetScatterMode();
				}else{
					foreach (GamePlay_ReelManager_2 item in Reel_Item) {
						item.ReelInit ();
					}
					PathologicalGames.PoolManager.Pools ["LongWild"].DespawnAll();
					TotalWinPopup();
				}
			}else if(isBonus == true){
				SetBonusSetting();
			}
		}else if (SlotMode == GamePlayDatas.STATE_SCATTER){
			if(isBonus == false && isScatter == false){
				if(scatter_spin_Count > 0){
					StartSlotSpin();
				}else{
					TotalWinPopup();
				}
			}else if(isBonus == true){
				SetBonusSetting();
			}else if(isScatter == true){
				SetScatterSetting();
			}
		}
	}
	
	public void SetUIController(){
		gamePlay_UIManager.SetResultUIControll ();
	}

	public void setScatterSymbolCount ()
	{
		scatter_symbol_Count++;
		// Only the second symbol changes the timing; later ones leave it at 2 s until Slot_Init
		// resets it.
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
		bonus_spin_Count = count;
		BT_FreeSpin_Count.text = bonus_spin_Count.ToString ();
	}

	// Reel_Spin 응답 패킷 처리
	public void Protocol_ReelSpin_Response(ACECASINO_Reel_Spin xmlACECASINO_ReelSpin)
	{
		// Stores the reply where the other methods read it. isResponse allows stopping, and the
		// reply updates the player's coins, free spins, level and experience plus the machine
		// level and experience. gameInfoObj is indexed by iSlotNum − 1, so machine 1 is entry 0.
		GamePlayDatas.xml_WinInfo = null;
		isResponse = true;
		GamePlayDatas.xml_ReelSpin = xmlACECASINO_ReelSpin;
		GamePlayDatas.xml_WinInfo = xmlACECASINO_ReelSpin.WININFO;

		GameObject.Find ("TOP_bar").GetComponent<sc_TopUI>().isFirstSpin = false;
		
		DorteRia.Global.GlobalVariable.c_gv.myInfo.coin = long.Parse (xmlACECASINO_ReelSpin.coin);
		DorteRia.Global.GlobalVariable.c_gv.myInfo.lobby_freespin = int.Parse(xmlACECASINO_ReelSpin.lobby_freespin);
		DorteRia.Global.GlobalVariable.c_gv.myInfo.level = int.Parse (GamePlayDatas.xml_ReelSpin.user_level);
		DorteRia.Global.GlobalVariable.c_gv.myInfo.exp = long.Parse (GamePlayDatas.xml_ReelSpin.exp);
		
		DorteRia.Networks.c_xml.gameInfoObj[DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1]["machine_level"] = GamePlayDatas.xml_ReelSpin.machine_level;
		DorteRia.Networks.c_xml.gameInfoObj[DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1]["machine_exp"] = GamePlayDatas.xml_ReelSpin.machine_exp;
		
		winPrice = long.Parse (xmlACECASINO_ReelSpin.total_amount);
		
		GamePlayDatas.SlotLevel = int.Parse (GamePlayDatas.xml_ReelSpin.machine_level);
		GamePlayDatas.UserLevel = int.Parse (GamePlayDatas.xml_ReelSpin.user_level);

		// For example, 500 already summed plus a reply total_amount of 1200 gives 1700.
		if(isTotalWin){
			total_win = total_win + long.Parse (GamePlayDatas.xml_ReelSpin.total_amount);
		}
		
		if(int.Parse (GamePlayDatas.xml_WinInfo.win_count) > 0){
			isWin = true;
		}
		
		// These must run after SlotLevel and UserLevel are set above, because the level-up checks
		// copy those values.
		isBonus = Check_GetBonus();
		isScatter = Check_GetScatter();
	
		isStunWild = Check_StunWild();
		
		isLevelUp = Check_GetLevelUp();
		isUserLevelUp = Check_GetUserLevelUp();
		
		isJackPot = Check_GetJackPot();
		
		// Replaces the decremented count shown by StartSlotSpin with the server's count.
		if (SlotMode == GamePlayDatas.STATE_BONUS) {
			setBonusSpinCount (int.Parse (GamePlayDatas.xml_ReelSpin.bonus_spin));
		} else if (SlotMode == GamePlayDatas.STATE_SCATTER) {
			setScatterSpinCount (int.Parse (GamePlayDatas.xml_ReelSpin.free_spin));
		}
		// Results reach the reels after the coroutine's delay, unless StopSlotSpin hands them over
		// first.
		StartCoroutine(ReelSpinResponseCoroutine ());
	}
	
	public bool Check_GetBonus(){
		bool temp = false;

		// A positive bonus_freespin_count means the spin won a bonus round; int.Parse throws on a
		// non-numeric value.
		if(int.Parse(GamePlayDatas.xml_ReelSpin.BONUSINFO.bonus_freespin_count) > 0){
			temp = true;
		}
		
		return temp;
	}
	
	public bool Check_GetScatter(){
		bool temp = false;

		if(int.Parse(GamePlayDatas.xml_ReelSpin.SCATTERINFO.scatter_freespin_count) > 0){
			temp = true;
		}
		
		return temp;
	}
	
	public bool Check_StunWild(){
		bool temp = false;

		// string.Equals is an exact, case-sensitive match, so only "Y" counts; "y" gives false.
		if(GamePlayDatas.xml_ReelSpin.is_stun_wild_spin.Equals("Y")){
			temp = true;
		}
		
		return temp;
	}
	
	public bool Check_GetLevelUp(){
		bool temp = false;

		// Also writes the machine level stored in the global game data, using SlotLevel set just
		// before this call.
		if(GamePlayDatas.xml_ReelSpin.is_machine_levelup.Equals("Y")){
			temp = true;

			DorteRia.Networks.c_xml.gameInfoObj[DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1]["machine_level"] = GamePlayDatas.SlotLevel.ToString();
		}

		return temp;
	}
	
	public bool Check_GetUserLevelUp(){
		bool temp = false;

		if(GamePlayDatas.xml_ReelSpin.is_user_levelup.Equals("Y")){
			temp = true;
			// Writes the user level parsed from the reply into the player info.
			DorteRia.Global.GlobalVariable.c_gv.myInfo.level = GamePlayDatas.UserLevel;
		}
		
		return temp;
	}
	
	public bool Check_GetJackPot(){
		bool temp = false;
		if(GamePlayDatas.xml_ReelSpin.is_jackpot.Equals("Y")){
			temp = true;
		}
		return temp;
	}

	/// <summary>
	/// Returns to normal play. With auto on, the Auto button shows and the next spin starts at the
	/// end. Otherwise Spin and the bet controls are re-enabled.
	/// </summary>
	public void SetNormalMode ()
	{
		if(BonusMode_Set.activeSelf){
			BonusMode_Set.SetActive (false);
		}
		if(isAutoSpin){
			BT_Stop.gameObject.SetActive (false);
			BT_Spin.gameObject.SetActive (false);
			BT_Auto.gameObject.SetActive (true);
			BT_FreeSpin.gameObject.SetActive (false);
		}else{
			BT_Stop.gameObject.SetActive (false);
			BT_Spin.gameObject.SetActive (true);
			BT_Auto.gameObject.SetActive (false);
			BT_FreeSpin.gameObject.SetActive (false);
			
			BT_LineDownstate.downStateGO.SetActive (false);
			BT_LineUpstate.downStateGO.SetActive (false);
			BT_BetDownstate.downStateGO.SetActive (false);
			BT_BetUpstate.downStateGO.SetActive (false);
			BT_MaxBetDownstate.downStateGO.SetActive (false);
			BT_PayTable.downStateGO.SetActive (false);
			
			BT_LineDownstate.upStateGO.SetActive (true);
			BT_LineUpstate.upStateGO.SetActive (true);
			BT_BetDownstate.upStateGO.SetActive (true);
			BT_BetUpstate.upStateGO.SetActive (true);
			BT_MaxBetDownstate.upStateGO.SetActive (true);
			BT_PayTable.upStateGO.SetActive (true);
			
			isAvailableSpin = true;
			BT_LineDownstate.enabled = true;
			BT_LineUpstate.enabled = true;
			BT_BetDownstate.enabled = true;
			BT_BetUpstate.enabled = true;
			BT_MaxBetDownstate.enabled = true;
			BT_PayTable.enabled = true;
		}
		SlotMode = GamePlayDatas.STATE_NORMAL;
		spinType = GamePlayDatas.SPIN_NORMAL;

		// Called after SlotMode is set to normal, because checkLevelUpPopup only shows in normal
		// mode.
		checkLevelUpPopup ();

		if(isAutoSpin)
			StartSlotSpin();
	}
	
	public void checkLevelUpPopup(){
		// slotinfoObj is indexed by level − 1, so machine level 4 reads entry 3 for its reward
		// spins, reward chips and bet.
		if(!isJackPot && _levelup==true && SlotMode == GamePlayDatas.STATE_NORMAL){
			popup_LevelUp.SetLevelUpText (GamePlayDatas.SlotLevel.ToString(), 
			                              DorteRia.Networks.c_xml.slotinfoObj[GamePlayDatas.SlotLevel - 1]["reward_spin"], 
			                              DorteRia.Networks.c_xml.slotinfoObj[GamePlayDatas.SlotLevel - 1]["reward_chip"], 
			                              DorteRia.Networks.c_xml.slotinfoObj[GamePlayDatas.SlotLevel - 1]["bet"]);
			popup_LevelUp.StartPopUpAnimation ();
			_levelup=false;
		}
	}
	
	/// <summary>
	/// Shows the accumulated total, then stops and resets the sum for the next round.
	/// </summary>
	public void TotalWinPopup(){
		popup_TotalWin.SetTotalWinText (total_win.ToString());
		popup_TotalWin.StartPopUpAnimation();
		isTotalWin = false;
		total_win = 0;
	}
	
	public void SetScatterSetting(){
		// Popup text comes from the latest reply's scatter count and the free spins awarded.
		popup_BonusScatter.SetFreeSpinText (GamePlayDatas.xml_ReelSpin.SCATTERINFO.scatter_count,
		                                    GamePlayDatas.xml_ReelSpin.SCATTERINFO.scatter_freespin_count);
		popup_BonusScatter.StartScatterAnimation ();
	}
	public void SetBonusSetting(){
		popup_BonusScatter.SetBonusSpinText (GamePlayDatas.xml_ReelSpin.BONUSINFO.bonus_count,
		                                     GamePlayDatas.xml_ReelSpin.BONUSINFO.bonus_freespin_count);
		popup_BonusScatter.StartBonusAnimation ();
	}
	
	/// <summary>
	/// Enters or re-enters the bonus round and starts accumulating total_win. The first entry sets
	/// the mode, spinType and count from the reply or session data. A retrigger only refreshes the
	/// count from the reply. Both then call StartSlotSpin, which only spins if the gate is open.
	/// </summary>
	public void SetBonusMode(){
		
		if(!BonusMode_Set.activeSelf){
			BonusMode_Set.SetActive (true);
		}
		isTotalWin = true;
		
		BT_Stop.gameObject.SetActive (false);
		BT_Spin.gameObject.SetActive (false);
		BT_Auto.gameObject.SetActive (false);
		BT_FreeSpin.gameObject.SetActive (true);
		if (SlotMode != GamePlayDatas.STATE_BONUS) {
			SlotMode = GamePlayDatas.STATE_BONUS;
			spinType = GamePlayDatas.SPIN_BONUS;

			if (GamePlayDatas.xml_ReelSpin != null) {
				setBonusSpinCount (int.Parse (GamePlayDatas.xml_ReelSpin.bonus_spin));
			} else {
				setBonusSpinCount (int.Parse (DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]));
			}

			StartSlotSpin ();
		} else {
			if (GamePlayDatas.xml_ReelSpin != null) {
				setBonusSpinCount (int.Parse (GamePlayDatas.xml_ReelSpin.bonus_spin));
			}

			StartSlotSpin ();
		}
	}
	/// <summary>
	/// Same as SetBonusMode for the scatter round, except it hides the bonus-mode objects instead
	/// of showing them.
	/// </summary>
	public void SetScatterMode(){

		if(BonusMode_Set.activeSelf){
			BonusMode_Set.SetActive (false);
		}
		isTotalWin = true;

		BT_Stop.gameObject.SetActive (false);
		BT_Spin.gameObject.SetActive (false);
		BT_Auto.gameObject.SetActive (false);
		BT_FreeSpin.gameObject.SetActive (true);

		if (SlotMode != GamePlayDatas.STATE_SCATTER) {
			SlotMode = GamePlayDatas.STATE_SCATTER;
			spinType = GamePlayDatas.SPIN_SCATTER;

			if (GamePlayDatas.xml_ReelSpin != null) {
				setScatterSpinCount (int.Parse (GamePlayDatas.xml_ReelSpin.free_spin));
			} else {
				setScatterSpinCount (int.Parse (DorteRia.Networks.c_xml.ingameInfoObj["free_spin"]));
			}

			StartSlotSpin ();
		} else {
			if (GamePlayDatas.xml_ReelSpin != null) {
				setScatterSpinCount (int.Parse (GamePlayDatas.xml_ReelSpin.free_spin));
			}

			StartSlotSpin ();
		}
	}
}
