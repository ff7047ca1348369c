/*
 * Shows a slot machine's total win in a panel that slides in, closes itself after five seconds or
 * on Close_Popup, and then returns control to the machine. Awake fetches the slot manager for the
 * current machine from Reel_Set. After the 1s slide-out, BackToSlot can post the win to Facebook,
 * parks the popup off screen and resumes the machine. SetTotalWinText must run before the popup
 * closes, because the feed posts the string it stores.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System;
using DorteRia.Util;
using DorteRia.Networks;
using DorteRia.Global;

public class Popup_TotalWin : MonoBehaviour {

	public GameObject TotalWinPopup;
	public GameObject FeedCheckObj;
	public GameObject Check_Btn;
	
	/// <summary>
	/// Whichever of the timer or Close_Popup starts the slide-out first sets this flag, so only one
	/// slide-out runs; BackToSlot clears it.
	/// </summary>
	private bool isClosing = false;
	private GamePlay_SlotManager_1 gamePlay_SlotManager_1;
	private GamePlay_SlotManager_2 gamePlay_SlotManager_2;
	private GamePlay_SlotManager_3 gamePlay_SlotManager_3;
	private GamePlay_SlotManager_4 gamePlay_SlotManager_4;
	private GamePlay_SlotManager_5 gamePlay_SlotManager_5;
	private GamePlay_SlotManager_6 gamePlay_SlotManager_6;
	
	public tk2dTextMesh totalwin_txt;
	
	/// <summary>
	/// Starts true, is forced false without login and is flipped by isFacebookToFeed; the value
	/// persists between showings.
	/// </summary>
	private bool isFeeding = true;

private string totalwin = string.Empty;
	// Use this for initialization
	
	void Awake(){
		// Only the current machine's manager is fetched, so the others stay null and every later
		// use branches on the same machineID.
		GamePlayDatas.machineID = GlobalVariable.c_gv.iSlotNum;
		if(GamePlayDatas.machineID == 1){
			gamePlay_SlotManager_1 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_1>();
		}else if(GamePlayDatas.machineID == 2){
			gamePlay_SlotManager_2 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_2>();
		}else if(GamePlayDatas.machineID == 3){
			gamePlay_SlotManager_3 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_3>();
		}else if(GamePlayDatas.machineID == 4){
			gamePlay_SlotManager_4 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_4>();
		}else if(GamePlayDatas.machineID == 5){
			gamePlay_SlotManager_5 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_5>();
		}else if(GamePlayDatas.machineID == 6){
			gamePlay_SlotManager_6 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_6>();
		}
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetTotalWinText(string _totalwin){
		totalwin = _totalwin;
		// Example: "1234567.6" rounds to 1234568 and shows as "1,234,568"; the unrounded string is
		// kept for the feed.
		totalwin_txt.text = string.Format("{0}",System.Math.Round(double.Parse(totalwin), 0).ToString("#,##0"));
	}
	
	public void StartPopUpAnimation(){
		
		// Without login, the feed option is hidden and switched off. Otherwise the check mark
		// shows the choice kept from the last showing.
		if(GlobalVariable.c_gv.bLogin == false){
			Check_Btn.SetActive(false);
			isFeeding = false;
		}else{
			Check_Btn.SetActive(true);
			if(isFeeding){
				FeedCheckObj.SetActive(true);
			}else{
				FeedCheckObj.SetActive(false);
			}
		}
			
		// Undoes the off-screen position that BackToSlot leaves the popup at.
		gameObject.transform.position = new Vector3(0,0,-20);
				
		if(!TotalWinPopup.activeSelf)
			TotalWinPopup.SetActive(true);
		
		// When this 1s slide-in ends, AnimCompleted starts the five-second auto-close.
		HOTween.To(TotalWinPopup.transform, 1f, new TweenParms().Prop("localPosition", new Vector3(0,0,0))
				   .Ease(EaseType.EaseInOutQuad)
				   .OnComplete(AnimCompleted) );
	}
	
	public void AnimCompleted(){
		// The coroutine is started by name so that Close_Popup can stop it with
		// StopCoroutine(string), which only stops coroutines started that way.
		StartCoroutine("DownBonusAnimation");
	}
	
	private IEnumerator DownBonusAnimation(){
		yield return new WaitForSeconds(5f);
		if(!isClosing){
			isClosing = true;
			HOTween.To(TotalWinPopup.transform, 1f, new TweenParms().Prop("localPosition", new Vector3(0,-650,0))
						   .Ease(EaseType.EaseInOutQuad)
						   .OnComplete(BackToSlot) );
		}
	}
	
	public void Close_Popup(){
		if(!isClosing){
			isClosing = true;
			StopCoroutine("DownBonusAnimation");
			HOTween.To(TotalWinPopup.transform, 1f, new TweenParms().Prop("localPosition", new Vector3(0,-650,0))
						   .Ease(EaseType.EaseInOutQuad)
						   .OnComplete(BackToSlot) );
		}
	}
	
	public void isFacebookToFeed(){
		if(isFeeding){
			isFeeding = false;
			FeedCheckObj.SetActive(false);
		}else{
			isFeeding = true;
			FeedCheckObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Feed posts cover machines 1 to 4 only. For those machines, a jackpot clears isJackPot and
	/// calls SpinAllEnd, and any other win calls SetNormalMode. Machines 5 and 6 always call
	/// SetNormalMode.
	/// </summary>
	private void BackToSlot(){
		isClosing = false;
		if(isFeeding){
			if(GamePlayDatas.machineID == 1){
				GameObject.Find("FacebookManager").GetComponent<FacebookManager>().Feed_Slot_TotalWin(totalwin, global::StaticSet.SLOT1_NAME);
			}else if(GamePlayDatas.machineID == 2){
				GameObject.Find("FacebookManager").GetComponent<FacebookManager>().Feed_Slot_TotalWin(totalwin, global::StaticSet.SLOT2_NAME);
			}else if(GamePlayDatas.machineID == 3){
				GameObject.Find("FacebookManager").GetComponent<FacebookManager>().Feed_Slot_TotalWin(totalwin, global::StaticSet.SLOT3_NAME);
			}else if(GamePlayDatas.machineID == 4){
				GameObject.Find("FacebookManager").GetComponent<FacebookManager>().Feed_Slot_TotalWin(totalwin, global::StaticSet.SLOT4_NAME);
			}
		}
		
		gameObject.transform.position = new Vector3(0,-1500,-20);
		
		if(GamePlayDatas.machineID == 1){
			if(!gamePlay_SlotManager_1.isJackPot){
				gamePlay_SlotManager_1.SetNormalMode();
			}else{			
				gamePlay_SlotManager_1.isJackPot = false;
				gamePlay_SlotManager_1.SpinAllEnd();
			}
		}else if(GamePlayDatas.machineID == 2){
			if(!gamePlay_SlotManager_2.isJackPot){
				gamePlay_SlotManager_2.SetNormalMode();
			}else{
				gamePlay_SlotManager_2.isJackPot = false;
				gamePlay_SlotManager_2.SpinAllEnd();
			}
		}else if(GamePlayDatas.machineID == 3){
			if(!gamePlay_SlotManager_3.isJackPot){
				gamePlay_SlotManager_3.SetNormalMode();
			}else{
				gamePlay_SlotManager_3.isJackPot = false;
				gamePlay_SlotManager_3.SpinAllEnd();
			}
		}else if(GamePlayDatas.machineID == 4){
			if(!gamePlay_SlotManager_4.isJackPot){
				gamePlay_SlotManager_4.SetNormalMode();
			}else{
				gamePlay_SlotManager_4.isJackPot = false;
				gamePlay_SlotManager_4.SpinAllEnd();
			}
		}else if(GamePlayDatas.machineID == 5){
			gamePlay_SlotManager_5.SetNormalMode();
		}else if(GamePlayDatas.machineID == 6){
			gamePlay_SlotManager_6.SetNormalMode();
		}
	}
}
