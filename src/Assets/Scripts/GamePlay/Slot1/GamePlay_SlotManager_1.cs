/* 2014 - 08 - 12 */
using UnityEngine;
using System.Collections;

// Slot 1 	: 킹콩....
// Slot 2 	: 금붕어.....
public class GamePlay_SlotManager_1 : MonoBehaviour
{

    public GamePlay_UIManager_1 gamePlay_UIManager;
    /// <summary>
    /// Reels are looked up by this index: slot 0 is the first reel. Start fills the array, and
    /// StartSlotSpin, ReelSpinResponseCoroutine and ReelSpinStop walk all of its entries, so every
    /// slot must hold a reel before the first spin.
    /// </summary>
    public GamePlay_ReelManager_1[] Reel_Item = new GamePlay_ReelManager_1[5];
    public GamePlay_EffectManager_1 gamePlay_EffectManager_1;
    public Popup_BonusScatter popup_BonusScatter;							//보너스, 스캐터 팝업......
    public Popup_LevelUp popup_LevelUp;										//머신 레벨업 팝업....
    public Popup_TotalWin popup_TotalWin;									//총합 팝업.....
    public JackPotSpin jackPotSpin;											//잭팟 팝업....

    /* 2014 - 08 - 12 */
    // contest....
    public GameObject[] Symbol_Idx = new GameObject[15]; // 심볼 갯수....

    /* 2014 - 08 - 12 */
    // 보너스, 스캐터 효과.....
    public GameObject BonusMode_Set;

    // 슬롯 바탕......
    public tk2dSlicedSprite Black_BG;

    /// <summary>
    /// This is the gate for StartSlotSpin. Slot_Init clears it when a spin begins. SpinAllEnd,
    /// SetNormalMode and the not-enough-coins path in StartSlotSpin set it again, so a second spin
    /// cannot start while the reels are still moving.
    /// </summary>
    public bool isAvailableSpin = true;										//스핀 가능한상태인지.....
    /// <summary>
    /// Set by Protocol_ReelSpin_Response and cleared by Slot_Init. StopSlotSpin and StopAutoSpin do
    /// nothing until it is true, because stopping the reels needs the result that the response
    /// stores.
    /// </summary>
    public bool isResponse = false;											//응답 들어왔는신지......
    public bool isSlotStoping = false;										//슬롯이 돌고 있는 상태인지.....
    public bool isAutoSpin = false;											//오토 인지.....
    /// <summary>
    /// Set when auto spin is stopped while reels are still running. While it is true, StartSlotSpin
    /// sends no request and starts no reels. SpinAllEnd clears it.
    /// </summary>
    public bool isStopingAutoSpin = false;									//오토상태에서 스톱 상태인지.....
    /// <summary>
    /// False from Slot_Init until SpinAllEnd, so it marks a spin that has not finished.
    /// StopAutoSpin uses it to pick which button to show.
    /// </summary>
    public bool isAllEnd = true;											//카운팅 카운팅 엔드인지.....
    public bool isBonus;
    public bool isScatter;
    public bool isLevelUp;													//머신 레벨업 체크......
    public bool isUserLevelUp;												//유저 레벨업 체크.....
    /// <summary>
    /// Set on entering bonus or scatter mode. While it is true, each response adds its total_amount
    /// to total_win. TotalWinPopup clears it.
    /// </summary>
    public bool isTotalWin;													//총합 체크.....
    /// <summary>
    /// Latched by SpinAllEnd when the machine levels up without a jackpot, and consumed by
    /// checkLevelUpPopup, so the level-up popup shows once and only after returning to normal mode.
    /// </summary>
    public bool _levelup;
    public bool isJackPot;
    public bool isWin;
    /// <summary>
    /// Counted per visible scatter symbol in ReelSpinResponseCoroutine. When the count reaches 2,
    /// the gap before each remaining reel stop grows to 2 seconds.
    /// </summary>
    [HideInInspector]
    public int scatter_symbol_Count = 0;
    [HideInInspector]
    public int bonus_symbol_Count = 0;
    /// <summary>
    /// Reset by Slot_Init and read by SpinAllEnd. If it or bonus_reelsymbol_Count is 2 or more, the
    /// reel effect animation is hidden.
    /// </summary>
    [HideInInspector]
    public int scatter_reelsymbol_Count = 0;
    [HideInInspector]
    public int bonus_reelsymbol_Count = 0;
    /// <summary>
    /// Remaining scatter free spins, shown on BT_FreeSpin_Count. In scatter mode, SpinAllEnd keeps
    /// spinning while this is above zero.
    /// </summary>
    [HideInInspector]
    public int scatter_spin_Count = 0;
    [HideInInspector]
    public int bonus_spin_Count = 0;
    /// <summary>
    /// Running win total for one bonus or scatter session. TotalWinPopup shows it and resets it to
    /// 0.
    /// </summary>
    public long total_win;

    public tk2dUIItem BT_Auto;												//오토 버튼.....
    public tk2dUIItem BT_Spin;												//스핀 버튼.....
    public tk2dUIItem BT_Stop;												//스탑 버튼.....
    public GameObject BT_FreeSpin;											//프리스핀 버튼.....
    public tk2dTextMesh BT_FreeSpin_Count;									//프리스핀 카운트......

    public tk2dUIUpDownButton BT_SpinState;									//스핀 상태버튼.....
    public tk2dUIUpDownButton BT_LineDownstate;								//라인마이너스.....
    public tk2dUIUpDownButton BT_LineUpstate;								//라인플러스.....
    public tk2dUIUpDownButton BT_BetDownstate;								//베팅마이너스.....
    public tk2dUIUpDownButton BT_BetUpstate;								//베팅플러스.....
    public tk2dUIUpDownButton BT_MaxBetDownstate;							//Max베팅.....
    public tk2dUIUpDownButton BT_PayTable;									//페이테이블.....
    public Animator reelEffect_Anim;										//보너스, 스캐터 연출.....

    /// <summary>
    /// Selects the flow in StartSlotSpin, SpinAllEnd and the mode setters. Only STATE_NORMAL spins
    /// check and spend coins.
    /// </summary>
    public int SlotMode = GamePlayDatas.STATE_NORMAL;						//슬롯 모드....
    /// <summary>
    /// Sent with every spin request. SetBonusMode, SetScatterMode and SetNormalMode change it to
    /// match SlotMode.
    /// </summary>
    private string spinType = GamePlayDatas.SPIN_NORMAL;					//스핀 모드...
    /// <summary>
    /// Gap before each reel stop. It becomes 2 once two scatter or two bonus symbols are counted,
    /// and 0 on a manual stop. Slot_Init sets it back to 0.25.
    /// </summary>
    private float reel_Stop_time = 0.25f;									//0.25초마다 하나씩 멈추게함.....
    private float delay_Stop_time = 1f;										//멈추기전에 기다리는 시간....

    public int betPrice = 0;												//베팅금.....
    /// <summary>
    /// The response's total_amount. SpinAllEnd plays the win effect only when isWin is set and this
    /// is above zero.
    /// </summary>
    public long winPrice = 0;												//당첨금......

	// 임시.....
	bool isAutoSwitch;
	
    void Start()
    {
        // Clearing the cached result makes the first spin and the session setters read remaining
        // spins from ingameInfoObj instead of a previous response.
        GamePlayDatas.xml_ReelSpin = null;
        GameObject.Find("SceneManager").GetComponent<ACSceneManager>().UI_Loading.SetActive(false);

        if (SoundList.isMusicSound)
        {
            AudioController.Play(SoundList.Sound_Slot1_BGM);
        }

        GamePlayDatas.machineID = DorteRia.Global.GlobalVariable.c_gv.iSlotNum;

        GamePlayDatas.SetSlotBonus(GamePlayDatas.machineID);
        GamePlayDatas.SetSlotScatter(GamePlayDatas.machineID);
        GameObject.Find("TOP_bar").GetComponent<sc_TopUI>().StartCoroutine("JackPotSetting_Progressive");
   
        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            // The reel index comes from the sixth character of each child's name, minus one. For
            // example, a child whose sixth character is '3' lands in Reel_Item[2]. Every child
            // must have a digit from 1 to 5 there, or int.Parse or the array index throws.
            Reel_Item[int.Parse(this.gameObject.transform.GetChild(i).name.Substring(5, 1)) - 1] = this.gameObject.transform.GetChild(i).GetComponent<GamePlay_ReelManager_1>();
        }

        // Runs after the reels are registered, because it may enter bonus or scatter mode and
        // start a spin at once.
        CheckStartSpinMode();
    }

    // 잭팟 효과 시간....
    IEnumerator StartGetEffect()
    {
        double amount = 184603103;
        int time = 5;

        float plus_time = 0.01f;
        double current_value = 0;

        double increase = 0;

        float count = time / plus_time;
        increase = System.Math.Round(amount / count, 0);

        for (long i = 0; i < count; i++)
        {
            current_value += increase;
            yield return new WaitForSeconds(0.01f);
        }

        current_value = amount;
    }

    void Update()
    {
        // Escape leaves the slot for the lobby scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("LobbyScene", 2);
        }
    }

    // 보너스, 스캐터 체크......
    public void CheckStartSpinMode()
    {
		
        // A pending bonus_spin count takes precedence over free_spin. If both are zero, nothing
        // changes and the slot stays in normal mode. The line, bet and pay table buttons are shown
        // pressed and their components disabled, so they stay locked through the session.
        if (int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]) > 0)
        {
            this.setBonusSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]));
            this.BT_LineDownstate.downStateGO.SetActive(true);
            this.BT_LineUpstate.downStateGO.SetActive(true);
            this.BT_BetDownstate.downStateGO.SetActive(true);
            this.BT_BetUpstate.downStateGO.SetActive(true);
            this.BT_MaxBetDownstate.downStateGO.SetActive(true);
            this.BT_PayTable.downStateGO.SetActive(true);
            this.BT_LineDownstate.upStateGO.SetActive(false);
            this.BT_LineUpstate.upStateGO.SetActive(false);
            this.BT_BetDownstate.upStateGO.SetActive(false);
            this.BT_BetUpstate.upStateGO.SetActive(false);
            this.BT_MaxBetDownstate.upStateGO.SetActive(false);
            this.BT_PayTable.upStateGO.SetActive(false);
            BT_LineDownstate.enabled = false;
            BT_LineUpstate.enabled = false;
            BT_BetDownstate.enabled = false;
            BT_BetUpstate.enabled = false;
            BT_MaxBetDownstate.enabled = false;
            BT_PayTable.enabled = false;
			
            SetBonusMode();
        }
        else if(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["free_spin"]) > 0)
        {
			
            this.setScatterSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["free_spin"]));
            this.BT_LineDownstate.downStateGO.SetActive(true);
            this.BT_LineUpstate.downStateGO.SetActive(true);
            this.BT_BetDownstate.downStateGO.SetActive(true);
            this.BT_BetUpstate.downStateGO.SetActive(true);
            this.BT_MaxBetDownstate.downStateGO.SetActive(true);
            this.BT_PayTable.downStateGO.SetActive(true);
            this.BT_LineDownstate.upStateGO.SetActive(false);
            this.BT_LineUpstate.upStateGO.SetActive(false);
            this.BT_BetDownstate.upStateGO.SetActive(false);
            this.BT_BetUpstate.upStateGO.SetActive(false);
            this.BT_MaxBetDownstate.upStateGO.SetActive(false);
            this.BT_PayTable.upStateGO.SetActive(false);
            BT_LineDownstate.enabled = false;
            BT_LineUpstate.enabled = false;
            BT_BetDownstate.enabled = false;
            BT_BetUpstate.enabled = false;
            BT_MaxBetDownstate.enabled = false;
            BT_PayTable.enabled = false;
            
            SetScatterMode();
        }
    }

    /* 2014 - 08 - 16 */
    // contest....
    public void Slot_Init()
    {
        // Restores the stop timings that the last spin may have changed: the 2-second anticipation
        // gap or 0 after a manual stop.
        delay_Stop_time = 1f;
        reel_Stop_time = 0.25f;

        // Closes the spin gate and clears the result flags, so nothing from the last spin is
        // reused while the new request is pending.
        isAvailableSpin = false;
        isResponse = false;
        isSlotStoping = false;
        isAllEnd = false;
        scatter_symbol_Count = 0;
        bonus_symbol_Count = 0;
        scatter_reelsymbol_Count = 0;
        bonus_reelsymbol_Count = 0;

        // Any running win-line effect is stopped before the new spin.
        if (gamePlay_EffectManager_1.win != null)
        {
            gamePlay_EffectManager_1.playAnim = false;
            gamePlay_EffectManager_1.WinSymbolEffectStopDirect();
        }

        isWin = false;
        isBonus = false;
        isScatter = false;
        isLevelUp = false;
        isJackPot = false;
        
        isUserLevelUp = false;
    }
     	
	// 돌아가는 중간에 auto 버튼을 누르면 Auto / Spin 인식하도록......
	public void SwitchAutoSpin()
	{
		// Starts a one-second delay instead of switching to auto at once.
		StartCoroutine( SwitchAutoSpinCoroutine() );
	}
	
	IEnumerator SwitchAutoSpinCoroutine()
	{
		// A call to destroySwitchAutoSpin within the second clears this flag and cancels the
		// switch. Otherwise auto mode is entered, the controls are locked and a spin is requested.
		// If reels are still moving, StartSlotSpin returns early, and the next spin then comes
		// from SpinAllEnd because isAutoSpin is now set.
		isAutoSwitch = true;
		yield return new WaitForSeconds( 1.0f );
		if( isAutoSwitch == true )
		{
			if (gamePlay_EffectManager_1.win != null)
	        {
	            gamePlay_EffectManager_1.playAnim = false;
	            gamePlay_EffectManager_1.WinSymbolEffectStopDirect();
	        }
	
	        isAutoSpin = true;
	
	        BT_SpinState.upStateGO.SetActive(true);
	        BT_SpinState.downStateGO.SetActive(false);
	        BT_Auto.gameObject.SetActive(true);
	        BT_Spin.gameObject.SetActive(false);
	        BT_Stop.gameObject.SetActive(false);
			
	        this.BT_LineDownstate.downStateGO.SetActive(true);
	        this.BT_LineUpstate.downStateGO.SetActive(true);
	        this.BT_BetDownstate.downStateGO.SetActive(true);
	        this.BT_BetUpstate.downStateGO.SetActive(true);
	        this.BT_MaxBetDownstate.downStateGO.SetActive(true);
	        this.BT_PayTable.downStateGO.SetActive(true);
	        this.BT_LineDownstate.upStateGO.SetActive(false);
	        this.BT_LineUpstate.upStateGO.SetActive(false);
	        this.BT_BetDownstate.upStateGO.SetActive(false);
	        this.BT_BetUpstate.upStateGO.SetActive(false);
	        this.BT_MaxBetDownstate.upStateGO.SetActive(false);
	        this.BT_PayTable.upStateGO.SetActive(false);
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
	
    // contest....
    public void StopAutoSpin()
    {
        // Without a response nothing happens, because the stop needs the result. StopSlotSpin runs
        // first, ending every coroutine on this object, including a pending auto switch. It then
        // stops the reels at once.
        if (isResponse)
        {
            StopSlotSpin();

            isAutoSpin = false;

            // A spin still running will not chain another one. StartSlotSpin skips its spin body
            // until SpinAllEnd clears this flag.
            if (!isAllEnd)
                isStopingAutoSpin = true;

            if (isAvailableSpin)
            {
                BT_Auto.gameObject.SetActive(false);
                BT_Spin.gameObject.SetActive(true);
                BT_Stop.gameObject.SetActive(false);
            }
            else if (!isAllEnd)
            {
                BT_Auto.gameObject.SetActive(false);
                BT_Spin.gameObject.SetActive(false);
                BT_Stop.gameObject.SetActive(true);
            }
            else if (isAllEnd)
            {
                BT_Auto.gameObject.SetActive(false);
                BT_Spin.gameObject.SetActive(true);
                BT_Stop.gameObject.SetActive(false);
            }
        }
    }

    public void SendSpinProtocol()
    {
        // The total bet is captured when the request is sent. The request carries the spin type,
        // line count, machine id and the UI manager's bet value as strings.
        // Protocol_ReelSpin_Response is the method in this class that takes the result.
        betPrice = gamePlay_UIManager.totalbetPrice;
        Protocol_Reel_Spin.Request(spinType, gamePlay_UIManager.lineCount.ToString(), GamePlayDatas.machineID.ToString(), gamePlay_UIManager.betPrice.ToString());
    }

    // contest....
    public void StartSlotSpin()
    {
		// Calls made while reels are moving are ignored here.
		if (!isAvailableSpin)
        {
            return;
        }

        // Only normal-mode spins cost coins. Bonus and scatter spins skip the balance check and
        // the SetChip call.
        if (SlotMode != GamePlayDatas.STATE_BONUS && SlotMode != GamePlayDatas.STATE_SCATTER)
        {
            // With too few coins, the need-chip popup opens, auto spin is cancelled and the
            // controls are returned to the idle state. The spin gate is left open so the player
            // can try again.
            if (DorteRia.Global.GlobalVariable.c_gv.myInfo.coin < gamePlay_UIManager.totalbetPrice)
            {
                GameObject.Find("TOP_bar").GetComponent<sc_TopUI>().Open_NeedChip();

                isAutoSpin = false;

                BT_Stop.gameObject.SetActive(false);
                BT_Spin.gameObject.SetActive(true);
                BT_Auto.gameObject.SetActive(false);

                this.BT_LineDownstate.downStateGO.SetActive(false);
                this.BT_LineUpstate.downStateGO.SetActive(false);
                this.BT_BetDownstate.downStateGO.SetActive(false);
                this.BT_BetUpstate.downStateGO.SetActive(false);
                this.BT_MaxBetDownstate.downStateGO.SetActive(false);
                this.BT_PayTable.downStateGO.SetActive(false);
                this.BT_LineDownstate.upStateGO.SetActive(true);
                this.BT_LineUpstate.upStateGO.SetActive(true);
                this.BT_BetDownstate.upStateGO.SetActive(true);
                this.BT_BetUpstate.upStateGO.SetActive(true);
                this.BT_MaxBetDownstate.upStateGO.SetActive(true);
                this.BT_PayTable.upStateGO.SetActive(true);

                isAvailableSpin = true;
                BT_LineDownstate.enabled = true;
                BT_LineUpstate.enabled = true;
                BT_BetDownstate.enabled = true;
                BT_BetUpstate.enabled = true;
                BT_MaxBetDownstate.enabled = true;
                BT_PayTable.enabled = true;

                return;
            }

            gamePlay_UIManager.SetChip();
        }

        gamePlay_EffectManager_1.StopWinTextEffect();

        // Before the request, the shown remaining count drops by one. It uses the last response's
        // count, or ingameInfoObj on the first spin after Start. For example, bonus_spin "5" shows
        // 4 during the spin. The response then overwrites it with the server's value.
        if (GamePlayDatas.xml_ReelSpin != null)
        {
            if (SlotMode == GamePlayDatas.STATE_BONUS)
            {
                setBonusSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.bonus_spin) - 1);
            }
            else if (SlotMode == GamePlayDatas.STATE_SCATTER)
            {
                setScatterSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.free_spin) - 1);
            }
        }
        else
        {
            if (SlotMode == GamePlayDatas.STATE_BONUS)
            {
                setBonusSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]) - 1);
            }
            else if (SlotMode == GamePlayDatas.STATE_SCATTER)
            {
                setScatterSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["free_spin"]) - 1);
            }
        }

        // When an auto run is being stopped, no request is sent and no reel starts. Only the
        // counter update and win-text stop above take effect.
        if (!isStopingAutoSpin)
        {
            if (SoundList.isEffectSound)
            {
                AudioController.Play(SoundList.Sound_Common_SpinClick);
            }

            // Must run before SendSpinProtocol so the flags are cleared before any response can
            // set them.
            Slot_Init();	// 슬롯 공통 변수 초기화......

            /* 2014 - 08 - 13 */
            // contest....black_BG......
            Black_BG.SortingOrder = -3;

            SendSpinProtocol();

            // Only a manual normal-mode spin switches to the Stop button and locks the controls
            // here. Auto spins keep the buttons set by SwitchAutoSpin, and bonus and scatter modes
            // keep their free-spin button.
            if (!isAutoSpin)
            {
                if (SlotMode == GamePlayDatas.STATE_NORMAL)
                {
                    BT_Stop.gameObject.SetActive(true);
                    BT_Spin.gameObject.SetActive(false);
                    BT_Auto.gameObject.SetActive(false);

                    this.BT_LineDownstate.downStateGO.SetActive(true);
                    this.BT_LineUpstate.downStateGO.SetActive(true);
                    this.BT_BetDownstate.downStateGO.SetActive(true);
                    this.BT_BetUpstate.downStateGO.SetActive(true);
                    this.BT_MaxBetDownstate.downStateGO.SetActive(true);
                    this.BT_PayTable.downStateGO.SetActive(true);
                    this.BT_LineDownstate.upStateGO.SetActive(false);
                    this.BT_LineUpstate.upStateGO.SetActive(false);
                    this.BT_BetDownstate.upStateGO.SetActive(false);
                    this.BT_BetUpstate.upStateGO.SetActive(false);
                    this.BT_MaxBetDownstate.upStateGO.SetActive(false);
                    this.BT_PayTable.upStateGO.SetActive(false);
                    BT_LineDownstate.enabled = false;
                    BT_LineUpstate.enabled = false;
                    BT_BetDownstate.enabled = false;
                    BT_BetUpstate.enabled = false;
                    BT_MaxBetDownstate.enabled = false;
                    BT_PayTable.enabled = false;
                }
            }

            if (SoundList.isEffectSound)
            {
                AudioController.Play(SoundList.Sound_Slot1_Spin);
            }

            for (int i = 0; i < Reel_Item.Length; i++)
            {
                Reel_Item[i].StartReelSpin();
            }
        }
    }

    // contest....
    public void StopSlotSpin()
    {
        // The click sound plays even when no response has arrived yet.
        if (SoundList.isEffectSound)
        {
            AudioController.Play(SoundList.Sound_Common_StopClick);
        }

        if (isResponse)
        {
            // Ends the staggered ReelSpinResponseCoroutine, so reels it has not reached are
            // stopped here instead. Zero timings plus ReelSpinStop give every reel its result in
            // the same frame. Symbol counting for the remaining reels is skipped, which only
            // affects stop timing.
            StopAllCoroutines();

            delay_Stop_time = 0f;
            reel_Stop_time = 0f;
            ReelSpinStop();
        }
    }

    /// <summary>
    /// Waits delay_Stop_time, then stops the reels in order with reel_Stop_time before each one.
    /// The wait comes before that reel's symbols are counted, so a second scatter or bonus slows
    /// the following reels only. Example: scatters on reel 0 and reel 1 give waits of 1 + 0.25 +
    /// 0.25 + 2 + 2 + 2 = 7.5 seconds.
    /// </summary>
    IEnumerator ReelSpinResponseCoroutine()
    {
        yield return new WaitForSeconds(delay_Stop_time);
        isSlotStoping = true;

        for (int i = 0; i < Reel_Item.Length; i++)
        {
            yield return new WaitForSeconds(reel_Stop_time);

            // Each of the three visible rows, sid_0 to sid_2, is checked for both special symbols.
            // Two matching rows on one reel count twice.
            if (GamePlayDatas.ScatterSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_0))
            {
                setScatterSymbolCount();
            }
            if (GamePlayDatas.BonusSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_0))
            {
                setBonusSymbolCount();
            }

            if (GamePlayDatas.ScatterSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_1))
            {
                setScatterSymbolCount();
            }
            if (GamePlayDatas.BonusSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_1))
            {
                setBonusSymbolCount();
            }

            if (GamePlayDatas.ScatterSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_2))
            {
                setScatterSymbolCount();
            }
            if (GamePlayDatas.BonusSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_2))
            {
                setBonusSymbolCount();
            }

            Reel_Item[i].isResponse = true;		// 응답 들어왔음을 체크하면 자동으로 Deactive 되면서 멈춤......
            Reel_Item[i].mReel = GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i];
        }
    }

    /// <summary>
    /// Hands every reel its result at once. It reads xml_ReelSpin, which is only safe after a
    /// response, as the isResponse check in StopSlotSpin ensures.
    /// </summary>
    private void ReelSpinStop()
    {
        isSlotStoping = true;

        for (int i = 0; i < Reel_Item.Length; i++)
        {
            Reel_Item[i].isResponse = true;
            Reel_Item[i].mReel = GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i];
        }
    }

    // contest....
    public void SpinAllEnd()
    {
        // Marks the spin finished and clears the stopping state before the follow-up below decides
        // what happens next.
        isAllEnd = true;
        isSlotStoping = false;

        // The reel effect animation is moved off-screen, deactivated and stopped when two or more
        // reels counted special symbols.
        if (scatter_reelsymbol_Count >= 2 || bonus_reelsymbol_Count >= 2)
        {
            reelEffect_Anim.transform.position = new Vector3(this.gameObject.transform.position.x, 1000f, 10f);
            reelEffect_Anim.gameObject.SetActive(false);
            reelEffect_Anim.StopPlayback();
        }

        SetUIController();

        if (isStopingAutoSpin)
            isStopingAutoSpin = false;

        // A manual normal-mode spin returns to idle: the Spin button shows and the line, bet and
        // pay table controls unlock. In auto, bonus or scatter play, only the spin gate reopens
        // and the controls stay locked.
        if (!isAutoSpin && SlotMode == GamePlayDatas.STATE_NORMAL)
        {
            BT_Stop.gameObject.SetActive(false);
            BT_Spin.gameObject.SetActive(true);
            BT_Auto.gameObject.SetActive(false);

            this.BT_LineDownstate.downStateGO.SetActive(false);
            this.BT_LineUpstate.downStateGO.SetActive(false);
            this.BT_BetDownstate.downStateGO.SetActive(false);
            this.BT_BetUpstate.downStateGO.SetActive(false);
            this.BT_MaxBetDownstate.downStateGO.SetActive(false);
            this.BT_PayTable.downStateGO.SetActive(false);
            this.BT_LineDownstate.upStateGO.SetActive(true);
            this.BT_LineUpstate.upStateGO.SetActive(true);
            this.BT_BetDownstate.upStateGO.SetActive(true);
            this.BT_BetUpstate.upStateGO.SetActive(true);
            this.BT_MaxBetDownstate.upStateGO.SetActive(true);
            this.BT_PayTable.upStateGO.SetActive(true);

            isAvailableSpin = true;

            BT_LineDownstate.enabled = true;
            BT_LineUpstate.enabled = true;
            BT_BetDownstate.enabled = true;
            BT_BetUpstate.enabled = true;
            BT_MaxBetDownstate.enabled = true;
            BT_PayTable.enabled = true;
        }
        else if (isAutoSpin || this.SlotMode == GamePlayDatas.STATE_BONUS || this.SlotMode == GamePlayDatas.STATE_SCATTER)
        {
            isAvailableSpin = true;
        }

        // A machine level-up is latched for checkLevelUpPopup, unless this spin also hit the
        // jackpot.
        if (isLevelUp && !isJackPot)
        {
            _levelup = true;
        }
        if (isUserLevelUp)
        {

        }
        // On a jackpot only the jackpot animation starts. The win effect, bonus or scatter popups
        // and the next auto spin below are not handled in this call.
        if (isJackPot)
        {
            jackPotSpin.StartJackPotAnimation();
        }

        else
        {
            // With a positive win, the win-line effect is registered with ActionLoopManager. This
            // branch does not start the next spin.
            if (isWin)
            {
                if (winPrice > 0)
                {
                    gamePlay_EffectManager_1.playAnim = true;
                    gamePlay_EffectManager_1.isStopEffect = false;

                    ActionLoopManager.RegistAction(new ActionLoopManager.ActionPackage() { mActionLoopDelegate = new ActionLoopManager.ActionLoopDelegate(gamePlay_EffectManager_1.WinSymbolEffectPlay) });
                }
            }
            else if (!isWin)
            {
                // In normal mode, a spin with no win, bonus or scatter chains the next spin only
                // during auto play. A bonus trigger takes precedence over a scatter trigger.
                if (this.SlotMode == GamePlayDatas.STATE_NORMAL)
                {
                    /* 2014 - 08 - 28 */
                    // 스캐터, 보너스.....
                    
                    if (!isBonus && !isScatter)
                    {
                        if (isAutoSpin)
                        {
                            StartSlotSpin();
                        }
                    }
                    else if (isBonus)
                    {
                        SetBonusSetting();
                    }
                    else if (isScatter)
                    {
                        SetScatterSetting();
                    }
                }
                else if (this.SlotMode == GamePlayDatas.STATE_BONUS)
                {
                    // In bonus mode a scatter trigger is not checked. If bonus spins remain,
                    // another spin starts. If none remain but the server reports free spins,
                    // scatter mode begins; for example, bonus_spin_Count 0 with free_spin "3"
                    // calls SetScatterMode. Otherwise the session total is shown.
                    if (!isBonus)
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
                            TotalWinPopup();    // 총합 팝업......
                        }
                    }
                    else if (isBonus)
                    {
                        SetBonusSetting();
                    }
                    else
                    {
                    }
                }
                else if (this.SlotMode == GamePlayDatas.STATE_SCATTER)
                {
                    // In scatter mode a new bonus or scatter trigger shows its popup. Otherwise
                    // the session continues while scatter_spin_Count is above zero and ends with
                    // the total win popup.
                    if (!isBonus && !isScatter)
                    {
                        if (scatter_spin_Count > 0)
                        {
                            StartSlotSpin();
                        }
                        else
                        {
                            TotalWinPopup();    // 총합 팝업......
                        }
                    }
                    else if (isBonus)
                    {
                        SetBonusSetting();
                    }
                    else if (isScatter)
                    {
                        SetScatterSetting();
                    }
                }
            }
        }
    }

    /* 2014 - 08 - 12 */
    // contest......
    // 슬롯 컨트롤러 관리.....
    public void SetUIController()
    {
        gamePlay_UIManager.SetResultUIControll();
    }

    /* 2014 - 08 - 12 */
    // 스캐터, 보너스 체크.....
    public void setScatterSymbolCount()
    {
        // Only the exact count 2 changes the timing. Later symbols leave the 2-second gap as it
        // is.
        scatter_symbol_Count++;

        if (scatter_symbol_Count == 2)
        {
            reel_Stop_time = 2f;
        }
    }

    public void setBonusSymbolCount()
    {
        bonus_symbol_Count++;

        if (bonus_symbol_Count == 2)
        {
            reel_Stop_time = 2f;
        }
    }

    /// <summary>
    /// Scatter and bonus counts share the BT_FreeSpin_Count label, so it shows whichever setter ran
    /// last.
    /// </summary>
    public void setScatterSpinCount(int count)
    {
        scatter_spin_Count = count;
        BT_FreeSpin_Count.text = scatter_spin_Count.ToString();
    }

    public void setBonusSpinCount(int count)
    {
        bonus_spin_Count = count;
        BT_FreeSpin_Count.text = bonus_spin_Count.ToString();
    }

    public void Protocol_ReelSpin_Response(ACECASINO_Reel_Spin xmlACECASINO_ReelSpin)
    {
        // Stores the result globally for the reel coroutine, the check methods and the popups,
        // then copies coin, lobby free spins, level, experience and machine level and experience
        // into the player and game info. The gameInfoObj row is iSlotNum - 1, so slot 1 uses row
        // 0.
        GamePlayDatas.xml_WinInfo = null;
        isResponse = true;

        // contest......
        GamePlayDatas.xml_ReelSpin = xmlACECASINO_ReelSpin;
        GamePlayDatas.xml_WinInfo = xmlACECASINO_ReelSpin.WININFO;

        GameObject.Find("TOP_bar").GetComponent<sc_TopUI>().isFirstSpin = false;

        DorteRia.Global.GlobalVariable.c_gv.myInfo.coin = long.Parse(xmlACECASINO_ReelSpin.coin);
        DorteRia.Global.GlobalVariable.c_gv.myInfo.lobby_freespin = int.Parse(xmlACECASINO_ReelSpin.lobby_freespin);

        DorteRia.Global.GlobalVariable.c_gv.myInfo.level = int.Parse(GamePlayDatas.xml_ReelSpin.user_level);
        DorteRia.Global.GlobalVariable.c_gv.myInfo.exp = long.Parse(GamePlayDatas.xml_ReelSpin.exp);

        DorteRia.Networks.c_xml.gameInfoObj[DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1]["machine_level"] = GamePlayDatas.xml_ReelSpin.machine_level;
        DorteRia.Networks.c_xml.gameInfoObj[DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1]["machine_exp"] = GamePlayDatas.xml_ReelSpin.machine_exp;

        winPrice = long.Parse(xmlACECASINO_ReelSpin.total_amount);

        GamePlayDatas.SlotLevel = int.Parse(GamePlayDatas.xml_ReelSpin.machine_level);
        GamePlayDatas.UserLevel = int.Parse(GamePlayDatas.xml_ReelSpin.user_level);

        // Adds this spin's amount to the session total while a bonus or scatter session is active.
        // SetBonusMode and SetScatterMode set isTotalWin before their first spin, so that first
        // spin's win is included.
        if (isTotalWin)
        {
            total_win = total_win + long.Parse(GamePlayDatas.xml_ReelSpin.total_amount); // 총 당첨금 체크.....
        }

        // isWin is only ever set to true here. Slot_Init resets it before each spin.
        if (int.Parse(GamePlayDatas.xml_WinInfo.win_count) > 0)
        {
            isWin = true;
        }

        isBonus = Check_GetBonus();		// 스핀 결과 보너스를 체크한다....
        isScatter = Check_GetScatter();		// 스핀 결과 스캐터를 체크한다....
        // The check methods run after SlotLevel and UserLevel are updated above, because
        // Check_GetLevelUp and Check_GetUserLevelUp write those values back into the global data.
        isLevelUp = Check_GetLevelUp(); // 스핀 결과 레벨업을 체크한다.....
        isJackPot = Check_GetJackPot(); // 스핀 결과 잭팟을 체크한다.....
        isUserLevelUp = Check_GetUserLevelUp(); // 스핀 결과 유저 레벨업을 체크한다......

        // The server's remaining count replaces the value that StartSlotSpin reduced locally.
        if (SlotMode == GamePlayDatas.STATE_BONUS)
        {
            setBonusSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.bonus_spin));
        }
        else if (SlotMode == GamePlayDatas.STATE_SCATTER)
        {
            setScatterSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.free_spin));
        }

        // Starts the reel stops last, after xml_ReelSpin and every flag are in place, since the
        // coroutine and the later SpinAllEnd read them.
        StartCoroutine(ReelSpinResponseCoroutine());
    }

    // 보너스 체크....
    public bool Check_GetBonus()
    {
        bool isGetBonus = false; // 기본은 보너스가 없음으로 초기화 시킨다.

        // A bonus counts as triggered when the response grants any bonus free spins. int.Parse
        // throws if the field is not numeric.
        if (int.Parse(GamePlayDatas.xml_ReelSpin.BONUSINFO.bonus_freespin_count) > 0)
        {
            isGetBonus = true;
        }

        return isGetBonus;
    }

    // 스캐터 체크....
    public bool Check_GetScatter()
    {
        bool isGetScatter = false; // 기본은 스캐터가 없음으로 초기화 시킨다.

        if (int.Parse(GamePlayDatas.xml_ReelSpin.SCATTERINFO.scatter_freespin_count) > 0)
        {
            isGetScatter = true;
        }

        return isGetScatter;
    }

    public bool Check_GetLevelUp()
    {
        bool isGetLevelUp = false; // 기본은 레벨업이 없음으로 초기화 시킨다.

        // Only the exact, case-sensitive value "Y" counts.
        if (GamePlayDatas.xml_ReelSpin.is_machine_levelup.Equals("Y"))
        {
            isGetLevelUp = true;
            DorteRia.Networks.c_xml.gameInfoObj[DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1]["machine_level"] = GamePlayDatas.SlotLevel.ToString();
        }

        return isGetLevelUp;
    }

    public bool Check_GetUserLevelUp()
    {
        bool isGetLevelUp = false; // 기본은 레벨업이 없음으로 초기화 시킨다.

        // A user level-up copies UserLevel into the player info. Protocol_ReelSpin_Response
        // already parsed that value from the same response.
        if (GamePlayDatas.xml_ReelSpin.is_user_levelup.Equals("Y"))
        {
            isGetLevelUp = true;
            DorteRia.Global.GlobalVariable.c_gv.myInfo.level = GamePlayDatas.UserLevel;
        }

        return isGetLevelUp;
    }

    public bool Check_GetJackPot()
    {
        bool isGetLevelUp = false; // 기본은 잭팟이 없음으로 초기화 시킨다.

        if (GamePlayDatas.xml_ReelSpin.is_jackpot.Equals("Y"))
        {
            isGetLevelUp = true;
        }

        return isGetLevelUp;
    }

    /// <summary>
    /// The bonus background is hidden. During auto play the Auto button stays and the controls stay
    /// locked. The spin gate is not reopened here; SpinAllEnd already set it.
    /// </summary>
    public void SetNormalMode()
    {
        if (BonusMode_Set.activeSelf)
            BonusMode_Set.SetActive(false);

        if (this.isAutoSpin)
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

            this.BT_LineDownstate.downStateGO.SetActive(false);
            this.BT_LineUpstate.downStateGO.SetActive(false);
            this.BT_BetDownstate.downStateGO.SetActive(false);
            this.BT_BetUpstate.downStateGO.SetActive(false);
            this.BT_MaxBetDownstate.downStateGO.SetActive(false);
            this.BT_PayTable.downStateGO.SetActive(false);
            this.BT_LineDownstate.upStateGO.SetActive(true);
            this.BT_LineUpstate.upStateGO.SetActive(true);
            this.BT_BetDownstate.upStateGO.SetActive(true);
            this.BT_BetUpstate.upStateGO.SetActive(true);
            this.BT_MaxBetDownstate.upStateGO.SetActive(true);
            this.BT_PayTable.upStateGO.SetActive(true);

            isAvailableSpin = true;

            BT_LineDownstate.enabled = true;
            BT_LineUpstate.enabled = true;
            BT_BetDownstate.enabled = true;
            BT_BetUpstate.enabled = true;
            BT_MaxBetDownstate.enabled = true;
            BT_PayTable.enabled = true;
        }

        // SlotMode must be normal before checkLevelUpPopup, which only shows a level-up popup in
        // normal mode.
        SlotMode = GamePlayDatas.STATE_NORMAL;
        spinType = GamePlayDatas.SPIN_NORMAL;
		
		checkLevelUpPopup();

		
        // Auto play resumes right after a bonus or scatter session ends.
        if (this.isAutoSpin)
        {
            this.StartSlotSpin();
        }

    }
    
    public void checkLevelUpPopup()
    {
		// slotinfoObj is indexed by SlotLevel - 1, so level 1 reads row 0 for its reward spins,
		// reward chips and bet. Clearing _levelup keeps the popup from showing twice.
		if(!isJackPot && _levelup == true && SlotMode == GamePlayDatas.STATE_NORMAL)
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
    /// Shows the accumulated session total, then stops accumulation and resets the sum for the next
    /// session.
    /// </summary>
    public void TotalWinPopup()
    {
        popup_TotalWin.SetTotalWinText(total_win.ToString());
        popup_TotalWin.StartPopUpAnimation();
        isTotalWin = false;
        total_win = 0;
    }
    
    public void SetScatterSetting()
    {
        popup_BonusScatter.SetFreeSpinText(GamePlayDatas.xml_ReelSpin.SCATTERINFO.scatter_count, GamePlayDatas.xml_ReelSpin.SCATTERINFO.scatter_freespin_count);
        popup_BonusScatter.StartScatterAnimation();                
    }
    
    public void SetBonusSetting()
    {
        popup_BonusScatter.SetBonusSpinText(GamePlayDatas.xml_ReelSpin.BONUSINFO.bonus_count, GamePlayDatas.xml_ReelSpin.BONUSINFO.bonus_freespin_count);
        popup_BonusScatter.StartBonusAnimation();
    }

    /// <summary>
    /// Enables the bonus background and starts counting the session total. On entry from another
    /// mode, it switches mode and spin type and takes the remaining count from the last response,
    /// or from ingameInfoObj when no spin has happened yet. If already in bonus mode, as on a
    /// retrigger, it only refreshes the count from the response. Either way it starts the next
    /// spin.
    /// </summary>
    public void SetBonusMode()
    {
        if (!BonusMode_Set.activeSelf)
            BonusMode_Set.SetActive(true);
        isTotalWin = true;

        BT_Stop.gameObject.SetActive(false);
        BT_Spin.gameObject.SetActive(false);
        BT_Auto.gameObject.SetActive(false);
        BT_FreeSpin.gameObject.SetActive(true);

        if (this.SlotMode != GamePlayDatas.STATE_BONUS)
        {
            this.SlotMode = GamePlayDatas.STATE_BONUS;
            spinType = GamePlayDatas.SPIN_BONUS;

            if (GamePlayDatas.xml_ReelSpin != null)
            {
                setBonusSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.bonus_spin));
            }
            else
            {
                setBonusSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]));
            }

            this.StartSlotSpin();
        }
        else
        {
            if (GamePlayDatas.xml_ReelSpin != null)
            {
                setBonusSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.bonus_spin));
            }
            this.StartSlotSpin();
        }
    }

    /// <summary>
    /// Works like SetBonusMode but hides the bonus background. Coming from bonus mode, as
    /// SpinAllEnd does when bonus spins run out with free spins pending, it switches SlotMode to
    /// scatter and takes the free spin count from the last response.
    /// </summary>
    public void SetScatterMode()
    {
        if (BonusMode_Set.activeSelf)
            BonusMode_Set.SetActive(false);
        isTotalWin = true;

        BT_Stop.gameObject.SetActive(false);
        BT_Spin.gameObject.SetActive(false);
        BT_Auto.gameObject.SetActive(false);
        BT_FreeSpin.gameObject.SetActive(true);

        if (this.SlotMode != GamePlayDatas.STATE_SCATTER)
        {
            this.SlotMode = GamePlayDatas.STATE_SCATTER;
            spinType = GamePlayDatas.SPIN_SCATTER;

            if (GamePlayDatas.xml_ReelSpin != null)
            {
                setScatterSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.free_spin));
            }
            else
            {
                setScatterSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["free_spin"]));
            }

            this.StartSlotSpin();
        }
        else
        {
            if (GamePlayDatas.xml_ReelSpin != null)
            {
                setScatterSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.free_spin));
            }
            this.StartSlotSpin();
        }
    }
}
