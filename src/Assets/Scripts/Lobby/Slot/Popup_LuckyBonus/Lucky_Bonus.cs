/*
 * Runs the lobby lucky bonus mini slot, which has three reels of three symbols each. StartReelSpin
 * spends one free spin, resets the per-spin counters, starts the reels half a second apart and
 * then sends the bonus spin request. Protocol_BonusSpin_Response stores the result and releases
 * the reels half a second apart. Until a reel is released, InsertSymbol recycles each of its
 * symbols that reaches the bottom with a random sprite; after that it places the server's symbol
 * and counts each reel down to a stop. The last reel-3 symbol calls Init, which shows and credits
 * the win and re-enables spinning.
 */
using UnityEngine;
using System.Collections;
using DorteRia.Networks;
using DorteRia.Global;
using DorteRia.Data.Model;

public class Lucky_Bonus : MonoBehaviour {
	
	/// <summary>
	/// Cleared when a spin starts and set again only in Init, so StartReelSpin and Click_Close are
	/// refused while a spin is in progress.
	/// </summary>
	public bool isSpinAvailable = true; // 릴스핀 가능여부
	
	public GameObject[] SymbolPos_1 = new GameObject[3]; // 1번 릴 심볼들
	public GameObject[] SymbolPos_2 = new GameObject[3]; // 2번 릴 심볼들
	public GameObject[] SymbolPos_3 = new GameObject[3]; // 3번 릴 심볼들
	
	/// <summary>
	/// Set by StopLuckyBonus_Coroutine; while a reel's flag is false, InsertSymbol keeps feeding
	/// that reel random filler symbols.
	/// </summary>
	public bool isResponse_1 = false; // 프로토콜 1번 응답
	public bool isResponse_2 = false; // 프로토콜 2번 응답
	public bool isResponse_3 = false; // 프로토콜 3번 응답
	
	/// <summary>
	/// Raised when StopCount_3 reaches -1, so the next reel-3 symbol inserted is marked
	/// isLastSymbol and calls Init when its bounce ends.
	/// </summary>
	public bool isLastSymbol_Stop = false; // 마지막 심볼 멈추게유도 bool
	
	private ACECASINO_Bonus_Spin xml_Bonus_Spin; // 프로토콜 응답xml
	
	
	/// <summary>
	/// Counts down from 3 as a reel's symbols are placed after the response; the symbol inserted
	/// while the count is 2 gets the server's symbol for that reel.
	/// </summary>
	private int Symbol_Index_1 = 3; // 1번릴 심볼 인덱스
	private int Symbol_Index_2 = 3; // 2번릴 심볼 인덱스
	private int Symbol_Index_3 = 3; // 3번릴 심볼 인덱스
	
	/// <summary>
	/// Passed to SymbolMove as the stop depth and then decremented, so a reel's symbols after the
	/// response stop at y thresholds -150, 0 and 150. The server symbol (Symbol_Index 2, StopCount
	/// 0) lands on the middle one.
	/// </summary>
	private int StopCount_1 = 1; // 1번릴 멈추는 시기
	private int StopCount_2 = 1; // 2번릴 멈추는 시기
	private int StopCount_3 = 1; // 3번릴 멈추는 시기
	
	
	public GameObject luckybonus_get_effect; // 럭키보너스 당첨금액 이펙트
	
	public LuckyBonus_Handle luckyBonus_Handle; // 럭키보너스 핸들 오브젝트
	
	public tk2dTextMesh get_Amount; // 장금금액 text
	
	private int rand;
	
	void Awake()
	{
		
	}
	
	// Use this for initialization
	void Start () {
		// Copies the lobby free spin count into GamePlayDatas.LuckyBonus when the popup starts.
		GamePlayDatas.LuckyBonus = GlobalVariable.c_gv.myInfo.lobby_freespin;
		get_Amount.text = "WINNINGS : $ 0";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable()
	{
	
	}
	
	// 슬롯게임 스핀시작 Button OnClick
	public void StartReelSpin()
	{
		if( !isSpinAvailable )
			return;
		
		// A spin needs at least one free spin and a network connection; both are checked before
		// the count is decremented.
		if( GlobalVariable.c_gv.myInfo.lobby_freespin <= 0 )
		{
			return;
		}
		if( !GlobalVariable.c_gv.bNetConn )
			return;
		
		
		// spin 버튼 효과음
		if( SoundList.isEffectSound )
		{
			AudioController.Play ( SoundList.Sound_Lobby_BonusSpinClick);
			AudioController.Play(SoundList.Sound_Lobby_BonusSpin);
		}
		
		
		
		// Pre-decrements the free spin count before any server reply and shows the new value, so 3
		// becomes "X 2".
		GameObject.Find("num_spin_count").GetComponent<tk2dTextMesh>().text = "X "+ --GlobalVariable.c_gv.myInfo.lobby_freespin;
		
		
		if( isSpinAvailable )
		{
			// Resets the per-spin state so each reel's countdown starts again from Symbol_Index 3
			// and StopCount 1.
			this.isResponse_1 = false;
			this.isResponse_2 = false;
			this.isResponse_3 = false;
			
			this.isLastSymbol_Stop = false;
			
			this.Symbol_Index_1 = 3;
			this.Symbol_Index_2 = 3;
			this.Symbol_Index_3 = 3;
			
			this.StopCount_1 = 1;
			this.StopCount_2 = 1;
			this.StopCount_3 = 1;
			
			luckyBonus_Handle.PlayAnim();
			
			StartCoroutine( StartLuckyBonus_Coroutine() );
		}
		
		
		// Blocks more spins and Click_Close until Init runs after the last symbol stops.
		isSpinAvailable = false;
	}

	// 초기화
	public void Init()
	{
		
		// Reached only after the last reel-3 symbol bounces; win_amount must parse as an integer.
		get_Amount.text = "WINNINGS : $ "+ xml_Bonus_Spin.WININFO.win_amount;
		
		// The win sound and effect appear only for a positive win, and luckybonusGetEffect hides
		// the effect after three seconds.
		if( int.Parse( xml_Bonus_Spin.WININFO.win_amount ) > 0)
		{
			if( SoundList.isEffectSound )
			{
				AudioController.Play( SoundList.Sound_Lobby_BonusWin);
			}
			luckybonus_get_effect.SetActive(true);
			StartCoroutine("luckybonusGetEffect");
		}
		
		
		// Restores each reel's x column (-150, -13, 108) and clears isProtocolResponse, so the
		// next spin's symbols are recycled as filler again.
		if( !isSpinAvailable )
		{
			this.isResponse_1 = false;
			this.isResponse_2 = false;
			this.isResponse_3 = false;
			
			this.isLastSymbol_Stop = false;
			
			this.Symbol_Index_1 = 3;
			this.Symbol_Index_2 = 3;
			this.Symbol_Index_3 = 3;
			
			this.StopCount_1 = 1;
			this.StopCount_2 = 1;
			this.StopCount_3 = 1;
			
			this.isSpinAvailable = true;
			
			for( int i = 0; i < 3; i++)
			{
				SymbolPos_1[i].GetComponent<Lucky_Bonus_Symbol>().x_Pos = -150f;
				SymbolPos_1[i].GetComponent<Lucky_Bonus_Symbol>().isProtocolResponse = false;
			}
			
			for( int i = 0; i < 3; i++)
			{
				SymbolPos_2[i].GetComponent<Lucky_Bonus_Symbol>().x_Pos = -13f;
				SymbolPos_2[i].GetComponent<Lucky_Bonus_Symbol>().isProtocolResponse = false;
			}
			
			for( int i = 0; i < 3; i++)
			{
				SymbolPos_3[i].GetComponent<Lucky_Bonus_Symbol>().x_Pos = 108f;
				SymbolPos_3[i].GetComponent<Lucky_Bonus_Symbol>().isProtocolResponse = false;
			}
			
			// Adds the win to the global coin total and refreshes the top bar; a win of 0 leaves
			// the total unchanged.
			GlobalVariable.c_gv.myInfo.coin += long.Parse( xml_Bonus_Spin.WININFO.win_amount );
            GameObject.Find("TOP_bar").GetComponent<sc_TopUI>().setCoin(GlobalVariable.c_gv.myInfo.coin);
		}
		
		
	}
	System.Collections.IEnumerator luckybonusGetEffect()
	{
		yield return new WaitForSeconds(3.0f);
		luckybonus_get_effect.SetActive(false);
	}

	
	System.Collections.IEnumerator StartLuckyBonus_Coroutine()
	{
		// Starts reels 1, 2 and 3 half a second apart and sends the request only after that.
		for( int i = 0; i < 3; i++)
		{
			SymbolPos_1[i].GetComponent<Lucky_Bonus_Symbol>().x_Pos = -150f;
			SymbolPos_1[i].GetComponent<Lucky_Bonus_Symbol>().SymbolStartMove();
		}
		
		yield return new WaitForSeconds( 0.5f );
		for( int i = 0; i < 3; i++)
		{
			SymbolPos_2[i].GetComponent<Lucky_Bonus_Symbol>().x_Pos = -13f;
			SymbolPos_2[i].GetComponent<Lucky_Bonus_Symbol>().SymbolStartMove();
		}
		
		yield return new WaitForSeconds( 0.5f );
		for( int i = 0; i < 3; i++)
		{
			SymbolPos_3[i].GetComponent<Lucky_Bonus_Symbol>().x_Pos = 108f;
			SymbolPos_3[i].GetComponent<Lucky_Bonus_Symbol>().SymbolStartMove();
		}
		
		
		Protocol_Bonus_Spin.Request();
		
	}
	
	// 럭키보너스 프로토콜 응답.
	public void Protocol_BonusSpin_Response( ACECASINO_Bonus_Spin xmlACECASINO_Bonus_Spin )
	{
		// Kept for InsertSymbol, which reads REELINFO, and for Init, which reads WININFO.
		xml_Bonus_Spin = xmlACECASINO_Bonus_Spin;
		
		StartCoroutine ("StopLuckyBonus_Coroutine");
	}
	
	
	public System.Collections.IEnumerator StopLuckyBonus_Coroutine()
	{
		// Each loop only sets the same flag; the waits release reels 1, 2 and 3 half a second
		// apart, so they stop in that order.
		for( int i = 0; i < 3; i++)
		{
			isResponse_1 = true;
		}
		yield return new WaitForSeconds( 0.5f );
		for( int i = 0; i < 3; i++)
		{
			
			isResponse_2 = true;
		}
		yield return new WaitForSeconds( 0.5f );
		for( int i = 0; i < 3; i++)
		{
			
			isResponse_3 = true;
		}
	}
	
	
	public void InsertSymbol(Transform despawnObj )
	{
		// Random.Range with integers excludes the upper bound, so the filler sprite ID is 44, 45
		// or 46.
		rand = Random.Range(44, 47);
		// The reel comes from the digit in the symbol's object name. Before that reel is released,
		// the symbol goes back to the top of its column with a new random sprite and drops to the
		// -150 threshold again.
		if( !isResponse_1 && despawnObj.name.Contains("1") )
		{
		
			SetSymbolPos( despawnObj.gameObject, despawnObj.GetComponent<Lucky_Bonus_Symbol>().x_Pos, 2f);
			despawnObj.GetComponent<Lucky_Bonus_Symbol>().SymbolMove(1);
			despawnObj.GetComponent<Lucky_Bonus_Symbol>().SetSpriteSymbol( rand.ToString() );
		}
		else if( !isResponse_2 && despawnObj.name.Contains("2") )
		{
			
			SetSymbolPos( despawnObj.gameObject, despawnObj.GetComponent<Lucky_Bonus_Symbol>().x_Pos, 2f);
			despawnObj.GetComponent<Lucky_Bonus_Symbol>().SymbolMove(1);
			despawnObj.GetComponent<Lucky_Bonus_Symbol>().SetSpriteSymbol( rand.ToString() );
		}
		else if( !isResponse_3 && despawnObj.name.Contains("3") )
		{
			
			SetSymbolPos( despawnObj.gameObject, despawnObj.GetComponent<Lucky_Bonus_Symbol>().x_Pos, 2f);
			despawnObj.GetComponent<Lucky_Bonus_Symbol>().SymbolMove(1);
			despawnObj.GetComponent<Lucky_Bonus_Symbol>().SetSpriteSymbol( rand.ToString() );
		}
		else
		{
			// Once marked, the symbol bounces when it reaches its stop instead of calling back
			// here.
			despawnObj.GetComponent<Lucky_Bonus_Symbol>().isProtocolResponse = true;
			
			// SetSymbolPos ignores its y argument, so the symbol restarts at local y 150.
			SetSymbolPos( despawnObj.gameObject, despawnObj.GetComponent<Lucky_Bonus_Symbol>().x_Pos, 2f);
			//! ACECASINO_Bonus_Spin.REELINFO.symbol_0 값으로 변경.
			if( despawnObj.name.Contains("1") )
			{
				if( this.Symbol_Index_1 == 2 )
				{
					despawnObj.GetComponent<Lucky_Bonus_Symbol>().SetSpriteSymbol( xml_Bonus_Spin.REELINFO.symbol_0 );
				}
			}
			else if( despawnObj.name.Contains("2") )
			{
				if( this.Symbol_Index_2 == 2 )
				{
					despawnObj.GetComponent<Lucky_Bonus_Symbol>().SetSpriteSymbol( xml_Bonus_Spin.REELINFO.symbol_1 );
				}
			}
			else if( despawnObj.name.Contains("3") )
			{
				
				if( this.Symbol_Index_3 == 2 )
				{
					despawnObj.GetComponent<Lucky_Bonus_Symbol>().SetSpriteSymbol( xml_Bonus_Spin.REELINFO.symbol_2 );
				}
				
			
			}
			else
			{
				rand = Random.Range(44, 47);
				despawnObj.GetComponent<Lucky_Bonus_Symbol>().SetSpriteSymbol( rand.ToString() );
			}
			
			
			if( despawnObj.name.Contains("1") )
			{
				despawnObj.GetComponent<Lucky_Bonus_Symbol>().SymbolMove( StopCount_1 );
			}
			else if( despawnObj.name.Contains("2") )
			{
				despawnObj.GetComponent<Lucky_Bonus_Symbol>().SymbolMove( StopCount_2 );
			}
			else if( despawnObj.name.Contains("3") )
			{
				despawnObj.GetComponent<Lucky_Bonus_Symbol>().SymbolMove( StopCount_3 );
				
				
				// The flag was raised by an earlier reel-3 symbol, so this one becomes the last to
				// stop.
				if( this.isLastSymbol_Stop )
				{
					despawnObj.GetComponent<Lucky_Bonus_Symbol>().isLastSymbol = true;
				}
			
			}
			
			
			
			
			if( despawnObj.name.Contains("1") )
			{
				this.StopCount_1--;
				this.Symbol_Index_1--;
			}
			else if( despawnObj.name.Contains("2") )
			{
				this.StopCount_2--;
				this.Symbol_Index_2--;
			}
			else if( despawnObj.name.Contains("3") )
			{
				this.StopCount_3--;
				this.Symbol_Index_3--;
				
				// StopCount_3 reaches -1 after the second post-response reel-3 symbol, so the
				// third one, which stops at the 150 threshold, is marked last.
				if( this.StopCount_3 == -1)
				{
					isLastSymbol_Stop = true;
				}
			}
		}
	}
	
	
	public void Click_Close(  )
	{
		
		// Closing is refused during a spin; otherwise the whole popup object is destroyed.
		if( !this.isSpinAvailable )
			return;
		
		// close 버튼 효과음
		if( SoundList.isEffectSound )
		{
			AudioController.Play ( SoundList.Sound_Lobby_Close);
		}
		
		Destroy( this.gameObject );
	}
	
	
	
	public void SetSymbolPos(GameObject symbol, float x, float y)
	{
		if( symbol != null)
		{
			// Only x comes from the caller; y is fixed at 150 and z at -1, in local space.
			symbol.transform.localPosition = new Vector3(x, 150f, -1f);	
		}
		
	}
}
