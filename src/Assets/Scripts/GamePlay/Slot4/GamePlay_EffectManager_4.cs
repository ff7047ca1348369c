/*
 * Plays the win presentation for one slot spin: a counting total with tiered banners, particles
 * and sounds picked by the ratio of win to bet, then highlighting of the winning pay lines and
 * symbols. WinSymbolEffectPlay is the entry point; it starts WinPriceEffect, which launches one of
 * six effect coroutines, and meanwhile loads pay-line objects and animates the winning symbols. It
 * polls isplayingText until the count-up clears it, restores the symbols, then hands off either to
 * AutoSpinWinEffect, which tears everything down a frame later, or to NormalSpinWinEffect, which
 * cycles lines while playAnim stays true. The count-up stages of one effect share current_value,
 * which the effect coroutines and StopWinTextEffect reset to 0 when done.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class GamePlay_EffectManager_4 : MonoBehaviour {
	/// <summary>
	/// Win entries copied from GamePlayDatas.xml_WinInfo.WINs for the current spin; win_line and
	/// win_line_gameObj are parallel arrays on the same index, holding each entry's parsed line_id
	/// and the pay-line object loaded for it. The stop methods set all three to null, and
	/// WinSymbolEffectPlay checks win for null to see whether a direct stop already ran.
	/// </summary>
	public WIN[] win;
	public int[] win_line;
	/// <summary>
	/// Pay-line instances are destroyed, not just hidden, by WinSymbolEffectStop and
	/// WinSymbolEffectStopDirect.
	/// </summary>
	public GameObject[] win_line_gameObj;

	/// <summary>
	/// Source of win and bet, the Symbol_Idx lookup, the slot mode and the spin flags; every method
	/// here reads it.
	/// </summary>
	public GamePlay_SlotManager_4 gamePlay_SlotManager_4;
	/// <summary>
	/// Scratch references reassigned for each winning icon inside the loops; they carry nothing
	/// between methods, and WinSymbolEffectStopDirect nulls both.
	/// </summary>
	private GamePlay_ReelManager_4 gamePlay_ReelManager_4;
	private GamePlay_Symbol_4 gamePlay_Symbol_4;

	/// <summary>
	/// Shown at the end of each effect and by StopWinTextEffect when the slot manager's
	/// isUserLevelUp is set.
	/// </summary>
	public Popup_UserLevelUp popup_UserLevelUp;

	/// <summary>
	/// Container for the big-win display; each effect activates it and hides it again after the
	/// count-up and hold.
	/// </summary>
	public GameObject BigWin_Set;
	/// <summary>
	/// Tier banners, one per winEffect_Mode from 1 to 5; a higher tier runs through the lower ones
	/// first, shrinking one as the next grows, and each has a matching particle object switched on
	/// and off with it.
	/// </summary>
	public GameObject Bigwin;
	public GameObject Superwin;
	public GameObject Megawin;
	public GameObject Ultrawin;
	public GameObject Crazywin;
	public GameObject Bigwin_Particle;
	public GameObject Superwin_Particle;
	public GameObject Megawin_Particle;
	public GameObject Ultrawin_Particle;
	public GameObject Crazywin_Particle;
	/// <summary>
	/// Counting total; its scale is zeroed before each effect so the EaseOutBack tween pops it in
	/// from nothing.
	/// </summary>
	public tk2dTextMesh total_amount;
	/// <summary>
	/// NormalWinEffect hides this backdrop for the plain win and shows it again at its end;
	/// WinSymbolEffectStopDirect also shows it.
	/// </summary>
	public GameObject WinBlack_BG;
	/// <summary>
	/// Sorting order is raised to 3 while NormalSpinWinEffect cycles lines and set to -1 by the
	/// stop methods.
	/// </summary>
	public tk2dSlicedSprite Win_BG;

	/// <summary>
	/// Keeps NormalSpinWinEffect cycling through the lines; this class only reads it.
	/// </summary>
	public bool playAnim;
	/// <summary>
	/// True from WinPriceEffect until the chosen effect finishes its hold or StopWinTextEffect
	/// runs; CheckTextEffectIsPlaying waits on it.
	/// </summary>
	public bool isplayingText;
	/// <summary>
	/// Set by WinSymbolEffectStopDirect so that WinSymbolEffectPlay skips its own level-up check
	/// after the wait, since the direct stop already made it.
	/// </summary>
	public bool isStopEffect;
	/// <summary>
	/// Running total shown by StartGetEffect. Stages of one effect add to it in turn, so each stage
	/// passes only the slice it must add, not the whole win.
	/// </summary>
	private double current_value;
	/// <summary>
	/// Win and bet of the current spin as doubles, captured in WinPriceEffect; amount also caps the
	/// final text in StartGetEffect.
	/// </summary>
	private double amount;
	private double betGold;

	/// <summary>
	/// 0 is the plain win and 1 to 5 the tiers Bigwin to Crazywin; StopWinTextEffect uses it to
	/// know which banner to hide.
	/// </summary>
	public int winEffect_Mode;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Reads win and bet from the slot manager and picks the effect by winPrice / betPrice, which
	/// is long division and truncates. For bet 100 and win 2050 the ratio is 20, not above 20, so
	/// mode 1 runs; a win of 2100 gives 21 and mode 2. betPrice must be nonzero or the division
	/// throws. The method returns as soon as the coroutine is started.
	/// </summary>
	public void WinPriceEffect() {
		// Zero scale so the text tween inside the effect grows it from nothing.
		total_amount.transform.localScale = new Vector3(0f, 0f, 0f);
		isplayingText = true;
		long winPrice = 0;
		long betPrice = 0;
		winPrice = gamePlay_SlotManager_4.winPrice;
		betPrice = gamePlay_SlotManager_4.betPrice;
		betGold = betPrice;
		amount = winPrice;
		// Each branch zeroes the scale of every banner its sequence will tween up, so each one
		// grows from zero when it appears.
		if(winPrice / betPrice > 80)	{
			winEffect_Mode = 5;
			Bigwin.transform.localScale = new Vector3(0f, 0f, 0f);
			Superwin.transform.localScale = new Vector3(0f, 0f, 0f);
			Megawin.transform.localScale = new Vector3(0f, 0f, 0f);
			Ultrawin.transform.localScale = new Vector3(0f, 0f, 0f);
			Crazywin.transform.localScale = new Vector3(0f, 0f, 0f);
			StartCoroutine(CrazyWinEffect());
		}
		else if(winPrice / betPrice > 60)	{
			winEffect_Mode = 4;
			Bigwin.transform.localScale = new Vector3(0f, 0f, 0f);
			Superwin.transform.localScale = new Vector3(0f, 0f, 0f);
			Megawin.transform.localScale = new Vector3(0f, 0f, 0f);
			Ultrawin.transform.localScale = new Vector3(0f, 0f, 0f);
			StartCoroutine(UltraWinEffect());
		}
		else if(winPrice / betPrice > 40)	{
			winEffect_Mode = 3;
			Bigwin.transform.localScale = new Vector3(0f, 0f, 0f);
			Superwin.transform.localScale = new Vector3(0f, 0f, 0f);
			Megawin.transform.localScale = new Vector3(0f, 0f, 0f);
			StartCoroutine(MegaWinEffect());
		}
		else if(winPrice / betPrice > 20)	{
			winEffect_Mode = 2;
			Bigwin.transform.localScale = new Vector3(0f, 0f, 0f);
			Superwin.transform.localScale = new Vector3(0f, 0f, 0f);
			StartCoroutine(SuperWinEffect());
		}
		else if(winPrice / betPrice > 10)	{
			winEffect_Mode = 1;
			Bigwin.transform.localScale = new Vector3(0f, 0f, 0f);
			StartCoroutine(BigWinEffect());
		}
		else	{
			winEffect_Mode = 0;
			StartCoroutine(NormalWinEffect());
		}
	}
	/// <summary>
	/// Mode 0: counts the whole win in one 2.5 s stage with no banner, holds two seconds, hides the
	/// text and shows the level-up popup if the slot manager flags one.
	/// </summary>
	public IEnumerator NormalWinEffect() {
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Slot4_Win);
		}
		amount = gamePlay_SlotManager_4.winPrice;
		BigWin_Set.SetActive(true);
		WinBlack_BG.SetActive(false);
		// Centred for the plain win and put back at y -50 at the end; WinSymbolEffectStopDirect
		// restores the same y -50 position.
		total_amount.transform.localPosition = new Vector3(0f, 0f, -2f);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_Count);
		}
		// Waiting on the nested coroutine keeps the count sound playing until the count is done.
		yield return StartCoroutine(StartGetEffect(2.5f, 0.01f, amount));
		if(SoundList.isEffectSound) {
			AudioController.Stop(SoundList.Sound_Common_Count);
		}
		yield return new WaitForSeconds(2f);
		total_amount.transform.localScale = new Vector3(0f, 0f, 0f);
		isplayingText = false;
		total_amount.transform.localPosition = new Vector3(0f, -50f, -2f);
		WinBlack_BG.SetActive(true);
		BigWin_Set.SetActive(false);
		// Reset so the next effect counts from zero.
		current_value = 0;
		if(gamePlay_SlotManager_4.isUserLevelUp) {
			popup_UserLevelUp.UserLevelUp_Appear();
		}
	}
	/// <summary>
	/// Mode 1: pauses the background music, shows the Bigwin banner and counts the whole win over 5
	/// s, then plays the end sound and resumes the music after a two-second hold.
	/// </summary>
	public IEnumerator BigWinEffect() {
		if(SoundList.isMusicSound) {
			AudioController.Stop(SoundList.Sound_Slot4_BGM);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Slot4_BigWin);
		}
		amount = gamePlay_SlotManager_4.winPrice;
		BigWin_Set.SetActive(true);
		Bigwin.SetActive(true);
		WinAnimationIncreaseTween(Bigwin.transform);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_Count);
		}
		WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
		Bigwin_Particle.SetActive(true);
		yield return StartCoroutine(StartGetEffect(5f, 0.01f, amount));
		if(SoundList.isEffectSound) {
			AudioController.Stop(SoundList.Sound_Slot4_BigWin);
			AudioController.Play(SoundList.Sound_Slot4_BigWinEnd);
		}
		if(SoundList.isEffectSound) {
			AudioController.Stop(SoundList.Sound_Common_Count);
		}
		yield return new WaitForSeconds(2f);
		if(SoundList.isMusicSound) {
			AudioController.Play(SoundList.Sound_Slot4_BGM);
		}
		total_amount.transform.localScale = new Vector3(0f, 0f, 0f);
		isplayingText = false;
		Bigwin.SetActive(false);
		Bigwin_Particle.SetActive(false);
		BigWin_Set.SetActive(false);
		current_value = 0;
		if(gamePlay_SlotManager_4.isUserLevelUp) {
			popup_UserLevelUp.UserLevelUp_Appear();
		}
	}
	/// <summary>
	/// Mode 2: the first stage counts up to 20 times the bet under Bigwin, the second swaps to
	/// Superwin and counts the rest. For bet 100 and win 2500 the stages add 2000 then 500, and
	/// current_value ends at 2500.
	/// </summary>
	public IEnumerator SuperWinEffect() {
		if(SoundList.isMusicSound) {
			AudioController.Stop(SoundList.Sound_Slot4_BGM);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Slot4_BigWin);
		}
		amount = gamePlay_SlotManager_4.winPrice;
		BigWin_Set.SetActive(true);
		Bigwin.SetActive(true);
		WinAnimationIncreaseTween(Bigwin.transform);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_Count);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		}
		WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
		Bigwin_Particle.SetActive(true);
		// betGold * 20 is the lower tier's boundary; since the ratio here is at least 21, amount
		// minus this boundary stays positive.
		yield return StartCoroutine(StartGetEffect(3f, 0.01f, (betGold * 20)));
		Superwin.SetActive(true);
		WinAnimationDecreaseTween(Bigwin.transform);
		WinAnimationIncreaseTween(Superwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.9f);
		Bigwin_Particle.SetActive(false);
		Superwin_Particle.SetActive(true);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(5f, 0.01f, (amount - (betGold * 20))));
		if(SoundList.isEffectSound) {
			AudioController.Stop(SoundList.Sound_Slot4_BigWin);
			AudioController.Play(SoundList.Sound_Slot4_BigWinEnd);
		}
		if(SoundList.isEffectSound) {
			AudioController.Stop(SoundList.Sound_Common_Count);
		}
		yield return new WaitForSeconds(2f);
		if(SoundList.isMusicSound) {
			AudioController.Play(SoundList.Sound_Slot4_BGM);
		}
		total_amount.transform.localScale = new Vector3(0f, 0f, 0f);
		isplayingText = false;
		Superwin.SetActive(false);
		Superwin_Particle.SetActive(false);
		BigWin_Set.SetActive(false);
		current_value = 0;
		if(gamePlay_SlotManager_4.isUserLevelUp) {
			popup_UserLevelUp.UserLevelUp_Appear();
		}
	}
	/// <summary>
	/// Mode 3: three stages adding 20x bet, another 20x bet, then amount minus 40x bet, switching
	/// Bigwin to Superwin to Megawin between them while the text scale grows from 0.8 to 1. For bet
	/// 100 and win 4500 the stages add 2000, 2000 and 500.
	/// </summary>
	public IEnumerator MegaWinEffect() {
		if(SoundList.isMusicSound) {
			AudioController.Stop(SoundList.Sound_Slot4_BGM);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Slot4_BigWin);
		}
		amount = gamePlay_SlotManager_4.winPrice;
		BigWin_Set.SetActive(true);
		Bigwin.SetActive(true);
		WinAnimationIncreaseTween(Bigwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
		Bigwin_Particle.SetActive(true);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_Count);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(2.5f, 0.01f, (betGold * 20f)));
		Superwin.SetActive(true);
		WinAnimationDecreaseTween(Bigwin.transform);
		WinAnimationIncreaseTween(Superwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.9f);
		Bigwin_Particle.SetActive(false);
		Superwin_Particle.SetActive(true);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(3f, 0.01f, ((betGold * 40) - (betGold * 20))));
		Megawin.SetActive(true);
		WinAnimationDecreaseTween(Superwin.transform);
		WinAnimationIncreaseTween(Megawin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 1f);
		Superwin_Particle.SetActive(false);
		Megawin_Particle.SetActive(true);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(5f, 0.01f, (amount - (betGold * 40))));
		if(SoundList.isEffectSound) {
			AudioController.Stop(SoundList.Sound_Slot4_BigWin);
			AudioController.Play(SoundList.Sound_Slot4_BigWinEnd);
		}
		if(SoundList.isEffectSound) {
			AudioController.Stop(SoundList.Sound_Common_Count);
		}
		yield return new WaitForSeconds(2f);
		if(SoundList.isMusicSound) {
			AudioController.Play(SoundList.Sound_Slot4_BGM);
		}
		total_amount.transform.localScale = new Vector3(0f, 0f, 0f);
		isplayingText = false;
		Megawin.SetActive(false);
		Megawin_Particle.SetActive(false);
		BigWin_Set.SetActive(false);
		current_value = 0;
		if(gamePlay_SlotManager_4.isUserLevelUp) {
			popup_UserLevelUp.UserLevelUp_Appear();
		}
	}
	/// <summary>
	/// Mode 4: the same ladder with a fourth stage under Ultrawin; the earlier stages are shorter
	/// (2, 2.5 and 3 s) and the last counts amount minus 60x bet over 4.5 s.
	/// </summary>
	public IEnumerator UltraWinEffect() {
		if(SoundList.isMusicSound) {
			AudioController.Stop(SoundList.Sound_Slot4_BGM);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Slot4_BigWin);
		}
		amount = gamePlay_SlotManager_4.winPrice;
		BigWin_Set.SetActive(true);
		Bigwin.SetActive(true);
		WinAnimationIncreaseTween(Bigwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
		Bigwin_Particle.SetActive(true);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_Count);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(2f, 0.01f, (betGold * 20f)));
		Superwin.SetActive(true);
		WinAnimationDecreaseTween(Bigwin.transform);
		WinAnimationIncreaseTween(Superwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.9f);
		Bigwin_Particle.SetActive(false);
		Superwin_Particle.SetActive(true);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(2.5f, 0.01f, ((betGold * 40) - (betGold * 20))));
		Megawin.SetActive(true);
		WinAnimationDecreaseTween(Superwin.transform);
		WinAnimationIncreaseTween(Megawin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 1f);
		Superwin_Particle.SetActive(false);
		Megawin_Particle.SetActive(true);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(3f, 0.01f, ((betGold * 60) - (betGold * 40))));
		Ultrawin.SetActive(true);
		WinAnimationDecreaseTween(Megawin.transform);
		WinAnimationIncreaseTween(Ultrawin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 1.1f);
		Megawin_Particle.SetActive(false);
		Ultrawin_Particle.SetActive(true);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(4.5f, 0.01f, (amount - (betGold * 60))));
		if(SoundList.isEffectSound) {
			AudioController.Stop(SoundList.Sound_Slot4_BigWin);
			AudioController.Play(SoundList.Sound_Slot4_BigWinEnd);
		}
		if(SoundList.isEffectSound) {
			AudioController.Stop(SoundList.Sound_Common_Count);
		}
		yield return new WaitForSeconds(2f);
		if(SoundList.isMusicSound) {
			AudioController.Play(SoundList.Sound_Slot4_BGM);
		}
		total_amount.transform.localScale = new Vector3(0f, 0f, 0f);
		isplayingText = false;
		Ultrawin.SetActive(false);
		Megawin_Particle.SetActive(false);
		Ultrawin_Particle.SetActive(false);
		BigWin_Set.SetActive(false);
		current_value = 0;
		if(gamePlay_SlotManager_4.isUserLevelUp) {
			popup_UserLevelUp.UserLevelUp_Appear();
		}
	}
	/// <summary>
	/// Mode 5: all five banners in turn, each boundary 20 times the bet above the last, with short
	/// stages of 1 to 2 s; the last stage adds amount minus 80x bet. For bet 100 and win 9000 the
	/// stages add 2000, 2000, 2000, 2000 and 1000.
	/// </summary>
	public IEnumerator CrazyWinEffect() {
		if(SoundList.isMusicSound) {
			AudioController.Stop(SoundList.Sound_Slot4_BGM);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Slot4_BigWin);
		}
		amount = gamePlay_SlotManager_4.winPrice;
		BigWin_Set.SetActive(true);
		Bigwin.SetActive(true);
		WinAnimationIncreaseTween(Bigwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
		Bigwin_Particle.SetActive(true);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_Count);
		}
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(1f, 0.01f, (betGold * 20f)));
		Superwin.SetActive(true);
		WinAnimationDecreaseTween(Bigwin.transform);
		WinAnimationIncreaseTween(Superwin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 0.9f);
		Bigwin_Particle.SetActive(false);
		Superwin_Particle.SetActive(true);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(1.25f, 0.01f, ((betGold * 40) - (betGold * 20))));
		Megawin.SetActive(true);
		WinAnimationDecreaseTween(Superwin.transform);
		WinAnimationIncreaseTween(Megawin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 1f);
		Superwin_Particle.SetActive(false);
		Megawin_Particle.SetActive(true);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(1.5f, 0.01f, ((betGold * 60) - (betGold * 40))));
		Ultrawin.SetActive(true);
		WinAnimationDecreaseTween(Megawin.transform);
		WinAnimationIncreaseTween(Ultrawin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 1.1f);
		Megawin_Particle.SetActive(false);
		Ultrawin_Particle.SetActive(true);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(1.7f, 0.01f, ((betGold * 80) - (betGold * 60))));
		Crazywin.SetActive(true);
		WinAnimationDecreaseTween(Ultrawin.transform);
		WinAnimationIncreaseTween(Crazywin.transform);
		WinTextAnimationIncreaseTween(total_amount.transform, 1.2f);
		Ultrawin_Particle.SetActive(false);
		Crazywin_Particle.SetActive(true);
		if(SoundList.isEffectSound) {
			AudioController.Play(SoundList.Sound_Common_BigwinChange);
		}
		yield return StartCoroutine(StartGetEffect(2f, 0.01f, (amount - (betGold * 80))));
		if(SoundList.isEffectSound) {
			AudioController.Stop(SoundList.Sound_Slot4_BigWin);
			AudioController.Play(SoundList.Sound_Slot4_BigWinEnd);
		}
		if(SoundList.isEffectSound) {
			AudioController.Stop(SoundList.Sound_Common_Count);
		}
		yield return new WaitForSeconds(2f);
		if(SoundList.isMusicSound) {
			AudioController.Play(SoundList.Sound_Slot4_BGM);
		}
		total_amount.transform.localScale = new Vector3(0f, 0f, 0f);
		isplayingText = false;
		Crazywin.SetActive(false);
		Crazywin_Particle.SetActive(false);
		BigWin_Set.SetActive(false);
		current_value = 0;
		if(gamePlay_SlotManager_4.isUserLevelUp) {
			popup_UserLevelUp.UserLevelUp_Appear();
		}
	}
	
	/// <summary>
	/// Ends the text effect early: hides the banner and particles that the current mode shows in
	/// its last stage, hides the total and the set, clears isplayingText so a waiting
	/// WinSymbolEffectPlay can go on, and shows the level-up popup if flagged.
	/// </summary>
	public void StopWinTextEffect() {
		// Mode 0 has no banner, so only the shared reset below applies.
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
		total_amount.transform.localScale = new Vector3(0f, 0f, 0f);
		isplayingText = false;
		BigWin_Set.SetActive(false);
		current_value = 0;
		if(gamePlay_SlotManager_4.isUserLevelUp) {
			popup_UserLevelUp.UserLevelUp_Appear();
		}
	}

	/// <summary>
	/// Adds _range to current_value in steps and shows it with thousands separators. count is _time
	/// / _plus_time; for 2.5 and 0.01 it is about 250, so the loop makes 125 passes, each adding
	/// _range / 125. Each WaitForSeconds resumes no sooner than the next frame, so the real length
	/// also depends on the frame rate. If _range is zero nothing is added, but the passes still
	/// wait.
	/// </summary>
	private IEnumerator StartGetEffect(float _time, float _plus_time, double _range) {
		float time = _time;
		float plus_time = _plus_time;
		double increase = 0;
		float count = time / plus_time;
		increase = _range / count;
		// i steps by 2 while each pass adds two increments, halving the number of waits without
		// changing the sum.
		for(long i = 0; i < count; i+=2) {
			current_value += increase * 2;
			total_amount.text = string.Format("{0}", System.Math.Round(current_value, 0).ToString("#,##0"));
			yield return new WaitForSeconds(0.01f);
		}
		// Float steps can land slightly past the total, so the final text is clamped to amount;
		// values shown mid-count are not clamped.
		total_amount.text = string.Format("{0}", System.Math.Round(System.Math.Min(current_value, amount), 0).ToString("#,##0"));
	}

	/// <summary>
	/// Tweens a banner to full size over 0.5 s from whatever scale it has, which WinPriceEffect set
	/// to zero.
	/// </summary>
	private void WinAnimationIncreaseTween(Transform WinKind) {
		HOTween.To(WinKind, 0.5f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInOutQuad));
	}
	/// <summary>
	/// Shrinks the outgoing banner to zero scale over 0.5 s while the next one grows; it does not
	/// deactivate it.
	/// </summary>
	private void WinAnimationDecreaseTween(Transform WinKind) {
		HOTween.To(WinKind, 0.5f, new TweenParms().Prop("localScale", new Vector3(0f, 0f, 0f)).Ease(EaseType.EaseInOutQuad));
	}
	/// <summary>
	/// Scales the total text to the given size with an overshooting EaseOutBack; the tiers pass
	/// larger scales in turn, from 0.8 up to 1.2.
	/// </summary>
	private void WinTextAnimationIncreaseTween(Transform WinKind, float scale) {
		HOTween.To(WinKind, 0.5f, new TweenParms().Prop("localScale", new Vector3(scale, scale, scale)).Ease(EaseType.EaseOutBack));
	}
	
	/// <summary>
	/// Polls isplayingText every 0.1 s so WinSymbolEffectPlay can wait until the count-up or
	/// StopWinTextEffect clears it.
	/// </summary>
	private IEnumerator CheckTextEffectIsPlaying() {
		while(isplayingText) 
		{
			yield return new WaitForSeconds(0.1f);
		}
	}
	/// <summary>
	/// Entry point for a spin's win: starts the price effect, highlights every winning line and
	/// symbol, waits for the text to finish, then hands off. Symbols are found by the idx strings
	/// in the win data through Symbol_Idx, and a symbol's reel manager is taken from its parent.
	/// </summary>
	public IEnumerator WinSymbolEffectPlay(object[] datas){
		WinPriceEffect();
		
		// The three arrays are rebuilt from GamePlayDatas.xml_WinInfo on each call and share its
		// index.
		win = new WIN[GamePlayDatas.xml_WinInfo.WINs.Length];
		win_line = new int[GamePlayDatas.xml_WinInfo.WINs.Length];
		win_line_gameObj = new GameObject[GamePlayDatas.xml_WinInfo.WINs.Length];
		
		for(int i = 0; i < GamePlayDatas.xml_WinInfo.WINs.Length; i++){  //win 라인만큼 라인게임오브젝트 생성
			win[i] = GamePlayDatas.xml_WinInfo.WINs[i];
			win_line[i] = int.Parse(GamePlayDatas.xml_WinInfo.WINs[i].line_id);
			// Pay-line prefab loaded from Resources by line id, so line_id "3" loads PayLine/3;
			// int.Parse throws on a non-numeric id.
			win_line_gameObj[i] = Instantiate(Resources.Load("PayLine/"+win_line[i].ToString(),typeof(GameObject))) as GameObject;
			win_line_gameObj[i].transform.position = new Vector3 (win_line_gameObj[i].transform.position.x,win_line_gameObj[i].transform.position.y,-1f);//Z축위치만 바꿔줌
			// Sorting order 10 puts the line above the symbols, which are raised to 4 below; after
			// the wait it drops back to 4.
			win_line_gameObj[i].GetComponent<SpriteRenderer>().sortingOrder = 10;
		}
		for(int i = 0; i < win.Length; i++) {
			for(int j = 0; j < win[i].ICONINFO.ICONs.Length; j++) {
				// When a symbol's current sprite is named "48" the symbol itself is not animated;
				// its reel's LongWild is raised and animated instead, so several such icons on one
				// reel call the same LongWild again.
				gamePlay_Symbol_4 = gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_4>();
				gamePlay_ReelManager_4 = gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_4>();
				if(gamePlay_Symbol_4.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("48")) {
					gamePlay_ReelManager_4.LongWild.GetComponent<tk2dSprite>().SortingOrder = 4;
					gamePlay_ReelManager_4.LongWild.GetComponent<GamePlay_Symbol_4>().SetAnimation();
					gamePlay_ReelManager_4.LongWild.GetComponent<GamePlay_Symbol_4>().PlayAnimation();
				}
				else {
					gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 4;
					gamePlay_Symbol_4.symbol_win_effect.transform.localPosition = new Vector3(0f, 0f, 0f);
					gamePlay_Symbol_4.symbol_win_effect.gameObject.SetActive(true);
					gamePlay_Symbol_4.symbol_win_effect.Play(0);
					gamePlay_Symbol_4.SetAnimation();
					gamePlay_Symbol_4.PlayAnimation();
				}
			}
		}

		// Blocks until isplayingText goes false, so the symbol highlights stay on while the total
		// counts up.
		yield return StartCoroutine("CheckTextEffectIsPlaying");
		
		// Level-up handling is delayed until after the win text; it is skipped in bonus or scatter
		// mode, on a jackpot, or when WinSymbolEffectStopDirect already handled it.
		if(!isStopEffect && gamePlay_SlotManager_4.SlotMode != GamePlayDatas.STATE_BONUS && gamePlay_SlotManager_4.SlotMode != GamePlayDatas.STATE_SCATTER && gamePlay_SlotManager_4.isLevelUp && !gamePlay_SlotManager_4.isJackPot){	
			gamePlay_SlotManager_4.isLevelUp = false;
			gamePlay_SlotManager_4._levelup = true;
			gamePlay_SlotManager_4.checkLevelUpPopup();
		}
		
		// WinSymbolEffectStopDirect can run during the wait above and set win to null after
		// destroying everything, leaving nothing to reset or cycle.
		if(win != null){
			for(int i = 0; i < win.Length; i++) {
				// Undo the z of -1 and sorting order 10 set at creation; the objects are kept so
				// NormalSpinWinEffect can show them one line at a time.
				win_line_gameObj[i].transform.position = new Vector3 (win_line_gameObj[i].transform.position.x,win_line_gameObj[i].transform.position.y,0f);//원상복귀
				win_line_gameObj[i].SetActive(false);
				win_line_gameObj[i].GetComponent<SpriteRenderer>().sortingOrder = 4;
				for(int j = 0; j < win[i].ICONINFO.ICONs.Length; j++) {
					gamePlay_Symbol_4 = gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_4>();
					gamePlay_ReelManager_4 = gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_4>();
					if(gamePlay_Symbol_4.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("48")) {
						gamePlay_ReelManager_4.LongWild.GetComponent<tk2dSprite>().SortingOrder = 2;
						gamePlay_ReelManager_4.LongWild.GetComponent<GamePlay_Symbol_4>().PauseAnimation();
						gamePlay_Symbol_4 = gamePlay_ReelManager_4.LongWild.GetComponent<GamePlay_Symbol_4>();
					}
					else {
						gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
						gamePlay_Symbol_4.symbol_win_effect.transform.localPosition = new Vector3(0f, 0f, 0f);
						gamePlay_Symbol_4.symbol_win_effect.gameObject.SetActive(false);
						gamePlay_Symbol_4.symbol_win_effect.StopPlayback();
						gamePlay_Symbol_4.PauseAnimation();
					}
				}
			}
			// Auto spin, bonus and scatter go straight to teardown so play moves on; a manual spin
			// keeps cycling lines instead.
			if(gamePlay_SlotManager_4.isAutoSpin || gamePlay_SlotManager_4.SlotMode == GamePlayDatas.STATE_BONUS || gamePlay_SlotManager_4.SlotMode == GamePlayDatas.STATE_SCATTER || gamePlay_SlotManager_4.isBonus || gamePlay_SlotManager_4.isScatter){
				StartCoroutine("AutoSpinWinEffect");
			}
			else {
				StartCoroutine("NormalSpinWinEffect");
			}
		}
		yield return null;
	}

	/// <summary>
	/// Tears down the win display: destroys each pay-line object, resets symbol and LongWild
	/// sorting orders, stops and hides symbol win effects, and clears the three arrays. win must
	/// not be null. In auto spin, bonus or scatter mode it then calls SpinAllEnd; otherwise it only
	/// clears isStopingAutoSpin.
	/// </summary>
	public void WinSymbolEffectStop() {
		Win_BG.SortingOrder = -1;
		for(int i = 0; i < win.Length; i++) {
			Destroy(win_line_gameObj[i]);
			for(int j = 0; j < win[i].ICONINFO.ICONs.Length; j++) {
				gamePlay_ReelManager_4 = gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_4>();
				gamePlay_Symbol_4 = gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_4>();
				if(gamePlay_Symbol_4.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("48")) {
					gamePlay_ReelManager_4.LongWild.GetComponent<tk2dSprite>().SortingOrder = 2;
					gamePlay_ReelManager_4.LongWild.GetComponent<GamePlay_Symbol_4>().DestroyAnimation();
				}
				else {
					gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
					gamePlay_Symbol_4.symbol_win_effect.transform.localPosition = new Vector3(0f, 0f, 0f);
					gamePlay_Symbol_4.symbol_win_effect.gameObject.SetActive(false);
					gamePlay_Symbol_4.symbol_win_effect.StopPlayback();
					gamePlay_Symbol_4.DestroyAnimation();
				}
			}
		}
		win_line = null;
		win_line_gameObj = null;
		win = null;
		gamePlay_SlotManager_4.isWin = false;
		if(gamePlay_SlotManager_4.isAutoSpin || gamePlay_SlotManager_4.SlotMode == GamePlayDatas.STATE_BONUS || gamePlay_SlotManager_4.SlotMode == GamePlayDatas.STATE_SCATTER) {
			gamePlay_SlotManager_4.SpinAllEnd();
		} else if(gamePlay_SlotManager_4.isStopingAutoSpin) {
			gamePlay_SlotManager_4.isStopingAutoSpin = false;
		}
	}
	/// <summary>
	/// Immediate stop: stops the big-win sounds, makes the level-up check that WinSymbolEffectPlay
	/// would otherwise make after its wait, and, if a win set exists, does the same teardown as
	/// WinSymbolEffectStop plus hiding any active banner and restoring the text position and
	/// backdrop. Unlike WinSymbolEffectStop it does not call SpinAllEnd.
	/// </summary>
	public void WinSymbolEffectStopDirect() {
		isStopEffect = true;
		if(SoundList.isEffectSound) {
			AudioController.Stop(SoundList.Sound_Slot4_BigWin);
			AudioController.Stop(SoundList.Sound_Slot4_BigWinEnd);
		}
		Win_BG.SortingOrder = -1;
		if(gamePlay_SlotManager_4.SlotMode != GamePlayDatas.STATE_BONUS && gamePlay_SlotManager_4.SlotMode != GamePlayDatas.STATE_SCATTER && gamePlay_SlotManager_4.isLevelUp && !gamePlay_SlotManager_4.isJackPot){	
			gamePlay_SlotManager_4.isLevelUp = false;
			gamePlay_SlotManager_4._levelup = true;
			gamePlay_SlotManager_4.checkLevelUpPopup();
		}
		if(win != null) {
			gamePlay_SlotManager_4.isWin = false;
			for(int i = 0; i < win.Length; i++) {
				Destroy(win_line_gameObj[i]);
				for(int j = 0; j < win[i].ICONINFO.ICONs.Length; j++) {
					gamePlay_ReelManager_4 = gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_4>();
					gamePlay_Symbol_4 = gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_4>();
					if(gamePlay_Symbol_4.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("48")) {
						gamePlay_ReelManager_4.LongWild.GetComponent<tk2dSprite>().SortingOrder = 2;
						gamePlay_ReelManager_4.LongWild.GetComponent<GamePlay_Symbol_4>().DestroyAnimation();
					}
					else {
						gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
						gamePlay_Symbol_4.symbol_win_effect.transform.localPosition = new Vector3(0f, 0f, 0f);
						gamePlay_Symbol_4.symbol_win_effect.gameObject.SetActive(false);
						gamePlay_Symbol_4.symbol_win_effect.StopPlayback();
						gamePlay_Symbol_4.DestroyAnimation();
					}
				}
			}
			win_line = null;
			win_line_gameObj = null;
			win = null;
			gamePlay_ReelManager_4 = null;
			gamePlay_Symbol_4 = null;
			// Banners are checked by activeSelf because the stop can come at any stage, when any
			// tier of a sequence may be the one showing.
			if(Bigwin.activeSelf) {
				Bigwin.SetActive(false);
				Bigwin_Particle.SetActive(false);
			}
			if(Superwin.activeSelf) {
				Superwin.SetActive(false);
				Superwin_Particle.SetActive(false);
			}
			if(Megawin.activeSelf) {
				Megawin.SetActive(false);
				Megawin_Particle.SetActive(false);
			}
			if(Ultrawin.activeSelf) {
				Ultrawin.SetActive(false);
				Ultrawin_Particle.SetActive(false);
			}
			if(Crazywin.activeSelf) {
				Crazywin.SetActive(false);
				Crazywin_Particle.SetActive(false);
			}
			total_amount.transform.localPosition = new Vector3(0f, -50f, -2f);
			WinBlack_BG.SetActive(true);
			BigWin_Set.SetActive(false);
			current_value = 0;
		}
	}

	/// <summary>
	/// Defers the teardown by one frame after WinSymbolEffectPlay starts this coroutine.
	/// </summary>
	private IEnumerator AutoSpinWinEffect() {
		yield return null;
		WinSymbolEffectStop();
	}
	/// <summary>
	/// Cycles the winning lines while playAnim is true: for each line it shows the line object,
	/// raises and animates its symbols, or their reel's LongWild for sprite "48", waits for the
	/// last animated symbol to finish, then hides and pauses them before the next line.
	/// </summary>
	private IEnumerator NormalSpinWinEffect() {
		if(gamePlay_SlotManager_4.isStopingAutoSpin) {
			gamePlay_SlotManager_4.isStopingAutoSpin = false;
		}
		yield return null;
		// Raised while lines are cycled; the stop methods set it back to -1.
		Win_BG.SortingOrder = 3;
		while(playAnim) {
			for(int i = 0; i < win.Length; i++) {
				for(int j = 0; j < win[i].ICONINFO.ICONs.Length; j++) {
					win_line_gameObj[i].SetActive(true);
					gamePlay_ReelManager_4 = gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_4>();
					gamePlay_Symbol_4 = gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_4>();
					if(gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("48")) {
						gamePlay_ReelManager_4.LongWild.GetComponent<tk2dSprite>().SortingOrder = 4;
						gamePlay_ReelManager_4.LongWild.GetComponent<GamePlay_Symbol_4>().PlayAnimation();
						// Switching the reference to the LongWild makes the wait below follow the
						// LongWild's animation when that icon is the last one in the line.
						gamePlay_Symbol_4 = gamePlay_ReelManager_4.LongWild.GetComponent<GamePlay_Symbol_4>();
					}
					else {
						gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 4;
						gamePlay_Symbol_4.symbol_win_effect.transform.localPosition = new Vector3(0f, 0f, 0f);
						gamePlay_Symbol_4.symbol_win_effect.gameObject.SetActive(true);
						gamePlay_Symbol_4.symbol_win_effect.Play(0);
						gamePlay_Symbol_4.PlayAnimation();
					}
				}
				// Only the last icon of the line is waited on; CheckCompleteAnimation runs on that
				// symbol's own component.
				yield return gamePlay_Symbol_4.StartCoroutine("CheckCompleteAnimation");
				// Stop was requested during the wait: exit without hiding this line's icons.
				if(!playAnim) {
					break;
				}
				for(int j = 0; j < win[i].ICONINFO.ICONs.Length; j++) {
					win_line_gameObj[i].SetActive(false);
					gamePlay_ReelManager_4 = gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_4>();
					gamePlay_Symbol_4 = gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_4>();
					if(gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("48")) {
						gamePlay_ReelManager_4.LongWild.GetComponent<tk2dSprite>().SortingOrder = 2;
						gamePlay_ReelManager_4.LongWild.GetComponent<GamePlay_Symbol_4>().PauseAnimation();
					}
					else {
						gamePlay_SlotManager_4.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
						gamePlay_Symbol_4.symbol_win_effect.transform.localPosition = new Vector3(0f, 0f, 0f);
						gamePlay_Symbol_4.symbol_win_effect.gameObject.SetActive(false);
						gamePlay_Symbol_4.symbol_win_effect.StopPlayback();
						gamePlay_Symbol_4.PauseAnimation();
					}
				}
			}
		}
	}

	/// <summary>
	/// Called with a reel transform; once scatter_reelsymbol_Count or bonus_reelsymbol_Count
	/// reaches 2, it moves the reel effect animation onto that reel, 6 units left of its x at y 0
	/// and z -2, and plays it with a sound. The object is turned off while it is reparented and
	/// moved, then turned on again before Play(0).
	/// </summary>
	public void ReelEffect(Transform obj) {
		if(gamePlay_SlotManager_4.scatter_reelsymbol_Count >= 2 || gamePlay_SlotManager_4.bonus_reelsymbol_Count >= 2) {
			if(SoundList.isEffectSound) {
				AudioController.Play(SoundList.Sound_Slot4_SpinPoint);
			}
			gamePlay_SlotManager_4.reelEffect_Anim.gameObject.SetActive(false);
			gamePlay_SlotManager_4.reelEffect_Anim.transform.parent = obj;
			gamePlay_SlotManager_4.reelEffect_Anim.transform.position = new Vector3(obj.position.x - 6f, 0f, -2f);
			gamePlay_SlotManager_4.reelEffect_Anim.gameObject.SetActive(true);
			gamePlay_SlotManager_4.reelEffect_Anim.Play(0);
		}
	}
}
