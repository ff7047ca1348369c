/*
 * Drives the win presentation for one slot machine. WinSymbolEffectPlay is the entry point: it
 * calls WinPriceEffect, which picks a tier from the win-to-bet ratio and starts one tier
 * coroutine, then spawns pay-line objects and animates the winning symbols listed in
 * GamePlayDatas.xml_WinInfo. Each tier coroutine counts the shown total up through StartGetEffect,
 * which adds into the shared current_value field, and swaps banners and particles at each 20x-bet
 * step. When a tier finishes it clears isplayingText; WinSymbolEffectPlay polls that flag, then
 * either tears down at once (auto, bonus or scatter play) or cycles the lines while playAnim
 * holds. WinSymbolEffectStop and WinSymbolEffectStopDirect release the pay lines and symbol
 * animations, and ReelEffect is a separate reel highlight.
 */
using System;
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class GamePlay_EffectManager_1 : MonoBehaviour {
	
	/// <summary>
	/// Winning lines copied from GamePlayDatas.xml_WinInfo.WINs. win_line and win_line_gameObj are
	/// parallel arrays with the same index, holding the parsed line id and the instantiated
	/// pay-line object. The stop methods set all three to null, and WinSymbolEffectPlay and
	/// WinSymbolEffectStopDirect treat null as nothing left to clean up.
	/// </summary>
	public WIN[] win;
	public Int32[] win_line;
	public GameObject[] win_line_gameObj;
	
	public GamePlay_SlotManager_1 gamePlay_SlotManager_1;
	/// <summary>
	/// Reassigned for every icon visited in the loops below, so they only point at the most
	/// recently visited icon. NormalSpinWinEffect relies on that to wait on the last symbol of a
	/// line.
	/// </summary>
	GamePlay_ReelManager_1 gamePlay_ReelManager_1;
	GamePlay_Symbol_1 gamePlay_Symbol_1;

	public Popup_UserLevelUp popup_UserLevelUp;
	
	public GameObject BigWin_Set;
	public GameObject Bigwin,Superwin,Megawin,Ultrawin,Crazywin;

	public GameObject Bigwin_Particle,Superwin_Particle,Megawin_Particle,Ultrawin_Particle,Crazywin_Particle;
	
	public tk2dTextMesh total_amount;
	public GameObject WinBlack_BG;
	public tk2dSlicedSprite Win_BG;
	
	/// <summary>
	/// Keeps NormalSpinWinEffect cycling the lines; this class only reads it.
	/// </summary>
	public Boolean playAnim;
	/// <summary>
	/// True from WinPriceEffect until a tier coroutine or StopWinTextEffect ends the count-up.
	/// CheckTextEffectIsPlaying polls it so symbol cleanup waits for the number to finish.
	/// </summary>
	public Boolean isplayingText;
	/// <summary>
	/// Set by WinSymbolEffectStopDirect so WinSymbolEffectPlay skips its own level-up check, which
	/// StopDirect has already run.
	/// </summary>
	public Boolean isStopEffect;
	
	/// <summary>
	/// Running total shown on total_amount. StartGetEffect adds to it instead of resetting it, so
	/// each stage of a tier continues from where the previous stage stopped. Every ending path sets
	/// it back to 0.
	/// </summary>
	Double current_value;
	/// <summary>
	/// Full win for the current effect. It is the final stage's target and the cap on the last
	/// displayed number.
	/// </summary>
	Double amount;
	/// <summary>
	/// Bet captured in WinPriceEffect. Its multiples (20x, 40x, 60x, 80x) are the points where tier
	/// coroutines switch banners.
	/// </summary>
	Double betGold;
	/// <summary>
	/// Tier chosen in WinPriceEffect, from 0 for a plain win up to 5. StopWinTextEffect uses it to
	/// know which banner the running tier ends on.
	/// </summary>
	public Int32 winEffect_Mode;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	#region WinPriceEffect
	/// <summary>
	/// Chooses a tier from the integer ratio winPrice / betPrice and starts its coroutine without
	/// waiting for it. The division truncates. A win of 2,150 on a bet of 100 gives 21, which is
	/// over 20, so mode 2 (SuperWinEffect). A win of 2,050 gives 20, which is not over 20, so mode
	/// 1.
	/// </summary>
	public void WinPriceEffect() {
		// The text starts at zero scale so WinTextAnimationIncreaseTween grows it into view.
		total_amount.transform.localScale = new Vector3(0,0,0);
		isplayingText = true;
		Int64 _winAmount = 0;
		Int64 _betAmount = 0;
		_winAmount = gamePlay_SlotManager_1.winPrice;
		_betAmount = gamePlay_SlotManager_1.betPrice;
		betGold = _betAmount;
		amount = _winAmount;
		
		if(_winAmount / _betAmount > 80)
		{
			winEffect_Mode = 5;
			// Each branch zeroes the scale of every banner its tier passes through, so each
			// WinAnimationIncreaseTween starts from nothing.
			Bigwin.transform.localScale = new Vector3(0,0,0);
			Superwin.transform.localScale = new Vector3(0,0,0);
			Megawin.transform.localScale = new Vector3(0,0,0);
			Ultrawin.transform.localScale = new Vector3(0,0,0);
			Crazywin.transform.localScale = new Vector3(0,0,0);
			
			StartCoroutine(CrazyWinEffect());
		}
		else if(_winAmount / _betAmount > 60)
		{
			winEffect_Mode = 4;
			Bigwin.transform.localScale = new Vector3(0,0,0);
			Superwin.transform.localScale = new Vector3(0,0,0);
			Megawin.transform.localScale = new Vector3(0,0,0);
			Ultrawin.transform.localScale = new Vector3(0,0,0);
			
			StartCoroutine(UltraWinEffect());
		}
		else if(_winAmount / _betAmount > 40)
		{
			winEffect_Mode = 3;
			Bigwin.transform.localScale = new Vector3(0,0,0);
			Superwin.transform.localScale = new Vector3(0,0,0);
			Megawin.transform.localScale = new Vector3(0,0,0);
			
			StartCoroutine(MegaWinEffect());
		}
		else if(_winAmount / _betAmount > 20)
		{
			winEffect_Mode = 2;
			Bigwin.transform.localScale = new Vector3(0,0,0);
			Superwin.transform.localScale = new Vector3(0,0,0);
			
			StartCoroutine(SuperWinEffect());
		}
		else if(_winAmount / _betAmount > 10)
		{
			winEffect_Mode = 1;
			Bigwin.transform.localScale = new Vector3(0,0,0);
			
			StartCoroutine(BigWinEffect());
		}
		else
		{
			winEffect_Mode = 0;
			
			StartCoroutine(NormalWinEffect());
		}
	}
	
	/// <summary>
	/// Plain win with a ratio of 10 or less. Only the number counts up, over 2.5 s, with the black
	/// backdrop hidden and the text moved to the centre. After a 2 s hold the text is hidden, its
	/// position and the backdrop are restored, and the level-up popup is shown if pending.
	/// </summary>
	public IEnumerator NormalWinEffect() {
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Slot1_Win);
		#endregion
		
		// Re-read from the slot manager even though WinPriceEffect already set it; both the count
		// target and the clamp in StartGetEffect use this field.
		amount = gamePlay_SlotManager_1.winPrice;
		BigWin_Set.SetActive(true);
		WinBlack_BG.SetActive(false);
		total_amount.transform.localPosition = new Vector3(0,0,-2);
		
		WinTextAnimationIncreaseTween(total_amount.transform,0.8f);
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_Count);
		#endregion
		
		// Waiting on the nested coroutine keeps the count sound playing until the number reaches
		// amount.
		yield return StartCoroutine(StartGetEffect(2.5f,0.01f,amount));
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Stop(SoundList.Sound_Common_Count);
		#endregion
		
		// Holds the final number on screen for 2 s before clearing.
		yield return new WaitForSeconds(2f);
		
		total_amount.transform.localScale = new Vector3(0,0,0);
		// Releases WinSymbolEffectPlay, which is waiting in CheckTextEffectIsPlaying.
		isplayingText = false;

		// Puts the text and backdrop back where the big-win tiers expect them.
		total_amount.transform.localPosition = new Vector3(0,-50,-2);
		WinBlack_BG.SetActive(true);
		BigWin_Set.SetActive(false);
		// Reset so the next win counts up from zero.
		current_value = 0;
		
		if(gamePlay_SlotManager_1.isUserLevelUp)
			popup_UserLevelUp.UserLevelUp_Appear();
	}
	
	/// <summary>
	/// Ratio 11 to 20. Background music is paused, the Bigwin banner and particles are shown, and
	/// the whole amount counts up in one 5 s stage. Then come the end sound, a 2 s hold and the
	/// teardown.
	/// </summary>
	public IEnumerator BigWinEffect() {
		#region Sound
		if(SoundList.isMusicSound)
			AudioController.Stop(SoundList.Sound_Slot1_BGM);
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Slot1_BigWin);
		#endregion
		
		amount = gamePlay_SlotManager_1.winPrice;
		BigWin_Set.SetActive(true);
		Bigwin.SetActive(true);
		
		WinAnimationIncreaseTween(Bigwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform,0.8f);

		Bigwin_Particle.SetActive(true);
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_Count);
		#endregion
		
		yield return StartCoroutine(StartGetEffect(5f,0.01f,amount));
		
		#region Sound
		if(SoundList.isEffectSound)
		{
			AudioController.Stop(SoundList.Sound_Slot1_BigWin);
			AudioController.Play(SoundList.Sound_Slot1_BigWinEnd);
		}
		
		if(SoundList.isEffectSound)
			AudioController.Stop(SoundList.Sound_Common_Count);
		#endregion
		
		yield return new WaitForSeconds(2f);

		#region Sound
		if(SoundList.isMusicSound)
			AudioController.Play(SoundList.Sound_Slot1_BGM);
		#endregion
		
		// The teardown mirrors the setup: hiding the text and clearing isplayingText, then
		// switching off the banner and particles before the container.
		total_amount.transform.localScale = new Vector3(0,0,0);
		isplayingText = false;
		Bigwin.SetActive(false);
		Bigwin_Particle.SetActive(false);
		
		BigWin_Set.SetActive(false);
		current_value = 0;
		
		if(gamePlay_SlotManager_1.isUserLevelUp)
			popup_UserLevelUp.UserLevelUp_Appear();
	}
	
	/// <summary>
	/// Ratio 21 to 40. Counts to 20x bet under Bigwin, then switches to Superwin and counts the
	/// rest. With a bet of 100 and a win of 3,000, the first stage adds 2,000 over 3 s and the
	/// second adds 1,000 over 5 s. current_value ends at 3,000 because StartGetEffect keeps
	/// accumulating.
	/// </summary>
	public IEnumerator SuperWinEffect() {
		#region Sound
		if(SoundList.isMusicSound)
			AudioController.Stop(SoundList.Sound_Slot1_BGM);
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Slot1_BigWin);
		#endregion
		
		amount = gamePlay_SlotManager_1.winPrice;
		BigWin_Set.SetActive(true);
		Bigwin.SetActive(true);
		
		WinAnimationIncreaseTween(Bigwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform,0.8f);

		Bigwin_Particle.SetActive(true);
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_Count);
		#endregion
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		#endregion
		
		yield return StartCoroutine(StartGetEffect(3f,0.01f,betGold * 20));
		
		// Banner swap at the 20x mark. The old banner shrinks while the new one grows over the
		// same 0.5 s, and the text grows a step larger, from 0.8 to 0.9.
		Superwin.SetActive(true);
		WinAnimationDecreaseTween(Bigwin.transform);
		WinAnimationIncreaseTween(Superwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform,0.9f);

		Bigwin_Particle.SetActive(false);
		Superwin_Particle.SetActive(true);
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		#endregion
		
		// Counting the remainder makes the two stages sum to amount.
		yield return StartCoroutine(StartGetEffect(5f,0.01f,amount - (betGold * 20)));
		
		#region Sound
		if(SoundList.isEffectSound)
		{
			AudioController.Stop(SoundList.Sound_Slot1_BigWin);
			AudioController.Play(SoundList.Sound_Slot1_BigWinEnd);
		}
		
		if(SoundList.isEffectSound)
			AudioController.Stop(SoundList.Sound_Common_Count);
		#endregion
		
		yield return new WaitForSeconds(2f);
		
		#region Sound
		if(SoundList.isMusicSound)
			AudioController.Play(SoundList.Sound_Slot1_BGM);
		#endregion
		
		total_amount.transform.localScale = new Vector3(0,0,0);
		isplayingText = false;
		// Only the final tier's banner and particles are switched off here; Bigwin was already
		// tweened to zero scale at the swap.
		Superwin.SetActive(false);
		Superwin_Particle.SetActive(false);
		
		BigWin_Set.SetActive(false);
		current_value = 0;
		
		if(gamePlay_SlotManager_1.isUserLevelUp)
			popup_UserLevelUp.UserLevelUp_Appear();
	}
	
	/// <summary>
	/// Ratio 41 to 60. Three stages: up to 20x bet, from 20x to 40x, then the remainder above 40x.
	/// The banners go Bigwin, Superwin, Megawin and the text scale goes 0.8, 0.9, 1.0.
	/// </summary>
	public IEnumerator MegaWinEffect() {
		#region Sound
		if(SoundList.isMusicSound)
			AudioController.Stop(SoundList.Sound_Slot1_BGM);
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Slot1_BigWin);
		#endregion
		
		amount = gamePlay_SlotManager_1.winPrice;
		BigWin_Set.SetActive(true);
		Bigwin.SetActive(true);
		
		WinAnimationIncreaseTween(Bigwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform,0.8f);
		Bigwin_Particle.SetActive(true);

		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_Count);
		#endregion
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		#endregion
		
		yield return StartCoroutine(StartGetEffect(2.5f,0.01f,betGold * 20));
		
		Superwin.SetActive(true);
		WinAnimationDecreaseTween(Bigwin.transform);
		WinAnimationIncreaseTween(Superwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform,0.9f);

		Bigwin_Particle.SetActive(false);
		Superwin_Particle.SetActive(true);
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		#endregion
		
		// betGold*40 - betGold*20 is the 20x-bet span between the second and third thresholds.
		yield return StartCoroutine(StartGetEffect(3f,0.01f,betGold*40 - betGold*20));
		
		Megawin.SetActive(true);
		WinAnimationDecreaseTween(Superwin.transform);
		WinAnimationIncreaseTween(Megawin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform,1f);

		Superwin_Particle.SetActive(false);
		Megawin_Particle.SetActive(true);
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		#endregion
		
		yield return StartCoroutine(StartGetEffect(5f,0.01f,amount - (betGold * 40)));
		
		#region Sound
		if(SoundList.isEffectSound)
		{
			AudioController.Stop(SoundList.Sound_Slot1_BigWin);
			AudioController.Play(SoundList.Sound_Slot1_BigWinEnd);
		}
		
		if(SoundList.isEffectSound)
			AudioController.Stop(SoundList.Sound_Common_Count);
		#endregion
		
		yield return new WaitForSeconds(2f);
		
		#region Sound
		if(SoundList.isMusicSound)
			AudioController.Play(SoundList.Sound_Slot1_BGM);
		#endregion
		
		total_amount.transform.localScale = new Vector3(0,0,0);
		isplayingText = false;
		Megawin.SetActive(false);
		Megawin_Particle.SetActive(false);
		
		BigWin_Set.SetActive(false);
		current_value = 0;
		
		if(gamePlay_SlotManager_1.isUserLevelUp)
			popup_UserLevelUp.UserLevelUp_Appear();
	}
	
	/// <summary>
	/// Ratio 61 to 80. Four stages at 20x, 40x, 60x and the remainder, each swap working as in
	/// MegaWinEffect. The stages last 2, 2.5, 3 and 4.5 s.
	/// </summary>
	public IEnumerator UltraWinEffect() {
		#region Sound
		if(SoundList.isMusicSound)
			AudioController.Stop(SoundList.Sound_Slot1_BGM);
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Slot1_BigWin);
		#endregion
		
		amount = gamePlay_SlotManager_1.winPrice;
		BigWin_Set.SetActive(true);
		Bigwin.SetActive(true);
		
		WinAnimationIncreaseTween(Bigwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform,0.8f);
		Bigwin_Particle.SetActive(true);
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_Count);
		#endregion
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		#endregion
		
		yield return StartCoroutine(StartGetEffect(2f,0.01f,betGold * 20));
		
		Superwin.SetActive(true);
		WinAnimationDecreaseTween(Bigwin.transform);
		WinAnimationIncreaseTween(Superwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform,0.9f);

		Bigwin_Particle.SetActive(false);
		Superwin_Particle.SetActive(true);
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		#endregion
		
		yield return StartCoroutine(StartGetEffect(2.5f,0.01f,betGold*40 - betGold*20));
		
		Megawin.SetActive(true);
		WinAnimationDecreaseTween(Superwin.transform);
		WinAnimationIncreaseTween(Megawin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform,1f);

		Superwin_Particle.SetActive(false);
		Megawin_Particle.SetActive(true);
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		#endregion
		
		yield return StartCoroutine(StartGetEffect(3f,0.01f,betGold*60 - betGold*40));
		
		Ultrawin.SetActive(true);
		WinAnimationDecreaseTween(Megawin.transform);
		WinAnimationIncreaseTween(Ultrawin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform,1.1f);

		Megawin_Particle.SetActive(false);
		Ultrawin_Particle.SetActive(true);
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		#endregion
		
		yield return StartCoroutine(StartGetEffect(4.5f,0.01f,amount - (betGold * 60)));
		
		#region Sound
		if(SoundList.isEffectSound)
		{
			AudioController.Stop(SoundList.Sound_Slot1_BigWin);
			AudioController.Play(SoundList.Sound_Slot1_BigWinEnd);
		}
		
		if(SoundList.isEffectSound)
			AudioController.Stop(SoundList.Sound_Common_Count);
		#endregion
		
		yield return new WaitForSeconds(2f);
		
		#region Sound
		if(SoundList.isMusicSound)
			AudioController.Play(SoundList.Sound_Slot1_BGM);
		#endregion
		
		total_amount.transform.localScale = new Vector3(0,0,0);
		isplayingText = false;
		Ultrawin.SetActive(false);
		Megawin_Particle.SetActive(false);		
		Ultrawin_Particle.SetActive(false);
		
		BigWin_Set.SetActive(false);
		current_value = 0;
		
		if(gamePlay_SlotManager_1.isUserLevelUp)
			popup_UserLevelUp.UserLevelUp_Appear();
	}
	
	/// <summary>
	/// Ratio above 80. Five stages pass through every banner. The early stages are short (1, 1.25,
	/// 1.5 and 1.7 s), so the climb through the lower tiers is quick, and the final remainder over
	/// 80x gets 2 s.
	/// </summary>
	public IEnumerator CrazyWinEffect() {
		#region Sound
		if(SoundList.isMusicSound)
			AudioController.Stop(SoundList.Sound_Slot1_BGM);
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Slot1_BigWin);
		#endregion
		
		amount = gamePlay_SlotManager_1.winPrice;
		BigWin_Set.SetActive(true);
		Bigwin.SetActive(true);
		
		WinAnimationIncreaseTween(Bigwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform,0.8f);
		Bigwin_Particle.SetActive(true);

		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_Count);
		#endregion
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		#endregion
		
		yield return StartCoroutine(StartGetEffect(1f,0.01f,betGold * 20));
		
		Superwin.SetActive(true);
		WinAnimationDecreaseTween(Bigwin.transform);
		WinAnimationIncreaseTween(Superwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform,0.9f);

		Bigwin_Particle.SetActive(false);
		Superwin_Particle.SetActive(true);
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		#endregion
		
		// 1.25 / 0.01 gives about 125 steps, an odd count. The loop in StartGetEffect therefore
		// runs 63 times and adds 126/125 of this range. The Math.Min at its end caps only the
		// displayed value.
		yield return StartCoroutine(StartGetEffect(1.25f,0.01f,betGold*40 - betGold*20));
		
		Megawin.SetActive(true);
		WinAnimationDecreaseTween(Superwin.transform);
		WinAnimationIncreaseTween(Megawin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform,1f);

		Superwin_Particle.SetActive(false);
		Megawin_Particle.SetActive(true);
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		#endregion
		
		yield return StartCoroutine(StartGetEffect(1.5f,0.01f,betGold*60 - betGold*40));
		
		Ultrawin.SetActive(true);
		WinAnimationDecreaseTween(Megawin.transform);
		WinAnimationIncreaseTween(Ultrawin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform,1.1f);

		Megawin_Particle.SetActive(false);
		Ultrawin_Particle.SetActive(true);
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		#endregion
		
		yield return StartCoroutine(StartGetEffect(1.7f,0.01f,betGold*80 - betGold*60));
		
		Crazywin.SetActive(true);
		WinAnimationDecreaseTween(Ultrawin.transform);
		WinAnimationIncreaseTween(Crazywin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform,1.2f);

		Ultrawin_Particle.SetActive(false);
		Crazywin_Particle.SetActive(true);
		
		#region Sound
		if(SoundList.isEffectSound)
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		#endregion
		
		yield return StartCoroutine(StartGetEffect(2f,0.01f,amount - (betGold * 80)));
		
		#region Sound
		if(SoundList.isEffectSound)
		{
			AudioController.Stop(SoundList.Sound_Slot1_BigWin);
			AudioController.Play(SoundList.Sound_Slot1_BigWinEnd);
		}
		
		if(SoundList.isEffectSound)
			AudioController.Stop(SoundList.Sound_Common_Count);
		#endregion
		
		yield return new WaitForSeconds(2f);
		
		#region Sound
		if(SoundList.isMusicSound)
			AudioController.Play(SoundList.Sound_Slot1_BGM);
		#endregion
		
		total_amount.transform.localScale = new Vector3(0,0,0);
		isplayingText = false;
		Crazywin.SetActive(false);
		Crazywin_Particle.SetActive(false);
		
		BigWin_Set.SetActive(false);
		current_value = 0;
		
		if(gamePlay_SlotManager_1.isUserLevelUp)
			popup_UserLevelUp.UserLevelUp_Appear();
	}
	
	/// <summary>
	/// Cuts the count-up display short. Each tier ends on its own banner, so only that one, picked
	/// by winEffect_Mode, is hidden; mode 0 has none. It then runs the common teardown, including
	/// clearing isplayingText so a waiting WinSymbolEffectPlay can continue.
	/// </summary>
	public void StopWinTextEffect() {
		if(winEffect_Mode == 0)
		{
		}
		else if(winEffect_Mode == 1)
		{
			Bigwin.SetActive(false);
			Bigwin_Particle.SetActive(false);		
		}
		else if(winEffect_Mode == 2)
		{
			Superwin.SetActive(false);
			Superwin_Particle.SetActive(false);		
		}
		else if(winEffect_Mode == 3)
		{
			Megawin.SetActive(false);
			Megawin_Particle.SetActive(false);		
		}
		else if(winEffect_Mode == 4)
		{
			Ultrawin.SetActive(false);
			Ultrawin_Particle.SetActive(false);		
		}
		else if(winEffect_Mode == 5)
		{
			Crazywin.SetActive(false);
			Crazywin_Particle.SetActive(false);		
		}
		
		total_amount.transform.localScale = new Vector3(0,0,0);
		isplayingText = false;
		BigWin_Set.SetActive(false);
		current_value = 0;
		
		if(gamePlay_SlotManager_1.isUserLevelUp)
			popup_UserLevelUp.UserLevelUp_Appear();
	}
	

	
	/// <summary>
	/// Adds _range to current_value in equal steps and writes each step to total_amount. count =
	/// _time / _plus_time; for example 2.5 / 0.01 gives about 250, so increase is _range / 250. The
	/// loop advances i by 2 and adds twice the increase, giving 125 updates for the whole range.
	/// Each update waits 0.01 s, which in Unity lasts at least one frame, so the real duration
	/// follows the frame rate.
	/// </summary>
	IEnumerator StartGetEffect(float _time,float _plus_time,Double _range) {
		float time = _time;
		float plus_time = _plus_time;
		Double increase = 0;
		float count = time / plus_time;
		increase = _range / count;

		for (long i = 0; i < count; i+=2) {
			current_value += increase*2;
			// Rounded to a whole number with digit grouping; for example, 1234567.4 shows as
			// 1,234,567 under a culture that uses commas.
			total_amount.text = string.Format("{0}", Math.Round(current_value, 0).ToString("#,##0"));
			yield return new WaitForSeconds(0.01f);
		}
		// The final write caps the shown value at amount, covering an odd step count or float
		// rounding that lets the loop add one step too many.
		total_amount.text = string.Format("{0}", Math.Round(Math.Min(current_value, amount), 0).ToString("#,##0"));
	}

	/// <summary>
	/// Grows a banner to full scale over 0.5 s.
	/// </summary>
	void WinAnimationIncreaseTween(Transform WinKind) {
		HOTween.To(WinKind,0.5f,new TweenParms().Prop("localScale",new Vector3(1,1,1)).Ease(EaseType.EaseInOutQuad));
	}

	/// <summary>
	/// Shrinks the outgoing banner to zero scale; the object stays active.
	/// </summary>
	void WinAnimationDecreaseTween(Transform WinKind) {
		HOTween.To(WinKind,0.5f,new TweenParms().Prop("localScale",new Vector3(0,0,0)).Ease(EaseType.EaseInOutQuad));
	}
	
	/// <summary>
	/// EaseOutBack overshoots slightly past the target scale before settling.
	/// </summary>
	void WinTextAnimationIncreaseTween(Transform WinKind,float scale) {
		HOTween.To(WinKind,0.5f,new TweenParms().Prop("localScale",new Vector3(scale,scale,scale)).Ease(EaseType.EaseOutBack));
	}
	
	/// <summary>
	/// Polls every 0.1 s until isplayingText is false, and ends at once if it already is.
	/// </summary>
	IEnumerator CheckTextEffectIsPlaying() {
		while(isplayingText)
			yield return new WaitForSeconds(0.1f);
	}
	#endregion
	
	#region WinSymbolEffectPlay
	/// <summary>
	/// Entry point for a win. It starts the amount display, builds the pay lines and highlights the
	/// winning symbols, and waits for the count-up to end. It then hands over to either immediate
	/// teardown or the looping line display. The datas argument is not read.
	/// </summary>
	public IEnumerator WinSymbolEffectPlay(object[] datas) {	
		// Starts the tier coroutine, which runs alongside the symbol highlight below.
		WinPriceEffect();
		win = new WIN[GamePlayDatas.xml_WinInfo.WINs.Length];
		win_line = new Int32[GamePlayDatas.xml_WinInfo.WINs.Length];
		win_line_gameObj = new GameObject[GamePlayDatas.xml_WinInfo.WINs.Length];
		
		for (Int32 x = 0; x < GamePlayDatas.xml_WinInfo.WINs.Length; x++) {
			
			win[x] = GamePlayDatas.xml_WinInfo.WINs[x];
			// line_id must parse as an integer; it names the prefab under Resources/PayLine.
			win_line[x] = Int32.Parse(GamePlayDatas.xml_WinInfo.WINs[x].line_id);
			
			// One object is instantiated per winning line. WinSymbolEffectStop or
			// WinSymbolEffectStopDirect destroys it.
			win_line_gameObj[x] = (GameObject)Instantiate(Resources.Load("PayLine/" + win_line[x].ToString(),typeof(GameObject)));
			// A z of -20 and sorting order 21 put the line in front of the symbols while all lines
			// are shown together.
			win_line_gameObj[x].transform.position = new Vector3(win_line_gameObj[x].transform.position.x,win_line_gameObj[x].transform.position.y,-20);
			win_line_gameObj[x].GetComponent<SpriteRenderer>().sortingOrder = 21;
		}
		
		for (Int32 i = 0; i < win.Length; i++) {
			for (Int32 j = 0; j < win[i].ICONINFO.ICONs.Length; j++) {
				
				// The icon's idx indexes Symbol_Idx, and the symbol's parent carries the reel
				// manager.
				gamePlay_Symbol_1 = gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_1>();
				gamePlay_ReelManager_1 = gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_1>();

				// A symbol whose current sprite is named "4" is animated through its reel's
				// LongWild object instead of itself. The reference is redirected so later code
				// works on that object.
				if(gamePlay_Symbol_1.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("4"))
				{
					gamePlay_ReelManager_1.LongWild.GetComponent<tk2dSprite>().SortingOrder = 4;
					gamePlay_ReelManager_1.LongWild.GetComponent<GamePlay_Symbol_1>().SetAnimation();
					gamePlay_ReelManager_1.LongWild.GetComponent<GamePlay_Symbol_1>().PlayAnimation();
					gamePlay_Symbol_1 = gamePlay_ReelManager_1.LongWild.GetComponent<GamePlay_Symbol_1>();
				}
				else
				{
					// Sorting order 4 lifts the winning symbol above the others, which sit at 0,
					// while it animates.
					gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 4;
					gamePlay_Symbol_1.symbol_win_effect.transform.localPosition = new Vector3(0,0,0);
					gamePlay_Symbol_1.symbol_win_effect.gameObject.SetActive(true);
					gamePlay_Symbol_1.symbol_win_effect.Play(0);					
					gamePlay_Symbol_1.SetAnimation();
					gamePlay_Symbol_1.PlayAnimation();
				}
			}
		}
		
		// Blocks until the count-up finishes, whichever tier or stop path clears isplayingText.
		yield return StartCoroutine("CheckTextEffectIsPlaying");

		// Skipped after WinSymbolEffectStopDirect, which runs the same level-up check itself.
		if(!isStopEffect)
		{
			// The level-up popup is shown only outside bonus and scatter modes and only when no
			// jackpot is pending.
			if(gamePlay_SlotManager_1.SlotMode != GamePlayDatas.STATE_BONUS
				&& gamePlay_SlotManager_1.SlotMode != GamePlayDatas.STATE_SCATTER 
				&& gamePlay_SlotManager_1.isLevelUp && !gamePlay_SlotManager_1.isJackPot)
			{
				gamePlay_SlotManager_1.isLevelUp = false;
				gamePlay_SlotManager_1._levelup = true;
				gamePlay_SlotManager_1.checkLevelUpPopup();
			}
		}

		// win is null if WinSymbolEffectStopDirect ran during the wait. That method has already
		// destroyed everything, so nothing more happens here.
		if(win != null) {
			for (Int32 i = 0; i < win.Length; i++) {
				// Lines go back to z 0, hidden, with sorting order 4, ready for
				// NormalSpinWinEffect to show them one at a time.
				win_line_gameObj[i].transform.position = new Vector3(win_line_gameObj[i].transform.position.x,win_line_gameObj[i].transform.position.y,0);
				win_line_gameObj[i].SetActive(false);
				win_line_gameObj[i].GetComponent<SpriteRenderer>().sortingOrder = 4;
				for (Int32 j = 0; j < win[i].ICONINFO.ICONs.Length; j++) {
					
					gamePlay_Symbol_1 = gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_1>();
					gamePlay_ReelManager_1 = gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_1>();

					if(gamePlay_Symbol_1.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("4"))
					{
						gamePlay_ReelManager_1.LongWild.GetComponent<tk2dSprite>().SortingOrder = 2;
						gamePlay_ReelManager_1.LongWild.GetComponent<GamePlay_Symbol_1>().PauseAnimation();
					}
					else
					{
						gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
						gamePlay_Symbol_1.symbol_win_effect.transform.localPosition = new Vector3(0,0,0);
						gamePlay_Symbol_1.symbol_win_effect.gameObject.SetActive(false);
						gamePlay_Symbol_1.symbol_win_effect.StopPlayback();
						// Animations are paused rather than destroyed so the line cycle can replay
						// them.
						gamePlay_Symbol_1.PauseAnimation();
					}					
				}
			}
			
			// Auto spin, bonus and scatter play clear the win right away; manual spins loop the
			// lines.
			if(gamePlay_SlotManager_1.isAutoSpin 
				|| gamePlay_SlotManager_1.SlotMode == GamePlayDatas.STATE_BONUS 
				|| gamePlay_SlotManager_1.SlotMode == GamePlayDatas.STATE_SCATTER 
				|| gamePlay_SlotManager_1.isBonus 
				|| gamePlay_SlotManager_1.isScatter)
				StartCoroutine("AutoSpinWinEffect");
			else
				StartCoroutine("NormalSpinWinEffect");
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Final teardown. It destroys the pay-line objects, resets each winning symbol's sorting
	/// order, destroys its animation, nulls the arrays and clears isWin. It expects win to have
	/// been filled by WinSymbolEffectPlay.
	/// </summary>
	public void WinSymbolEffectStop() {
		// Sorting order -3 sends the win backdrop behind the reels again; NormalSpinWinEffect
		// raises it to 3.
		Win_BG.SortingOrder = -3;
		for (Int32 i = 0; i < win.Length; i++) {
			Destroy(win_line_gameObj[i]);
			
			for (Int32 j = 0; j < win[i].ICONINFO.ICONs.Length; j++) {
				
				gamePlay_ReelManager_1 = gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_1>();
				gamePlay_Symbol_1 = gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_1>();
				
				if(gamePlay_Symbol_1.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("4"))
				{
					gamePlay_ReelManager_1.LongWild.GetComponent<tk2dSprite>().SortingOrder = 2;
					gamePlay_ReelManager_1.LongWild.GetComponent<GamePlay_Symbol_1>().DestroyAnimation();
				}
				else
				{
					gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
					gamePlay_Symbol_1.symbol_win_effect.transform.localPosition = new Vector3(0,0,0);
					gamePlay_Symbol_1.symbol_win_effect.gameObject.SetActive(false);
					gamePlay_Symbol_1.symbol_win_effect.StopPlayback();
					gamePlay_Symbol_1.DestroyAnimation();
				}
			}
		}
		win_line = null;
		win_line_gameObj = null;
		win = null;
		gamePlay_SlotManager_1.isWin = false;
		
		// For auto, bonus or scatter play, the slot manager is told the spin has ended. Otherwise
		// only a pending auto-spin stop request is cleared.
		if(gamePlay_SlotManager_1.isAutoSpin 
			|| gamePlay_SlotManager_1.SlotMode == GamePlayDatas.STATE_BONUS 
			|| gamePlay_SlotManager_1.SlotMode == GamePlayDatas.STATE_SCATTER
			|| gamePlay_SlotManager_1.isBonus || gamePlay_SlotManager_1.isScatter)
			gamePlay_SlotManager_1.SpinAllEnd();
		else if(gamePlay_SlotManager_1.isStopingAutoSpin) {
			gamePlay_SlotManager_1.isStopingAutoSpin = false;
		}
	}
	
	/// <summary>
	/// Immediate stop, usable at any point. It sets isStopEffect, silences the big-win sounds and
	/// runs the level-up check. If a win is set, it also destroys the pay lines and symbol
	/// animations, hides any active banner with its particles, and restores the text and backdrop.
	/// After the first call win is null, so a second call skips that cleanup.
	/// </summary>
	public void WinSymbolEffectStopDirect() {
		isStopEffect = true;
		#region Sound
		if(SoundList.isEffectSound)
		{
			AudioController.Stop(SoundList.Sound_Slot1_BigWin);
			AudioController.Stop(SoundList.Sound_Slot1_BigWinEnd);
		}
		#endregion
		
		Win_BG.SortingOrder = -3;

		// Clearing isLevelUp before checkLevelUpPopup stops this check from firing again on a
		// later call.
		if(gamePlay_SlotManager_1.SlotMode != GamePlayDatas.STATE_BONUS 
			&& gamePlay_SlotManager_1.SlotMode != GamePlayDatas.STATE_SCATTER 
			&& gamePlay_SlotManager_1.isLevelUp && !gamePlay_SlotManager_1.isJackPot)
		{
			gamePlay_SlotManager_1.isLevelUp = false;
			gamePlay_SlotManager_1._levelup = true;
			gamePlay_SlotManager_1.checkLevelUpPopup();
		}
		
		if(win != null) {
			gamePlay_SlotManager_1.isWin = false;
			for (Int32 i = 0; i < win.Length; i++) {
				Destroy(win_line_gameObj[i]);
				
				for (Int32 j = 0; j < win[i].ICONINFO.ICONs.Length; j++) {
					
					gamePlay_ReelManager_1 = gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_1>();
					gamePlay_Symbol_1 = gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_1>();
					
					if(gamePlay_Symbol_1.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("4"))
					{
						gamePlay_ReelManager_1.LongWild.GetComponent<tk2dSprite>().SortingOrder = 2;
						gamePlay_ReelManager_1.LongWild.GetComponent<GamePlay_Symbol_1>().DestroyAnimation();
					}
					else
					{
						gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
						gamePlay_Symbol_1.symbol_win_effect.transform.localPosition = new Vector3(0,0,0);
						gamePlay_Symbol_1.symbol_win_effect.gameObject.SetActive(false);
						gamePlay_Symbol_1.symbol_win_effect.StopPlayback();
						gamePlay_Symbol_1.DestroyAnimation();
					}
				}
			}
			win_line = null;
			win_line_gameObj = null;
			win = null;
			
			gamePlay_ReelManager_1 = null;
			gamePlay_Symbol_1 = null;

			// Each banner is checked by activeSelf, so any that is still active is switched off,
			// including one that a swap tween only shrank.
			if(Bigwin.activeSelf)
			{
				Bigwin.SetActive(false);
				Bigwin_Particle.SetActive(false);
			}
			if(Superwin.activeSelf)
			{
				Superwin.SetActive(false);
				Superwin_Particle.SetActive(false);
			}
			if(Megawin.activeSelf)
			{
				Megawin.SetActive(false);
				Megawin_Particle.SetActive(false);
			}
			if(Ultrawin.activeSelf)
			{
				Ultrawin.SetActive(false);
				Ultrawin_Particle.SetActive(false);
			}
			if(Crazywin.activeSelf)
			{
				Crazywin.SetActive(false);
				Crazywin_Particle.SetActive(false);
			}
			
			total_amount.transform.localPosition = new Vector3(0,-50,-2);
			WinBlack_BG.SetActive(true);
			BigWin_Set.SetActive(false);
			current_value = 0;
		}
	}
	
	/// <summary>
	/// Waits one frame, then tears the win down.
	/// </summary>
	IEnumerator AutoSpinWinEffect() {
		yield return null;
		WinSymbolEffectStop();
	}
	
	/// <summary>
	/// Cycles the winning lines one at a time while playAnim stays true. For each line it shows the
	/// line, raises and plays its symbols, and waits for the last visited symbol's
	/// CheckCompleteAnimation. It then hides the line, pauses the symbols and moves on. It returns
	/// only once playAnim is false.
	/// </summary>
	IEnumerator NormalSpinWinEffect() {
		if(gamePlay_SlotManager_1.isStopingAutoSpin)
			gamePlay_SlotManager_1.isStopingAutoSpin = false;
		yield return null;
		// Raises the win backdrop in front of the reels while the lines cycle; its resting order
		// is -3.
		Win_BG.SortingOrder = 3;
		while(playAnim) {
			for (Int32 i = 0; i < win.Length; i++) {
				
				for (Int32 j = 0; j < win[i].ICONINFO.ICONs.Length; j++) {
					// Set on every icon of the line, but only the first call changes anything.
					win_line_gameObj[i].SetActive(true);
					gamePlay_ReelManager_1 = gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_1>();
					gamePlay_Symbol_1 = gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_1>();
					
					if(gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("4"))
					{
						gamePlay_ReelManager_1.LongWild.GetComponent<tk2dSprite>().SortingOrder = 4;
						gamePlay_ReelManager_1.LongWild.GetComponent<GamePlay_Symbol_1>().PlayAnimation();
						gamePlay_Symbol_1 = gamePlay_ReelManager_1.LongWild.GetComponent<GamePlay_Symbol_1>();
					}
					else
					{
						gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 4;
						gamePlay_Symbol_1.symbol_win_effect.transform.localPosition = new Vector3(0,0,0);
						gamePlay_Symbol_1.symbol_win_effect.gameObject.SetActive(true);
						gamePlay_Symbol_1.symbol_win_effect.Play(0);
						gamePlay_Symbol_1.PlayAnimation();
					}					
				}
				// Waits on the symbol last assigned in the loop above: the final icon of the line,
				// or its reel's LongWild for a "4" sprite.
				yield return gamePlay_Symbol_1.StartCoroutine("CheckCompleteAnimation");
				// When stopped mid-cycle, the current line stays shown and its symbols keep
				// playing.
				if(!playAnim)
					break;
				
				for (Int32 j = 0; j < win[i].ICONINFO.ICONs.Length; j++) {
					win_line_gameObj[i].SetActive(false);
					gamePlay_ReelManager_1 = gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_1>();
					gamePlay_Symbol_1 = gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_1>();
					
					if(gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("4"))
					{
						gamePlay_ReelManager_1.LongWild.GetComponent<tk2dSprite>().SortingOrder = 2;
						gamePlay_ReelManager_1.LongWild.GetComponent<GamePlay_Symbol_1>().PauseAnimation();
					}
					else
					{
						gamePlay_SlotManager_1.Symbol_Idx[Int32.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
						gamePlay_Symbol_1.symbol_win_effect.transform.localPosition = new Vector3(0,0,0);
						gamePlay_Symbol_1.symbol_win_effect.gameObject.SetActive(false);
						gamePlay_Symbol_1.symbol_win_effect.StopPlayback();
						gamePlay_Symbol_1.PauseAnimation();
					}					
				}
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Highlights reel obj when at least two scatter or two bonus symbols have been counted, by
	/// moving the slot manager's shared reelEffect_Anim under obj and playing it. Below that count
	/// nothing happens.
	/// </summary>
	public void ReelEffect(Transform obj) {
		if(gamePlay_SlotManager_1.scatter_reelsymbol_Count >= 2
		   || gamePlay_SlotManager_1.bonus_reelsymbol_Count >= 2)
		{
			#region Sound
			if(SoundList.isEffectSound)
				AudioController.Play(SoundList.Sound_Slot1_SpinPoint);
			#endregion
			
			// The animation is switched off while it is reparented and repositioned, then switched
			// back on before Play(0).
			gamePlay_SlotManager_1.reelEffect_Anim.gameObject.SetActive(false);
			gamePlay_SlotManager_1.reelEffect_Anim.transform.parent = obj;
			// The world position is set after reparenting: 6 units left of obj on x, y 0, and z -2
			// in front of the reel.
			gamePlay_SlotManager_1.reelEffect_Anim.transform.position = new Vector3(obj.position.x - 3f * 2,0,-2);
			gamePlay_SlotManager_1.reelEffect_Anim.gameObject.SetActive(true);
			gamePlay_SlotManager_1.reelEffect_Anim.Play(0);
		}
	}
}
