/*
 * Plays the win presentation for this slot machine: a counting total with a tiered banner, payline
 * overlays, and animations on the winning symbols. WinSymbolEffectPlay is the entry point. It
 * calls WinPriceEffect, which picks a tier from the win-to-bet ratio and starts one tier
 * coroutine. Each tier coroutine counts the displayed total upward through one or more
 * StartGetEffect stages, which share current_value and amount. At the same time
 * WinSymbolEffectPlay builds the win, win_line and win_line_gameObj arrays from
 * GamePlayDatas.xml_WinInfo and waits for isplayingText to clear. It then either tears everything
 * down at once (automatic, bonus, scatter or stun-wild play) or cycles line by line in
 * NormalSpinWinEffect while playAnim holds. WinSymbolEffectStop and WinSymbolEffectStopDirect are
 * the two teardown paths, and both null the shared arrays.
 */
using System;
using System.Collections;
using Holoville.HOTween;
using PathologicalGames;
using UnityEngine;

public class GamePlay_EffectManager_2 : MonoBehaviour
{
    /// <summary>
    /// Copies of the WIN entries from the current result, filled by WinSymbolEffectPlay and set to
    /// null by the stop methods. Any loop over win assumes win_line_gameObj has the same length.
    /// </summary>
    public WIN[] win;
    /// <summary>
    /// Payline ids parsed from each WIN's line_id. Index i matches win[i] and win_line_gameObj[i].
    /// </summary>
    public int[] win_line;
    /// <summary>
    /// Payline instances loaded from Resources "PayLine/&lt;id&gt;", one per entry in win. They are
    /// destroyed, not pooled, by WinSymbolEffectStop and WinSymbolEffectStopDirect.
    /// </summary>
    public GameObject[] win_line_gameObj;
    [HideInInspector]
    public GamePlay_SlotManager_2 gamePlay_SlotManager_2;
    private GamePlay_ReelManager_2 gamePlay_ReelManager_2;
    private GamePlay_Symbol_2 gamePlay_Symbol_2;
    private GamePlay_LongWildSymbol_2 gamePlay_LongWildSymbol_2;
    public Popup_UserLevelUp popup_UserLevelUp;
    /// <summary>
    /// Records whether the last icon handled in a loop showed sprite "18" (handled through the
    /// reel's longsymbol). NormalSpinWinEffect uses it to choose which component's
    /// CheckCompleteAnimation to wait on.
    /// </summary>
    private bool isEndSymbolLongWild;
    /// <summary>
    /// Tier banner objects and their particle objects. WinPriceEffect zeroes a banner's scale
    /// before use so its tween grows it from nothing. Higher tiers show each lower banner in turn,
    /// shrinking the old one as the next grows.
    /// </summary>
    public GameObject BigWin_Set,
                      Bigwin,
                      Superwin,
                      Megawin,
                      Ultrawin,
                      Crazywin,
                      Bigwin_Particle,
                      Superwin_Particle,
                      Megawin_Particle,
                      Ultrawin_Particle,
                      Crazywin_Particle;
    public tk2dTextMesh total_amount;
    public GameObject WinBlack_BG;

    public tk2dSlicedSprite Win_BG;
    /// <summary>
    /// Loop condition for NormalSpinWinEffect. While it is true, winning lines keep cycling; it is
    /// checked again after each line finishes.
    /// </summary>
    public bool playAnim;
    [HideInInspector]
    public bool isplayingText;
    [HideInInspector]
    public bool isStopEffect;
    /// <summary>
    /// Running value shown in total_amount. StartGetEffect stages add to it one after another, so
    /// multi-stage tiers build up a single total. Each tier coroutine resets it to 0 at its end.
    /// </summary>
    private double current_value;
    /// <summary>
    /// Target win total, taken from winPrice. The last StartGetEffect stage of a tier counts the
    /// remainder up to it, and the final text is clamped to it.
    /// </summary>
    private double amount;
    private double betGold;
    [HideInInspector]
    public int winEffect_Mode;

	void Start ()
    {
      
	}
	
	void Update ()
    {
      
	}

    /// <summary>
    /// 승리 금액 이팩트
    /// </summary>
    public void WinPriceEffect()
    {
        // The text starts at zero scale so the tier coroutine's EaseOutBack tween pops it in.
        total_amount.transform.localScale = new Vector3(0, 0, 0);
        isplayingText = true;

        long win_price = 0;
        long bat_price = 0;

        win_price = gamePlay_SlotManager_2.winPrice;
        bat_price = gamePlay_SlotManager_2.betPrice;
        betGold = bat_price;
        amount = win_price;
        
        // The ratio uses long integer division, so it truncates, and betPrice must be nonzero or
        // the division throws. Example with a bet of 10: a win of 810 gives 81, which is above 80,
        // so the crazy tier runs. A win of exactly 800 gives 80, which fails the first test and
        // falls to the ultra tier. Each branch zeroes only the banners that its coroutine will
        // grow.
        if (win_price / bat_price > 80)
        {
            winEffect_Mode = 5;
            Bigwin.transform.localScale = new Vector3(0, 0, 0);
            Superwin.transform.localScale = new Vector3(0, 0, 0);
            Megawin.transform.localScale = new Vector3(0, 0, 0);
            Ultrawin.transform.localScale = new Vector3(0, 0, 0);
            Crazywin.transform.localScale = new Vector3(0, 0, 0);
            StartCoroutine(CrazyWinEffect());
   
        }
        else if (win_price / bat_price > 60)
        {
            winEffect_Mode = 4;
            Bigwin.transform.localScale = new Vector3(0, 0, 0);
            Superwin.transform.localScale = new Vector3(0, 0, 0);
            Megawin.transform.localScale = new Vector3(0, 0, 0);
            Ultrawin.transform.localScale = new Vector3(0, 0, 0);
               
            StartCoroutine(UltraWinEffect());
        }
        else if (win_price / bat_price > 40)
        {
            winEffect_Mode = 3;
            Bigwin.transform.localScale = new Vector3(0, 0, 0);
            Superwin.transform.localScale = new Vector3(0, 0, 0);
            Megawin.transform.localScale = new Vector3(0, 0, 0);
            StartCoroutine(MegaWinEffect());
        }
        else if (win_price / bat_price > 20)
        {
            winEffect_Mode = 2;
            Bigwin.transform.localScale = new Vector3(0, 0, 0);
            Superwin.transform.localScale = new Vector3(0, 0, 0);
            StartCoroutine(SuperWinEffect());
        }
        else if (win_price / bat_price > 10)
        {
            winEffect_Mode = 1;
            Bigwin.transform.localScale = new Vector3(0, 0, 0);
            StartCoroutine(BigWinEffect());
        }
        else
        {
            // Ratios of 10 or below, including a ratio of 0, get the plain count with no banner.
            winEffect_Mode = 0;
            StartCoroutine(NormalWinEffect());
        }
    }

    /// <summary>
    /// Counts the win up over about 2.5 seconds with no banner and without stopping the background
    /// music. It holds the result for 2 seconds, then restores the text position and black
    /// background and may open the level-up popup.
    /// </summary>
    public IEnumerator NormalWinEffect()
    {
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Slot2_Win);
        }
        amount = gamePlay_SlotManager_2.winPrice;
        BigWin_Set.SetActive(true);
        // The black background is hidden only during this plain count. It is turned back on at the
        // end, and also by WinSymbolEffectStopDirect.
        WinBlack_BG.SetActive(false);
        // The text is centered at y 0 for the count and moved back to y -50 afterwards, which is
        // the same place WinSymbolEffectStopDirect puts it.
        total_amount.transform.localPosition = new Vector3(0f, 0f, -2f);
        WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_Count);
        }
        // The count sound plays only while StartGetEffect advances the number and is stopped right
        // after.
        yield return StartCoroutine(StartGetEffect(2.5f, 0.01f, amount));
        if (SoundList.isEffectSound == true)
        {
            AudioController.Stop(SoundList.Sound_Common_Count);
        }
        yield return new WaitForSeconds(2.0f);
        total_amount.transform.localScale = new Vector3(0, 0, 0);
        isplayingText = false;
        total_amount.transform.localPosition = new Vector3(0f, -50f, -2f);
        WinBlack_BG.SetActive(true);
        BigWin_Set.SetActive(false);
        current_value = 0;

        if (gamePlay_SlotManager_2.isUserLevelUp)
        {
            popup_UserLevelUp.UserLevelUp_Appear();
        }
    }

    /// <summary>
    /// One-stage tier. It stops the background music, grows the Bigwin banner and counts the whole
    /// amount over 5 seconds. After a 2 second hold it restarts the music, hides the banner and its
    /// particles, and may show the level-up popup.
    /// </summary>
    public IEnumerator BigWinEffect()
    {
        if (SoundList.isMusicSound == true)
        {
            AudioController.Stop(SoundList.Sound_Slot2_BGM);
        }
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Slot2_BigWin);
        }
        amount = gamePlay_SlotManager_2.winPrice;
        BigWin_Set.SetActive(true);
        Bigwin.SetActive(true);
        WinAnimationIncreaseTween(Bigwin.transform);
        WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
        Bigwin_Particle.SetActive(true);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_Count);
        }
        yield return StartCoroutine(StartGetEffect(5f, 0.01f, amount));
        if (SoundList.isEffectSound == true)
        {
            AudioController.Stop(SoundList.Sound_Slot2_BigWin);
            AudioController.Play(SoundList.Sound_Slot2_BigWinEnd);
        }
        if (SoundList.isEffectSound == true)
        {
            AudioController.Stop(SoundList.Sound_Common_Count);
        }
        yield return new WaitForSeconds(2.0f);
        if (SoundList.isMusicSound == true)
        {
            AudioController.Play(SoundList.Sound_Slot2_BGM);
        }
        total_amount.transform.localScale = new Vector3(0, 0, 0);
        isplayingText = false;
        Bigwin.SetActive(false);
        Bigwin_Particle.SetActive(false);
        BigWin_Set.SetActive(false);
        current_value = 0;


        if (gamePlay_SlotManager_2.isUserLevelUp)
        {
            popup_UserLevelUp.UserLevelUp_Appear();
        }
    }

    /// <summary>
    /// Two-stage tier. The first stage counts to 20 times the bet, which is the lower edge of this
    /// tier, under the Bigwin banner. The banner then swaps to Superwin and the rest is counted.
    /// Example: a bet of 100 and a win of 2500 count 2000 over 3 seconds, then 500 over 5 seconds,
    /// and current_value finishes at 2500.
    /// </summary>
    public IEnumerator SuperWinEffect()
    {
        if (SoundList.isMusicSound == true)
        {
            AudioController.Stop(SoundList.Sound_Slot2_BGM);
        }
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Slot2_BigWin);
        }
        amount = gamePlay_SlotManager_2.winPrice;
        BigWin_Set.SetActive(true);
        Bigwin.SetActive(true);
        WinAnimationIncreaseTween(Bigwin.transform);
        WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
        Bigwin_Particle.SetActive(true);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_Count);
        }
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_BigwinChange);
        }
        // Stage targets are amounts added to current_value, not absolute values, because
        // StartGetEffect adds on top of what is already shown.
        yield return StartCoroutine(StartGetEffect(3, 0.01f, betGold * 20));

        Superwin.SetActive(true);
        // Bigwin is shrunk to zero scale by its tween but stays active. Only the final banner is
        // deactivated at the end of this coroutine; WinSymbolEffectStopDirect checks every
        // banner's activeSelf.
        WinAnimationDecreaseTween(Bigwin.transform);
        WinAnimationIncreaseTween(Superwin.transform);
        // The text grows a little at each tier step: 0.8, 0.9, 1.0, 1.1 and 1.2 for Big through
        // Crazy.
        WinTextAnimationIncreaseTween(total_amount.transform, 0.9f);
        Bigwin_Particle.SetActive(false);
        Superwin_Particle.SetActive(true);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_BigwinChange);
        }
        yield return StartCoroutine(StartGetEffect(5, 0.01f, amount - (betGold * 20)));
        if (SoundList.isEffectSound == true)
        {
            AudioController.Stop(SoundList.Sound_Slot2_BigWin);
            AudioController.Play(SoundList.Sound_Slot2_BigWinEnd);
        }
        if (SoundList.isEffectSound == true)
        {
            AudioController.Stop(SoundList.Sound_Common_Count);
        }
        yield return new WaitForSeconds(2.0f);
        if (SoundList.isMusicSound == true)
        {
            AudioController.Play(SoundList.Sound_Slot2_BGM);
        }
        total_amount.transform.localScale = new Vector3(0, 0, 0);
        isplayingText = false;
        Superwin.SetActive(false);
        Superwin_Particle.SetActive(false);
        BigWin_Set.SetActive(false);
        current_value = 0;


        if (gamePlay_SlotManager_2.isUserLevelUp)
        {
            popup_UserLevelUp.UserLevelUp_Appear();
        }
    }

    /// <summary>
    /// Three-stage tier. It counts to 20 times the bet under Bigwin, adds another 20 times the bet
    /// under Superwin, then counts the remainder above 40 times the bet under Megawin. Example: a
    /// bet of 10 and a win of 450 count 200, then 200, then 50.
    /// </summary>
    public IEnumerator MegaWinEffect()
    {
        if (SoundList.isMusicSound == true)
        {
            AudioController.Stop(SoundList.Sound_Slot2_BGM);
        }
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Slot2_BigWin);
        }
        amount = gamePlay_SlotManager_2.winPrice;
        BigWin_Set.SetActive(true);
        Bigwin.SetActive(true);
        WinAnimationIncreaseTween(Bigwin.transform);
        WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
        Bigwin_Particle.SetActive(true);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_Count);
        }
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_BigwinChange);
        }
        yield return StartCoroutine(StartGetEffect(2.5f, 0.01f, betGold * 20));

        Superwin.SetActive(true);
        WinAnimationDecreaseTween(Bigwin.transform);
        WinAnimationIncreaseTween(Superwin.transform);
        WinTextAnimationIncreaseTween(total_amount.transform, 0.9f);
        Bigwin_Particle.SetActive(false);
        Superwin_Particle.SetActive(true);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_BigwinChange);
        }

        // This adds 20 times the bet and so brings the displayed total to 40 times the bet, the
        // Megawin threshold.
        yield return StartCoroutine(StartGetEffect(3, 0.01f, (betGold * 40) - (betGold * 20)));

        Megawin.SetActive(true);
        WinAnimationDecreaseTween(Superwin.transform);
        WinAnimationIncreaseTween(Megawin.transform);
        WinTextAnimationIncreaseTween(total_amount.transform, 1.0f);
        Superwin_Particle.SetActive(false);
        Megawin_Particle.SetActive(true);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_BigwinChange);
        }

        yield return StartCoroutine(StartGetEffect(5, 0.01f, amount - (betGold * 40)));

        if (SoundList.isEffectSound == true)
        {
            AudioController.Stop(SoundList.Sound_Slot2_BigWin);
            AudioController.Play(SoundList.Sound_Slot2_BigWinEnd);
        }
        if (SoundList.isEffectSound == true)
        {
            AudioController.Stop(SoundList.Sound_Common_Count);
        }
        yield return new WaitForSeconds(2.0f);
        if (SoundList.isMusicSound == true)
        {
            AudioController.Play(SoundList.Sound_Slot2_BGM);
        }
        total_amount.transform.localScale = new Vector3(0, 0, 0);
        isplayingText = false;
        Megawin.SetActive(false);
        Megawin_Particle.SetActive(false);
        BigWin_Set.SetActive(false);
        current_value = 0;


        if (gamePlay_SlotManager_2.isUserLevelUp)
        {
            popup_UserLevelUp.UserLevelUp_Appear();
        }
    }


     /// <summary>
     /// Four-stage tier. It steps through Big, Super, Mega and Ultra at 20, 40 and 60 times the
     /// bet, with shorter early stages than MegaWinEffect, then counts the remainder above 60 times
     /// the bet over 4.5 seconds.
     /// </summary>
     public IEnumerator UltraWinEffect()
     {
        if (SoundList.isMusicSound == true)
        {
            AudioController.Stop(SoundList.Sound_Slot2_BGM);
        }
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Slot2_BigWin);
        }
        amount = gamePlay_SlotManager_2.winPrice;
        BigWin_Set.SetActive(true);
        Bigwin.SetActive(true);
        WinAnimationIncreaseTween(Bigwin.transform);
        WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
        Bigwin_Particle.SetActive(true);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_Count);
        }
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_BigwinChange);
        }
        yield return StartCoroutine(StartGetEffect(2.0f, 0.01f, betGold * 20));

        Superwin.SetActive(true);
        WinAnimationDecreaseTween(Bigwin.transform);
        WinAnimationIncreaseTween(Superwin.transform);
        WinTextAnimationIncreaseTween(total_amount.transform, 0.9f);
        Bigwin_Particle.SetActive(false);
        Superwin_Particle.SetActive(true);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_BigwinChange);
        }

        yield return StartCoroutine(StartGetEffect(2.5f, 0.01f, (betGold * 40) - (betGold * 20)));

        Megawin.SetActive(true);
        WinAnimationDecreaseTween(Superwin.transform);
        WinAnimationIncreaseTween(Megawin.transform);
        WinTextAnimationIncreaseTween(total_amount.transform, 1.0f);
        Superwin_Particle.SetActive(false);
        Megawin_Particle.SetActive(true);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_BigwinChange);
        }
        yield return StartCoroutine(StartGetEffect(3, 0.01f, (betGold * 60) - (betGold * 40)));

        Ultrawin.SetActive(true);
        WinAnimationDecreaseTween(Megawin.transform);
        WinAnimationIncreaseTween(Ultrawin.transform);
        WinTextAnimationIncreaseTween(total_amount.transform, 1.1f);
        Megawin_Particle.SetActive(false);
        Ultrawin_Particle.SetActive(true);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_BigwinChange);
        }

        yield return StartCoroutine(StartGetEffect(4.5f, 0.01f, amount - (betGold * 60)));
        if (SoundList.isEffectSound == true)
        {
            AudioController.Stop(SoundList.Sound_Slot2_BigWin);
            AudioController.Play(SoundList.Sound_Slot2_BigWinEnd);
        }
        if (SoundList.isEffectSound == true)
        {
            AudioController.Stop(SoundList.Sound_Common_Count);
        }
        yield return new WaitForSeconds(2.0f);
        if (SoundList.isMusicSound == true)
        {
            AudioController.Play(SoundList.Sound_Slot2_BGM);
        }
        total_amount.transform.localScale = new Vector3(0, 0, 0);
        isplayingText = false;
        Ultrawin.SetActive(false);
        Ultrawin_Particle.SetActive(false);
        BigWin_Set.SetActive(false);
        current_value = 0;


        if (gamePlay_SlotManager_2.isUserLevelUp)
        {
            popup_UserLevelUp.UserLevelUp_Appear();
        }
    }

    /// <summary>
    /// Five-stage tier with the shortest stage times, 1 to 2 seconds each, stepping banners at 20,
    /// 40, 60 and 80 times the bet. Unlike the other tiers it does not reread winPrice; it relies
    /// on the amount set by WinPriceEffect just before it starts.
    /// </summary>
    public IEnumerator CrazyWinEffect()
    {
        if (SoundList.isMusicSound == true)
        {
            AudioController.Stop(SoundList.Sound_Slot2_BGM);
        }
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Slot2_BigWin);
        }
        BigWin_Set.SetActive(true);
        Bigwin.SetActive(true);
        WinAnimationIncreaseTween(Bigwin.transform);
        WinTextAnimationIncreaseTween(total_amount.transform, 0.8f);
        Bigwin_Particle.SetActive(true);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_Count);
        }
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_BigwinChange);
        }
        yield return StartCoroutine(StartGetEffect(1.0f, 0.01f, betGold * 20));

        Superwin.SetActive(true);
        WinAnimationDecreaseTween(Bigwin.transform);
        WinAnimationIncreaseTween(Superwin.transform);
        WinTextAnimationIncreaseTween(total_amount.transform, 0.9f);
        Bigwin_Particle.SetActive(false);
        Superwin_Particle.SetActive(true);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_BigwinChange);
        }

        yield return StartCoroutine(StartGetEffect(1.25f, 0.01f, (betGold * 40) - (betGold * 20)));

        Megawin.SetActive(true);
        WinAnimationDecreaseTween(Superwin.transform);
        WinAnimationIncreaseTween(Megawin.transform);
        WinTextAnimationIncreaseTween(total_amount.transform, 1.0f);
        Superwin_Particle.SetActive(false);
        Megawin_Particle.SetActive(true);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_BigwinChange);
        }

        yield return StartCoroutine(StartGetEffect(1.5f, 0.01f, (betGold * 60) - (betGold * 40)));

        Ultrawin.SetActive(true);
        WinAnimationDecreaseTween(Megawin.transform);
        WinAnimationIncreaseTween(Ultrawin.transform);
        WinTextAnimationIncreaseTween(total_amount.transform, 1.1f);
        Megawin_Particle.SetActive(false);
        Ultrawin_Particle.SetActive(true);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_BigwinChange);
        }

        yield return StartCoroutine(StartGetEffect(1.7f, 0.01f, (betGold * 80) - (betGold * 60)));

        Crazywin.SetActive(true);
        WinAnimationDecreaseTween(Ultrawin.transform);
        WinAnimationIncreaseTween(Crazywin.transform);
        WinTextAnimationIncreaseTween(total_amount.transform, 1.2f);
        Ultrawin_Particle.SetActive(false);
        Crazywin_Particle.SetActive(true);
        if (SoundList.isEffectSound == true)
        {
            AudioController.Play(SoundList.Sound_Common_BigwinChange);
        }

        // The final stage counts whatever lies above 80 times the bet. Example: a bet of 10 and a
        // win of 1000 leave 200 to count here.
        yield return StartCoroutine(StartGetEffect(2f, 0.01f, amount - (betGold * 80)));
        if (SoundList.isEffectSound == true)
        {
            AudioController.Stop(SoundList.Sound_Slot2_BigWin);
            AudioController.Play(SoundList.Sound_Slot2_BigWinEnd);
        }
        if (SoundList.isEffectSound == true)
        {
            AudioController.Stop(SoundList.Sound_Common_Count);
        }
        yield return new WaitForSeconds(2.0f);
        if (SoundList.isMusicSound == true)
        {
            AudioController.Play(SoundList.Sound_Slot2_BGM);
        }
        total_amount.transform.localScale = new Vector3(0, 0, 0);
        isplayingText = false;
        Crazywin.SetActive(false);
        Crazywin_Particle.SetActive(false);
        BigWin_Set.SetActive(false);
        current_value = 0;


        if (gamePlay_SlotManager_2.isUserLevelUp)
        {
            popup_UserLevelUp.UserLevelUp_Appear();
        }
    }

    /// <summary>
    /// Cuts the counter short. It hides the banner and particles of the current tier, zeroes the
    /// text scale, clears isplayingText so anything waiting in CheckTextEffectIsPlaying continues,
    /// resets current_value, and may show the level-up popup. Lower banners from earlier stages
    /// stay active at zero scale.
    /// </summary>
    public void StopWinTextEffect()
    {
        // Mode 0 uses no banner, so there is nothing tier-specific to hide.
        if (winEffect_Mode == 0)
        {
            
        }
        else if (winEffect_Mode == 1)
        {
            Bigwin.SetActive(false);
            Bigwin_Particle.SetActive(false);
        }
        else if (winEffect_Mode == 2)
        {
            Superwin.SetActive(false);
            Superwin_Particle.SetActive(false);
        }
        else if (winEffect_Mode == 3)
        {
            Megawin.SetActive(false);
            Megawin_Particle.SetActive(false);
        }
        else if (winEffect_Mode ==4)
        {
            Ultrawin.SetActive(false);
            Ultrawin_Particle.SetActive(false);
        }
        else if (winEffect_Mode == 5)
        {
            Crazywin.SetActive(false);
            Crazywin_Particle.SetActive(false);
        }

        total_amount.transform.localScale = new Vector3(0, 0, 0);
        isplayingText = false;
            BigWin_Set.SetActive(false);
            current_value = 0;

          
            if (gamePlay_SlotManager_2.isUserLevelUp)
            {
                popup_UserLevelUp.UserLevelUp_Appear();
            }
     
    }

    /// <summary>
    /// Adds _range to current_value in equal steps and writes the rounded value, with thousands
    /// separators, into total_amount. count is _time divided by _plus_time, for example 2.5 / 0.01
    /// = about 250. Each step adds twice the per-step increment and i advances by 2, so there are
    /// about 125 steps. Each step waits 0.01 seconds, but it cannot resume sooner than the next
    /// frame, so the real duration depends on frame rate.
    /// </summary>
    private IEnumerator StartGetEffect(float _time, float _plus_time, double _range)
    {
        float time = _time;
        float plus_time = _plus_time;
        double increase = 0;
        float count = time / plus_time;
        // A zero or negative _range gives a zero or negative increment, so the number stays still
        // or falls during the stage. That happens when amount is below the tier threshold used by
        // the caller.
        increase = _range / count;
        for (long i = 0; i < count; i+=2)
        {
            current_value += increase*2;
            // The format "#,##0" groups thousands with no decimals. For example, 12345.6 rounds to
            // 12346 and shows as "12,346".
            total_amount.text = string.Format("{0}", Math.Round(current_value, 0).ToString("#,##0"));
            yield return new WaitForSeconds(0.01f);
        }
        // Floating-point steps can overshoot slightly, so the final text is clamped to amount.
        // current_value itself keeps the unclamped sum for the next stage.
        total_amount.text = string.Format("{0}", Math.Round(Math.Min(current_value, amount), 0).ToString("#,##0"));
    }

    /// <summary>
    /// HOTween tweens localScale to 1 over 0.5 seconds with an ease-in-out curve; this grows a
    /// banner.
    /// </summary>
    private void WinAnimationIncreaseTween(Transform WinKind)
    {
        HOTween.To(WinKind, 0.5f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseInOutQuad));
    }
    /// <summary>
    /// Same 0.5 second tween but to zero scale, shrinking the previous banner while the next one
    /// grows.
    /// </summary>
    private void WinAnimationDecreaseTween(Transform WinKind)
    {
        HOTween.To(WinKind, 0.5f, new TweenParms().Prop("localScale", new Vector3(0, 0, 0)).Ease(EaseType.EaseInOutQuad));
    }
    /// <summary>
    /// Tweens the total text to the given uniform scale. EaseOutBack overshoots slightly before
    /// settling, which gives the pop effect.
    /// </summary>
    private void WinTextAnimationIncreaseTween(Transform WinKind, float scale)
    {
        HOTween.To(WinKind, 0.5f, new TweenParms().Prop("localScale", new Vector3(scale, scale, scale)).Ease(EaseType.EaseOutBack));
    }
    /// <summary>
    /// Polls every 0.1 seconds until isplayingText is false. It is used as a wait so that the text
    /// count finishes before symbols are reset.
    /// </summary>
    private IEnumerator CheckTextEffectIsPlaying()
    {
        while (isplayingText)
        {
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// Entry point for showing a win. It starts the tier count, instantiates one payline per WIN
    /// and starts each winning icon's animation, then waits for the count to finish. It runs the
    /// level-up check, resets lines and symbols to their idle layering, and hands off to either
    /// immediate teardown or the looping per-line display.
    /// </summary>
    public IEnumerator WinSymbolEffectPlay(object[] datas)
    {
        // The tier coroutine starts here and runs alongside the symbol setup below.
        WinPriceEffect();
        win = new WIN[GamePlayDatas.xml_WinInfo.WINs.Length];
        win_line = new int[GamePlayDatas.xml_WinInfo.WINs.Length];
        win_line_gameObj = new GameObject[GamePlayDatas.xml_WinInfo.WINs.Length];


        for (int i = 0; i < GamePlayDatas.xml_WinInfo.WINs.Length; i++)
        {
            win[i] = GamePlayDatas.xml_WinInfo.WINs[i];
            // line_id must parse as an integer, or int.Parse throws before any payline is created
            // for that entry.
            win_line[i] = int.Parse(GamePlayDatas.xml_WinInfo.WINs[i].line_id);
            win_line_gameObj[i] = (GameObject)Instantiate(Resources.Load("PayLine/" + win_line[i].ToString(), typeof(GameObject)));
            // z -1 and sortingOrder 10 draw the payline above the symbols while all wins are shown
            // at once. The reset loop later returns it to z 0, order 4, hidden.
            win_line_gameObj[i].transform.position = new Vector3(win_line_gameObj[i].transform.position.x, win_line_gameObj[i].transform.position.y, -1f);
            win_line_gameObj[i].GetComponent<SpriteRenderer>().sortingOrder = 10;
        }
                
        for (int i = 0; i < win.Length; i++)
        {
            
            for(int j = 0; j<win[i].ICONINFO.ICONs.Length; j++)
            {
                // Icon idx values index Symbol_Idx directly, so each must parse as an integer
                // within that array's range.
                gamePlay_Symbol_2 = gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_2>();
                gamePlay_ReelManager_2 = gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_2>();
                // Sprite "18" is handled through the reel's longsymbol object rather than the
                // single symbol. That object gets order 3, so it draws above regular winning
                // symbols at order 2.
                if (gamePlay_Symbol_2.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("18"))
                {
                    gamePlay_ReelManager_2.longsymbol.GetComponent<tk2dSprite>().SortingOrder = 3;
                    gamePlay_ReelManager_2.longsymbol.GetComponent<GamePlay_LongWildSymbol_2>().SetAnimation();
                    gamePlay_ReelManager_2.longsymbol.GetComponent<GamePlay_LongWildSymbol_2>().PlayAnimation();
                    gamePlay_LongWildSymbol_2 = gamePlay_ReelManager_2.longsymbol.GetComponent<GamePlay_LongWildSymbol_2>();
                    isEndSymbolLongWild = true;
                }
                else
                {
                    gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 2;
                    gamePlay_Symbol_2.symbol_win_effect.transform.localPosition = new Vector3(0f, 0f, 0f);
                    gamePlay_Symbol_2.symbol_win_effect.gameObject.SetActive(true);
                    gamePlay_Symbol_2.symbol_win_effect.Play(0);
                    gamePlay_Symbol_2.SetAnimation();
                    gamePlay_Symbol_2.PlayAnimation();
                    isEndSymbolLongWild = false;
                }
               
            }            
        }
        if (isEndSymbolLongWild == true)
        {
            // The same wait runs whichever kind of symbol came last; the text count must end
            // before the reset below.
            yield return StartCoroutine("CheckTextEffectIsPlaying");
        }
        else
        {
            yield return StartCoroutine("CheckTextEffectIsPlaying");
        }

        // The level-up check runs here only when no direct stop happened, outside bonus and
        // scatter modes, and without a jackpot. Setting isLevelUp to false first keeps it from
        // running twice.
        if (!isStopEffect && gamePlay_SlotManager_2.SlotMode != GamePlayDatas.STATE_BONUS && gamePlay_SlotManager_2.SlotMode != GamePlayDatas.STATE_SCATTER && gamePlay_SlotManager_2.isLevelUp == true && gamePlay_SlotManager_2.isJackPot == false)
        { 
            gamePlay_SlotManager_2.isLevelUp = false;
            gamePlay_SlotManager_2._levelup = true;
            gamePlay_SlotManager_2.checkLevelUpPopup();
        }

        // win can already be null here if WinSymbolEffectStopDirect ran during the wait, in which
        // case nothing is reset or restarted.
        if (win != null)
        {
            for (int i = 0; i < win.Length; i++)
            {
                win_line_gameObj[i].transform.position = new Vector3(win_line_gameObj[i].transform.position.x, win_line_gameObj[i].transform.position.y, 0f);
                win_line_gameObj[i].SetActive(false);
                // Paylines go back to z 0 and order 4 and are hidden so NormalSpinWinEffect can
                // show them one at a time.
                win_line_gameObj[i].GetComponent<SpriteRenderer>().sortingOrder = 4;
                for (int j = 0; j < win[i].ICONINFO.ICONs.Length; j++)
                {
                    gamePlay_ReelManager_2 = gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_2>();
                    gamePlay_Symbol_2 = gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_2>();
                    if (gamePlay_Symbol_2.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("18"))
                    {
                        gamePlay_ReelManager_2.longsymbol.GetComponent<tk2dSprite>().SortingOrder = 1;
                        gamePlay_ReelManager_2.longsymbol.GetComponent<GamePlay_LongWildSymbol_2>().PauseAnimation();
                    }
                    else
                    {
                        gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
                        gamePlay_Symbol_2.symbol_win_effect.transform.localPosition = new Vector3(0f, 0f, 0f);
                        gamePlay_Symbol_2.symbol_win_effect.gameObject.SetActive(false);
                        gamePlay_Symbol_2.symbol_win_effect.StopPlayback();
                        gamePlay_Symbol_2.PauseAnimation();
                    }
                }            
            }
            // Automatic, bonus, scatter and stun-wild play tears down at once. Otherwise the lines
            // cycle until playAnim changes. These coroutines are started by name, so StopCoroutine
            // with the same name can end them.
            if (gamePlay_SlotManager_2.isAutoSpin == true || gamePlay_SlotManager_2.SlotMode == GamePlayDatas.STATE_BONUS || gamePlay_SlotManager_2.SlotMode == GamePlayDatas.STATE_SCATTER || gamePlay_SlotManager_2.isStunWild || gamePlay_SlotManager_2.isBonus || gamePlay_SlotManager_2.isScatter)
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
    /// Raises Win_BG above the reels for half a second, returns the stun wild object to the
    /// "LongWild" pool, clears the reference, and continues the spin with StartSlotSpin_Sub.
    /// </summary>
    public IEnumerator stunSymbolEffectPlay(object[] datas)
    {
        Win_BG.SortingOrder = 1;
        yield return new WaitForSeconds(0.5f);
        Win_BG.SortingOrder = -1;
        PoolManager.Pools["LongWild"].Despawn(gamePlay_SlotManager_2.stunWildSymbol.transform);
        gamePlay_SlotManager_2.stunWildSymbol = null;
        gamePlay_SlotManager_2.StartSlotSpin_Sub();
    }

    /// <summary>
    /// Same timing as stunSymbolEffectPlay but without despawning. It only clears the stun wild
    /// reference before continuing the spin.
    /// </summary>
    public IEnumerator stunSymbolEffectPlayStart(object[] datas)
    {
        Win_BG.SortingOrder = 1;
        yield return new WaitForSeconds(0.5f);
        Win_BG.SortingOrder = -1;
        gamePlay_SlotManager_2.stunWildSymbol = null;
        gamePlay_SlotManager_2.StartSlotSpin_Sub();
    }

    /// <summary>
    /// 일단 모든 심볼 승리 이펙트 끝내기
    /// </summary>
    public void WinSymbolEffectStop()
    {
        // Drops Win_BG behind the reels again after NormalSpinWinEffect raised it to order 1.
        Win_BG.SortingOrder = -1;
        // win must be non-null here. This runs after WinSymbolEffectPlay has built the arrays, and
        // they are nulled only at the end of this method or in WinSymbolEffectStopDirect.
        for (int i = 0; i < win.Length; i++)
        {
            Destroy(win_line_gameObj[i]);
            for (int j = 0; j < win[i].ICONINFO.ICONs.Length; j++)
            {
                gamePlay_ReelManager_2 = gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_2>();
                gamePlay_Symbol_2 = gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_2>();
                if (gamePlay_Symbol_2.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("18"))
                {
                    gamePlay_ReelManager_2.longsymbol.GetComponent<tk2dSprite>().SortingOrder = 1;
                    // DestroyAnimation is used here rather than PauseAnimation because this is the
                    // final teardown for this result.
                    gamePlay_ReelManager_2.longsymbol.GetComponent<GamePlay_LongWildSymbol_2>().DestroyAnimation();
                }
                else
                {
                    gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
                    gamePlay_Symbol_2.symbol_win_effect.transform.localPosition = new Vector3(0f, 0f, 0f);
                    gamePlay_Symbol_2.symbol_win_effect.gameObject.SetActive(false);
                    gamePlay_Symbol_2.symbol_win_effect.StopPlayback();
                    gamePlay_Symbol_2.DestroyAnimation();
                }
            }            
        }
        // The arrays are nulled so that later checks of win != null know there is nothing left to
        // reset.
        win_line = null;
        win_line_gameObj = null;
        win = null;
        gamePlay_SlotManager_2.isWin = false;
        // In automatic or feature play the spin sequence is finished through SpinAllEnd. Otherwise
        // only a pending auto-spin stop request is cleared.
        if (gamePlay_SlotManager_2.isAutoSpin == true || gamePlay_SlotManager_2.SlotMode == GamePlayDatas.STATE_BONUS || gamePlay_SlotManager_2.SlotMode == GamePlayDatas.STATE_SCATTER || gamePlay_SlotManager_2.isStunWild || gamePlay_SlotManager_2.isBonus || gamePlay_SlotManager_2.isScatter)
        {
            gamePlay_SlotManager_2.SpinAllEnd();
        }
        else if(gamePlay_SlotManager_2.isStopingAutoSpin)
        {
            gamePlay_SlotManager_2.isStopingAutoSpin = false;
        }
    }

    /// <summary>
    /// Stops every part of the win presentation at once, for example when the player interrupts. It
    /// silences win sounds, runs the level-up check that WinSymbolEffectPlay will then skip,
    /// destroys paylines and symbol animations, deactivates every banner still active including
    /// shrunk ones, and restores the text position and black background.
    /// </summary>
    public void WinSymbolEffectStopDirect()
    {
        // This flag tells a still-waiting WinSymbolEffectPlay not to repeat the level-up check
        // below.
        isStopEffect = true;
        if (SoundList.isEffectSound == true)
        {
            AudioController.Stop(SoundList.Sound_Slot2_BigWin);
            AudioController.Stop(SoundList.Sound_Slot2_BigWinEnd);
        }

        Win_BG.SortingOrder = -1;
        // The same conditions as in WinSymbolEffectPlay, minus the isStopEffect test.
        if (gamePlay_SlotManager_2.SlotMode != GamePlayDatas.STATE_BONUS && gamePlay_SlotManager_2.SlotMode != GamePlayDatas.STATE_SCATTER && gamePlay_SlotManager_2.isLevelUp == true && gamePlay_SlotManager_2.isJackPot == false)
        {
            gamePlay_SlotManager_2.isLevelUp = false;
            gamePlay_SlotManager_2._levelup = true;
            gamePlay_SlotManager_2.checkLevelUpPopup();
        }
        // When no win arrays exist, only the sounds, background order and level-up check are
        // handled.
        if (win != null)
        {
            gamePlay_SlotManager_2.isWin = false;


            for (int i = 0; i < win.Length; i++)
            {
                Destroy(win_line_gameObj[i]);
                for (int j = 0; j < win[i].ICONINFO.ICONs.Length; j++)
                {
                    gamePlay_ReelManager_2 = gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_2>();
                    gamePlay_Symbol_2 = gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_2>();
                    if (gamePlay_Symbol_2.GetComponent<tk2dSprite>().CurrentSprite.name.Equals("18"))
                    {
                        gamePlay_ReelManager_2.longsymbol.GetComponent<tk2dSprite>().SortingOrder = 1;
                        gamePlay_ReelManager_2.longsymbol.GetComponent<GamePlay_LongWildSymbol_2>().DestroyAnimation();
                    }
                    else
                    {
                        gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
                        gamePlay_Symbol_2.symbol_win_effect.transform.localPosition = new Vector3(0f, 0f, 0f);
                        gamePlay_Symbol_2.symbol_win_effect.gameObject.SetActive(false);
                        gamePlay_Symbol_2.symbol_win_effect.StopPlayback();
                        gamePlay_Symbol_2.DestroyAnimation();
                    }
                }            
            }
            win_line = null;
            win_line_gameObj = null;
            win = null;
            gamePlay_ReelManager_2 = null;
            gamePlay_Symbol_2 = null;
            // Every banner is checked because multi-stage tiers leave earlier banners active at
            // zero scale.
            if (Bigwin.activeSelf)
            {
                Bigwin.SetActive(false);
                Bigwin_Particle.SetActive(false);
            }
            if (Superwin.activeSelf)
            {
                Superwin.SetActive(false);
                Superwin_Particle.SetActive(false);
            }
            if (Megawin.activeSelf)
            {
                Megawin.SetActive(false);
                Megawin_Particle.SetActive(false);
            }
            if (Ultrawin.activeSelf)
            {
                Ultrawin.SetActive(false);
                Ultrawin_Particle.SetActive(false);
            }
            if (Crazywin.activeSelf)
            {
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
    /// Waits one frame before calling WinSymbolEffectStop, so the teardown runs after the caller's
    /// current frame rather than inside it.
    /// </summary>
    private IEnumerator AutoSpinWinEffect()
    {
        yield return null;

        WinSymbolEffectStop();
    }

    /// <summary>
    /// Cycles the winning lines one at a time while playAnim is true. For each line it shows the
    /// payline, animates its icons and waits for one animation to complete, then hides them before
    /// moving to the next. Win_BG is raised to order 1 for the whole loop.
    /// </summary>
    private IEnumerator NormalSpinWinEffect()
    {
        if (gamePlay_SlotManager_2.isStopingAutoSpin)
        {
            gamePlay_SlotManager_2.isStopingAutoSpin = false;
        }

        yield return null;
        Win_BG.SortingOrder = 1;


        // If playAnim is already false, the loop body never runs and only the background order
        // changes.
        while (playAnim)
        {
            for (int i = 0; i < win.Length; i++)
            {
                for (int j = 0; j < win[i].ICONINFO.ICONs.Length; j++)
                {
                    win_line_gameObj[i].SetActive(true);
                    gamePlay_ReelManager_2 = gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_2>();
                    gamePlay_Symbol_2 = gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_2>();
                    if (gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("18"))
                    {
                        gamePlay_ReelManager_2.longsymbol.GetComponent<tk2dSprite>().SortingOrder = 3;
                        gamePlay_ReelManager_2.longsymbol.GetComponent<GamePlay_LongWildSymbol_2>().PlayAnimation();
                        gamePlay_LongWildSymbol_2 = gamePlay_ReelManager_2.longsymbol.GetComponent<GamePlay_LongWildSymbol_2>();
                        isEndSymbolLongWild = true;
                    }
                    else
                    {
                        gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 2;
                        gamePlay_Symbol_2.symbol_win_effect.transform.localPosition = new Vector3(0f, 0f, 0f);
                        gamePlay_Symbol_2.symbol_win_effect.gameObject.SetActive(true);
                        gamePlay_Symbol_2.symbol_win_effect.Play(0);
                        gamePlay_Symbol_2.PlayAnimation();
                        isEndSymbolLongWild = false;
                    }
                }
                // The wait follows whichever kind of icon was processed last in this line, long
                // wild or regular, as recorded in isEndSymbolLongWild.
                if (isEndSymbolLongWild == true)
                {
                    yield return gamePlay_LongWildSymbol_2.StartCoroutine("CheckCompleteAnimation");
                }
                else
                {
                    yield return gamePlay_Symbol_2.StartCoroutine("CheckCompleteAnimation");
                }

                // Leaves right after the wait, so the current line stays shown with its symbols
                // raised. Resetting them is left to WinSymbolEffectStop or
                // WinSymbolEffectStopDirect.
                if (!playAnim)
                {
                    break;
                }

                for (int j = 0; j < win[i].ICONINFO.ICONs.Length; j++)
                {
                    // Hiding the line and returning symbols to orders 1 and 0 clears the way
                    // before the next line is shown.
                    win_line_gameObj[i].SetActive(false);
                    gamePlay_ReelManager_2 = gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].transform.parent.GetComponent<GamePlay_ReelManager_2>();
                    gamePlay_Symbol_2 = gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<GamePlay_Symbol_2>();
                    if (gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().CurrentSprite.name.Equals("18"))
                    {
                        gamePlay_ReelManager_2.longsymbol.GetComponent<tk2dSprite>().SortingOrder = 1;
                        gamePlay_ReelManager_2.longsymbol.GetComponent<GamePlay_LongWildSymbol_2>().PauseAnimation();
                    }
                    else
                    {
                        gamePlay_SlotManager_2.Symbol_Idx[int.Parse(win[i].ICONINFO.ICONs[j].idx)].GetComponent<tk2dSprite>().SortingOrder = 0;
                        gamePlay_Symbol_2.symbol_win_effect.transform.localPosition = new Vector3(0f, 0f, 0f);
                        gamePlay_Symbol_2.symbol_win_effect.gameObject.SetActive(false);
                        gamePlay_Symbol_2.symbol_win_effect.StopPlayback();
                        gamePlay_Symbol_2.PauseAnimation();
                    }
                }            
            }
        }
    }


    /// <summary>
    /// Highlights a reel once two or more scatter or bonus symbols have landed. It plays a cue
    /// sound and moves the shared reelEffect_Anim onto the given reel transform.
    /// </summary>
    public void ReelEffect(Transform obj)
    {
        if (gamePlay_SlotManager_2.scatter_reelsymbol_Count >= 2 || gamePlay_SlotManager_2.bonus_reelsymbol_Count >= 2)
        {
            if (SoundList.isEffectSound == true)
            {
                AudioController.Play(SoundList.Sound_Slot2_SpinPoint);
            }
            // Deactivating before reparenting and reactivating after it restarts the effect
            // cleanly on the new reel. Play(0) then starts it again.
            gamePlay_SlotManager_2.reelEffect_Anim.gameObject.SetActive(false);
            gamePlay_SlotManager_2.reelEffect_Anim.transform.parent = obj;
            // The effect sits 6 units left of the reel's world x, at y 0 and z -2, so it draws in
            // front of the reel.
            gamePlay_SlotManager_2.reelEffect_Anim.transform.position = new Vector3(obj.position.x - 6f, 0f, -2f);
            gamePlay_SlotManager_2.reelEffect_Anim.gameObject.SetActive(true);
            gamePlay_SlotManager_2.reelEffect_Anim.Play(0);
        }
    }
}
