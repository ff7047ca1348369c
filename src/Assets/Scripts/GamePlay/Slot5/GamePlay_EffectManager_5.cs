// 문양별 Reel Effect
// 문양별 Slot Effect
// 3Line Win시 Effect

using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// Shows the win highlights and reel highlights for slot 5 after a spin. WinSymbolEffectPlay copies
/// the win list from GamePlayDatas.xml_WinInfo, raises every winning symbol and its effect for one
/// second, then lowers them. After that it hands off to AutoSpinWinEffect, which finishes the spin
/// at once, or to NormalSpinWinEffect, which cycles through the win lines while playAnim is true.
/// Each winning icon is found by parsing its idx as an index into Symbol_Idx, or into
/// Symbol_Idx_sub when stunWild_Count is 2. WinSymbolEffectStop and WinSymbolEffectStopDirect reset
/// the sorting orders and clear win, and the two stun methods flash Win_BG and then start a sub
/// spin.
/// </summary>
public class GamePlay_EffectManager_5 : MonoBehaviour {
	
	// Spin 끝나고, Effect 처리 할 WIN_DATA 값
	public WIN[] win;
	
	// Slot Manager Class
	public GamePlay_SlotManager_5 gamePlay_SlotManager_5;
	
	/// <summary>
	/// Scratch references, reassigned for every winning icon in every loop, so they hold whichever
	/// icon was handled last.
	/// </summary>
	private GamePlay_ReelManager_5 gamePlay_ReelManager_5;
	private GamePlay_Symbol_5 gamePlay_Symbol_5;
	
	/// <summary>
	/// Its sorting order sets the layering: 2 puts it in front of idle symbols (0) and behind
	/// raised symbols (3) and their effects (4). -1 or -2 sends it behind everything.
	/// </summary>
	public tk2dSlicedSprite Win_BG;
	
	/// <summary>
	/// NormalSpinWinEffect loops only while this is true. Clearing it ends that loop within about
	/// 0.1 seconds.
	/// </summary>
	public bool playAnim;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	/// <summary>
	/// win symbol effect play
	/// </summary>
	public IEnumerator WinSymbolEffectPlay(object[] datas)
	{
		// win datas change
		win = new WIN[GamePlayDatas.xml_WinInfo.WINs.Length];
		
		// Builds a new array, so setting win to null later leaves GamePlayDatas.xml_WinInfo.WINs
		// itself untouched.
		for(int i=0;i<GamePlayDatas.xml_WinInfo.WINs.Length;i++)
		{
			win[i] = GamePlayDatas.xml_WinInfo.WINs[i];
		}
		
		// 한 Line Win 처리
		// win 갯수 만큼 Loop
		for(int i=0;i<win.Length;i++)
		{
			// 이긴 Icon 갯수 만큼 Loop
			for(int j=0;j<win[i].ICONINFO.ICONs.Length;j++)
			{
				// StunWild인 경우
				if(gamePlay_SlotManager_5.stunWild_Count == 2)
				{
					// idx is text parsed as an array index, so text that is not a number throws
					// FormatException. The sub array is used only when stunWild_Count is exactly
					// 2, and the same choice is repeated in every loop below.
					gamePlay_Symbol_5 = gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_5>();
					gamePlay_ReelManager_5 = gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_5>();
				}
				else
				{
					gamePlay_Symbol_5 = gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_5>();
					gamePlay_ReelManager_5 = gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_5>();
				}
				
				if(gamePlay_SlotManager_5.stunWild_Count == 2)
				{
					// Order 3 lifts the winning symbol above Win_BG and idle symbols.
					gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 3;
				}
				else
				{
					gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 3;
				}
				
				// Symbol Win Effect Play
				gamePlay_Symbol_5.symbol_win_effect.transform.localPosition = new Vector3(0,0,0);
				// Order 4 keeps the effect drawn over its raised symbol.
				gamePlay_Symbol_5.symbol_win_effect.GetComponent<tk2dSprite>().SortingOrder = 4;
				gamePlay_Symbol_5.symbol_win_effect.Play();
				
			}
		}
		
		// All wins stay highlighted together for one second before being lowered.
		yield return new WaitForSeconds(1.0f);
		
		// win can become null during the wait above, because WinSymbolEffectStopDirect sets it to
		// null. This check skips the reset and the hand-off in that case.
		if(win != null)
		{
			for(int i=0;i<win.Length;i++)
			{
				// 이긴 Icon 갯수 만큼 Loop
				for(int j=0;j<win[i].ICONINFO.ICONs.Length;j++)
				{
					if(gamePlay_SlotManager_5.stunWild_Count == 2)
					{
						gamePlay_ReelManager_5 = gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_5>();
						gamePlay_Symbol_5 = gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_5>();
					}
					else
					{
						gamePlay_ReelManager_5 = gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_5>();
						gamePlay_Symbol_5 = gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_5>();
					}
						
					if(gamePlay_SlotManager_5.stunWild_Count == 2)
					{
						// Back to 0, the idle order used when no win is shown.
						gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
					}
					else
					{
						gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
					}
					
					// Symbol Win Effect Stop
					gamePlay_Symbol_5.symbol_win_effect.transform.localPosition = new Vector3(0,0,0);
					// -1 puts the stopped effect behind its symbol.
					gamePlay_Symbol_5.symbol_win_effect.GetComponent<tk2dSprite>().SortingOrder = -1;
					gamePlay_Symbol_5.symbol_win_effect.Stop();
				}
			}
			
			// Auto Spin이거나 Bonus or scatter Play or StunWild
			if(gamePlay_SlotManager_5.isAutoSpin || gamePlay_SlotManager_5.SlotMode == GamePlayDatas.STATE_BONUS || gamePlay_SlotManager_5.SlotMode == GamePlayDatas.STATE_SCATTER || gamePlay_SlotManager_5.isStunWild)
			{
				// Auto spin, bonus, scatter and stun wild skip the looping display and go straight
				// to AutoSpinWinEffect. Only a plain manual spin keeps cycling the wins.
				StartCoroutine("AutoSpinWinEffect");
			}
			else
			{
				StartCoroutine("NormalSpinWinEffect");
			}
		}
	
		yield return null;
	}
	
	
	/// <summary>
	/// Brings Win_BG forward for half a second, then sends it to -2. Next it sets every
	/// stunWildArray sprite to order 1, returns stunWildSymbol to the "LongWild" pool and starts a
	/// sub spin.
	/// </summary>
	public IEnumerator stunSymbolEffectPlay(object[] datas)
	{
		Win_BG.SortingOrder = 2;
		
		yield return new WaitForSeconds(0.5f);
		
		Win_BG.SortingOrder = -2;
		
		for(int i=0;i<gamePlay_SlotManager_5.stunWildArray.Length;i++)
		{
			gamePlay_SlotManager_5.stunWildArray[i].GetComponent<tk2dSprite>().SortingOrder = 1;
		}
		
		// The despawn must come before the next line, which drops the only reference to the pooled
		// transform.
		PoolManager.Pools["LongWild"].Despawn(gamePlay_SlotManager_5.stunWildSymbol.transform);
		gamePlay_SlotManager_5.stunWildSymbol = null;
		gamePlay_SlotManager_5.StartSlotSpin_Sub();
	}
	
	/// <summary>
	/// Same sequence as stunSymbolEffectPlay, except that stunWildSymbol is only set to null and is
	/// not despawned to the pool.
	/// </summary>
	public IEnumerator stunSymbolEffectPlayStart(object[] datas)
	{
		Win_BG.SortingOrder = 2;
		
		yield return new WaitForSeconds(0.5f);
		
		Win_BG.SortingOrder = -2;
		
		for(int i=0;i<gamePlay_SlotManager_5.stunWildArray.Length;i++)
		{
			gamePlay_SlotManager_5.stunWildArray[i].GetComponent<tk2dSprite>().SortingOrder = 1;
		}
		
		gamePlay_SlotManager_5.stunWildSymbol = null;
		gamePlay_SlotManager_5.StartSlotSpin_Sub();
	}
	
	/// <summary>
	/// win symbol effect stop
	/// </summary>
	public void WinSymbolEffectStop()
	{
		// 시퀀스 끝나면 BG sortingOrder를 뒤로...
		Win_BG.SortingOrder = -1;
		
		// 한 Line Win 처리
		// win 갯수 만큼 Loop
		for(int i=0;i<win.Length;i++)
		{
			// 이긴 Icon 갯수 만큼 Loop
			for(int j=0;j<win[i].ICONINFO.ICONs.Length;j++)
			{
				// WinSymbolEffectStop reads win without a null check, so it expects win to still
				// be set. It resets each icon to the same idle orders as WinSymbolEffectPlay's
				// second pass.
				if(gamePlay_SlotManager_5.stunWild_Count == 2)
				{
					gamePlay_ReelManager_5 = gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_5>();
					gamePlay_Symbol_5 = gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_5>();
				}
				else
				{
					gamePlay_ReelManager_5 = gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_5>();
					gamePlay_Symbol_5 = gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_5>();
				}
				
				if(gamePlay_SlotManager_5.stunWild_Count == 2)
				{
					gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
				}
				else
				{
					gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
				}
				
				// Symbol Win Effect Stop
				gamePlay_Symbol_5.symbol_win_effect.transform.localPosition = new Vector3(0,0,0);
				gamePlay_Symbol_5.symbol_win_effect.GetComponent<tk2dSprite>().SortingOrder = -1;
				gamePlay_Symbol_5.symbol_win_effect.Stop();
			}
		}
		
		// win data를 null로 만든다.
		win = null;
		
		// From here the spin is no longer treated as a win. The same four conditions used in
		// WinSymbolEffectPlay then decide whether SpinAllEnd finishes the spin or only
		// isStopingAutoSpin is cleared.
		gamePlay_SlotManager_5.isWin = false;
		
		if(gamePlay_SlotManager_5.isAutoSpin || gamePlay_SlotManager_5.SlotMode == GamePlayDatas.STATE_BONUS || gamePlay_SlotManager_5.SlotMode == GamePlayDatas.STATE_SCATTER || gamePlay_SlotManager_5.isStunWild)
		{
			gamePlay_SlotManager_5.SpinAllEnd();
		}
		else
		{
			if(gamePlay_SlotManager_5.isStopingAutoSpin) gamePlay_SlotManager_5.isStopingAutoSpin = false;
		}
	}
	
	
	/// <summary>
	/// Checks for null, and only resets sorting orders and clears state. Unlike
	/// WinSymbolEffectStop, it never calls SpinAllEnd. isWin is cleared only if there were wins to
	/// reset.
	/// </summary>
	public void WinSymbolEffectStopDirect()
	{
		Win_BG.SortingOrder = -1;
		
		// win data가 있을때만
		if(win != null)
		{
			gamePlay_SlotManager_5.isWin = false;
			
			for(int i=0;i<win.Length;i++)
			{
				// 이긴 Icon 갯수 만큼 Loop
				for(int j=0;j<win[i].ICONINFO.ICONs.Length;j++)
				{
					if(gamePlay_SlotManager_5.stunWild_Count == 2)
					{
						gamePlay_ReelManager_5 = gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_5>();
						gamePlay_Symbol_5 = gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_5>();
					}
					else
					{
						gamePlay_ReelManager_5 = gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_5>();
						gamePlay_Symbol_5 = gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_5>();
					}
					
					if(gamePlay_SlotManager_5.stunWild_Count == 2)
					{
						gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
					}
					else
					{
						gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
					}
					
					// Symbol Win Effect Stop
					gamePlay_Symbol_5.symbol_win_effect.transform.localPosition = new Vector3(0,0,0);
					gamePlay_Symbol_5.symbol_win_effect.GetComponent<tk2dSprite>().SortingOrder = -1;
					gamePlay_Symbol_5.symbol_win_effect.Stop();
				}
			}
			
			// Both scratch references are cleared, so no symbol stays referenced once the
			// highlight is gone.
			gamePlay_ReelManager_5 = null;
			gamePlay_Symbol_5 = null;
		}
		
		// win data를 null로 만든다.
		win = null;
	}
	
	/// <summary>
	/// Waits one frame, then runs the full stop, which ends with SpinAllEnd for these modes.
	/// </summary>
	IEnumerator AutoSpinWinEffect()
	{
		yield return null;
		
		WinSymbolEffectStop();
	}
	
	/// <summary>
	/// Runs after the one-second group highlight. It lights one win line at a time for up to a
	/// second and then lowers it. For example, three wins give a cycle of about three seconds that
	/// repeats until playAnim is false.
	/// </summary>
	IEnumerator NormalSpinWinEffect()
	{
		if(gamePlay_SlotManager_5.isStopingAutoSpin) gamePlay_SlotManager_5.isStopingAutoSpin = false;
		
		yield return null;
		
		// Moves the background in front of idle symbols for as long as the cycling lasts. Nothing
		// in this method moves it back; the stop methods set it to -1.
		Win_BG.SortingOrder = 2;
		
		while(playAnim)
		{
			// win 갯수 만큼 LOOP
			for(int i=0;i<win.Length;i++)
			{
				// Icon 갯수 만큼 Loop
				for(int j=0;j<win[i].ICONINFO.ICONs.Length;j++)
				{
					if(gamePlay_SlotManager_5.stunWild_Count == 2)
					{
						gamePlay_ReelManager_5 = gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_5>();
						gamePlay_Symbol_5 = gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_5>();
					}
					else
					{
						gamePlay_ReelManager_5 = gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_5>();
						gamePlay_Symbol_5 = gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_5>();
					}
						
					if(gamePlay_SlotManager_5.stunWild_Count == 2)
					{
						gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 3;
						
						// Symbol Win Effect Play
						gamePlay_Symbol_5.symbol_win_effect.transform.localPosition = new Vector3(0,0,0);
						gamePlay_Symbol_5.symbol_win_effect.GetComponent<tk2dSprite>().SortingOrder = 4;
						gamePlay_Symbol_5.symbol_win_effect.Play();
					}
					else
					{
						gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 3;
						
						// Symbol Win Effect Play
						gamePlay_Symbol_5.symbol_win_effect.transform.localPosition = new Vector3(0,0,0);
						gamePlay_Symbol_5.symbol_win_effect.GetComponent<tk2dSprite>().SortingOrder = 4;
						gamePlay_Symbol_5.symbol_win_effect.Play();
					}
				}
				// Ten 0.1 second waits add up to the one-second hold. Checking playAnim after each
				// wait lets a stop take effect within 0.1 seconds instead of a full second.
				for(int k=0;k<10;k++)
				{
					yield return new WaitForSeconds(0.1f);
					if(!playAnim)
					{
						break;
					}
				}
				
				if(!playAnim)
				{
					// Leaves the loop before the lowering pass below, so the current line's icons
					// stay at orders 3 and 4 until a stop method resets them.
					break;
				}
				
				// Icon 갯수 만큼 Loop
				for(int j=0;j<win[i].ICONINFO.ICONs.Length;j++)
				{
					if(gamePlay_SlotManager_5.stunWild_Count == 2)
					{
						gamePlay_ReelManager_5 = gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_5>();
						gamePlay_Symbol_5 = gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_5>();
					}
					else
					{
						gamePlay_ReelManager_5 = gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_5>();
						gamePlay_Symbol_5 = gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_5>();
					}
						
					if(gamePlay_SlotManager_5.stunWild_Count == 2)
					{
						gamePlay_SlotManager_5.Symbol_Idx_sub[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
						
						// Symbol Win Effect Stop
						gamePlay_Symbol_5.symbol_win_effect.transform.localPosition = new Vector3(0,0,0);
						gamePlay_Symbol_5.symbol_win_effect.GetComponent<tk2dSprite>().SortingOrder = -1;
						gamePlay_Symbol_5.symbol_win_effect.Stop();
					}
					else
					{
						gamePlay_SlotManager_5.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
						
						// Symbol Win Effect Stop
						gamePlay_Symbol_5.symbol_win_effect.transform.localPosition = new Vector3(0,0,0);
						gamePlay_Symbol_5.symbol_win_effect.GetComponent<tk2dSprite>().SortingOrder = -1;
						gamePlay_Symbol_5.symbol_win_effect.Stop();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Reels the effect.
	/// Bonus, Scatter 5릴 경우
	/// Bonus, Scatter 4릴 경우
	/// </summary>
	public void ReelEffect(Transform obj)
	{
		// Shows the reel highlight only when at least 2 scatter symbols or at least 2 bonus
		// symbols have been counted. With 1 of each, nothing happens.
		if(gamePlay_SlotManager_5.scatter_reelsymbol_Count >= 2 || gamePlay_SlotManager_5.bonus_reelsymbol_Count >= 2 )
		{
			// Reel Effect Play
			gamePlay_SlotManager_5.reelEffect.transform.parent = obj;
			// Parenting the effect to obj makes it follow that reel. It takes the reel's x, with a
			// fixed y of 112.5 and z of -2.
			gamePlay_SlotManager_5.reelEffect.transform.position = new Vector3(obj.position.x, 112.5f, -2f);
			// Order 5 draws it above raised symbols (3) and win effects (4).
			gamePlay_SlotManager_5.reelEffect.SortingOrder = 5;
			gamePlay_SlotManager_5.reelEffect.GetComponent<tk2dSpriteAnimator>().Play();
		}
	}
}
