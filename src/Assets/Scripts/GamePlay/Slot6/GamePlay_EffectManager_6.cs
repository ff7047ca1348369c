/*
 * Plays and clears win highlights for the sixth slot machine. WinSymbolEffectPlay copies the win
 * lines from GamePlayDatas.xml_WinInfo, lights every winning cell for a second and clears them. It
 * then either ends the spin through WinSymbolEffectStop (auto spin, bonus, scatter or stun wild)
 * or cycles the lines in NormalSpinWinEffect. Cells are found in the slot manager's Symbol_Idx by
 * each icon's idx string. A cell whose sprite is named 77 is highlighted through its reel
 * manager's longsymbol and longsymbol_Effect instead of its own effect.
 */
using UnityEngine;
using System.Collections;

public class GamePlay_EffectManager_6 : MonoBehaviour 
{
		/// <summary>
		/// The current win lines. They are set to null after a stop, which
		/// WinSymbolEffectStopDirect and the post-wait check test.
		/// </summary>
		public WIN[] win;
		public GamePlay_SlotManager_6 gamePlay_SlotManager_6;
		/// <summary>
		/// Scratch references, reassigned for each cell visited.
		/// </summary>
		private GamePlay_ReelManager_6 gamePlay_ReelManager_6;
		private GamePlay_Symbol_6 gamePlay_Symbol_6;
		public tk2dSlicedSprite Win_BG;
		/// <summary>
		/// Never set in this class. The normal-spin loop runs until another component sets it to
		/// false.
		/// </summary>
		public bool playAnim;

		private void Start()
		{
				
		}

		private void Update()
		{
				
		}//Update

		public IEnumerator WinSymbolEffectPlay(params object[] datas) 
		{
				
			// Copied into a separate array so the clear passes walk the same lines even if
			// xml_WinInfo is replaced meanwhile.
			win = new WIN[ GamePlayDatas.xml_WinInfo.WINs.Length ];
			for (int i = 0; i < GamePlayDatas.xml_WinInfo.WINs.Length; i++) {
				win [i] = GamePlayDatas.xml_WinInfo.WINs [i];
			}//for
				
			for (int i = 0; i < win.Length; i++) {//win info lenght

				for (int k = 0; k < win [i].ICONINFO.ICONs.Length; k++) {//symbol info lenght

					// idx is parsed as an int into the flat Symbol_Idx grid; a non-numeric idx
					// makes int.Parse throw.
					gamePlay_Symbol_6 = gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].GetComponent<GamePlay_Symbol_6> ();
						
					gamePlay_ReelManager_6 = gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].transform.parent.GetComponent<GamePlay_ReelManager_6> ();
						
					// Lit cells use sorting 2 with their effect at 3, and the long symbol uses 3
					// with its effect at 4. Clearing restores 0 and -1, or 1 and -1 for the long
					// symbol.
					if (gamePlay_Symbol_6.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("77"))
					{
						gamePlay_ReelManager_6.longsymbol_Effect.transform.localPosition = new Vector3 (0, 0, 0);

						gamePlay_ReelManager_6.longsymbol.GetComponent<tk2dSprite>().SortingOrder = 3;
						gamePlay_ReelManager_6.longsymbol_Effect.GetComponent<tk2dSprite>().SortingOrder = 4;
						gamePlay_ReelManager_6.longsymbol_Effect.Play ();
					}
					else
					{
						gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].GetComponent<tk2dSprite> ().SortingOrder = 2;

						gamePlay_Symbol_6.symbol_win_effect.transform.localPosition = new Vector3 (0, 0, 0);
						gamePlay_Symbol_6.symbol_win_effect.GetComponent<tk2dSprite> ().SortingOrder = 3;
						gamePlay_Symbol_6.symbol_win_effect.Play ();
					}

				}//for

			}//for
			yield return new WaitForSeconds (1);
			// WinSymbolEffectStopDirect can null win during the one-second wait. In that case the
			// clear pass and the follow-on coroutine are skipped.
			if (win != null)
			{
					
				for (int i = 0; i < win.Length; i++) {//win info lenght
					
					for (int k = 0; k < win [i].ICONINFO.ICONs.Length; k++) {//symbol info lenght
							
						gamePlay_ReelManager_6 = gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].transform.parent.GetComponent<GamePlay_ReelManager_6> ();
						
						gamePlay_Symbol_6 = gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].GetComponent<GamePlay_Symbol_6> ();
						
						if (gamePlay_Symbol_6.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("77"))
						{
							gamePlay_ReelManager_6.longsymbol_Effect.transform.localPosition = new Vector3 (0, 0, 0);
							
							gamePlay_ReelManager_6.longsymbol.GetComponent<tk2dSprite>().SortingOrder = 1;
							gamePlay_ReelManager_6.longsymbol_Effect.GetComponent<tk2dSprite>().SortingOrder = -1;
							gamePlay_ReelManager_6.longsymbol_Effect.Stop();
						}
						else
						{
							gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].GetComponent<tk2dSprite> ().SortingOrder = 0;
							
							gamePlay_Symbol_6.symbol_win_effect.transform.localPosition = new Vector3 (0, 0, 0);
							gamePlay_Symbol_6.symbol_win_effect.GetComponent<tk2dSprite> ().SortingOrder = -1;
							gamePlay_Symbol_6.symbol_win_effect.Stop ();
						}
							
					}//for

				}//for
					
				// Auto-like modes go through AutoSpinWinEffect, which clears again after a frame
				// and ends the spin. Otherwise the line-by-line loop runs.
				if(gamePlay_SlotManager_6.isAutoSpin 
					|| gamePlay_SlotManager_6.SlotMode == GamePlayDatas.STATE_BONUS
					|| gamePlay_SlotManager_6.SlotMode == GamePlayDatas.STATE_SCATTER
					|| gamePlay_SlotManager_6.isStunWild)
				{
					StartCoroutine("AutoSpinWinEffect");
				}//if
				else
				{
					StartCoroutine("NormalSpinWinEffect");
				}//else
					
			}
				
			yield return null;
				
		}//WinSymbolEffectPlay

		/// <summary>
		/// Shows Win_BG for half a second, returns stunWildSymbol to the LongWild pool, clears it
		/// and starts the follow-up spin.
		/// </summary>
		public IEnumerator stunSymbolEffectPlay(params object[] datas) 
		{
			Win_BG.SortingOrder = 1;
			yield return new WaitForSeconds (0.5f);
			Win_BG.SortingOrder = -1;

			// stunWildSymbol must be set here, because its transform is read without a check.
			PathologicalGames.PoolManager.Pools["LongWild"].Despawn(gamePlay_SlotManager_6.stunWildSymbol.transform);
			
			gamePlay_SlotManager_6.stunWildSymbol = null;
			gamePlay_SlotManager_6.StartSlotSpin_Sub();

		}//stunSymbolEffectPlay

		/// <summary>
		/// Same as stunSymbolEffectPlay except that nothing is despawned; the reference is only
		/// cleared.
		/// </summary>
		public IEnumerator stunSymbolEffectPlayStart(params object[] datas) 
		{
			Win_BG.SortingOrder = 1;
			yield return new WaitForSeconds (0.5f);
			Win_BG.SortingOrder = -1;

			gamePlay_SlotManager_6.stunWildSymbol = null;
			gamePlay_SlotManager_6.StartSlotSpin_Sub();
			
		}//stunSymbolEffectPlayStart

		//win symbol effect stop
		public void WinSymbolEffectStop()
		{
			// Expects win to be set, as after WinSymbolEffectPlay, because the loops read
			// win.Length without a null check.
			Win_BG.SortingOrder = -1;
				
			for (int i = 0; i < win.Length; i++) 
			{//win info lenght
					
				for (int k = 0; k < win [i].ICONINFO.ICONs.Length; k++) {//symbol info lenght
						
					gamePlay_ReelManager_6 = gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].transform.parent.GetComponent<GamePlay_ReelManager_6> ();
					gamePlay_Symbol_6 = gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].GetComponent<GamePlay_Symbol_6> ();
						
					if (gamePlay_Symbol_6.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("77"))
					{
						gamePlay_ReelManager_6.longsymbol_Effect.transform.localPosition = new Vector3 (0, 0, 0);
							
						gamePlay_ReelManager_6.longsymbol.GetComponent<tk2dSprite>().SortingOrder = 1;
						gamePlay_ReelManager_6.longsymbol_Effect.GetComponent<tk2dSprite>().SortingOrder = -1;
						gamePlay_ReelManager_6.longsymbol_Effect.Stop();
					}
					else
					{
						gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].GetComponent<tk2dSprite> ().SortingOrder = 0;
						
						gamePlay_Symbol_6.symbol_win_effect.transform.localPosition = new Vector3 (0, 0, 0);
						gamePlay_Symbol_6.symbol_win_effect.GetComponent<tk2dSprite> ().SortingOrder = -1;
						gamePlay_Symbol_6.symbol_win_effect.Stop ();
					}
						
				}//for

			}//for
				
			// After clearing, auto-like modes end the spin through SpinAllEnd. Otherwise only a
			// pending isStopingAutoSpin flag is cleared.
			win = null;
			gamePlay_SlotManager_6.isWin = false;
				
			if(gamePlay_SlotManager_6.isAutoSpin 
				|| gamePlay_SlotManager_6.SlotMode == GamePlayDatas.STATE_BONUS
				|| gamePlay_SlotManager_6.SlotMode == GamePlayDatas.STATE_SCATTER
				|| gamePlay_SlotManager_6.isStunWild)
			{
				gamePlay_SlotManager_6.SpinAllEnd();
			}//if
			else
			{
				if(gamePlay_SlotManager_6.isStopingAutoSpin)
					gamePlay_SlotManager_6.isStopingAutoSpin = false;
			}//else
				
		}//WinSymbolEffectStop

		/// <summary>
		/// Clears highlights without ending the spin. When win is null, only Win_BG is reset and
		/// cells are not touched.
		/// </summary>
		public void WinSymbolEffectStopDirect()
		{
			Win_BG.SortingOrder = -1;
				
			if(win != null)
			{
				gamePlay_SlotManager_6.isWin = false;

				for (int i = 0; i < win.Length; i++) 
				{//win info lenght
						
					for (int k = 0; k < win [i].ICONINFO.ICONs.Length; k++) {//symbol info lenght
							
						gamePlay_ReelManager_6 = gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].transform.parent.GetComponent<GamePlay_ReelManager_6> ();
						gamePlay_Symbol_6 = gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].GetComponent<GamePlay_Symbol_6> ();
							
						if (gamePlay_Symbol_6.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("77"))
						{
							gamePlay_ReelManager_6.longsymbol_Effect.transform.localPosition = new Vector3 (0, 0, 0);
								
							gamePlay_ReelManager_6.longsymbol.GetComponent<tk2dSprite>().SortingOrder = 1;
							gamePlay_ReelManager_6.longsymbol_Effect.GetComponent<tk2dSprite>().SortingOrder = -1;
							gamePlay_ReelManager_6.longsymbol_Effect.Stop();
						}
						else
						{
							gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].GetComponent<tk2dSprite> ().SortingOrder = 0;
						
							gamePlay_Symbol_6.symbol_win_effect.transform.localPosition = new Vector3 (0, 0, 0);
							gamePlay_Symbol_6.symbol_win_effect.GetComponent<tk2dSprite> ().SortingOrder = -1;
							gamePlay_Symbol_6.symbol_win_effect.Stop ();
						}
							
					}//for

				}//for

				gamePlay_ReelManager_6 = null;
				gamePlay_Symbol_6 = null;
			}
				
			win = null;
		}//WinSymbolEffectStopDirect

		/// <summary>
		/// Waits one frame, then runs the full stop, which also calls SpinAllEnd.
		/// </summary>
		IEnumerator AutoSpinWinEffect() 
		{
			yield return null;
			WinSymbolEffectStop ();
		}//AutoSpinWinEffect

		/// <summary>
		/// When Playing NormalSpin
		/// </summary>
		IEnumerator NormalSpinWinEffect() 
		{
			if(gamePlay_SlotManager_6.isStopingAutoSpin)
				gamePlay_SlotManager_6.isStopingAutoSpin = false;

			yield return null;

			// Win_BG stays raised for the whole loop; only WinSymbolEffectStop or
			// WinSymbolEffectStopDirect lower it.
			Win_BG.SortingOrder = 1;

			// Each pass lights one win line for up to one second (10 waits of 0.1 s) and checks
			// playAnim after every wait. It then clears that line and moves to the next, repeating
			// over all lines. A break leaves the current line lit for a stop method to clear.
			while (playAnim)
			{
				for (int i = 0; i < win.Length; i++) 
				{//win info lenght

					for (int k = 0; k < win [i].ICONINFO.ICONs.Length; k++) 
					{//symbol info lenght

						gamePlay_ReelManager_6 = gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].transform.parent.GetComponent<GamePlay_ReelManager_6> ();
						gamePlay_Symbol_6 = gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].GetComponent<GamePlay_Symbol_6> ();
						
						if (gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].GetComponent<tk2dSprite> ().CurrentSprite.name.Equals("77"))
						{
							gamePlay_ReelManager_6.longsymbol_Effect.transform.localPosition = new Vector3 (0, 0, 0);

							gamePlay_ReelManager_6.longsymbol.GetComponent<tk2dSprite>().SortingOrder = 3;
							gamePlay_ReelManager_6.longsymbol_Effect.GetComponent<tk2dSprite>().SortingOrder = 4;
							gamePlay_ReelManager_6.longsymbol_Effect.Play ();
						}
						else
						{
							gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].GetComponent<tk2dSprite> ().SortingOrder = 2;
							
							gamePlay_Symbol_6.symbol_win_effect.transform.localPosition = new Vector3 (0, 0, 0);
							gamePlay_Symbol_6.symbol_win_effect.GetComponent<tk2dSprite> ().SortingOrder = 3;
							gamePlay_Symbol_6.symbol_win_effect.Play ();
						}
							
					}//for

					for (int k = 0; k < 10; k++) 
					{
						yield return new WaitForSeconds (0.1f);

						if (!playAnim)
							break;
					}//for

					if (!playAnim)
						break;

					for (int k = 0; k < win [i].ICONINFO.ICONs.Length; k++) 
					{//symbol info lenght

						gamePlay_ReelManager_6 = gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].transform.parent.GetComponent<GamePlay_ReelManager_6> ();
						gamePlay_Symbol_6 = gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].GetComponent<GamePlay_Symbol_6> ();

						if (gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("77"))
						{
							gamePlay_ReelManager_6.longsymbol_Effect.transform.localPosition = new Vector3 (0, 0, 0);

							gamePlay_ReelManager_6.longsymbol.GetComponent<tk2dSprite>().SortingOrder = 1;
							gamePlay_ReelManager_6.longsymbol_Effect.GetComponent<tk2dSprite>().SortingOrder = -1;
							gamePlay_ReelManager_6.longsymbol_Effect.Stop();
						}
						else
						{
							gamePlay_SlotManager_6.Symbol_Idx [int.Parse (win [i].ICONINFO.ICONs [k].idx)].GetComponent<tk2dSprite> ().SortingOrder = 0;
							
							gamePlay_Symbol_6.symbol_win_effect.transform.localPosition = new Vector3 (0, 0, 0);
							gamePlay_Symbol_6.symbol_win_effect.GetComponent<tk2dSprite> ().SortingOrder = -1;
							gamePlay_Symbol_6.symbol_win_effect.Stop ();
						}
							
					}//for

				}//for

			}//while
				
		}//NormalSpinWinEffect

		/// <summary>
		/// Runs only when two or more scatter or bonus symbols are counted. It re-parents the
		/// shared reelEffect under obj at obj's world x, y 112.5 and z -2, draws it at order 5 and
		/// plays its animator.
		/// </summary>
		public void ReelEffect(Transform obj)
		{
			if(gamePlay_SlotManager_6.scatter_reelsymbol_Count >= 2 || gamePlay_SlotManager_6.bonus_reelsymbol_Count >= 2)
			{
				gamePlay_SlotManager_6.reelEffect.transform.parent = obj;
				gamePlay_SlotManager_6.reelEffect.transform.position = new Vector3 (obj.position.x, 112.5f, -2f);
				gamePlay_SlotManager_6.reelEffect.SortingOrder = 5;
				gamePlay_SlotManager_6.reelEffect.GetComponent<tk2dSpriteAnimator> ().Play();
			}
		}
		
}//Class End
