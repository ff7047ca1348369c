/*
 * Runs one five-reel slot machine screen: it sets up the reels, restores a bonus or free-spin
 * session saved on the server, sends spin requests and turns each server result into reel stops,
 * effects, popups and mode changes. A spin goes StartSlotSpin, then SendSpinProtocol, then
 * Protocol_ReelSpin_Response, which stores the result in GamePlayDatas.xml_ReelSpin, sets the
 * result flags and starts ReelSpinResponseCoroutine to hand each reel its stopped data;
 * StopSlotSpin instead hands all reels their data at once. SpinAllEnd closes a spin: it restores
 * buttons and picks the next step, which can be a jackpot animation, win effects, a popup, a mode
 * change or another automatic spin. The public flags isAvailableSpin, isResponse, isAllEnd and
 * isStopingAutoSpin are shared state that decide which of these calls take effect. SlotMode and
 * spinType together select normal, bonus or scatter play.
 */
using UnityEngine;
using System.Collections;
using DorteRia;
using DorteRia.Global;

public class GamePlay_SlotManager_3 : MonoBehaviour 
{
	public  bool				isAvailableSpin = true;	//When the button is pressed Spin will be to prohibit the replay.
	public 	bool 				isResponse;				//Whether the server response to the result of a spin
	public 	bool				isAllEnd = true;		//If only the end of the operation of a spin is true
	public 	bool 				isSlotStoping;			//Determining whether from spin to spin stop
	/// <summary>
	/// While true, SpinAllEnd starts the next spin by itself in normal mode when the result had no
	/// jackpot, win, bonus or scatter.
	/// </summary>
	public	bool				isAutoSpin;
	/// <summary>
	/// Set by StopAutoSpin while a spin is still running; while true StartSlotSpin sends nothing,
	/// and SpinAllEnd clears it.
	/// </summary>
	public	bool				isStopingAutoSpin;
	
	public	bool				isBonus;
	public	bool				isScatter;
	public	bool				isChangedWild;
	public	bool				isUserLevelUp;
	public	bool				isLevelUp;
	public	bool				isTotalWin;
	/// <summary>
	/// Level-up latched from isLevelUp when there was no jackpot; checkLevelUpPopup shows the popup
	/// and clears it.
	/// </summary>
	public	bool				_levelup;
	public	bool				isJackPot;
	public	bool				isWin;
	/// <summary>
	/// Cleared by destroySwitchAutoSpin to cancel a pending switch during SwitchAutoSpinCoroutine's
	/// one-second wait.
	/// </summary>
	private bool				isAutoSwitch;
	
	/// <summary>
	/// Sum of total_amount over every response while isTotalWin is true; TotalWinPopup shows it and
	/// sets it back to 0.
	/// </summary>
	public 	long	 			total_win;

	/// <summary>
	/// Filled in StartInit from the child objects' names, with index equal to the reel number minus
	/// one.
	/// </summary>
	public GamePlay_ReelManager_3[] Reel_Item = new GamePlay_ReelManager_3[5];
	/// <summary>
	/// Working reference reused for each restored wild in CheckStartSpinMode.
	/// </summary>
	public GamePlay_ReelManager_3 gamePlay_ReelManager_3;
	
	public GamePlay_UIManager_3	gamePlay_UIManager;
	public GamePlay_EffectManager_3 gamePlay_EffectManager_3;
	
	public	Popup_BonusScatter			popup_BonusScatter;
	public  Popup_LevelUp				popup_LevelUp;
	public  Popup_TotalWin				popup_TotalWin;
	public 	JackPotSpin 				jackPotSpin;	
	
	
	public tk2dSlicedSprite		Black_BG;
	public GameObject			BonusMode_Set;
	
	[HideInInspector]
	public int					scatter_symbol_Count;		//whether the stop symbol of a spin is equal to the Scatter symbol and the count number of Scatter symbols
	[HideInInspector]
	public int					bonus_symbol_Count;			//whether the stop symbol of a spin is equal to the Bonus symbol and the count number of Bonus symbols	
	[HideInInspector]
	public int					scatter_reelsymbol_Count;	//whether the 3 valid windows in a reel is equal to the Scatter  and the count number of Scatter symbols in a reel
	[HideInInspector]
	public int					bonus_reelsymbol_Count;		//whether the 3 valid windows in a reel is equal to the Bonus  and the count number of Bonus symbols in a reel
	[HideInInspector]
	public int					scatter_spin_Count;
	[HideInInspector]
	public int					bonus_spin_Count;
	
	public	int                 betPrice;
	public	long				winPrice;
	
	public GameObject[] 		changedWildArray;
	public GameObject			changedWildSymbol;
	
	/// <summary>
	/// Window objects read by index; CheckStartSpinMode puts offset indices below 5 in row 1, below
	/// 10 in row 2 and below 15 in row 3.
	/// </summary>
	public	GameObject[]		Symbol_Idx = new GameObject[15];
	
	public 	int 				ChangedSymbol_Idx;
		
	public	tk2dUIItem			BT_Auto;
	public	tk2dUIItem			BT_Spin;
	public	tk2dUIItem			BT_Stop;
    
	public	tk2dUIUpDownButton	BT_SpinState;
	
	public	GameObject			BT_FreeSpin;
	
	public	tk2dTextMesh		BT_FreeSpin_Count;
	public	tk2dUIUpDownButton	BT_LineDownstate;
	public  tk2dUIUpDownButton	BT_LineUpstate;
	public  tk2dUIUpDownButton	BT_BetDownstate;
	public  tk2dUIUpDownButton	BT_BetUpstate;
	public  tk2dUIUpDownButton	BT_MaxBetDownstate;
	public  tk2dUIUpDownButton  BT_PayTable;
	
	
	public	Animator			reelEffect_Anim;
	
	/// <summary>
	/// Wait before the first reel stops; Slot_Init sets it back to 1, StopSlotSpin sets it to 0.
	/// </summary>
	private float delay_Stop_time = 1f;
	/// <summary>
	/// Wait before each reel stops; raised to 2 once a second scatter or bonus symbol is seen,
	/// reset by Slot_Init, zeroed by StopSlotSpin.
	/// </summary>
	private float reel_Stop_time = 0.25f;
	public	int SlotMode = GamePlayDatas.STATE_NORMAL;	
	/// <summary>
	/// Sent with every spin request; the Set*Mode methods change it together with SlotMode.
	/// </summary>
	private string spinType = GamePlayDatas.SPIN_NORMAL;

	// Use this for initialization
	void Start () 
	{
		// Clears any earlier result so that, until the first response, spin counts are read from
		// ingameInfoObj instead.
		GamePlayDatas.xml_ReelSpin = null;
		
		GameObject.Find("SceneManager").GetComponent<ACSceneManager>().UI_Loading.SetActive(false);

		if(SoundList.isMusicSound)
		{
			AudioController.Play(SoundList.Sound_Slot3_BGM);
		}	

        GameObject.Find("TOP_bar").GetComponent<sc_TopUI>().StartCoroutine("JackPotSetting_Progressive");
		// StartInit is registered first and CheckStartSpinMode second, with the Await start type;
		// the order matters because restoring a mode calls StartSlotSpin, which starts every entry
		// of Reel_Item.
		ActionLoopManager.RegistAction(new ActionLoopManager.ActionPackage() { mActionLoopDelegate = new ActionLoopManager.ActionLoopDelegate(StartInit) });
		ActionLoopManager.RegistAction(new ActionLoopManager.ActionPackage() { mActionStartType = ActionLoopManager.ActionStartType.Await, mActionLoopDelegate = new ActionLoopManager.ActionLoopDelegate(CheckStartSpinMode) });	
	}
	
	public IEnumerator StartInit(object[] datas)
	{
		// The bonus and scatter symbol ids for this machine are set here, before
		// ReelSpinResponseCoroutine compares reel symbols against them.
		GamePlayDatas.machineID = GlobalVariable.c_gv.iSlotNum;
		GamePlayDatas.SetSlotBonus(GamePlayDatas.machineID);
		GamePlayDatas.SetSlotScatter(GamePlayDatas.machineID);
		
		#region ReelItem 할당
		for (int i = 0; i < this.gameObject.transform.childCount; i++) 
		{
			if(this.gameObject.transform.GetChild(i).gameObject.activeSelf)
			{
				// The sixth character of an active child's name is read as a 1-based reel number,
				// so a '3' there puts that reel in Reel_Item[2]; inactive children are skipped.
				Reel_Item[ int.Parse(this.gameObject.transform.GetChild(i).name.Substring(5,1)) -1] = this.gameObject.transform.GetChild(i).GetComponent<GamePlay_ReelManager_3>();
			}
		}
		
		// Every entry must have been filled by the loop above, or ReelInit is called on a null
		// entry.
		for (int i = 0; i < Reel_Item.Length; i++) 
		{
			Reel_Item[i].ReelInit();
		}

		#endregion
		yield return null;
	}

	// Update is called once per frame
	void Update () 
	{	
		// Escape leaves the machine and loads the lobby scene.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("LobbyScene", 2);	
		}		
	}
	
	private IEnumerator TestCoroutine() 
	{
		while(true)
		{
			int rand = Random.Range(1, 15);
			
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public IEnumerator CheckStartSpinMode(object[] datas)
	{
		yield return null;
		// Wilds are restored only when save_data_1 holds data and a bonus spin count above zero
		// remains.
		if(DorteRia.Networks.c_xml.ingameInfoObj["save_data_1"].Length != 0 && int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]) > 0)
		{
			// save_data_1 is a comma-separated list of window indices; each is used with +1 as an
			// index into Symbol_Idx.
			string[] movewild_Idx = DorteRia.Networks.c_xml.ingameInfoObj["save_data_1"].ToString().Split(',');
			
			for(int i = 0; i < movewild_Idx.Length; i++)
			{
				string  wildpoolName = null;
				GameObject  wildsymbol = null;
				int moveCount = 0;
				
				// The reel that owns a restored wild is the parent of the window object it sits
				// on.
				gamePlay_ReelManager_3 = Symbol_Idx[int.Parse(movewild_Idx[i])+1].transform.parent.GetComponent<GamePlay_ReelManager_3>();
				
				// The prefab name comes from the first per-prefab option of this object's
				// SpawnPool, and the instance is spawned from the "LongWild" pool and parented to
				// that reel.
				wildpoolName = gameObject.GetComponent<PathologicalGames.SpawnPool>()._perPrefabPoolOptions[0].prefab.name;
				wildsymbol = PathologicalGames.PoolManager.Pools["LongWild"].Spawn(wildpoolName).gameObject;
				wildsymbol.transform.parent = gamePlay_ReelManager_3.transform;
									
				// The row slot on the reel is chosen by offset index: for a saved "6" the index is
				// 7, which is not below 5 but is below 10, so the wild goes in wildsymbol_2 with
				// wildPos 2.
				if(int.Parse(movewild_Idx[i])+1 < 5)
				{
					gamePlay_ReelManager_3.wildsymbol_1 = wildsymbol;
					gamePlay_ReelManager_3.wildsymbol_1_Effect = wildsymbol.GetComponent<GamePlay_BonusWildSymbol_3>().symbol_win_effect;
					wildsymbol.GetComponent<GamePlay_BonusWildSymbol_3>().wildPos = 1;
				}
				else if(int.Parse(movewild_Idx[i])+1 < 10)
				{
					gamePlay_ReelManager_3.wildsymbol_2 = wildsymbol;
					gamePlay_ReelManager_3.wildsymbol_2_Effect = wildsymbol.GetComponent<GamePlay_BonusWildSymbol_3>().symbol_win_effect;
					wildsymbol.GetComponent<GamePlay_BonusWildSymbol_3>().wildPos = 2;
				}
				else if(int.Parse(movewild_Idx[i])+1 < 15)
				{
					gamePlay_ReelManager_3.wildsymbol_3 = wildsymbol;
					gamePlay_ReelManager_3.wildsymbol_3_Effect = wildsymbol.GetComponent<GamePlay_BonusWildSymbol_3>().symbol_win_effect;
					wildsymbol.GetComponent<GamePlay_BonusWildSymbol_3>().wildPos = 3;
				}
				
				// Each branch does the same: place the wild on its window and set moveCount to the
				// column remainder plus one, giving 1 to 5; a saved "6" gives 7 % 5 = 2 and a
				// moveCount of 3.
				if((int.Parse(movewild_Idx[i])+1) % 5 == 0)
				{
					wildsymbol.transform.position = Symbol_Idx[int.Parse(movewild_Idx[i])+1].transform.position;
					moveCount = (((int.Parse(movewild_Idx[i])+1) % 5)+1);
					wildsymbol.GetComponent<GamePlay_BonusWildSymbol_3>().SetMoveCount(moveCount);
				}
				else if((int.Parse(movewild_Idx[i])+1) % 5 == 1)
				{
					wildsymbol.transform.position = Symbol_Idx[int.Parse(movewild_Idx[i])+1].transform.position;
					moveCount = (((int.Parse(movewild_Idx[i])+1) % 5)+1);
					wildsymbol.GetComponent<GamePlay_BonusWildSymbol_3>().SetMoveCount(moveCount);
				}
				else if((int.Parse(movewild_Idx[i])+1) % 5 == 2)
				{
					wildsymbol.transform.position = Symbol_Idx[int.Parse(movewild_Idx[i])+1].transform.position;
					moveCount = (((int.Parse(movewild_Idx[i])+1) % 5)+1);
					wildsymbol.GetComponent<GamePlay_BonusWildSymbol_3>().SetMoveCount(moveCount);
				}
				else if((int.Parse(movewild_Idx[i])+1) % 5 == 3)
				{
					wildsymbol.transform.position = Symbol_Idx[int.Parse(movewild_Idx[i])+1].transform.position;
					moveCount = (((int.Parse(movewild_Idx[i])+1) % 5)+1);
					wildsymbol.GetComponent<GamePlay_BonusWildSymbol_3>().SetMoveCount(moveCount);
				}
				else if((int.Parse(movewild_Idx[i])+1) % 5 == 4)
				{
					wildsymbol.transform.position = Symbol_Idx[int.Parse(movewild_Idx[i])+1].transform.position;
					moveCount = (((int.Parse(movewild_Idx[i])+1) % 5)+1);
					wildsymbol.GetComponent<GamePlay_BonusWildSymbol_3>().SetMoveCount(moveCount);
				}
				
				wildsymbol.GetComponent<GamePlay_BonusWildSymbol_3>().FindParent();
			}			
		}
		
		
		// A pending bonus session takes priority over pending free spins; if neither count is
		// above zero the machine stays in normal mode.
		if(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]) > 0)
		{
			// The line, bet, max-bet and paytable buttons are then locked: down state shown, up
			// state hidden, component disabled.
			setBonusSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]));
			
			//Set button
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
			
			// Entering the mode also starts the first spin of the restored session.
			SetBonusMode();			
		}
		else if(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["free_spin"]) > 0)
		{
			setScatterSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["free_spin"]));		
			//Set button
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
	/// Resets per-spin state before a request; isAvailableSpin goes false so further StartSlotSpin
	/// calls do nothing until SpinAllEnd or another path sets it back.
	/// </summary>
	public void Slot_Init()
	{
		delay_Stop_time = 1f;
		reel_Stop_time  = 0.25f;
		isAvailableSpin = false;
		isResponse  = false;
		isSlotStoping = false;
		isAllEnd = false;
		
		scatter_symbol_Count = 0;
		bonus_symbol_Count = 0;			
		scatter_reelsymbol_Count = 0;
		bonus_reelsymbol_Count = 0;	
		
		
		// A win effect left from the previous spin is stopped at once.
		if(gamePlay_EffectManager_3.win != null)
		{
			gamePlay_EffectManager_3.playAnim = false;
			gamePlay_EffectManager_3.WinSymbolEffectStopDirect();
		}
		// The result flags are cleared here so that Protocol_ReelSpin_Response sets only the ones
		// the new result earns; isWin is never set false elsewhere.
		isWin = false;
		isBonus = false;
		isScatter = false;
		isLevelUp = false;
		isJackPot = false;
		isUserLevelUp = false;
	}
	
	public void SwitchAutoSpin()
	{
		StartCoroutine(SwitchAutoSpinCoroutine());	
	}
	
	/// <summary>
	/// Waits one second, then, if destroySwitchAutoSpin was not called in the meantime, shows the
	/// auto button, locks the bet controls and starts a spin.
	/// </summary>
	IEnumerator SwitchAutoSpinCoroutine()
	{
		isAutoSwitch = true;		
		yield return new WaitForSeconds(1f);

		if(gamePlay_EffectManager_3.win != null)
		{
			gamePlay_EffectManager_3.playAnim = false;
			gamePlay_EffectManager_3.WinSymbolEffectStopDirect();
		}
		if(isAutoSwitch)
		{
			//Switch auto spin button
			BT_SpinState.upStateGO.SetActive(true);
			BT_SpinState.downStateGO.SetActive(false);
			
			
			BT_Auto.gameObject.SetActive(true);
			BT_Spin.gameObject.SetActive(false);
			BT_Stop.gameObject.SetActive(false);
			
			isAutoSpin = true;
			//set Button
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
	
	
	
	public void StopAutoSpin()
	{
		// Nothing happens before the server has answered, since StopSlotSpin needs the result to
		// stop the reels.
		if(isResponse)
		{
			StopSlotSpin();
			isAutoSpin = false;
			
			// isAllEnd false means the reels are still finishing, so the flag keeps StartSlotSpin
			// from sending another spin until SpinAllEnd clears it.
			if(isAllEnd == false)
			{
				isStopingAutoSpin = true;
			}
			
			// When a spin can already start the plain Spin button is shown; otherwise Stop stays
			// visible until the running spin ends.
			if(isAvailableSpin)
			{
				BT_Auto.gameObject.SetActive(false);
				BT_Spin.gameObject.SetActive(true);
				BT_Stop.gameObject.SetActive(false);
			}
			else
			{
				if(isAllEnd == false)
				{
					BT_Auto.gameObject.SetActive(false);
					BT_Spin.gameObject.SetActive(false);
					BT_Stop.gameObject.SetActive(true);
				}
				else if(isAllEnd == true)
				{
					BT_Auto.gameObject.SetActive(false);
					BT_Spin.gameObject.SetActive(true);
					BT_Stop.gameObject.SetActive(false);
				}
			}
		}
	}
    
    public void SendSpinProtocol() 
    {
		// The total bet is kept in betPrice when the request goes out; the request carries
		// spinType, line count, machine id and the UI manager's betPrice.
		betPrice = gamePlay_UIManager.totalbetPrice;
        Protocol_Reel_Spin.Request(this.spinType, gamePlay_UIManager.lineCount.ToString(), GamePlayDatas.machineID.ToString(), gamePlay_UIManager.betPrice.ToString());
    }
	
	public void StartSlotSpin()
	{
		// The whole method is gated by isAvailableSpin, which Slot_Init clears for the length of a
		// spin.
		if(isAvailableSpin == true)
		{	
			#region Start of the waiting time from the previous spin and the chips held it Words check
			// Only normal mode charges coins; bonus and scatter spins skip the coin check and
			// SetChip.
			if(SlotMode != GamePlayDatas.STATE_BONUS && SlotMode != GamePlayDatas.STATE_SCATTER)
			{
				// With too few coins the need-chip popup opens, auto spin ends and the controls
				// are unlocked, and the method returns without spinning.
				if(GlobalVariable.c_gv.myInfo.coin < gamePlay_UIManager.totalbetPrice)
				{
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
				gamePlay_UIManager.SetChip();
			}
			#endregion
			
			gamePlay_EffectManager_3.StopWinTextEffect();
			
			//Decrement free spin count when start spin
			if(GamePlayDatas.xml_ReelSpin != null)
			{
				if(SlotMode == GamePlayDatas.STATE_BONUS)
				{
					setBonusSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.bonus_spin)-1);
				}
				else if(SlotMode == GamePlayDatas.STATE_SCATTER)
				{
					setScatterSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.free_spin)-1);
				}
			}
			else
			{
				if(SlotMode == GamePlayDatas.STATE_BONUS)
				{
					setBonusSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"])-1);
				}
				else if(SlotMode == GamePlayDatas.STATE_SCATTER)
				{
					setScatterSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["free_spin"])-1);
				}				
			}


			// Changed-wild objects and their animation from the previous spin are removed before
			// the reels move again.
			if(gamePlay_EffectManager_3.changeWild_List != null)
			{
				//changed wild symbol destroy
				for(int i = 0 ; i < gamePlay_EffectManager_3.changeWild_List.Length; i++)
				{
					Destroy((gamePlay_EffectManager_3.changeWild_List[i].gameObject));
				}
				
				if(gamePlay_EffectManager_3.gamePlay_ChangeWildSymbol != null)
				{
					gamePlay_EffectManager_3.gamePlay_ChangeWildSymbol.DestroyAnimation();
				}
				
				gamePlay_EffectManager_3.changeWild_List = null;
			}
			// The previous result is kept in xml_ReelSpin_sub before the new response replaces
			// xml_ReelSpin.
			GamePlayDatas.xml_ReelSpin_sub = GamePlayDatas.xml_ReelSpin;
			
			// While an auto-spin stop is pending no request is sent, and isAvailableSpin is left
			// unchanged.
			if(isStopingAutoSpin == false)
			{
                if(SoundList.isEffectSound)
                {
					AudioController.Play(SoundList.Sound_Common_SpinClick);
                }
				
				// Slot_Init must run before the request so the flags are cleared before the
				// response handler sets them.
				Slot_Init();
				SendSpinProtocol();
				Black_BG.SortingOrder = -3;
				// A manual spin in normal mode shows Stop and locks the bet controls; auto and
				// free spins keep their own buttons.
				if(isAutoSpin == false && SlotMode == GamePlayDatas.STATE_NORMAL)
				{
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
				
                if(SoundList.isEffectSound)
                {
					AudioController.Play(SoundList.Sound_Slot3_Spin);
				}
				
				// Reels start spinning before the result arrives; ReelSpinResponseCoroutine or
				// ReelSpinStop later gives each one its stop data.
				for (int i = 0; i < Reel_Item.Length; i++) 
				{
					Reel_Item[i].StartReelSpin();
				}	
			}
		}
	}
	
	public void StopSlotSpin()
	{
		// Stopping needs the server result, so it is ignored until isResponse is set.
		if(isResponse)
		{
            if(SoundList.isEffectSound)
            {
                AudioController.Play(SoundList.Sound_Common_StopClick);
            }
            
			// StopAllCoroutines cancels the staggered ReelSpinResponseCoroutine, along with any
			// other coroutine on this component, before every reel is stopped at once.
			StopAllCoroutines();
			delay_Stop_time = 0f;
			reel_Stop_time  = 0f;
			
			ReelSpinStop();
		}
	}

	/// <summary>
	/// Waits delay_Stop_time, then for each reel in order waits reel_Stop_time, counts scatter and
	/// bonus ids among its three windows and hands it its result.
	/// </summary>
	IEnumerator ReelSpinResponseCoroutine()
	{
		yield return new WaitForSeconds(delay_Stop_time);
		isSlotStoping = true;

		for(int i = 0; i < Reel_Item.Length ; i++)
		{
			// reel_Stop_time is read again on every pass, so a change made while counting one reel
			// applies from the next reel on; with scatters on reels 1 and 2, reels 3 to 5 each
			// wait 2 seconds.
			yield return new WaitForSeconds(reel_Stop_time);
			
			if(GamePlayDatas.ScatterSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_0))
			{
				setScatterSymbolCount();
			}
			
			if(GamePlayDatas.BonusSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_0))
			{
				setBonusSymbolCount();
			}
			
			if(GamePlayDatas.ScatterSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_1))
			{
				setScatterSymbolCount();
			}
			
			if(GamePlayDatas.BonusSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_1))
			{
				setBonusSymbolCount();
			}
			
			if(GamePlayDatas.ScatterSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_2))
			{
				setScatterSymbolCount();
			}
			
			if(GamePlayDatas.BonusSymbol == int.Parse(GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i].sid_2))
			{
				setBonusSymbolCount();
			}
			
			// The reel's result data is set on the same pass as its isResponse flag, so it stops
			// on this spin's symbols.
			Reel_Item[i].isResponse = true;
			Reel_Item[i].mReel = GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i];
		}	
	}
	
	void ReelSpinStop()
	{
		// Unlike ReelSpinResponseCoroutine this path counts no scatter or bonus symbols, so those
		// counts keep whatever they held when it was called.
		isSlotStoping = true;
		
		for(int i = 0; i < Reel_Item.Length ; i++)
		{	//指定したリールの表示用オブジェクトを停止状態にする。
			Reel_Item[i].isResponse = true;
			Reel_Item[i].mReel = GamePlayDatas.xml_ReelSpin.REELINFO.REELs[i];
		}
	}

	public void SpinAllEnd()
	{
		// isAllEnd true marks the spin finished, which StopAutoSpin checks to choose its buttons.
		isAllEnd = true;
		isSlotStoping = false;
		
		// With two or more scatter or bonus reel symbols counted, the reel effect animator is
		// moved to y = 1000, hidden and stopped.
		if(scatter_reelsymbol_Count >= 2 || bonus_reelsymbol_Count >= 2)
		{
			reelEffect_Anim.transform.position = new Vector3(this.gameObject.transform.position.x, 1000f, 10f);
			reelEffect_Anim.gameObject.SetActive(false);
			reelEffect_Anim.StopPlayback();
		}
		
		//Changed Wild Symbol Array Clear
		if(changedWildArray != null && changedWildArray.Length > 0)
		{
			changedWildArray = null;
		}
		
		SetUIController();
		
		if(isStopingAutoSpin)
		{
			isStopingAutoSpin = false;
		}
		
		// After a manual normal spin the Spin button and bet controls come back; with auto spin or
		// in a free mode the controls stay locked and only spinning is re-enabled.
		if(isAutoSpin== false && SlotMode == GamePlayDatas.STATE_NORMAL)
		{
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
		else if(isAutoSpin == true || SlotMode == GamePlayDatas.STATE_BONUS || SlotMode == GamePlayDatas.STATE_SCATTER)
		{
			isAvailableSpin = true;
		}
		
		
		// The first pass counts windows showing sprite "34", "35", "36" or "37" and records in
		// ChangedSymbol_Idx the last window showing "33".
		if(isChangedWild)
		{
			int symbol_cnt = 0;
			int changed_cnt_array = 0;
			
			//RemoveNotWildSymbol
			for(int i = 0; i < Symbol_Idx.Length; i ++)
			{
				if(Symbol_Idx[i].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("34") 
					|| Symbol_Idx[i].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("35") 
					|| Symbol_Idx[i].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("36") 
					|| Symbol_Idx[i].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("37"))
				{
					symbol_cnt++;
				}
				
				else if(Symbol_Idx[i].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("33"))
				{
					ChangedSymbol_Idx = i;
				}
			}
			
			// The array is sized from the first pass, and the second pass uses the same four names
			// in the same window order, so it fills the array exactly.
			changedWildArray = new GameObject[symbol_cnt];

			//Changed Array Wild Add
			for(int i = 0; i < Symbol_Idx.Length; i ++)
			{
				
				if(Symbol_Idx[i].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("34"))
				{
					changedWildArray[changed_cnt_array] = Symbol_Idx[i];
					changed_cnt_array++;
				}
				
				else if(Symbol_Idx[i].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("35"))
				{
					changedWildArray[changed_cnt_array] = Symbol_Idx[i];
					changed_cnt_array++;
				}
				
				else if(Symbol_Idx[i].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("36"))
				{
					changedWildArray[changed_cnt_array] = Symbol_Idx[i];
					changed_cnt_array++;
				}
				
				else if(Symbol_Idx[i].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("37"))
				{
					changedWildArray[changed_cnt_array] = Symbol_Idx[i];
					changed_cnt_array++;
				}
			}
			
			// The changed-symbol effect is queued through ActionLoopManager once the array is
			// built.
			ActionLoopManager.RegistAction(new ActionLoopManager.ActionPackage() { mActionLoopDelegate = new ActionLoopManager.ActionLoopDelegate(gamePlay_EffectManager_3.changedSymbolEffectPlay) } );			
		}
		
		// A machine level-up is latched only without a jackpot; the popup itself waits for
		// checkLevelUpPopup.
		if(isLevelUp && !isJackPot)
		{
			_levelup = true;
		}
		
		// Jackpot comes before win, and win before the rest; the first two only start animations
		// and do not start another spin here.
		if(isJackPot)
		{
			jackPotSpin.StartJackPotAnimation();
		}
		else if(isWin)
		{
			if(winPrice > 0)
			{
				gamePlay_EffectManager_3.playAnim = true;
				gamePlay_EffectManager_3.isStopEffect = false;
				ActionLoopManager.RegistAction(new ActionLoopManager.ActionPackage() { mActionLoopDelegate = new ActionLoopManager.ActionLoopDelegate(gamePlay_EffectManager_3.WinSymbolEffectPlay) } );
			}
		}
		else
		{
			// Without a jackpot or win the next step depends on mode: in normal mode auto spin
			// goes on unless a bonus or scatter popup must show first.
			if(SlotMode == GamePlayDatas.STATE_NORMAL)
			{
				if(!isBonus && !isScatter)
				{
					if(isAutoSpin)
					{
						StartSlotSpin();
					}
				}
				else if(isBonus)
				{
					SetBonusSetting();
				}
				else if(isScatter)
				{
					SetScatterSetting();
				}
			}
			else if(SlotMode == GamePlayDatas.STATE_BONUS)
			{
				if(!isBonus && !isScatter)
				{
					// In bonus mode spins left start the next one; at zero with free spins owed
					// the reels reset and scatter mode begins, otherwise the reels reset and the
					// total-win popup closes the session.
					if(bonus_spin_Count > 0)
					{
						StartSlotSpin();
					}
					else if(bonus_spin_Count == 0 && int.Parse(GamePlayDatas.xml_ReelSpin.free_spin) > 0)
					{
						for(int i = 0 ; i < Reel_Item.Length ; i++)
						{
							Reel_Item[i].ReelInit();
						}
						
						SetScatterMode();					
					}
					else
					{
						for(int i = 0 ; i < Reel_Item.Length ; i++)
						{
							Reel_Item[i].ReelInit();
						}
						
						TotalWinPopup();
					}
				}
				//bonus popup
				else if(isBonus)
				{
					SetBonusSetting();
				}
			}
			else if(SlotMode == GamePlayDatas.STATE_SCATTER)
			{
				if(!isBonus && !isScatter)
				{
					// In scatter mode the session ends with the total-win popup once the free-spin
					// count reaches zero.
					if(scatter_spin_Count > 0)
					{
						StartSlotSpin();
					}
					else
					{
						TotalWinPopup();
					}
				}
				else if(isBonus)
				{
					SetBonusSetting();
				}
				else if(isScatter)
				{
					SetScatterSetting();
				}
			}
		}
	}
	
	#region UI
	public void SetUIController()
	{
		gamePlay_UIManager.SetResultUIControll();
	}

	#endregion

	public void setScatterSymbolCount()
	{
		scatter_symbol_Count++;
		// Only the second symbol changes the timing; a third or later leaves reel_Stop_time at 2.
		if(scatter_symbol_Count == 2)
		{
			reel_Stop_time = 2f;
		}
	}
	
	public void setBonusSymbolCount()
	{
		bonus_symbol_Count++;
		if(bonus_symbol_Count == 2)
		{
			reel_Stop_time = 2f;
		}
	}
	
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
	
	
	#region Slot Spin Response
	public void Protocol_ReelSpin_Response(ACECASINO_Reel_Spin xmlACECASINO_ReelSpin)
	{
		// The previous win info is cleared before the new result and its WININFO are stored
		// globally.
		GamePlayDatas.xml_WinInfo = null;
		// isResponse lets StopSlotSpin and StopAutoSpin act from this point on.
		this.isResponse = true;
		GamePlayDatas.xml_ReelSpin = xmlACECASINO_ReelSpin;
		GamePlayDatas.xml_WinInfo = xmlACECASINO_ReelSpin.WININFO;
		
		GameObject.Find("TOP_bar").GetComponent<sc_TopUI>().isFirstSpin = false;		
		
        // Coins, lobby free spins, user level and experience take the server's values, overwriting
        // what SetChip changed locally.
        GlobalVariable.c_gv.myInfo.coin = long.Parse(xmlACECASINO_ReelSpin.coin);
        GlobalVariable.c_gv.myInfo.lobby_freespin = int.Parse(xmlACECASINO_ReelSpin.lobby_freespin);
        GlobalVariable.c_gv.myInfo.level = int.Parse(GamePlayDatas.xml_ReelSpin.user_level);
        GlobalVariable.c_gv.myInfo.exp = long.Parse(GamePlayDatas.xml_ReelSpin.exp);
		
        // The machine's level and experience are written into this machine's row of gameInfoObj,
        // at iSlotNum minus one.
        DorteRia.Networks.c_xml.gameInfoObj[GlobalVariable.c_gv.iSlotNum - 1]["machine_level"] = GamePlayDatas.xml_ReelSpin.machine_level;
		DorteRia.Networks.c_xml.gameInfoObj[GlobalVariable.c_gv.iSlotNum - 1]["machine_exp"] = GamePlayDatas.xml_ReelSpin.machine_exp;

		winPrice = long.Parse(xmlACECASINO_ReelSpin.total_amount);
		GamePlayDatas.SlotLevel = int.Parse(GamePlayDatas.xml_ReelSpin.machine_level);
		GamePlayDatas.UserLevel = int.Parse(GamePlayDatas.xml_ReelSpin.user_level);
		
		// isTotalWin is set by SetBonusMode and SetScatterMode, so only spins inside a session add
		// to total_win.
		if(isTotalWin)
		{
			total_win += long.Parse(GamePlayDatas.xml_ReelSpin.total_amount);
		}
		
		if(int.Parse(GamePlayDatas.xml_WinInfo.win_count) > 0)
		{
			isWin = true;
		}
		
		// The flags are set from the fresh result; Check_GetLevelUp and Check_GetUserLevelUp read
		// SlotLevel and UserLevel, so those must be assigned first, as above.
		isBonus = Check_GetBonus();
		isScatter = Check_GetScatter();
		isChangedWild = Check_ChangedWild();
		isLevelUp = Check_GetLevelUp();
		isUserLevelUp = Check_GetUserLevelUp();
		isJackPot = Check_GetJackPot();

		// In a free mode the server's remaining count replaces the one decremented at spin start.
		if(SlotMode == GamePlayDatas.STATE_BONUS)
		{
			setBonusSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.bonus_spin));
		}
		else if(SlotMode == GamePlayDatas.STATE_SCATTER)
		{
			setScatterSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.free_spin));							
		}
		
		// Reel stopping starts only now that xml_ReelSpin holds the new result.
		StartCoroutine( ReelSpinResponseCoroutine() );		
	}
	
	public bool Check_GetBonus()
	{		
		bool check = false;
		// A bonus is awarded when the result grants more than zero bonus free spins; a non-numeric
		// count throws in int.Parse.
		if(int.Parse(GamePlayDatas.xml_ReelSpin.BONUSINFO.bonus_freespin_count) > 0)
		{
			check = true;
		}
		return check;
	}
	
	public bool Check_GetScatter()
	{
		bool check = false;
		if(int.Parse(GamePlayDatas.xml_ReelSpin.SCATTERINFO.scatter_freespin_count) > 0)
		{
			check = true;
		}
		
		return check;
	}
	
	public bool Check_ChangedWild()
	{
		bool check = false;
		
		// The server marks these flags with the exact string "Y"; any other value counts as no.
		if(GamePlayDatas.xml_ReelSpin.is_changed_wild_spin.Equals("Y"))
		{
			check = true;
		}
		
		return check;
	}
	
	public bool Check_GetLevelUp()
	{
		bool check = false;
		if(GamePlayDatas.xml_ReelSpin.is_machine_levelup.Equals("Y"))
		{
			check = true;
			// Writes the level already taken from the response into this machine's gameInfoObj
			// row.
			DorteRia.Networks.c_xml.gameInfoObj[GlobalVariable.c_gv.iSlotNum-1]["machine_level"] = GamePlayDatas.SlotLevel.ToString();
		}
		return check;
	}
	
	public bool Check_GetUserLevelUp()
	{
		bool check = false;
		if(GamePlayDatas.xml_ReelSpin.is_user_levelup.Equals("Y"))
		{
			check = true;
			// Copies the user level already parsed from the response into the player info.
			GlobalVariable.c_gv.myInfo.level = GamePlayDatas.UserLevel;			
		}
		return check;
	}
	
	public bool Check_GetJackPot()
	{	
		bool check = false;
		if(GamePlayDatas.xml_ReelSpin.is_jackpot.Equals("Y"))
		{
			check = true;
		}
		return check;
	}
	#endregion	
	
	#region Set Mode
	public void SetNormalMode()
	{
		if(BonusMode_Set.activeSelf)
		{
			BonusMode_Set.SetActive(false);
		}
		
		// With auto spin the bet controls stay locked and the auto button shows, and the machine
		// goes straight to the next spin at the end.
		if(isAutoSpin)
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
		
		// Mode and spinType go back to normal before checkLevelUpPopup, which only shows its popup
		// in normal mode.
		SlotMode = GamePlayDatas.STATE_NORMAL;
		this.spinType = GamePlayDatas.SPIN_NORMAL;
		
		checkLevelUpPopup();
		
		if(isAutoSpin)
		{
			StartSlotSpin();
		}
	}
	
	public void checkLevelUpPopup()
	{
		// Shown only in normal mode without a jackpot, so a level-up earned during a session waits
		// until SetNormalMode calls this.
		if(!isJackPot && _levelup && SlotMode == GamePlayDatas.STATE_NORMAL)
		{
			// Reward spin, reward chip and bet come from the slotinfoObj row at SlotLevel minus
			// one; level 3 reads row 2.
			popup_LevelUp.SetLevelUpText(GamePlayDatas.SlotLevel.ToString(), 
				DorteRia.Networks.c_xml.slotinfoObj[GamePlayDatas.SlotLevel-1]["reward_spin"],
				DorteRia.Networks.c_xml.slotinfoObj[GamePlayDatas.SlotLevel-1]["reward_chip"],
				DorteRia.Networks.c_xml.slotinfoObj[GamePlayDatas.SlotLevel-1]["bet"]);
			
			popup_LevelUp.StartPopUpAnimation();
			
			_levelup = false;
		}
	}
	
	public void TotalWinPopup()
	{
		// Shows the session sum, then ends accumulation and zeroes it so the next session starts
		// from 0.
		popup_TotalWin.SetTotalWinText(total_win.ToString());
		popup_TotalWin.StartPopUpAnimation();
		isTotalWin =false;
		total_win = 0;
	}
	
	public void SetScatterSetting()
	{
		// The popup text comes from SCATTERINFO of the latest result, so this must run after a
		// response.
		popup_BonusScatter.SetFreeSpinText(GamePlayDatas.xml_ReelSpin.SCATTERINFO.scatter_count,GamePlayDatas.xml_ReelSpin.SCATTERINFO.scatter_freespin_count);
		popup_BonusScatter.StartScatterAnimation();
	}
	
	public void SetBonusSetting()
	{
		// The popup text comes from BONUSINFO of the latest result.
		popup_BonusScatter.SetBonusSpinText(GamePlayDatas.xml_ReelSpin.BONUSINFO.bonus_count, GamePlayDatas.xml_ReelSpin.BONUSINFO.bonus_freespin_count);
		popup_BonusScatter.StartBonusAnimation();	
	}
	
	/// <summary>
	/// Shows the bonus scene objects, starts total-win accumulation and shows the free-spin counter
	/// instead of the spin buttons.
	/// </summary>
	public void SetBonusMode()
	{
		if(!BonusMode_Set.activeSelf)
		{
			BonusMode_Set.SetActive(true);
		}			
		isTotalWin = true;
			
		BT_Stop.gameObject.SetActive(false);
		BT_Spin.gameObject.SetActive(false);
		BT_Auto.gameObject.SetActive(false);		
		BT_FreeSpin.gameObject.SetActive(true);
		
		// On first entry the mode and spinType switch and the count comes from the last response
		// or, before any response, from ingameInfoObj; on re-entry the count is refreshed only
		// from a response.
		if(SlotMode != GamePlayDatas.STATE_BONUS)
		{
			SlotMode = GamePlayDatas.STATE_BONUS;
			this.spinType = GamePlayDatas.SPIN_BONUS;
			
			if(GamePlayDatas.xml_ReelSpin != null)
			{
				setBonusSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.bonus_spin));
			}
			else
			{
				setBonusSpinCount(int.Parse(DorteRia.Networks.c_xml.ingameInfoObj["bonus_spin"]));
			}
			// Every path here starts a spin, and StartSlotSpin lowers the shown count by one.
			StartSlotSpin();
		}
		else
		{
			if(GamePlayDatas.xml_ReelSpin != null)
			{
				setBonusSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.bonus_spin));
			}
			StartSlotSpin();
		}
	}
	
	/// <summary>
	/// Same flow as SetBonusMode for scatter free spins, except the bonus scene objects are hidden.
	/// </summary>
	public void SetScatterMode()
	{
		if(BonusMode_Set.activeSelf)
		{
			BonusMode_Set.SetActive(false);
		}	
		isTotalWin = true;
			
		BT_Stop.gameObject.SetActive(false);
		BT_Spin.gameObject.SetActive(false);
		BT_Auto.gameObject.SetActive(false);
		BT_FreeSpin.gameObject.SetActive(true);
		
		if(SlotMode != GamePlayDatas.STATE_SCATTER)
		{
			SlotMode = GamePlayDatas.STATE_SCATTER;
			this.spinType = GamePlayDatas.SPIN_SCATTER;
			
			if(GamePlayDatas.xml_ReelSpin != null)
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
			if(GamePlayDatas.xml_ReelSpin != null)
			{
				setScatterSpinCount(int.Parse(GamePlayDatas.xml_ReelSpin.free_spin));
			}
			StartSlotSpin();
		}
	}
	#endregion
	
}
