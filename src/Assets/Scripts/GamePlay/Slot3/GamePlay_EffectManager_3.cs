/*
 * Runs the win presentation for this slot. When a spin pays, WinSymbolEffectPlay calls
 * WinPriceEffect, which picks one of six tiers from the win-to-bet ratio. That tier's coroutine
 * counts the amount up on total_amount while it grows and swaps tier banners, particles and
 * sounds. At the same time WinSymbolEffectPlay spawns a payline for each winning line and
 * highlights each winning symbol. It waits on isplayingText until the count ends, then hands off
 * to AutoSpinWinEffect or NormalSpinWinEffect. The counting coroutines share current_value, amount
 * and betGold, so the stages of one tier add up to the full win.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// The public references below are used without null checks, so each one must be assigned in the
/// scene before a win is shown.
/// </summary>
public class GamePlay_EffectManager_3 : MonoBehaviour
{
	/// <summary>
	/// Shows the counted win. Its scale is zeroed before each win and tweened up per tier. Its
	/// local position is moved to (0,0,-2) for a normal win and put back at (0,-50,-2) afterwards.
	/// </summary>
	public tk2dTextMesh total_amount;
	public GameObject WinBlack_BG;
	/// <summary>
	/// Its sorting order is raised to 1 while NormalSpinWinEffect cycles the lines, and dropped to
	/// -1 when the display is torn down.
	/// </summary>
	public tk2dSlicedSprite Win_BG;

	/// <summary>
	/// Parallel arrays with one entry per win record of the current spin: the record, its parsed
	/// line id and the payline object spawned for it. WinSymbolEffectPlay fills them and the stop
	/// methods set them to null, which is what the win != null checks test.
	/// </summary>
	public WIN[] win;
	public int[] win_line;
	public GameObject[] win_line_gameObj;
	public GamePlay_SlotManager_3 gamePlay_SlotManager_3;

	/// <summary>
	/// Keeps NormalSpinWinEffect cycling the lines while true. It is checked before each pass and
	/// after each line's symbol animation completes.
	/// </summary>
	public bool playAnim;
	/// <summary>
	/// True from WinPriceEffect until a counting coroutine or StopWinTextEffect finishes.
	/// CheckTextEffectIsPlaying polls it.
	/// </summary>
	public bool isplayingText;
	/// <summary>
	/// Set by WinSymbolEffectStopDirect so that a WinSymbolEffectPlay still waiting skips its
	/// level-up handoff, which the direct stop has already made.
	/// </summary>
	public bool isStopEffect;

	/// <summary>
	/// Scratch references, reassigned for each icon in every loop, so they hold whatever the last
	/// processed icon used.
	/// </summary>
	private GamePlay_ReelManager_3 gamePlay_ReelManager_3;
	private GamePlay_Symbol_3 gamePlay_Symbol_3;
	private GamePlay_BonusWildSymbol_3 gamePlay_BonusWildSymbol_3;
	/// <summary>
	/// Whether the last processed icon had the sprite named "32". It picks which component
	/// NormalSpinWinEffect waits on.
	/// </summary>
	private bool isEndSymbolMoveWild;

	/// <summary>
	/// Animators spawned by changedSymbolEffectPlay, one for each entry of changedWildArray.
	/// </summary>
	public Animator[] changeWild_List;
	public GamePlay_Symbol_3 gamePlay_ChangeWildSymbol;

	public Popup_UserLevelUp popup_UserLevelUp;

	public GameObject BigWin_Set;
	public GameObject Bigwin, Superwin, Megawin, Ultrawin, Crazywin;
	public GameObject Bigwin_Particle, Superwin_Particle, Megawin_Particle, Ultrawin_Particle, Crazywin_Particle;

	/// <summary>
	/// Running value shown by total_amount. It accumulates across all stages of one tier and is
	/// reset to 0 only when the display ends or is stopped.
	/// </summary>
	double current_value = 0;
	/// <summary>
	/// Full win being counted. The last stage of each tier counts up to it, and it clamps the final
	/// text.
	/// </summary>
	double amount = 0;
	/// <summary>
	/// Bet of the current spin, set by WinPriceEffect. The tier coroutines use multiples of it as
	/// stage boundaries, so they must be started through WinPriceEffect.
	/// </summary>
	double betGold = 0;

	/// <summary>
	/// 0 for a normal win, up to 5 for the highest tier. StopWinTextEffect uses it to know which
	/// banner to hide.
	/// </summary>
	public int winEffect_Mode;

	void Start ()
	{

	}

	void Update ()
	{
	
	}

	/// <summary>
	/// Picks the tier from the integer ratio winPrice / betPrice and starts that tier's coroutine
	/// without waiting for it. Long division truncates, so each tier needs the next whole multiple:
	/// with bet 100, a win of 1,099 gives 10 and stays normal, while 1,100 gives 11 and is a big
	/// win. betPrice must be nonzero, since long division by zero throws.
	/// </summary>
	public void WinPriceEffect()
	{
		// Starts the text at zero scale so the tier's text tween grows it from nothing.
		total_amount.transform.localScale = new Vector3 (0, 0, 0);

		isplayingText = true;

		long betPrice = 0;
		// This local hides the field of the same name, so the field is set through this.amount.
		long amount = 0;

		amount = gamePlay_SlotManager_3.winPrice;
		betPrice = gamePlay_SlotManager_3.betPrice;

		betGold = betPrice;
		this.amount = amount;

		if(amount / betPrice > 80) {
			winEffect_Mode = 5;
			// Each branch zeroes exactly the banners its coroutine will grow, so every banner
			// tween starts from zero scale.
			Bigwin.transform.localScale = new Vector3 (0, 0, 0);
			Superwin.transform.localScale = new Vector3 (0, 0, 0);
			Megawin.transform.localScale = new Vector3 (0, 0, 0);
			Ultrawin.transform.localScale = new Vector3 (0, 0, 0);
			Crazywin.transform.localScale = new Vector3 (0, 0, 0);
			StartCoroutine(CrazyWinEffect());
		}
		else if(amount / betPrice > 60) {
			winEffect_Mode = 4;
			Bigwin.transform.localScale = new Vector3 (0, 0, 0);
			Superwin.transform.localScale = new Vector3 (0, 0, 0);
			Megawin.transform.localScale = new Vector3 (0, 0, 0);
			Ultrawin.transform.localScale = new Vector3 (0, 0, 0);
			StartCoroutine(UltraWinEffect());
		}
		else if(amount / betPrice > 40) {
			winEffect_Mode = 3;
			Bigwin.transform.localScale = new Vector3 (0, 0, 0);
			Superwin.transform.localScale = new Vector3 (0, 0, 0);
			Megawin.transform.localScale = new Vector3 (0, 0, 0);
			StartCoroutine(MegaWinEffect());
		}
		else if(amount / betPrice > 20) {
			winEffect_Mode = 2;
			Bigwin.transform.localScale = new Vector3 (0, 0, 0);
			Superwin.transform.localScale = new Vector3 (0, 0, 0);
			StartCoroutine(SuperWinEffect());
		}
		else if(amount / betPrice > 10) {
			winEffect_Mode = 1;
			Bigwin.transform.localScale = new Vector3 (0, 0, 0);
			StartCoroutine(BigWinEffect());
		}
		else {
			winEffect_Mode = 0;
			StartCoroutine(NormalWinEffect());
		}
	}

	/// <summary>
	/// Shows only the counted amount, with no banner or particles. It hides WinBlack_BG, centres
	/// the text, counts the full win over 2.5 seconds and holds for 2 seconds. Then it restores the
	/// text position and backdrop and clears isplayingText so that WinSymbolEffectPlay can go on.
	/// </summary>
	public IEnumerator NormalWinEffect()
	{
		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Slot3_Win);
		}

		// Re-reads the win so the count matches the slot manager's current value.
		amount = gamePlay_SlotManager_3.winPrice;

		BigWin_Set.SetActive(true);
		WinBlack_BG.SetActive(false);

		total_amount.transform.localPosition = new Vector3 (0, 0, -2);

		WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_Count);
		}
		// Yielding on the started coroutine makes this one wait for the count to finish before it
		// stops the count sound.
		yield return StartCoroutine(StartGetEffect(2.5f, 0.01f, amount));

		if(SoundList.isEffectSound) {
			AudioController.Stop (SoundList.Sound_Common_Count);
		}
		yield return new WaitForSeconds(2);

		total_amount.transform.localScale = new Vector3 (0, 0, 0);

		isplayingText = false;
		total_amount.transform.localPosition = new Vector3 (0, -50, -2);
		WinBlack_BG.SetActive(true);
		BigWin_Set.SetActive(false);

		// Reset so the next win counts up from zero.
		current_value = 0;

		// The level-up popup is shown only once the win display has ended, as in every tier.
		if(gamePlay_SlotManager_3.isUserLevelUp) {
			popup_UserLevelUp.UserLevelUp_Appear();
		}
	}

	/// <summary>
	/// Single-stage tier. It stops the music and grows the Bigwin banner and its particles. It
	/// counts the whole win over 5 seconds, plays the end sound and holds for 2 seconds. Then it
	/// restarts the music and hides everything.
	/// </summary>
	public IEnumerator BigWinEffect()
	{
		if(SoundList.isMusicSound) {
			AudioController.Stop (SoundList.Sound_Slot3_BGM);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Slot3_BigWin);
		}

		amount = gamePlay_SlotManager_3.winPrice;

		BigWin_Set.SetActive(true);

		Bigwin.SetActive(true);

		WinAnimationIncreaseTween(Bigwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
		Bigwin_Particle.SetActive(true);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_Count);
		}
		yield return StartCoroutine(StartGetEffect(5f, 0.01f, amount));

		if(SoundList.isEffectSound) {
			AudioController.Stop (SoundList.Sound_Slot3_BigWin);
			AudioController.Play (SoundList.Sound_Slot3_BigWinEnd);
		}
		if(SoundList.isEffectSound) {
			AudioController.Stop (SoundList.Sound_Common_Count);
		}
		yield return new WaitForSeconds(2);
		if(SoundList.isMusicSound) {
			AudioController.Play (SoundList.Sound_Slot3_BGM);
		}

		total_amount.transform.localScale = new Vector3 (0, 0, 0);

		isplayingText = false;

		Bigwin.SetActive(false);
		Bigwin_Particle.SetActive(false);

		BigWin_Set.SetActive(false);

		current_value = 0;

		if(gamePlay_SlotManager_3.isUserLevelUp) {
			popup_UserLevelUp.UserLevelUp_Appear();
		}
	}

	/// <summary>
	/// Two stages that share current_value. The first counts up to 20 times the bet under the
	/// Bigwin banner. Then that banner shrinks, Superwin grows and the text scales to 0.9 while the
	/// remainder is counted. With bet 100 and a win of 2,500, the stages add 2,000 and then 500.
	/// This tier needs a ratio above 20, so the win is at least 21 bets and the remainder is at
	/// least one bet.
	/// </summary>
	public IEnumerator SuperWinEffect()
	{
		if(SoundList.isMusicSound) {
			AudioController.Stop (SoundList.Sound_Slot3_BGM);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Slot3_BigWin);
		}

		amount = gamePlay_SlotManager_3.winPrice;

		BigWin_Set.SetActive(true);

		Bigwin.SetActive(true);

		WinAnimationIncreaseTween(Bigwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
		Bigwin_Particle.SetActive(true);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_Count);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_BigwinChange);
		}
		// Counts only up to the first threshold. The next stage's range subtracts it, so the total
		// ends at amount.
		yield return StartCoroutine(StartGetEffect(3f, 0.01f, betGold * 20));

		Superwin.SetActive(true);

		WinAnimationDecreaseTween(Bigwin.transform);
		WinAnimationIncreaseTween(Superwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.9f);
		Bigwin_Particle.SetActive(false);
		Superwin_Particle.SetActive(true);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(5f, 0.01f,  amount - (betGold * 20)));

		if(SoundList.isEffectSound) {
			AudioController.Stop (SoundList.Sound_Slot3_BigWin);
			AudioController.Play (SoundList.Sound_Slot3_BigWinEnd);
		}
		if(SoundList.isEffectSound) {
			AudioController.Stop (SoundList.Sound_Common_Count);
		}
		yield return new WaitForSeconds(2);
		if(SoundList.isMusicSound) {
			AudioController.Play (SoundList.Sound_Slot3_BGM);
		}

		total_amount.transform.localScale = new Vector3 (0, 0, 0);

		isplayingText = false;

		Superwin.SetActive(false);
		Superwin_Particle.SetActive(false);

		BigWin_Set.SetActive(false);

		current_value = 0;

		if(gamePlay_SlotManager_3.isUserLevelUp) {
			popup_UserLevelUp.UserLevelUp_Appear();
		}
	}

	/// <summary>
	/// Three stages with boundaries at 20 and 40 times the bet. Each swap shrinks the previous
	/// banner and particles and grows the next, and the text steps from 0.8 to 0.9 to 1.0. With bet
	/// 100 and a win of 5,000, the stages add 2,000, 2,000 and 1,000.
	/// </summary>
	public IEnumerator MegaWinEffect()
	{
		if(SoundList.isMusicSound) {
			AudioController.Stop (SoundList.Sound_Slot3_BGM);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Slot3_BigWin);
		}

		amount = gamePlay_SlotManager_3.winPrice;

		BigWin_Set.SetActive(true);

		Bigwin.SetActive(true);

		WinAnimationIncreaseTween(Bigwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
		Bigwin_Particle.SetActive(true);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_Count);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(2.5f, 0.01f, betGold * 20));

		Superwin.SetActive(true);

		WinAnimationDecreaseTween(Bigwin.transform);
		WinAnimationIncreaseTween(Superwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.9f);
		Bigwin_Particle.SetActive(false);
		Superwin_Particle.SetActive(true);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_BigwinChange);
		}
		// betGold * 40 - betGold * 20 is the 20-bet band between the first and second thresholds.
		yield return StartCoroutine(StartGetEffect(3f, 0.01f, betGold * 40 - betGold * 20));

		Megawin.SetActive(true);

		WinAnimationDecreaseTween(Superwin.transform);
		WinAnimationIncreaseTween(Megawin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 1.0f);
		Superwin_Particle.SetActive(false);
		Megawin_Particle.SetActive(true);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(5f, 0.01f, amount - (betGold * 40)));

		if(SoundList.isEffectSound) {
			AudioController.Stop (SoundList.Sound_Slot3_BigWin);
			AudioController.Play (SoundList.Sound_Slot3_BigWinEnd);
		}
		if(SoundList.isEffectSound) {
			AudioController.Stop (SoundList.Sound_Common_Count);
		}
		yield return new WaitForSeconds(2);
		if(SoundList.isMusicSound) {
			AudioController.Play (SoundList.Sound_Slot3_BGM);
		}

		total_amount.transform.localScale = new Vector3 (0, 0, 0);

		isplayingText = false;

		Megawin.SetActive(false);
		Megawin_Particle.SetActive(false);

		BigWin_Set.SetActive(false);

		current_value = 0;

		if(gamePlay_SlotManager_3.isUserLevelUp) {
			popup_UserLevelUp.UserLevelUp_Appear();
		}
	}

	/// <summary>
	/// Four stages with boundaries at 20, 40 and 60 times the bet. Stage lengths rise from 2 to 4.5
	/// seconds, and the text grows to 1.1 for the Ultrawin stage. With bet 100 and a win of 7,000,
	/// the stages add 2,000, 2,000, 2,000 and 1,000.
	/// </summary>
	public IEnumerator UltraWinEffect()
	{
		if(SoundList.isMusicSound) {
			AudioController.Stop (SoundList.Sound_Slot3_BGM);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Slot3_BigWin);
		}

		amount = gamePlay_SlotManager_3.winPrice;

		BigWin_Set.SetActive(true);

		Bigwin.SetActive(true);

		WinAnimationIncreaseTween(Bigwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
		Bigwin_Particle.SetActive(true);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_Count);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(2f, 0.01f, betGold * 20));

		Superwin.SetActive(true);

		WinAnimationDecreaseTween(Bigwin.transform);
		WinAnimationIncreaseTween(Superwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.9f);
		Bigwin_Particle.SetActive(false);
		Superwin_Particle.SetActive(true);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(2.5f, 0.01f, betGold * 40 - betGold * 20));

		Megawin.SetActive(true);

		WinAnimationDecreaseTween(Superwin.transform);
		WinAnimationIncreaseTween(Megawin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 1.0f);
		Superwin_Particle.SetActive(false);
		Megawin_Particle.SetActive(true);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(3f, 0.01f, betGold * 60 - betGold * 40));

		Ultrawin.SetActive(true);

		WinAnimationDecreaseTween(Megawin.transform);
		WinAnimationIncreaseTween(Ultrawin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 1.1f);
		Megawin_Particle.SetActive(false);
		Ultrawin_Particle.SetActive(true);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(4.5f, 0.01f, amount - (betGold * 60)));

		if(SoundList.isEffectSound) {
			AudioController.Stop (SoundList.Sound_Slot3_BigWin);
			AudioController.Play (SoundList.Sound_Slot3_BigWinEnd);
		}
		if(SoundList.isEffectSound) {
			AudioController.Stop (SoundList.Sound_Common_Count);
		}
		yield return new WaitForSeconds(2);
		if(SoundList.isMusicSound) {
			AudioController.Play (SoundList.Sound_Slot3_BGM);
		}

		total_amount.transform.localScale = new Vector3 (0, 0, 0);

		isplayingText = false;

		Ultrawin.SetActive(false);
		Megawin_Particle.SetActive(false);
		Ultrawin_Particle.SetActive(false);

		BigWin_Set.SetActive(false);

		current_value = 0;

		if(gamePlay_SlotManager_3.isUserLevelUp) {
			popup_UserLevelUp.UserLevelUp_Appear();
		}
	}

	/// <summary>
	/// Five stages with boundaries at 20, 40, 60 and 80 times the bet, on shorter timings of 1 to 2
	/// seconds, ending at Crazywin with the text at 1.2. With bet 100 and a win of 9,000, the
	/// stages add 2,000 four times and then 1,000.
	/// </summary>
	public IEnumerator CrazyWinEffect()
	{
		if(SoundList.isMusicSound) {
			AudioController.Stop (SoundList.Sound_Slot3_BGM);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Slot3_BigWin);
		}

		amount = gamePlay_SlotManager_3.winPrice;

		BigWin_Set.SetActive(true);

		Bigwin.SetActive(true);

		WinAnimationIncreaseTween(Bigwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
		Bigwin_Particle.SetActive(true);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_Count);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(1f, 0.01f, betGold * 20));

		Superwin.SetActive(true);

		WinAnimationDecreaseTween(Bigwin.transform);
		WinAnimationIncreaseTween(Superwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.9f);
		Bigwin_Particle.SetActive(false);
		Superwin_Particle.SetActive(true);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_BigwinChange);
		}
		// 1.25 s over 0.01 s steps gives a count of about 125, an odd number. StartGetEffect then
		// runs 63 iterations of two increments, which adds slightly more than this band, and only
		// the final text of the last stage is clamped to amount.
		yield return StartCoroutine(StartGetEffect(1.25f, 0.01f, betGold * 40 - betGold * 20));

		Megawin.SetActive(true);

		WinAnimationDecreaseTween(Superwin.transform);
		WinAnimationIncreaseTween(Megawin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 1.0f);
		Superwin_Particle.SetActive(false);
		Megawin_Particle.SetActive(true);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(1.5f, 0.01f, betGold * 60 - betGold * 40));

		Ultrawin.SetActive(true);

		WinAnimationDecreaseTween(Megawin.transform);
		WinAnimationIncreaseTween(Ultrawin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 1.1f);
		Megawin_Particle.SetActive(false);
		Ultrawin_Particle.SetActive(true);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(1.7f, 0.01f, betGold * 80 - betGold * 60));

		Crazywin.SetActive(true);

		WinAnimationDecreaseTween(Ultrawin.transform);
		WinAnimationIncreaseTween(Crazywin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 1.2f);
		Ultrawin_Particle.SetActive(false);
		Crazywin_Particle.SetActive(true);

		if(SoundList.isEffectSound) {
			AudioController.Play (SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(2f, 0.01f, amount - (betGold * 80)));

		if(SoundList.isEffectSound) {
			AudioController.Stop (SoundList.Sound_Slot3_BigWin);
			AudioController.Play (SoundList.Sound_Slot3_BigWinEnd);
		}
		if(SoundList.isEffectSound) {
			AudioController.Stop (SoundList.Sound_Common_Count);
		}
		yield return new WaitForSeconds(2);
		if(SoundList.isMusicSound) {
			AudioController.Play (SoundList.Sound_Slot3_BGM);
		}

		total_amount.transform.localScale = new Vector3 (0, 0, 0);

		isplayingText = false;

		Crazywin.SetActive(false);
		Crazywin_Particle.SetActive(false);

		BigWin_Set.SetActive(false);

		current_value = 0;

		if(gamePlay_SlotManager_3.isUserLevelUp) {
			popup_UserLevelUp.UserLevelUp_Appear();
		}
	}

	/// <summary>
	/// Ends the amount display at once. It hides the banner and particles of the tier recorded in
	/// winEffect_Mode; mode 0 has no banner to hide. It zeroes the text, clears isplayingText so
	/// CheckTextEffectIsPlaying returns, resets current_value, and shows the level-up popup if one
	/// is pending.
	/// </summary>
	public void StopWinTextEffect()
	{
		if(winEffect_Mode == 0) {
		}
		else if(winEffect_Mode == 1) {
			Bigwin.SetActive(false);
			Bigwin_Particle.SetActive(false);
		}
		else if(winEffect_Mode == 2) {
			Superwin.SetActive(false);
			Superwin_Particle.SetActive(false);
		}
		else if(winEffect_Mode == 3) {
			Megawin.SetActive(false);
			Megawin_Particle.SetActive(false);
		}
		else if(winEffect_Mode == 4) {
			Ultrawin.SetActive(false);
			Ultrawin_Particle.SetActive(false);
		}
		else if(winEffect_Mode == 5) {
			Crazywin.SetActive(false);
			Crazywin_Particle.SetActive(false);
		}

		total_amount.transform.localScale = new Vector3 (0, 0, 0);

		isplayingText = false;

		BigWin_Set.SetActive(false);

		current_value = 0;

		if(gamePlay_SlotManager_3.isUserLevelUp) {
			popup_UserLevelUp.UserLevelUp_Appear();
		}
	}

	/// <summary>
	/// Adds _range to current_value in steps and updates the text after each step. count = _time /
	/// _plus_time steps are planned, but each iteration adds two increments and advances i by 2. So
	/// about half as many iterations run, each waiting at least 0.01 seconds. With 2.5 s and 0.01
	/// s, count is about 250, increase is _range / 250, and 125 iterations of 2 × increase add
	/// _range.
	/// </summary>
	IEnumerator StartGetEffect(float _time, float _plus_time, double _range)
	{
		float time = _time;
		float plus_time = _plus_time;

		double increase = 0;
		float count = time / plus_time;

		increase = _range / count;
		long i = 0;
		while(i < count)
		{
			current_value += increase * 2;
			// Rounds to whole units and formats with group separators, so 1234567.4 shows as
			// 1,234,567.
			total_amount.text = string.Format("{0}", Math.Round(current_value, 0).ToString("#,##0"));
			yield return new WaitForSeconds(0.01f);
			i += 2;
		}
		// Clamping to amount keeps the final text from showing more than the win when the step sum
		// overshoots. current_value itself stays unclamped.
		total_amount.text = string.Format("{0}", Math.Round(Math.Min(current_value, amount), 0).ToString("#,##0"));
	}

	/// <summary>
	/// Grows a banner to full scale in 0.5 seconds with an overshooting ease.
	/// </summary>
	void WinAnimationIncreaseTween(Transform WinKind)
	{
		HOTween.To (WinKind, 0.5f, new TweenParms ().Prop ("localScale", new Vector3 (1f, 1f, 1f)).Ease (EaseType.EaseOutBack));
	}
	
	/// <summary>
	/// Shrinks the outgoing banner to zero scale while the next one grows.
	/// </summary>
	void WinAnimationDecreaseTween(Transform WinKind)
	{
		HOTween.To (WinKind, 0.5f, new TweenParms ().Prop ("localScale", new Vector3 (0f, 0f, 0f)).Ease (EaseType.EaseOutBack));
	}
	
	/// <summary>
	/// Tweens the amount text to a uniform scale. The tiers pass a larger value at each stage.
	/// </summary>
	void WinTextAnimationIncreaseTween(Transform WinKind, float scale)
	{
		HOTween.To (WinKind, 0.5f, new TweenParms ().Prop ("localScale", new Vector3 (scale, scale, scale)).Ease (EaseType.EaseInOutExpo));
	}

	/// <summary>
	/// Polls isplayingText every 0.1 seconds and finishes once it turns false. WinSymbolEffectPlay
	/// yields on it to hold the symbol highlight until counting ends.
	/// </summary>
	IEnumerator CheckTextEffectIsPlaying()
	{
		while(isplayingText)
		{
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Main entry for showing a win. It starts the amount display, copies the win records from
	/// GamePlayDatas.xml_WinInfo, spawns a payline for each record and highlights every winning
	/// symbol. Then it waits for the amount display to end. After that it may hand off a level-up,
	/// returns the paylines and symbols to their resting order, and starts either the one-shot
	/// auto-spin cleanup or the looping normal display.
	/// </summary>
	public IEnumerator WinSymbolEffectPlay(params object[] datas)
	{
		// Started first and not awaited, so the counting runs while the symbols below are
		// highlighted.
		WinPriceEffect();

		win = new WIN[GamePlayDatas.xml_WinInfo.WINs.Length];
		win_line = new int [GamePlayDatas.xml_WinInfo.WINs.Length];
		win_line_gameObj = new GameObject[GamePlayDatas.xml_WinInfo.WINs.Length];

		for(int l = 0; l < GamePlayDatas.xml_WinInfo.WINs.Length; ++l)
		{
			win[l] = GamePlayDatas.xml_WinInfo.WINs[l];
			win_line[l] = int.Parse(GamePlayDatas.xml_WinInfo.WINs[l].line_id);
			// Loads the prefab named by the line id from Resources/PayLine; for example, line_id
			// "3" loads PayLine/3. Each line id must have a matching prefab for Instantiate to get
			// an object.
			win_line_gameObj[l] = (GameObject)Instantiate(Resources.Load("PayLine/" + win_line[l].ToString(), typeof(GameObject)));
			// Pulled to z = -1 with sorting order 10, so the line draws above the highlighted
			// symbols (sorting orders 2 and 3) while the amount counts.
			win_line_gameObj[l].transform.position = new Vector3(win_line_gameObj[l].transform.position.x, win_line_gameObj[l].transform.position.y, -1);
			win_line_gameObj[l].GetComponent<SpriteRenderer>().sortingOrder = 10;

		}

		for(int i = 0; i < win.Length; ++i)
		{
			for(int j = 0; j < win[i].ICONINFO.ICONs.Length; ++j)
			{
				// idx is the symbol's position in Symbol_Idx. The reel manager is taken from the
				// symbol's parent.
				gamePlay_Symbol_3 = gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_3>();
				gamePlay_ReelManager_3 = gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_3>();

				// A symbol whose sprite is named "32" is not animated itself; the reel's overlay
				// for its index band is highlighted instead.
				if(gamePlay_Symbol_3.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("32"))
				{
					// Index bands choose the overlay: 0–4 uses wildsymbol_1, 5–9 uses wildsymbol_2
					// and 10–14 uses wildsymbol_3, so idx 7 uses wildsymbol_2. An index of 15 or
					// more matches no band and gets no overlay.
					if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 5)
					{
						gamePlay_ReelManager_3.wildsymbol_1_Effect.transform.localPosition = new Vector3(0, 0, 0);
						gamePlay_ReelManager_3.wildsymbol_1.GetComponent<tk2dSprite>().SortingOrder = 3;
						gamePlay_ReelManager_3.wildsymbol_1_Effect.gameObject.SetActive(true);
						gamePlay_ReelManager_3.wildsymbol_1_Effect.Play(0);

						gamePlay_ReelManager_3.wildsymbol_1.GetComponent<GamePlay_BonusWildSymbol_3>().SetAnimation();
						gamePlay_ReelManager_3.wildsymbol_1.GetComponent<GamePlay_BonusWildSymbol_3>().PlayAnimation();
						// Kept so NormalSpinWinEffect can wait on this component's animation.
						gamePlay_BonusWildSymbol_3 = gamePlay_ReelManager_3.wildsymbol_1.GetComponent<GamePlay_BonusWildSymbol_3>();
					}
					else if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 10)
					{
						gamePlay_ReelManager_3.wildsymbol_2_Effect.transform.localPosition = new Vector3(0, 0, 0);
						gamePlay_ReelManager_3.wildsymbol_2.GetComponent<tk2dSprite>().SortingOrder = 3;
						gamePlay_ReelManager_3.wildsymbol_2_Effect.gameObject.SetActive(true);
						gamePlay_ReelManager_3.wildsymbol_2_Effect.Play(0);

						gamePlay_ReelManager_3.wildsymbol_2.GetComponent<GamePlay_BonusWildSymbol_3>().SetAnimation();
						gamePlay_ReelManager_3.wildsymbol_2.GetComponent<GamePlay_BonusWildSymbol_3>().PlayAnimation();
						gamePlay_BonusWildSymbol_3 = gamePlay_ReelManager_3.wildsymbol_2.GetComponent<GamePlay_BonusWildSymbol_3>();
					}
					else if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 15)
					{
						gamePlay_ReelManager_3.wildsymbol_3_Effect.transform.localPosition = new Vector3(0, 0, 0);
						gamePlay_ReelManager_3.wildsymbol_3.GetComponent<tk2dSprite>().SortingOrder = 3;
						gamePlay_ReelManager_3.wildsymbol_3_Effect.gameObject.SetActive(true);
						gamePlay_ReelManager_3.wildsymbol_3_Effect.Play(0);

						gamePlay_ReelManager_3.wildsymbol_3.GetComponent<GamePlay_BonusWildSymbol_3>().SetAnimation();
						gamePlay_ReelManager_3.wildsymbol_3.GetComponent<GamePlay_BonusWildSymbol_3>().PlayAnimation();
						gamePlay_BonusWildSymbol_3 = gamePlay_ReelManager_3.wildsymbol_3.GetComponent<GamePlay_BonusWildSymbol_3>();
					}

					// Overwritten for each icon, so it ends up describing the last icon processed.
					isEndSymbolMoveWild = true;
				}
				else
				{
					// Sorting order 2 lifts the symbol above the rest at 0 while it plays. The
					// teardown steps set it back to 0.
					gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 2;

					gamePlay_Symbol_3.symbol_win_effect.transform.localPosition = new Vector3(0, 0, 0);
					gamePlay_Symbol_3.symbol_win_effect.gameObject.SetActive(true);
					gamePlay_Symbol_3.symbol_win_effect.Play(0);

					gamePlay_Symbol_3.SetAnimation();
					gamePlay_Symbol_3.PlayAnimation();
					isEndSymbolMoveWild = false;
				}
			}
		}
		// Either branch waits for the amount display to finish before the cleanup below.
		if(isEndSymbolMoveWild)
		{
			yield return StartCoroutine("CheckTextEffectIsPlaying");
		}
		else
		{
			yield return StartCoroutine("CheckTextEffectIsPlaying");
		}

		// The level-up is handed to the slot manager only outside bonus and scatter modes, with no
		// jackpot, and only if WinSymbolEffectStopDirect has not already done it. isLevelUp is
		// cleared first so the handoff happens once.
		if(!isStopEffect && gamePlay_SlotManager_3.SlotMode != GamePlayDatas.STATE_BONUS && gamePlay_SlotManager_3.SlotMode != GamePlayDatas.STATE_SCATTER && gamePlay_SlotManager_3.isLevelUp && !gamePlay_SlotManager_3.isJackPot)
		{
			gamePlay_SlotManager_3.isLevelUp = false;
			gamePlay_SlotManager_3._levelup = true;
			gamePlay_SlotManager_3.checkLevelUpPopup();
		}

		// WinSymbolEffectStopDirect may have set win to null during the wait, in which case
		// nothing is left to reset.
		if(win != null)
		{
			for(int i = 0; i < win.Length; ++i)
			{
				// Paylines go back to z = 0, hidden, at sorting order 4. NormalSpinWinEffect then
				// shows them one at a time, or the auto-spin path destroys them.
				win_line_gameObj[i].transform.position = new Vector3(win_line_gameObj[i].transform.position.x, win_line_gameObj[i].transform.position.y, 0);
				win_line_gameObj[i].SetActive(false);
				win_line_gameObj[i].GetComponent<SpriteRenderer>().sortingOrder = 4;

				for(int j = 0; j < win[i].ICONINFO.ICONs.Length; ++j)
				{
					gamePlay_ReelManager_3 = gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_3>();
					gamePlay_Symbol_3 = gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_3>();

					if(gamePlay_Symbol_3.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("32"))
					{
						if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 5)
						{
							gamePlay_ReelManager_3.wildsymbol_1_Effect.transform.localPosition = new Vector3(0, 0, 0);
							gamePlay_ReelManager_3.wildsymbol_1.GetComponent<tk2dSprite>().SortingOrder = 1;
							gamePlay_ReelManager_3.wildsymbol_1_Effect.gameObject.SetActive(false);
							gamePlay_ReelManager_3.wildsymbol_1_Effect.StopPlayback();

							// The animation is paused rather than destroyed because the looping
							// display calls PlayAnimation again without SetAnimation.
							gamePlay_ReelManager_3.wildsymbol_1.GetComponent<GamePlay_BonusWildSymbol_3>().PauseAnimation();
						}
						else if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 10)
						{
							gamePlay_ReelManager_3.wildsymbol_2_Effect.transform.localPosition = new Vector3(0, 0, 0);
							gamePlay_ReelManager_3.wildsymbol_2.GetComponent<tk2dSprite>().SortingOrder = 1;
							gamePlay_ReelManager_3.wildsymbol_2_Effect.gameObject.SetActive(false);
							gamePlay_ReelManager_3.wildsymbol_2_Effect.StopPlayback();

							gamePlay_ReelManager_3.wildsymbol_2.GetComponent<GamePlay_BonusWildSymbol_3>().PauseAnimation();
						}
						else if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 15)
						{
							gamePlay_ReelManager_3.wildsymbol_3_Effect.transform.localPosition = new Vector3(0, 0, 0);
							gamePlay_ReelManager_3.wildsymbol_3.GetComponent<tk2dSprite>().SortingOrder = 1;
							gamePlay_ReelManager_3.wildsymbol_3_Effect.gameObject.SetActive(false);
							gamePlay_ReelManager_3.wildsymbol_3_Effect.StopPlayback();

							gamePlay_ReelManager_3.wildsymbol_3.GetComponent<GamePlay_BonusWildSymbol_3>().PauseAnimation();
						}
					}
					else
					{
						gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;

						gamePlay_Symbol_3.symbol_win_effect.transform.localPosition = new Vector3(0, 0, 0);
						gamePlay_Symbol_3.symbol_win_effect.gameObject.SetActive(false);
						gamePlay_Symbol_3.symbol_win_effect.StopPlayback();

						gamePlay_Symbol_3.PauseAnimation();
					}
				}
			}
			// Auto spin, bonus and scatter clear the display after one frame and let the slot
			// manager continue. A normal spin keeps cycling the lines until playAnim is cleared.
			if(gamePlay_SlotManager_3.isAutoSpin || gamePlay_SlotManager_3.SlotMode == GamePlayDatas.STATE_BONUS || gamePlay_SlotManager_3.SlotMode == GamePlayDatas.STATE_SCATTER || gamePlay_SlotManager_3.isBonus || gamePlay_SlotManager_3.isScatter)
			{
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
	/// Highlights the symbol at ChangedSymbol_Idx and sends a copy of an animation prefab from it
	/// to each entry of changedWildArray. Each clone is placed at the source symbol, shrunk to 0.4
	/// scale and parented to its target. Assigning transform.parent keeps the world position, so
	/// the tween then moves the clone from the source over 0.5 seconds to 41 units right of and 41
	/// below the target.
	/// </summary>
	public IEnumerator changedSymbolEffectPlay(params object[] datas)
	{
		gamePlay_SlotManager_3.Symbol_Idx[gamePlay_SlotManager_3.ChangedSymbol_Idx].GetComponent<tk2dSprite>().SortingOrder = 2;

		// Stored in a field so that PauseChangeWildSymbol_Anim and WinSymbolEffectStopDirect can
		// undo this highlight later.
		gamePlay_ChangeWildSymbol = gamePlay_SlotManager_3.Symbol_Idx[gamePlay_SlotManager_3.ChangedSymbol_Idx].GetComponent<GamePlay_Symbol_3>();

		gamePlay_ChangeWildSymbol.symbol_win_effect.transform.localPosition = new Vector3(0, 0, 0);
		gamePlay_ChangeWildSymbol.symbol_win_effect.gameObject.SetActive(true);
		gamePlay_ChangeWildSymbol.symbol_win_effect.Play(0);

		gamePlay_ChangeWildSymbol.SetAnimation();
		gamePlay_ChangeWildSymbol.PlayAnimation();

		changeWild_List = new Animator[gamePlay_SlotManager_3.changedWildArray.Length];
		for(int j = 0; j < gamePlay_SlotManager_3.changedWildArray.Length; ++j)
		{
			changeWild_List[j] = (Animator)Instantiate(Resources.Load("Symbol_Animation/Slot_3/slot03_symbol_33", typeof(Animator)));
			changeWild_List[j].transform.position = gamePlay_ChangeWildSymbol.transform.position;
			changeWild_List[j].transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			changeWild_List[j].transform.parent = gamePlay_SlotManager_3.changedWildArray[j].transform;

			HOTween.To (changeWild_List[j].transform, 0.5f, new TweenParms().Prop ("position", new Vector3 (gamePlay_SlotManager_3.changedWildArray[j].transform.position.x + 41, gamePlay_SlotManager_3.changedWildArray[j].transform.position.y - 41, gamePlay_SlotManager_3.changedWildArray[j].transform.position.z)).Ease (EaseType.EaseOutBack));

		}

		yield return null;
	}

	/// <summary>
	/// Reverses the highlight set by changedSymbolEffectPlay, which must have run first so
	/// gamePlay_ChangeWildSymbol is set. The animation is paused, not destroyed.
	/// </summary>
	public void PauseChangeWildSymbol_Anim()
	{
		gamePlay_SlotManager_3.Symbol_Idx[gamePlay_SlotManager_3.ChangedSymbol_Idx].GetComponent<tk2dSprite>().SortingOrder = 0;

		gamePlay_ChangeWildSymbol.symbol_win_effect.transform.localPosition = new Vector3(0, 0, 0);
		gamePlay_ChangeWildSymbol.symbol_win_effect.gameObject.SetActive(false);
		gamePlay_ChangeWildSymbol.symbol_win_effect.StopPlayback();

		gamePlay_ChangeWildSymbol.PauseAnimation();
	}


	/// <summary>
	/// Final teardown after WinSymbolEffectPlay. It destroys the payline objects and symbol
	/// animations, nulls the win arrays, and clears isWin and isChangedWild on the slot manager. It
	/// iterates win without a null check, so win must still be filled when it is called. In
	/// auto-spin, bonus or scatter play it then calls SpinAllEnd; otherwise it only clears a
	/// pending isStopingAutoSpin.
	/// </summary>
	public void WinSymbolEffectStop()
	{
		// Undoes the order 1 that NormalSpinWinEffect gave the background.
		Win_BG.SortingOrder = -1;

		for(int i = 0; i < win.Length; ++i)
		{
			Destroy(win_line_gameObj[i]);

			for(int j = 0; j < win[i].ICONINFO.ICONs.Length; ++j)
			{
				gamePlay_ReelManager_3 = gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_3>();
				gamePlay_Symbol_3 = gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_3>();

				if(gamePlay_Symbol_3.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("32"))
				{
					if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 5)
					{
						gamePlay_ReelManager_3.wildsymbol_1_Effect.transform.localPosition = new Vector3(0, 0, 0);
						gamePlay_ReelManager_3.wildsymbol_1.GetComponent<tk2dSprite>().SortingOrder = 1;
						gamePlay_ReelManager_3.wildsymbol_1_Effect.gameObject.SetActive(false);
						gamePlay_ReelManager_3.wildsymbol_1_Effect.StopPlayback();

						gamePlay_ReelManager_3.wildsymbol_1.GetComponent<GamePlay_BonusWildSymbol_3>().DestroyAnimation();
					}
					else if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 10)
					{
						gamePlay_ReelManager_3.wildsymbol_2_Effect.transform.localPosition = new Vector3(0, 0, 0);
						gamePlay_ReelManager_3.wildsymbol_2.GetComponent<tk2dSprite>().SortingOrder = 1;
						gamePlay_ReelManager_3.wildsymbol_2_Effect.gameObject.SetActive(false);
						gamePlay_ReelManager_3.wildsymbol_2_Effect.StopPlayback();

						gamePlay_ReelManager_3.wildsymbol_2.GetComponent<GamePlay_BonusWildSymbol_3>().DestroyAnimation();
					}
					else if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 15)
					{
						gamePlay_ReelManager_3.wildsymbol_3_Effect.transform.localPosition = new Vector3(0, 0, 0);
						gamePlay_ReelManager_3.wildsymbol_3.GetComponent<tk2dSprite>().SortingOrder = 1;
						gamePlay_ReelManager_3.wildsymbol_3_Effect.gameObject.SetActive(false);
						gamePlay_ReelManager_3.wildsymbol_3_Effect.StopPlayback();

						gamePlay_ReelManager_3.wildsymbol_3.GetComponent<GamePlay_BonusWildSymbol_3>().DestroyAnimation();
					}
				}
				else
				{
					gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;

					gamePlay_Symbol_3.symbol_win_effect.transform.localPosition = new Vector3(0, 0, 0);
					gamePlay_Symbol_3.symbol_win_effect.gameObject.SetActive(false);
					gamePlay_Symbol_3.symbol_win_effect.StopPlayback();

					gamePlay_Symbol_3.DestroyAnimation();
				}
			}
		}
		// Nulling these tells the win != null checks elsewhere that no win is on screen.
		win_line = null;
		win_line_gameObj = null;
		win = null;

		gamePlay_SlotManager_3.isWin = false;
		gamePlay_SlotManager_3.isChangedWild = false;

		if(gamePlay_SlotManager_3.isAutoSpin || gamePlay_SlotManager_3.SlotMode == GamePlayDatas.STATE_BONUS || gamePlay_SlotManager_3.SlotMode == GamePlayDatas.STATE_SCATTER || gamePlay_SlotManager_3.isBonus || gamePlay_SlotManager_3.isScatter)
		{
			gamePlay_SlotManager_3.SpinAllEnd();
		}
		else if(gamePlay_SlotManager_3.isStopingAutoSpin)
		{
			gamePlay_SlotManager_3.isStopingAutoSpin = false;
		}
	}

	/// <summary>
	/// Immediate stop, usable while the amount is still counting. It sets isStopEffect, stops the
	/// big-win sounds and makes the level-up handoff itself; that check runs even when win is null.
	/// When a win is shown, it also tears down the paylines, the symbol and changed-symbol
	/// highlights, the tier banners and the text layout.
	/// </summary>
	public void WinSymbolEffectStopDirect()
	{
		// Makes WinSymbolEffectPlay skip its own level-up handoff when its wait ends.
		isStopEffect = true;

		if(SoundList.isEffectSound) {
			AudioController.Stop (SoundList.Sound_Slot3_BigWin);
			AudioController.Stop (SoundList.Sound_Slot3_BigWinEnd);
		}

		Win_BG.SortingOrder = -1;

		if(gamePlay_SlotManager_3.SlotMode != GamePlayDatas.STATE_BONUS && gamePlay_SlotManager_3.SlotMode != GamePlayDatas.STATE_SCATTER && gamePlay_SlotManager_3.isLevelUp && !gamePlay_SlotManager_3.isJackPot)
		{
			gamePlay_SlotManager_3.isLevelUp = false;
			gamePlay_SlotManager_3._levelup = true;
			gamePlay_SlotManager_3.checkLevelUpPopup();
		}

		if(win != null)
		{
			gamePlay_SlotManager_3.isWin = false;
			// The changed-symbol highlight is reset only when the slot manager reports a changed
			// wild, since only changedSymbolEffectPlay sets gamePlay_ChangeWildSymbol.
			if(gamePlay_SlotManager_3.isChangedWild) {
				gamePlay_SlotManager_3.Symbol_Idx[gamePlay_SlotManager_3.ChangedSymbol_Idx].GetComponent<tk2dSprite>().SortingOrder = 0;

				gamePlay_ChangeWildSymbol.symbol_win_effect.transform.localPosition = new Vector3(0, 0, 0);
				gamePlay_ChangeWildSymbol.symbol_win_effect.gameObject.SetActive(false);
				gamePlay_ChangeWildSymbol.symbol_win_effect.StopPlayback();
			}
			gamePlay_SlotManager_3.isChangedWild = false;

			for(int i = 0; i < win.Length; ++i)
			{
				Destroy(win_line_gameObj[i]);

				for(int j = 0; j < win[i].ICONINFO.ICONs.Length; ++j)
				{
					gamePlay_ReelManager_3 = gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_3>();
					gamePlay_Symbol_3 = gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_3>();

					if(gamePlay_Symbol_3.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("32"))
					{
						if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 5)
						{
							gamePlay_ReelManager_3.wildsymbol_1_Effect.transform.localPosition = new Vector3(0, 0, 0);
							gamePlay_ReelManager_3.wildsymbol_1.GetComponent<tk2dSprite>().SortingOrder = 1;
							gamePlay_ReelManager_3.wildsymbol_1_Effect.gameObject.SetActive(false);
							gamePlay_ReelManager_3.wildsymbol_1_Effect.StopPlayback();

							gamePlay_ReelManager_3.wildsymbol_1.GetComponent<GamePlay_BonusWildSymbol_3>().DestroyAnimation();
						}
						else if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 10)
						{
							gamePlay_ReelManager_3.wildsymbol_2_Effect.transform.localPosition = new Vector3(0, 0, 0);
							gamePlay_ReelManager_3.wildsymbol_2.GetComponent<tk2dSprite>().SortingOrder = 1;
							gamePlay_ReelManager_3.wildsymbol_2_Effect.gameObject.SetActive(false);
							gamePlay_ReelManager_3.wildsymbol_2_Effect.StopPlayback();

							gamePlay_ReelManager_3.wildsymbol_2.GetComponent<GamePlay_BonusWildSymbol_3>().DestroyAnimation();
						}
						else if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 15)
						{
							gamePlay_ReelManager_3.wildsymbol_3_Effect.transform.localPosition = new Vector3(0, 0, 0);
							gamePlay_ReelManager_3.wildsymbol_3.GetComponent<tk2dSprite>().SortingOrder = 1;
							gamePlay_ReelManager_3.wildsymbol_3_Effect.gameObject.SetActive(false);
							gamePlay_ReelManager_3.wildsymbol_3_Effect.StopPlayback();

							gamePlay_ReelManager_3.wildsymbol_3.GetComponent<GamePlay_BonusWildSymbol_3>().DestroyAnimation();
						}
					}
					else
					{
						gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;

						gamePlay_Symbol_3.symbol_win_effect.transform.localPosition = new Vector3(0, 0, 0);
						gamePlay_Symbol_3.symbol_win_effect.gameObject.SetActive(false);
						gamePlay_Symbol_3.symbol_win_effect.StopPlayback();

						gamePlay_Symbol_3.DestroyAnimation();
					}
				}
			}
			win_line = null;
			win_line_gameObj = null;
			win = null;
			gamePlay_ReelManager_3 = null;
			gamePlay_Symbol_3 = null;

			current_value = 0;

			// Banners shrunk at a stage change stay active at zero scale, so several can be active
			// mid-tier and each one is checked.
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

			// Restores the text position and backdrop that NormalWinEffect changes.
			total_amount.transform.localPosition = new Vector3(0, -50, -2);
			WinBlack_BG.SetActive(true);
			BigWin_Set.SetActive(false);
		}
	}


	/// <summary>
	/// Waits one frame, then runs the full teardown, which continues the spin cycle through
	/// SpinAllEnd.
	/// </summary>
	IEnumerator AutoSpinWinEffect()
	{
		yield return null;
		WinSymbolEffectStop();
	}

	/// <summary>
	/// Loops over the win records while playAnim is true. For each record it shows the payline,
	/// plays every symbol's highlight and waits for one symbol's animation to complete. Then it
	/// hides the line and pauses the symbols before moving to the next record. It ends only when
	/// playAnim is false, checked before each pass and right after each line's wait, and the win
	/// arrays must stay filled while it runs.
	/// </summary>
	IEnumerator NormalSpinWinEffect()
	{
		if(gamePlay_SlotManager_3.isStopingAutoSpin)
		{
			gamePlay_SlotManager_3.isStopingAutoSpin = false;
		}
		yield return null;
		// Raised while lines cycle; the stop methods lower it to -1.
		Win_BG.SortingOrder = 1;
		while(playAnim)
		{
			for(int i = 0; i < win.Length; ++i)
			{
				for(int j = 0; j < win[i].ICONINFO.ICONs.Length; ++j)
				{
					// Set inside the icon loop, so a record with no icons never shows its line.
					win_line_gameObj[i].SetActive(true);

					gamePlay_ReelManager_3 = gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_3>();
					gamePlay_Symbol_3 = gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_3>();

					if(gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("32"))
					{
						if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 5)
						{
							gamePlay_ReelManager_3.wildsymbol_1_Effect.transform.localPosition = new Vector3(0, 0, 0);
							gamePlay_ReelManager_3.wildsymbol_1.GetComponent<tk2dSprite>().SortingOrder = 3;
							gamePlay_ReelManager_3.wildsymbol_1_Effect.gameObject.SetActive(true);
							gamePlay_ReelManager_3.wildsymbol_1_Effect.Play(0);

							// Only PlayAnimation runs here, because WinSymbolEffectPlay already
							// set up this animation and paused it.
							gamePlay_ReelManager_3.wildsymbol_1.GetComponent<GamePlay_BonusWildSymbol_3>().PlayAnimation();
							gamePlay_BonusWildSymbol_3 = gamePlay_ReelManager_3.wildsymbol_1.GetComponent<GamePlay_BonusWildSymbol_3>();
						}
						else if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 10)
						{
							gamePlay_ReelManager_3.wildsymbol_2_Effect.transform.localPosition = new Vector3(0, 0, 0);
							gamePlay_ReelManager_3.wildsymbol_2.GetComponent<tk2dSprite>().SortingOrder = 3;
							gamePlay_ReelManager_3.wildsymbol_2_Effect.gameObject.SetActive(true);
							gamePlay_ReelManager_3.wildsymbol_2_Effect.Play(0);

							gamePlay_ReelManager_3.wildsymbol_2.GetComponent<GamePlay_BonusWildSymbol_3>().PlayAnimation();
							gamePlay_BonusWildSymbol_3 = gamePlay_ReelManager_3.wildsymbol_2.GetComponent<GamePlay_BonusWildSymbol_3>();
						}
						else if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 15)
						{
							gamePlay_ReelManager_3.wildsymbol_3_Effect.transform.localPosition = new Vector3(0, 0, 0);
							gamePlay_ReelManager_3.wildsymbol_3.GetComponent<tk2dSprite>().SortingOrder = 3;
							gamePlay_ReelManager_3.wildsymbol_3_Effect.gameObject.SetActive(true);
							gamePlay_ReelManager_3.wildsymbol_3_Effect.Play(0);

							gamePlay_ReelManager_3.wildsymbol_3.GetComponent<GamePlay_BonusWildSymbol_3>().PlayAnimation();
							gamePlay_BonusWildSymbol_3 = gamePlay_ReelManager_3.wildsymbol_3.GetComponent<GamePlay_BonusWildSymbol_3>();
						}

						isEndSymbolMoveWild = true;
					}
					else
					{
						gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 2;

						gamePlay_Symbol_3.symbol_win_effect.transform.localPosition = new Vector3(0, 0, 0);
						gamePlay_Symbol_3.symbol_win_effect.gameObject.SetActive(true);
						gamePlay_Symbol_3.symbol_win_effect.Play(0);

						gamePlay_Symbol_3.PlayAnimation();
						isEndSymbolMoveWild = false;
					}
				}
				// Waits on the component of the last icon processed. StartCoroutine by name
				// returns a Coroutine, and yielding it waits until that coroutine ends.
				if(isEndSymbolMoveWild)
				{
					yield return gamePlay_BonusWildSymbol_3.StartCoroutine("CheckCompleteAnimation");
				}
				else
				{
					yield return gamePlay_Symbol_3.StartCoroutine("CheckCompleteAnimation");
				}

				// If playAnim was cleared during the wait, the highlight is left on and the stop
				// methods remove it.
				if(!playAnim)
				{
					break;
				}

				for(int j = 0; j < win[i].ICONINFO.ICONs.Length; ++j)
				{
					win_line_gameObj[i].SetActive(false);

					gamePlay_ReelManager_3 = gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_3>();
					gamePlay_Symbol_3 = gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_3>();

					if(gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("32"))
					{
						if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 5)
						{
							gamePlay_ReelManager_3.wildsymbol_1_Effect.transform.localPosition = new Vector3(0, 0, 0);
							gamePlay_ReelManager_3.wildsymbol_1.GetComponent<tk2dSprite>().SortingOrder = 1;
							gamePlay_ReelManager_3.wildsymbol_1_Effect.gameObject.SetActive(false);
							gamePlay_ReelManager_3.wildsymbol_1_Effect.StopPlayback();

							gamePlay_ReelManager_3.wildsymbol_1.GetComponent<GamePlay_BonusWildSymbol_3>().PauseAnimation();
						}
						else if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 10)
						{
							gamePlay_ReelManager_3.wildsymbol_2_Effect.transform.localPosition = new Vector3(0, 0, 0);
							gamePlay_ReelManager_3.wildsymbol_2.GetComponent<tk2dSprite>().SortingOrder = 1;
							gamePlay_ReelManager_3.wildsymbol_2_Effect.gameObject.SetActive(false);
							gamePlay_ReelManager_3.wildsymbol_2_Effect.StopPlayback();

							gamePlay_ReelManager_3.wildsymbol_2.GetComponent<GamePlay_BonusWildSymbol_3>().PauseAnimation();
						}
						else if(int.Parse(win[i].ICONINFO.ICONs[j].idx) < 15)
						{
							gamePlay_ReelManager_3.wildsymbol_3_Effect.transform.localPosition = new Vector3(0, 0, 0);
							gamePlay_ReelManager_3.wildsymbol_3.GetComponent<tk2dSprite>().SortingOrder = 1;
							gamePlay_ReelManager_3.wildsymbol_3_Effect.gameObject.SetActive(false);
							gamePlay_ReelManager_3.wildsymbol_3_Effect.StopPlayback();

							gamePlay_ReelManager_3.wildsymbol_3.GetComponent<GamePlay_BonusWildSymbol_3>().PauseAnimation();
						}
					}
					else
					{
						gamePlay_SlotManager_3.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;

						gamePlay_Symbol_3.symbol_win_effect.transform.localPosition = new Vector3(0, 0, 0);
						gamePlay_Symbol_3.symbol_win_effect.gameObject.SetActive(false);
						gamePlay_Symbol_3.symbol_win_effect.StopPlayback();

						gamePlay_Symbol_3.PauseAnimation();
					}
				}
			}
		}
	}

	/// <summary>
	/// Plays the reel effect on reel obj once at least two scatter or two bonus symbols have been
	/// counted, and does nothing with fewer. The shared reelEffect_Anim is moved under obj, 6 units
	/// left of its x, at y 0 and z -2, so only one reel shows it at a time.
	/// </summary>
	public void ReelEffect(Transform obj)
	{
		if(gamePlay_SlotManager_3.scatter_reelsymbol_Count >= 2 || gamePlay_SlotManager_3.bonus_reelsymbol_Count >= 2)
		{
			if(SoundList.isEffectSound) {
				AudioController.Play(SoundList.Sound_Slot3_SpinPoint);
			}

			// Deactivated while it is moved and reactivated before Play, so it starts again on the
			// new reel.
			gamePlay_SlotManager_3.reelEffect_Anim.gameObject.SetActive(false);
			gamePlay_SlotManager_3.reelEffect_Anim.transform.parent = obj;
			gamePlay_SlotManager_3.reelEffect_Anim.transform.position = new Vector3(obj.position.x - 6, 0, -2);
			gamePlay_SlotManager_3.reelEffect_Anim.gameObject.SetActive(true);
			gamePlay_SlotManager_3.reelEffect_Anim.Play(0);
		}
	}
}
