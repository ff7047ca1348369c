/*
 * Drives one slot machine's spin cycle and its normal, bonus and free-spin modes. A spin begins in
 * StartSlotSpin, which resets per-spin state, sends the spin request and starts every reel.
 * Protocol_ReelSpin_Response stores the result in GamePlayDatas, updates player and machine data
 * and derives the win, bonus, scatter, level-up and jackpot flags. It then starts a coroutine that
 * hands each reel its result after timed delays. SpinAllEnd unlocks spinning again and picks one
 * follow-up: jackpot animation, win effects, another auto spin, a bonus or scatter popup, a mode
 * switch or the total-win popup. The public booleans are the state shared between these steps, so
 * they only make sense when the steps run in that order.
 */
using UnityEngine;
using System.Collections;

public class GamePlay_SlotManager_4 : MonoBehaviour {

    /// <summary>
    /// Start overwrites entries using the digit in each child object's name; entry i later receives
    /// result reel i.
    /// </summary>
    public GamePlay_ReelManager_4[] Reel_Item = new GamePlay_ReelManager_4[5];
	public GamePlay_UIManager_4 gamePlay_UIManager;
    public GamePlay_EffectManager_4 gamePlay_EffectManager_4;
    public GameObject[] Symbol_Idx = new GameObject[15]; 
    public Popup_BonusScatter popup_BonusScatter;
    public Popup_LevelUp popup_LevelUp;
    public Popup_TotalWin popup_TotalWin;
    public JackPotNotSpin jackNotPotSpin;

    public GameObject BonusMode_Set;
    public tk2dSlicedSprite Black_BG;

    /// <summary>
    /// Gate for StartSlotSpin: cleared by Slot_Init when a spin begins, set again by SpinAllEnd,
    /// SetNormalMode or the not-enough-coins path.
    /// </summary>
    public  bool isAvailableSpin = true;
    /// <summary>
    /// True once Protocol_ReelSpin_Response has stored a result for the current spin; StopSlotSpin
    /// and StopAutoSpin act only then, because ReelSpinStop reads that stored result.
    /// </summary>
    public bool isResponse = false;
    public bool isSlotStoping = false;
    public bool isAutoSpin = false;
    /// <summary>
    /// Set by StopAutoSpin while a spin is still running; while true, StartSlotSpin does not start
    /// the reels, and SpinAllEnd clears it.
    /// </summary>
    public bool isStopingAutoSpin = false;
    /// <summary>
    /// False from Slot_Init until SpinAllEnd, i.e. while a spin is in progress.
    /// </summary>
    public bool isAllEnd = true;
    public bool isBonus = false;
    public bool isScatter = false;
    public bool isLevelUp = false;
    public bool isUserLevelUp = false;
    /// <summary>
    /// While true, each response's total_amount is added to total_win; set on entering bonus or
    /// scatter mode and cleared by TotalWinPopup.
    /// </summary>
    public bool isTotalWin = false;

    /// <summary>
    /// Pending machine level-up popup: set in SpinAllEnd when isLevelUp holds without a jackpot,
    /// consumed by checkLevelUpPopup.
    /// </summary>
    public bool _levelup = false;
    public bool isJackPot = false;
    public bool isWin = false;
    /// <summary>
    /// Current mode; it changes together with spinType, which is sent with every spin request.
    /// </summary>
    public int SlotMode = GamePlayDatas.STATE_NORMAL;
    string spinType = GamePlayDatas.SPIN_NORMAL;
    /// <summary>
    /// Wait before each reel receives its result; Slot_Init resets it, a second scatter or bonus
    /// symbol raises it to 2 and StopSlotSpin sets it to 0.
    /// </summary>
    float reel_Stop_time = 0.25f;      // set 0.25 , 2.0
    /// <summary>
    /// Wait before the first reel receives its result; Slot_Init restores it to 1 after
    /// StopSlotSpin zeroes it.
    /// </summary>
    float delay_Stop_time = 1f;

    public  tk2dUIItem BT_Auto;
    public  tk2dUIItem BT_Spin;
    public  tk2dUIItem BT_Stop;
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
    /// Sum of win amounts over a bonus or free-spin run, shown and reset to 0 by TotalWinPopup.
    /// </summary>
    public long total_win = 0;

	[HideInInspector]
	public int scatter_symbol_Count = 0;	// 스캐터심볼 갯수카운트 
	[HideInInspector]
	public int bonus_symbol_Count = 0;		// 보너스심볼 갯수카운트 
	[HideInInspector]
	public int scatter_reelsymbol_Count = 0;
	[HideInInspector]
	public int bonus_reelsymbol_Count = 0;
	[HideInInspector]
	public int scatter_spin_Count = 0; // 스캐터 FREE SPIN
	[HideInInspector]
	public int bonus_spin_Count = 0;  // 보너스 FREE SPIN

    /// <summary>
    /// Total bet captured by SendSpinProtocol at request time.
    /// </summary>
    public  int betPrice = 0;
    /// <summary>
    /// Amount of the latest response; SpinAllEnd starts win effects only when it is above zero.
    /// </summary>
    public long winPrice = 0;

    /// <summary>
    /// Raised by SwitchAutoSpinCoroutine, lowered by destroySwitchAutoSpin, and checked after the
    /// coroutine's one-second wait.
    /// </summary>
    bool isAutoSwitch = false;

    void Start()
    {
        // Clearing the previous result makes StartSlotSpin, SetBonusMode and SetScatterMode read
        // spin counts from ingameInfoObj until the first response arrives.
        GamePlayDatas.xml_ReelSpin = null;
        
        GameObject.Find("SceneManager").GetComponent<ACSceneManager>().UI_Loading.SetActive(false);
        if (SoundList.isMusicSound) AudioController.Play(SoundList.Sound_Slot4_BGM);

        GamePlayDatas.machineID = DorteRia.Global.GlobalVariable.c_gv.iSlotNum;
        GamePlayDatas.SetSlotBonus(GamePlayDatas.machineID);
        GamePlayDatas.SetSlotScatter(GamePlayDatas.machineID);

        // The character at index 5 of each child's name, minus one, is the slot index: a child
        // named Reel_3 gives '3' and fills Reel_Item[2]. Every child needs a digit from 1 to 5
        // there, otherwise int.Parse throws or the index falls outside the array.
        for (int i = 0; i < gameObject.transform.childCount; i++)
            Reel_Item[int.Parse(gameObject.transform.GetChild(i).name.Substring(5, 1)) - 1] = gameObject.transform.GetChild(i).GetComponent<GamePlay_ReelManager_4>();
      
        // Runs after the reels are mapped, because entering bonus or scatter mode starts a spin
        // straight away.
        CheckStartSpinMode();
    }

    void Update()
    {
        // Escape leaves the machine and loads LobbyScene.
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("LobbyScene", 2);
        }
    }

    /// <summary>
    /// Resumes free spins left from an earlier session using ingameInfoObj. Bonus spins are checked
    /// first, so scatter free spins wait until none remain; when both are zero nothing changes and
    /// the slot stays in normal mode.
    /// </summary>
    public void CheckStartSpinMode()
    {
        if (int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]) > 0)
        {
            setBonusSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]));
            // Locks the line, bet, max-bet and paytable controls: down-state objects shown,
            // up-state objects hidden, components disabled. The same block recurs wherever a spin
            // is running, and its inverse unlocks them.
            BT_LineDownstate.downStateGO.SetActive(true);
            BT_LineUpstate.downStateGO.SetActive(true);
            BT_BetDownstate.downStateGO.SetActive(true);
            BT_BetUpstate.downStateGO.SetActive(true);
            BT_MaxBetDownstate.downStateGO.SetActive(true);
            BT_PayTable.downStateGO.SetActive(true);

            BT_LineDownstate.upStateGO.SetActive(false);
            BT_LineUpstate.upStateGO.SetActive(false);
            BT_BetDownstate.upStateGO.SetActive(false);
            BT_BetUpstate.upStateGO.SetActive(false);
            BT_MaxBetDownstate.upStateGO.SetActive(false);
            BT_PayTable.upStateGO.SetActive(false);

            BT_LineDownstate.enabled = false;
            BT_LineUpstate.enabled = false;
            BT_BetDownstate.enabled = false;
            BT_BetUpstate.enabled = false;
            BT_MaxBetDownstate.enabled = false;
            BT_PayTable.enabled = false;

            // SlotMode is not yet bonus here, so SetBonusMode switches music and mode and starts
            // the first spin.
            SetBonusMode();
        }
        else if (int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["free_spin"]) > 0)
        {
            setScatterSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["free_spin"]));
            BT_LineDownstate.downStateGO.SetActive(true);
            BT_LineUpstate.downStateGO.SetActive(true);
            BT_BetDownstate.downStateGO.SetActive(true);
            BT_BetUpstate.downStateGO.SetActive(true);
            BT_MaxBetDownstate.downStateGO.SetActive(true);
            BT_PayTable.downStateGO.SetActive(true);

            BT_LineDownstate.upStateGO.SetActive(false);
            BT_LineUpstate.upStateGO.SetActive(false);
            BT_BetDownstate.upStateGO.SetActive(false);
            BT_BetUpstate.upStateGO.SetActive(false);
            BT_MaxBetDownstate.upStateGO.SetActive(false);
            BT_PayTable.upStateGO.SetActive(false);

            BT_LineDownstate.enabled = false;
            BT_LineUpstate.enabled = false;
            BT_BetDownstate.enabled = false;
            BT_BetUpstate.enabled = false;
            BT_MaxBetDownstate.enabled = false;
            BT_PayTable.enabled = false;

            SetScatterMode();
        }
    }

	/// <summary>
	/// Resets per-spin state before a request. Both delays must be restored because the previous
	/// spin may have zeroed them (StopSlotSpin) or raised reel_Stop_time to 2 (symbol counting).
	/// Clearing isAvailableSpin and isAllEnd marks a spin as running, so a second StartSlotSpin
	/// call does nothing.
	/// </summary>
	public void Slot_Init() { 
        delay_Stop_time = 1;
        reel_Stop_time = 0.25f;
        isAvailableSpin = false;
		isResponse = false;
		isSlotStoping = false;
		isAllEnd = false;
		scatter_symbol_Count = 0; // 스캐터심볼 갯수카운트 초기화 
		bonus_symbol_Count = 0; // 보너스심볼 갯수카운트 초기화 
        scatter_reelsymbol_Count = 0;
        bonus_reelsymbol_Count = 0;

        // Stops the looping win-symbol effect left from the previous spin, but only when the
        // effect manager's win field is set.
        if (gamePlay_EffectManager_4.win != null)
        {
            gamePlay_EffectManager_4.playAnim = false;
            gamePlay_EffectManager_4.WinSymbolEffectStopDirect();
        }
        isWin = false;
        isBonus = false;
        isScatter = false;
        isLevelUp = false;
        isJackPot = false;
        isUserLevelUp = false;
	}
   
    #region Auto / Spin / Stop

    /// <summary>
    /// Starts a delayed switch into auto spin, which destroySwitchAutoSpin can cancel during the
    /// wait.
    /// </summary>
    public void SwitchAutoSpin() {
        StartCoroutine(SwitchAutoSpinCoroutine());
    }

    IEnumerator SwitchAutoSpinCoroutine()
    {        
        isAutoSwitch = true;
        // If destroySwitchAutoSpin runs within this second, isAutoSwitch is false afterwards and
        // nothing below happens.
        yield return new WaitForSeconds(1f);

        if(isAutoSwitch == true)
        {
            if (gamePlay_EffectManager_4.win != null)
            {
                gamePlay_EffectManager_4.playAnim = false;
                gamePlay_EffectManager_4.WinSymbolEffectStopDirect();
            }

            // Auto mode shows only the Auto button, locks the bet controls and starts the first
            // spin; SpinAllEnd starts each later one.
            isAutoSpin = true;

            BT_SpinState.upStateGO.SetActive(true);
            BT_SpinState.downStateGO.SetActive(false);

            BT_Auto.gameObject.SetActive(true);
            BT_Spin.gameObject.SetActive(false);
            BT_Stop.gameObject.SetActive(false);

            BT_LineDownstate.downStateGO.SetActive(true);
            BT_LineUpstate.downStateGO.SetActive(true);
            BT_BetDownstate.downStateGO.SetActive(true);
            BT_BetUpstate.downStateGO.SetActive(true);
            BT_MaxBetDownstate.downStateGO.SetActive(true);
            BT_PayTable.downStateGO.SetActive(true);

            BT_LineDownstate.upStateGO.SetActive(false);
            BT_LineUpstate.upStateGO.SetActive(false);
            BT_BetDownstate.upStateGO.SetActive(false);
            BT_BetUpstate.upStateGO.SetActive(false);
            BT_MaxBetDownstate.upStateGO.SetActive(false);
            BT_PayTable.upStateGO.SetActive(false);

            BT_LineDownstate.enabled = false;
            BT_LineUpstate.enabled = false;
            BT_BetDownstate.enabled = false;
            BT_BetUpstate.enabled = false;
            BT_MaxBetDownstate.enabled = false;
            BT_PayTable.enabled = false;

            StartSlotSpin();
        }        
    }

    public void destroySwitchAutoSpin()
    {
        isAutoSwitch = false;
    }

    /// <summary>
    /// Ends auto spin and also stops the reels early. It does nothing between Slot_Init and the
    /// arrival of a response, because isResponse is false during that window.
    /// </summary>
    public void StopAutoSpin() {
        if (isResponse == true) {
            StopSlotSpin();
            isAutoSpin = false;

            if (isAllEnd == false)
                isStopingAutoSpin = true;

            // Buttons by phase: Spin when spinning is allowed, Stop while the reels are still
            // running, Spin once everything has ended even though spinning is not yet re-enabled.
            if (isAvailableSpin == true) {
                BT_Auto.gameObject.SetActive(false);
                BT_Spin.gameObject.SetActive(true);
                BT_Stop.gameObject.SetActive(false);
            }
            else if (isAvailableSpin == false && isAllEnd == false) {
                BT_Auto.gameObject.SetActive(false);
                BT_Spin.gameObject.SetActive(false);
                BT_Stop.gameObject.SetActive(true);
            }
            else if (isAvailableSpin == false && isAllEnd == true) {
                BT_Auto.gameObject.SetActive(false);
                BT_Spin.gameObject.SetActive(true);
                BT_Stop.gameObject.SetActive(false);
            }
        }       
    }

    /// <summary>
    /// Captures the total bet, then sends the spin type, line count, machine ID and the UI
    /// manager's betPrice as strings; ACECASINO_Reel_Spin, the result type, is what
    /// Protocol_ReelSpin_Response consumes.
    /// </summary>
    public void SendSpinProtocol() {
        betPrice = gamePlay_UIManager.totalbetPrice;
        Protocol_Reel_Spin.Request(this.spinType, gamePlay_UIManager.lineCount.ToString(), GamePlayDatas.machineID.ToString(), gamePlay_UIManager.betPrice.ToString());
    }

    /// <summary>
    /// Does nothing unless isAvailableSpin is true. In normal mode the player's coins must cover
    /// totalbetPrice; if they don't, the need-chip popup opens, auto spin ends and the controls
    /// unlock. Bonus and scatter modes skip the coin check and decrement the displayed spin count
    /// instead.
    /// </summary>
    public void StartSlotSpin() {
        if (isAvailableSpin == true) {

            if (SlotMode != GamePlayDatas.STATE_BONUS && SlotMode != GamePlayDatas.STATE_SCATTER) {
                if (DorteRia.Global.GlobalVariable.c_gv.myInfo.coin < gamePlay_UIManager.totalbetPrice) {
                    GameObject.Find("TOP_bar").GetComponent<sc_TopUI>().Open_NeedChip();

                    isAutoSpin = false;

                    BT_Stop.gameObject.SetActive(false);
                    BT_Spin.gameObject.SetActive(true);
                    BT_Auto.gameObject.SetActive(false);

                    BT_LineDownstate.downStateGO.SetActive(false);
                    BT_LineUpstate.downStateGO.SetActive(false);
                    BT_BetDownstate.downStateGO.SetActive(false);
                    BT_BetUpstate.downStateGO.SetActive(false);
                    BT_MaxBetDownstate.downStateGO.SetActive(false);
                    BT_PayTable.downStateGO.SetActive(false);

                    BT_LineDownstate.upStateGO.SetActive(true);
                    BT_LineUpstate.upStateGO.SetActive(true);
                    BT_BetDownstate.upStateGO.SetActive(true);
                    BT_BetUpstate.upStateGO.SetActive(true);
                    BT_MaxBetDownstate.upStateGO.SetActive(true);
                    BT_PayTable.upStateGO.SetActive(true);
                    isAvailableSpin = true;

                    BT_LineDownstate.enabled = true;
                    BT_LineUpstate.enabled = true;
                    BT_BetDownstate.enabled = true;
                    BT_BetUpstate.enabled = true;
                    BT_MaxBetDownstate.enabled = true;
                    BT_PayTable.enabled = true;

                    return;
                }
                else
                {
                    // SetChip runs only when the normal-mode coin check passes.
                    gamePlay_UIManager.SetChip();
                }
            }

            gamePlay_EffectManager_4.StopWinTextEffect();

            // Decrements from the last response when there is one, otherwise from ingameInfoObj on
            // the first spin after Start; for example bonus_spin "5" shows 4.
            // Protocol_ReelSpin_Response later overwrites the count with the response's value.
            if (GamePlayDatas.xml_ReelSpin != null)
            {
                if (this.SlotMode == GamePlayDatas.STATE_BONUS)
                {
                    setBonusSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.bonus_spin) - 1);
                }
                else if (this.SlotMode == GamePlayDatas.STATE_SCATTER)
                {
                    setScatterSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.free_spin) - 1);
                }
            }
            else
            {
                if (this.SlotMode == GamePlayDatas.STATE_BONUS)
                {
                    setBonusSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]) - 1);
                }
                else if (this.SlotMode == GamePlayDatas.STATE_SCATTER)
                {
                    setScatterSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["free_spin"]) - 1);
                }
            }

            // While auto spin is being stopped, this call does not start a spin.
            if (isStopingAutoSpin == false) {                
                if (SoundList.isEffectSound) AudioController.Play(SoundList.Sound_Common_SpinClick);

                Slot_Init();
                SendSpinProtocol();             
                Black_BG.SortingOrder = -3;
                // Only a manual normal-mode spin shows the Stop button and locks the controls;
                // auto and free-spin modes keep their own buttons.
                if (isAutoSpin == false && SlotMode == GamePlayDatas.STATE_NORMAL) {                    
                    BT_Stop.gameObject.SetActive(true);
                    BT_Spin.gameObject.SetActive(false);
                    BT_Auto.gameObject.SetActive(false);

                    BT_LineDownstate.downStateGO.SetActive(true);
                    BT_LineUpstate.downStateGO.SetActive(true);
                    BT_BetDownstate.downStateGO.SetActive(true);
                    BT_BetUpstate.downStateGO.SetActive(true);
                    BT_MaxBetDownstate.downStateGO.SetActive(true);
                    BT_PayTable.downStateGO.SetActive(true);

                    BT_LineDownstate.upStateGO.SetActive(false);
                    BT_LineUpstate.upStateGO.SetActive(false);
                    BT_BetDownstate.upStateGO.SetActive(false);
                    BT_BetUpstate.upStateGO.SetActive(false);
                    BT_MaxBetDownstate.upStateGO.SetActive(false);
                    BT_PayTable.upStateGO.SetActive(false);

                    BT_LineDownstate.enabled = false;
                    BT_LineUpstate.enabled = false;
                    BT_BetDownstate.enabled = false;
                    BT_BetUpstate.enabled = false;
                    BT_MaxBetDownstate.enabled = false;
                    BT_PayTable.enabled = false;
                }

                if (SoundList.isEffectSound) AudioController.Play(SoundList.Sound_Slot4_Spin); 
                for (int i = 0; i < Reel_Item.Length; i++) {                   
                    Reel_Item[i].StartReelSpin();
                }
            }
        }
    }

    /// <summary>
    /// Early stop that hands all results to the reels immediately; it requires isResponse because
    /// ReelSpinStop reads the stored result.
    /// </summary>
    public void StopSlotSpin()
    {        
        if (isResponse == true)
        {
            if (SoundList.isEffectSound) AudioController.Play(SoundList.Sound_Common_StopClick);
            // StopAllCoroutines cancels ReelSpinResponseCoroutine part-way, and any pending
            // SwitchAutoSpinCoroutine. Scatter and bonus symbols on reels the coroutine had not
            // reached are therefore not counted.
            StopAllCoroutines();
            delay_Stop_time = 0;
            reel_Stop_time = 0;
            ReelSpinStop();
        }        
    }

    #endregion


    #region ReelSpin / SpinAllEnd / SpinAutoStart

    /// <summary>
    /// Hands out results one reel at a time. It waits delay_Stop_time, then for each reel waits
    /// reel_Stop_time, counts scatter and bonus symbols in the reel's three rows sid_0 to sid_2,
    /// and gives the reel its data with isResponse set. Because counting comes before the handover,
    /// a second matching symbol slows every later reel. With defaults and scatters on reels 1 and
    /// 2, the waits are 1, 0.25, 0.25, then 2 seconds before each of reels 3 to 5.
    /// </summary>
    IEnumerator ReelSpinResponseCoroutine()
    {        
		yield return new WaitForSeconds(delay_Stop_time);   
        isSlotStoping = true;
	

		for (int i = 0; i < Reel_Item.Length; i++) {
			yield return new WaitForSeconds(reel_Stop_time);
		
			//scatter / bonus symbol counting  
			if (GamePlayDatas.ScatterSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_0)) setScatterSymbolCount();
			if (GamePlayDatas.BonusSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_0)) setBonusSymbolCount();
				
			if (GamePlayDatas.ScatterSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_1)) setScatterSymbolCount();
			if (GamePlayDatas.BonusSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_1)) setBonusSymbolCount();
				
			if (GamePlayDatas.ScatterSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_2)) setScatterSymbolCount();
			if (GamePlayDatas.BonusSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_2)) setBonusSymbolCount();

			Reel_Item[i].isResponse = true;
			Reel_Item[i].mReel = GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i];
		}
    }

	/// <summary>
	/// Gives every reel its result at once, without symbol counting; used by StopSlotSpin.
	/// </summary>
	void ReelSpinStop()
	{        
		isSlotStoping = true;
		for (int i = 0; i < Reel_Item.Length; i++) {
			Reel_Item[i].isResponse = true;
			Reel_Item[i].mReel = GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i];
		}
	}
    
    /// <summary>
    /// Closing step of a spin: marks it ended, refreshes the result UI, re-allows spinning, then
    /// picks one follow-up in priority order. A jackpot plays its animation and a positive win
    /// starts the looping win-symbol effect; on either path this call starts no auto spin, popup or
    /// mode change.
    /// </summary>
    public void SpinAllEnd()
    {
        isAllEnd = true;
        isSlotStoping = false;

        if (this.scatter_reelsymbol_Count >= 2 || this.bonus_reelsymbol_Count >= 2)
        {
            // Moves the reel effect animator to y 1000, hides it and stops its playback.
            this.reelEffect_Anim.transform.position = new Vector3(this.gameObject.transform.position.x, 1000f, 10f);
            reelEffect_Anim.gameObject.SetActive(false);
            reelEffect_Anim.StopPlayback();
        }

        SetUIController();
        if (isStopingAutoSpin == true) isStopingAutoSpin = false;

        // Manual normal mode unlocks the bet controls and shows Spin; auto and free-spin modes
        // only set isAvailableSpin, so the StartSlotSpin calls below can proceed.
        if (isAutoSpin == false && SlotMode == GamePlayDatas.STATE_NORMAL) {      
            BT_Stop.gameObject.SetActive(false);
            BT_Spin.gameObject.SetActive(true);
            BT_Auto.gameObject.SetActive(false);

            BT_LineDownstate.downStateGO.SetActive(false);
            BT_LineUpstate.downStateGO.SetActive(false);
            BT_BetDownstate.downStateGO.SetActive(false);
            BT_BetUpstate.downStateGO.SetActive(false);
            BT_MaxBetDownstate.downStateGO.SetActive(false);
            BT_PayTable.downStateGO.SetActive(false);

            BT_LineDownstate.upStateGO.SetActive(true);
            BT_LineUpstate.upStateGO.SetActive(true);
            BT_BetDownstate.upStateGO.SetActive(true);
            BT_BetUpstate.upStateGO.SetActive(true);
            BT_MaxBetDownstate.upStateGO.SetActive(true);
            BT_PayTable.upStateGO.SetActive(true);

            isAvailableSpin = true;

            BT_LineDownstate.enabled = true;
            BT_LineUpstate.enabled = true;
            BT_BetDownstate.enabled = true;
            BT_BetUpstate.enabled = true;
            BT_MaxBetDownstate.enabled = true;
            BT_PayTable.enabled = true;
        }
        else if (isAutoSpin == true || SlotMode == GamePlayDatas.STATE_BONUS || SlotMode == GamePlayDatas.STATE_SCATTER)
        {
            isAvailableSpin = true;
        }



        // A machine level-up is deferred to checkLevelUpPopup, and it is not recorded when a
        // jackpot also hit.
        if (isLevelUp == true && isJackPot == false)
        {
            _levelup = true;
        }

        if (isJackPot == true)
        {
            jackNotPotSpin.StartJackPotAnimation();
        }
        else if (isWin == true && winPrice > 0)
        {
            if (winPrice > 0)
            {
                gamePlay_EffectManager_4.playAnim = true;
                gamePlay_EffectManager_4.isStopEffect = false;
				ActionLoopManager.RegistAction(new ActionLoopManager.ActionPackage {
					mActionLoopDelegate = gamePlay_EffectManager_4.WinSymbolEffectPlay
				});
            }            
        }
        else
        {
            // Normal mode: a result with no trigger continues auto spin, and a bonus trigger takes
            // precedence over a scatter trigger when picking the popup.
            if (SlotMode == GamePlayDatas.STATE_NORMAL)
            {
                if (isBonus == false && isScatter == false)
                {
                    if (isAutoSpin == true)
                    {
                        StartSlotSpin();
                    }
                }
                else
                {                    
                    if (isBonus == true)
                    {                                            
                        SetBonusSetting();
                    }
                    else if (isScatter == true)
                    {                        
                        SetScatterSetting();
                    }
                }
            }
            else if (SlotMode == GamePlayDatas.STATE_BONUS)
            {
                // Bonus mode without a retrigger: spin again while bonus spins remain; at zero,
                // switch to scatter mode if the response still carries free spins, otherwise show
                // the total win. Example: bonus_spin 0 with free_spin 3 leads to SetScatterMode.
                if (isBonus == false)
                {
                    if (bonus_spin_Count > 0)
                    {
                        StartSlotSpin();
                    }
                    else if (bonus_spin_Count == 0 && int.Parse(GamePlayDatas.xml_ReelSpin.free_spin) > 0)
                    {
                        SetScatterMode();
                    }
                    else
                    {
                        TotalWinPopup();
                    }
                }
                else
                {
                    if (isBonus == true)
                    {
                        SetBonusSetting();
                    }
                }
            }
            else if (SlotMode == GamePlayDatas.STATE_SCATTER)
            {
                // Scatter mode: continue while free spins remain, then show the total-win popup; a
                // new bonus or scatter trigger shows its popup instead.
                if (isBonus == false && isScatter == false)
                {
                    if (scatter_spin_Count > 0)
                    {
                        StartSlotSpin();
                    }
                    else
                    {
                        TotalWinPopup();
                    }
                }
                else
                {
                    if (isBonus == true)
                    {
                        SetBonusSetting();
                    }
                    else if (isScatter == true)
                    {
                        SetScatterSetting();
                    }
                }
            }
        }        
    }

    #endregion

    #region Check

    /// <summary>
    /// Result display is delegated to the UI manager's SetResultUIControll.
    /// </summary>
    public void SetUIController() {
        gamePlay_UIManager.SetResultUIControll();
    }

    /// <summary>
    /// Counts scatter symbols in the current spin; the equality test means only the second one
    /// changes the delay, and later ones leave it at 2.
    /// </summary>
    public void setScatterSymbolCount() {
        this.scatter_symbol_Count++;
        if (this.scatter_symbol_Count == 2)
            this.reel_Stop_time = 2;
    }

	/// <summary>
	/// Same rule for bonus symbols, sharing reel_Stop_time with the scatter count.
	/// </summary>
	public void setBonusSymbolCount() {
        this.bonus_symbol_Count++;        
        if (this.bonus_symbol_Count == 2)
            this.reel_Stop_time = 2;
    }

    /// <summary>
    /// The bonus and scatter counts share the single BT_FreeSpin_Count label, so whichever setter
    /// ran last is what is shown.
    /// </summary>
    public void setScatterSpinCount(int count) {
        scatter_spin_Count = count;
        BT_FreeSpin_Count.text = scatter_spin_Count.ToString();
    }

	public void setBonusSpinCount(int count) {
        bonus_spin_Count = count;
        BT_FreeSpin_Count.text = bonus_spin_Count.ToString();
    }
    
    /// <summary>
    /// Handles a spin result: stores it and its WININFO in GamePlayDatas, copies coin, lobby free
    /// spins, level and exp into the player info, and writes machine level and exp into this slot's
    /// entry (iSlotNum is 1-based, hence the minus one). Every value is parsed from a string, so a
    /// malformed field throws here before any reel receives data.
    /// </summary>
    public void Protocol_ReelSpin_Response(ACECASINO_Reel_Spin xmlACECASINO_ReelSpin) {
        GamePlayDatas.xml_WinInfo = null;
		isResponse = true;
		GamePlayDatas.xml_ReelSpin = xmlACECASINO_ReelSpin;
		GamePlayDatas.xml_WinInfo = xmlACECASINO_ReelSpin.WININFO;
		GameObject.Find("TOP_bar").GetComponent<sc_TopUI>().isFirstSpin = false;

        DorteRia.Global.GlobalVariable.c_gv.myInfo.coin = long.Parse(xmlACECASINO_ReelSpin.coin);        
        DorteRia.Global.GlobalVariable.c_gv.myInfo.lobby_freespin = int.Parse(xmlACECASINO_ReelSpin.lobby_freespin);
        DorteRia.Global.GlobalVariable.c_gv.myInfo.level = int.Parse(GamePlayDatas.xml_ReelSpin.user_level);
        DorteRia.Global.GlobalVariable.c_gv.myInfo.exp = long.Parse(GamePlayDatas.xml_ReelSpin.exp);

        DorteRia.Networks.c_xml.gameInfoObj[DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1]["machine_level"] = GamePlayDatas.xml_ReelSpin.machine_level;
        DorteRia.Networks.c_xml.gameInfoObj[DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1]["machine_exp"] = GamePlayDatas.xml_ReelSpin.machine_exp;

        // winPrice holds only this spin's amount; total_win grows only during a bonus or scatter
        // run.
        this.winPrice = long.Parse(xmlACECASINO_ReelSpin.total_amount);
        GamePlayDatas.SlotLevel = int.Parse(GamePlayDatas.xml_ReelSpin.machine_level);
        GamePlayDatas.UserLevel = int.Parse(GamePlayDatas.xml_ReelSpin.user_level);

        if(isTotalWin == true)
        {
            total_win +=  long.Parse(GamePlayDatas.xml_ReelSpin.total_amount);
        }

        // isWin is only raised here; Slot_Init lowers it for the next spin.
        if (int.Parse(GamePlayDatas.xml_WinInfo.win_count) > 0)
        {
            isWin = true;
        }
        // These checks must follow the SlotLevel and UserLevel assignments above, because the
        // level-up checks copy those values back into shared data.
        isBonus = Check_GetBonus();
        isScatter = Check_GetScatter();
        isLevelUp = Check_GetLevelUp();
        isUserLevelUp = Check_GetUserLevelUp();
        isJackPot = Check_GetJackPot();       

        // Replaces the locally decremented count with the count from the response.
        if (SlotMode == GamePlayDatas.STATE_BONUS)
        {
            setBonusSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.bonus_spin));
        }
        else if (SlotMode == GamePlayDatas.STATE_SCATTER)
        {
            setScatterSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.free_spin));
        }
        

        // Starts handing results to the reels; StopSlotSpin can cut this short.
        StartCoroutine(ReelSpinResponseCoroutine());
    }

    #endregion

    #region xml-GamePlay Check Bonus / Sactter / LevelUp / isJackPot / UserLevelUp

    /// <summary>
    /// True when BONUSINFO grants a positive number of bonus free spins; a non-numeric value
    /// throws.
    /// </summary>
    public bool Check_GetBonus()
    {
        bool isOpen = false;
        if (int.Parse(GamePlayDatas.xml_ReelSpin.BONUSINFO.bonus_freespin_count) > 0)
        {
            isOpen = true;
        }

        return isOpen;
    }

    /// <summary>
    /// Same test against SCATTERINFO's free-spin count.
    /// </summary>
    public bool Check_GetScatter()
    {
        bool isOpen = false;
        if (int.Parse(GamePlayDatas.xml_ReelSpin.SCATTERINFO.scatter_freespin_count) > 0)
        {
            isOpen = true;
        }

        return isOpen;
    }

	/// <summary>
	/// Only the exact string "Y" counts; on a level-up the new SlotLevel is also stored in this
	/// slot's gameInfoObj entry.
	/// </summary>
	public bool Check_GetLevelUp()
	{
		bool isOpen = false;
		if(GamePlayDatas.xml_ReelSpin.is_machine_levelup.Equals("Y"))
		{
			isOpen = true;
            DorteRia.Networks.c_xml.gameInfoObj[DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1]["machine_level"] = GamePlayDatas.SlotLevel.ToString();
        }

		return isOpen;
	}

    /// <summary>
    /// On "Y", copies the new UserLevel into the player info.
    /// </summary>
    public bool Check_GetUserLevelUp()
    {
        bool isOpen = false;
        if (GamePlayDatas.xml_ReelSpin.is_user_levelup.Equals("Y"))
        {
            isOpen = true;
            DorteRia.Global.GlobalVariable.c_gv.myInfo.level= GamePlayDatas.UserLevel;
        }

        return isOpen;
    }

    public bool Check_GetJackPot()
    {
        bool isOpen = false;
        if (GamePlayDatas.xml_ReelSpin.is_jackpot.Equals("Y"))
        {
            isOpen = true;           
        }

        return isOpen;
    }

    /// <summary>
    /// Leaves free-spin play: restores normal music if the bonus layout is showing, sets buttons
    /// for auto or manual play, resets mode and spin type, shows any pending level-up popup and, in
    /// auto mode, starts the next spin.
    /// </summary>
    public void SetNormalMode() {
        if (BonusMode_Set.activeSelf == true)
        {
            if (SoundList.isMusicSound) AudioController.Stop(SoundList.Sound_Slot4_BonusBGM);
            if (SoundList.isMusicSound) AudioController.Play(SoundList.Sound_Slot4_BGM);
            BonusMode_Set.SetActive(false);          
        }

        if (isAutoSpin == true)
        {
            BT_Stop.gameObject.SetActive(false);
            BT_Spin.gameObject.SetActive(false);
            BT_Auto.gameObject.SetActive(true);
            BT_FreeSpin.gameObject.SetActive(false);
        }
        else
        {
            BT_Stop.gameObject.SetActive(false);
            BT_Spin.gameObject.SetActive(true);
            BT_Auto.gameObject.SetActive(false);
            BT_FreeSpin.gameObject.SetActive(false);

            BT_LineDownstate.downStateGO.SetActive(false);
            BT_LineUpstate.downStateGO.SetActive(false);
            BT_BetDownstate.downStateGO.SetActive(false);
            BT_BetUpstate.downStateGO.SetActive(false);
            BT_MaxBetDownstate.downStateGO.SetActive(false);
            BT_PayTable.downStateGO.SetActive(false);

            BT_LineDownstate.upStateGO.SetActive(true);
            BT_LineUpstate.upStateGO.SetActive(true);
            BT_BetDownstate.upStateGO.SetActive(true);
            BT_BetUpstate.upStateGO.SetActive(true);
            BT_MaxBetDownstate.upStateGO.SetActive(true);
            BT_PayTable.upStateGO.SetActive(true);

            isAvailableSpin = true;

            BT_LineDownstate.enabled = true;
            BT_LineUpstate.enabled = true;
            BT_BetDownstate.enabled = true;
            BT_BetUpstate.enabled = true;
            BT_MaxBetDownstate.enabled = true;
            BT_PayTable.enabled = true;
        }
        // The mode must be normal before checkLevelUpPopup, which shows its popup only in normal
        // mode.
        this.SlotMode = GamePlayDatas.STATE_NORMAL;
        this.spinType = GamePlayDatas.SPIN_NORMAL;
        checkLevelUpPopup();
		if(isAutoSpin == true)
		{
			StartSlotSpin();
		}
       
    }

	/// <summary>
	/// Rewards are read from slotinfoObj at SlotLevel - 1, so level 1 uses the first entry;
	/// clearing _levelup means the popup shows once per level-up.
	/// </summary>
	public void checkLevelUpPopup()
	{ 
		if(isJackPot == false && _levelup == true && this.SlotMode == GamePlayDatas.STATE_NORMAL)
		{
            popup_LevelUp.SetLevelUpText(GamePlayDatas.SlotLevel.ToString(),
                                         DorteRia.Networks.c_xml.slotinfoObj[GamePlayDatas.SlotLevel - 1]["reward_spin"],
                                         DorteRia.Networks.c_xml.slotinfoObj[GamePlayDatas.SlotLevel - 1]["reward_chip"],
                                         DorteRia.Networks.c_xml.slotinfoObj[GamePlayDatas.SlotLevel - 1]["bet"]);
            popup_LevelUp.StartPopUpAnimation();
            _levelup = false;
        }
    }

    /// <summary>
    /// Shows the accumulated total_win, then stops accumulation and resets the sum to 0 for the
    /// next run.
    /// </summary>
    public void TotalWinPopup()
    {
        popup_TotalWin.SetTotalWinText(total_win.ToString());
        popup_TotalWin.StartPopUpAnimation();
        isTotalWin = false;
        total_win = 0;
    }

    /// <summary>
    /// Fills the scatter popup with the latest response's scatter count and granted free spins
    /// before animating it.
    /// </summary>
    public void SetScatterSetting()
    {                          
        popup_BonusScatter.SetFreeSpinText(GamePlayDatas.xml_ReelSpin.SCATTERINFO.scatter_count, GamePlayDatas.xml_ReelSpin.SCATTERINFO.scatter_freespin_count); 
        popup_BonusScatter.StartScatterAnimation();
    }

    /// <summary>
    /// Same for the bonus popup, using BONUSINFO.
    /// </summary>
    public void SetBonusSetting()
    {
		popup_BonusScatter.SetBonusSpinText(GamePlayDatas.xml_ReelSpin.BONUSINFO.bonus_count, GamePlayDatas.xml_ReelSpin.BONUSINFO.bonus_freespin_count); 
		popup_BonusScatter.StartBonusAnimation();
    }

    /// <summary>
    /// Enters or continues bonus mode and starts a spin. On entry it swaps to bonus music and takes
    /// the count from the latest response, or from ingameInfoObj right after Start; when already in
    /// bonus mode it only refreshes the count, and only if a response exists. isTotalWin is set on
    /// both paths so winnings keep accumulating.
    /// </summary>
    public void SetBonusMode() {        
        if (this.BonusMode_Set.activeSelf == false)
        {
            this.BonusMode_Set.SetActive(true);
        }
        isTotalWin = true;
        BT_Stop.gameObject.SetActive(false);
        BT_Spin.gameObject.SetActive(false);
        BT_Auto.gameObject.SetActive(false);
        BT_FreeSpin.gameObject.SetActive(true);

        if (this.SlotMode != GamePlayDatas.STATE_BONUS)
        {
            if (SoundList.isMusicSound) AudioController.Stop(SoundList.Sound_Slot4_BGM);
            if (SoundList.isMusicSound) AudioController.Play(SoundList.Sound_Slot4_BonusBGM);

            this.SlotMode = GamePlayDatas.STATE_BONUS;
            this.spinType = GamePlayDatas.SPIN_BONUS;
            if(GamePlayDatas.xml_ReelSpin != null)
            {
                setBonusSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.bonus_spin));
            }
            else
            {
                setBonusSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]));
            }
            // StartSlotSpin still requires isAvailableSpin, which SpinAllEnd leaves set on every
            // path.
            StartSlotSpin();
        }
        else
        {
            if (GamePlayDatas.xml_ReelSpin != null)
            {
                setBonusSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.bonus_spin));
            }
            StartSlotSpin();
        }
    }

    /// <summary>
    /// Follows the SetBonusMode pattern for scatter free spins, except that it hides the bonus
    /// layout and returns to the regular music. It is reached from CheckStartSpinMode or from
    /// SpinAllEnd when bonus spins run out with free spins pending.
    /// </summary>
    public void SetScatterMode() {
        if (this.BonusMode_Set.activeSelf == true)
        {
            if (SoundList.isMusicSound) AudioController.Stop(SoundList.Sound_Slot4_BonusBGM);
            if (SoundList.isMusicSound) AudioController.Play(SoundList.Sound_Slot4_BGM);
            this.BonusMode_Set.SetActive(false);
        }
        isTotalWin = true;
        BT_Stop.gameObject.SetActive(false);
        BT_Spin.gameObject.SetActive(false);
        BT_Auto.gameObject.SetActive(false);
        BT_FreeSpin.gameObject.SetActive(true);

        if (this.SlotMode != GamePlayDatas.STATE_SCATTER)
        {
            this.SlotMode = GamePlayDatas.STATE_SCATTER;
            this.spinType = GamePlayDatas.SPIN_SCATTER;
            if (GamePlayDatas.xml_ReelSpin != null)
            {
                setScatterSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.free_spin));
            }
            else
            {
                setScatterSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["free_spin"]));
            }
            StartSlotSpin();
        }
        else
        {
            if (GamePlayDatas.xml_ReelSpin != null)
            {
                setScatterSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.free_spin));
            }
            StartSlotSpin();
        }
    }

    #endregion

}
