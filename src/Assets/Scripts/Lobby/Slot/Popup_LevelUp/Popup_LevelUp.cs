/*
 * Shows the level-up popup for the current slot machine. The caller fills the texts with
 * SetLevelUpText, then StartPopUpAnimation moves the root on screen and slides the inner panel in.
 * When that tween ends, a five-second coroutine slides the panel out. Close_Popup and
 * FeedToFacebook can end the popup early and stop that coroutine, and the isClosing flag lets only
 * the first of these hide paths start a slide-out. BackToSlot clears the flag, parks the root off
 * screen and, if the active slot manager has _levelup set, calls its bonus or scatter setup.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using DorteRia.Global;
using DorteRia.Networks;
using DorteRia.Data;

public class Popup_LevelUp : MonoBehaviour
{
	

    /// <summary>
    /// Set by whichever hide path runs first and cleared only in BackToSlot, so further close
    /// requests are ignored while the slide-out tween runs.
    /// </summary>
    private bool isClosing = false;
	
	/// <summary>
	/// Awake assigns only the field that matches GamePlayDatas.machineID and leaves the other five
	/// null; BackToSlot reads a field only under the same machineID check.
	/// </summary>
	private GamePlay_SlotManager_1 gamePlay_SlotManager_1 = null;
	private GamePlay_SlotManager_2 gamePlay_SlotManager_2 = null;
	private GamePlay_SlotManager_3 gamePlay_SlotManager_3 = null;
	private GamePlay_SlotManager_4 gamePlay_SlotManager_4 = null;
	private GamePlay_SlotManager_5 gamePlay_SlotManager_5 = null;
	private GamePlay_SlotManager_6 gamePlay_SlotManager_6 = null;
	
	public tk2dTextMesh level_txt;
	public tk2dTextMesh reward_spin_txt;
	public tk2dTextMesh reward_chip_txt;
	public tk2dTextMesh maxBet_txt;
	
	
	/// <summary>
	/// If this is true when the five-second wait ends, the automatic slide-out is skipped.
	/// </summary>
	public bool isSharing;
	
	/// <summary>
	/// Copies of the strings last passed to SetLevelUpText.
	/// </summary>
	private string level = string.Empty;
	private string rewardSpin = string.Empty;
	private string rewardChip = string.Empty;
	private string maxBet = string.Empty;
	
	public GameObject LevelUpPopup;
	
	public GameObject Share_Btn;
	
	void Awake()
	{
		// FeedToFacebook and BackToSlot read machineID later; a slot number outside 1 to 6 assigns
		// none of the six manager fields.
		GamePlayDatas.machineID = GlobalVariable.c_gv.iSlotNum;
		if( GamePlayDatas.machineID == 1)
		{
			// 1번 슬롯머신인경우
			gamePlay_SlotManager_1 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_1>();
		}
		else if( GamePlayDatas.machineID == 2)
		{
			// 2번 슬롯머신인경우
			gamePlay_SlotManager_2 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_2>();
		}
		else if( GamePlayDatas.machineID == 3)
		{
			// 3번 슬롯머신인경우
			gamePlay_SlotManager_3 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_3>();
		}
		else if( GamePlayDatas.machineID == 4)
		{
			// 4번 슬롯머신인경우
			gamePlay_SlotManager_4 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_4>();
		}
		else if( GamePlayDatas.machineID == 5)
		{
			// 5번 슬롯머신인경우
			gamePlay_SlotManager_5 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_5>();
		}
		else if( GamePlayDatas.machineID == 6)
		{
			// 6번 슬롯머신인경우
			gamePlay_SlotManager_6 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_6>();
		}
	}

	// Use this for initialization
	void Start () {
		// Hides the share button when the global login flag is false; otherwise it keeps its scene
		// state.
		if( !GlobalVariable.c_gv.bLogin )
			Share_Btn.SetActive( false );
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	// 레벨업,스핀횟수,보상칩,맥스벳정보셋팅
	public void SetLevelUpText( string _level, string _rewardspin, string _rewardchip, string _maxbet)
	{
		// Stores the raw values and then formats them: for example, _rewardspin "10" and
		// _rewardchip "5000" show as "+10 Lucky Bonus" and "5000 Bonus Chips", while the max bet
		// label shows the fixed text "Max Bet" whatever _maxbet holds.
		level = _level;
        rewardSpin = _rewardspin;
		rewardChip = _rewardchip;
		maxBet = _maxbet;
		
		level_txt.text = level;
		reward_spin_txt.text = "+"+rewardSpin + " Lucky Bonus";
		reward_chip_txt.text = rewardChip + " Bonus Chips";
		maxBet_txt.text = "Max Bet";
	}

	// 레벨업메시지 및 이펙트
	public void StartPopUpAnimation( )
	{
		// The level-up sound plays only when effect sounds are enabled.
		if( SoundList.isEffectSound )
		{
			AudioController.Play ( SoundList.Sound_Common_LevelUp);
		}
		
		// Brings the popup root to the origin at z -20; BackToSlot parks it at y -1500 to hide it,
		// so the object is moved rather than deactivated.
		this.gameObject.transform.position = new Vector3(0.0f,0.0f,-20f);
		
		
		if( !LevelUpPopup.activeSelf )
		{
			LevelUpPopup.SetActive(true);
		}
		
		// Slides the inner panel to world position (0, -40, -19) over one second with an overshoot
		// ease; when the tween finishes, AnimCompleted starts the auto-hide timer.
		HOTween.To( LevelUpPopup.transform, 1.0f,
		           new TweenParms().Prop("position", new Vector3(0.0f,-40f,-19f) ).Ease(EaseType.EaseOutBack).OnStepComplete(this.AnimCompleted));
		
	}

	// 레벨업 메시지가 나타난후 5초후 사라지는 코루틴 동작.
	public void AnimCompleted( )
	{
		// Started by name so Close_Popup and FeedToFacebook can cancel it with
		// StopCoroutine("DownBonusAnimation"), which in Unity stops only coroutines started by
		// string.
		StartCoroutine("DownBonusAnimation");
	}
	
	System.Collections.IEnumerator DownBonusAnimation( )
	{
		yield return new WaitForSeconds(5.0f);
		
		
		
		
		// After the wait, the panel hides only if no other hide path has already claimed
		// isClosing.
		if( !isClosing )
		{
			isClosing = true;
			
			if( !isSharing )
			{
				
				// Slides the panel's local position down to y -650 over one second, then
				// BackToSlot resets the popup.
				HOTween.To( LevelUpPopup.transform, 1f,
		           	new TweenParms().Prop("localPosition", new Vector3(0.0f,-650f,1f) ).Ease(EaseType.EaseOutBack).OnStepComplete(this.BackToSlot));
			
				
				
			}
		}
		
	}
	
	// 페이스북 페이지 첨부후 사라지는 애니.
	void FeedToFacebook()
	{
		// Uses the same guard as Close_Popup, so sharing and closing cannot both start a
		// slide-out.
		if( !isClosing )
		{
			this.isClosing = true;
			this.isSharing = true;
			// Cancels the pending five-second auto-hide so it cannot fire after this close.
			StopCoroutine("DownBonusAnimation");
			// The branches make the same feed call and differ only in the slot name constant
			// chosen by machineID; for any other ID no feed is posted, but the panel still slides
			// out.
			if( GamePlayDatas.machineID == 1)
			{
				GameObject.Find("FacebookManager").GetComponent<FacebookManager>().Feed_Slot_LevelUp( GamePlayDatas.machineID.ToString(), GamePlayDatas.SlotLevel.ToString(), StaticSet.SLOT1_NAME );
			}
			else if( GamePlayDatas.machineID == 2)
			{
				GameObject.Find("FacebookManager").GetComponent<FacebookManager>().Feed_Slot_LevelUp( GamePlayDatas.machineID.ToString(), GamePlayDatas.SlotLevel.ToString(), StaticSet.SLOT2_NAME );
			}
			else if( GamePlayDatas.machineID == 3)
			{
				GameObject.Find("FacebookManager").GetComponent<FacebookManager>().Feed_Slot_LevelUp( GamePlayDatas.machineID.ToString(), GamePlayDatas.SlotLevel.ToString(), StaticSet.SLOT3_NAME );
			}
			else if( GamePlayDatas.machineID == 4)
			{
				GameObject.Find("FacebookManager").GetComponent<FacebookManager>().Feed_Slot_LevelUp( GamePlayDatas.machineID.ToString(), GamePlayDatas.SlotLevel.ToString(), StaticSet.SLOT4_NAME );
			}
			else if( GamePlayDatas.machineID == 5)
			{
				GameObject.Find("FacebookManager").GetComponent<FacebookManager>().Feed_Slot_LevelUp( GamePlayDatas.machineID.ToString(), GamePlayDatas.SlotLevel.ToString(), StaticSet.SLOT5_NAME );
			}
			else if( GamePlayDatas.machineID == 6)
			{
				GameObject.Find("FacebookManager").GetComponent<FacebookManager>().Feed_Slot_LevelUp( GamePlayDatas.machineID.ToString(), GamePlayDatas.SlotLevel.ToString(), StaticSet.SLOT6_NAME );
			}
			
			// A half-second slide-out, shorter than the one-second hide in Close_Popup, that also
			// ends in BackToSlot.
			HOTween.To( LevelUpPopup.transform, 0.5f,
		           new TweenParms().Prop("localPosition", new Vector3(0.0f,-650f,1f) ).Ease(EaseType.EaseOutBack).OnStepComplete(this.BackToSlot));
			
			this.isSharing = false;
		}
		
	}
	
	public void Close_Popup()
	{
		// A manual close is ignored while a slide-out is already running.
		if( !isClosing )
		{
			this.isClosing = true;
			StopCoroutine("DownBonusAnimation");
			HOTween.To( LevelUpPopup.transform, 1f,
		           new TweenParms().Prop("localPosition", new Vector3(0.0f,-650f,1f) ).Ease(EaseType.EaseOutBack).OnStepComplete(this.BackToSlot));
		
			
			
		}
	}
	

	void BackToSlot()
	{
		// Clearing the flag here lets the popup be shown and closed again on a later level-up.
		this.isClosing = false;
		// Parks the root below the view, so the next StartPopUpAnimation only has to move it back
		// to the origin.
		this.gameObject.transform.position = new Vector3(0f,-1500f,-20f);
		
		// The slot flow resumes only when the manager's _levelup flag is set. Bonus wins over
		// scatter when both are set, and nothing is called when neither is set.
		if( GamePlayDatas.machineID == 1)
		{
			// 1번 슬롯머신인 경우
			if( gamePlay_SlotManager_1._levelup)
			{
				if( gamePlay_SlotManager_1.isBonus )
				{
					gamePlay_SlotManager_1.SetBonusSetting();
				}
				else if( gamePlay_SlotManager_1.isScatter )
				{
					gamePlay_SlotManager_1.SetScatterSetting();
				}
			}
		}
		
		
		else if( GamePlayDatas.machineID == 2)
		{
			// 2번 슬롯머신인 경우
			if( gamePlay_SlotManager_2._levelup)
			{
				if( gamePlay_SlotManager_2.isBonus )
				{
					gamePlay_SlotManager_2.SetBonusSetting();
				}
				else if( gamePlay_SlotManager_2.isScatter )
				{
					gamePlay_SlotManager_2.SetScatterSetting();
				}
			}
		}

		
		else if( GamePlayDatas.machineID == 3)
		{
			// 3번 슬롯머신인 경우
			if( gamePlay_SlotManager_3._levelup)
			{
				if( gamePlay_SlotManager_3.isBonus )
				{
					gamePlay_SlotManager_3.SetBonusSetting();
				}
				else if( gamePlay_SlotManager_3.isScatter )
				{
					gamePlay_SlotManager_3.SetScatterSetting();
				}
			}
		}
		
		
		else if( GamePlayDatas.machineID == 4)
		{
			// 4번 슬롯머신인 경우
			if( gamePlay_SlotManager_4._levelup)
			{
				if( gamePlay_SlotManager_4.isBonus )
				{
					gamePlay_SlotManager_4.SetBonusSetting();
				}
				else if( gamePlay_SlotManager_4.isScatter )
				{
					gamePlay_SlotManager_4.SetScatterSetting();
				}
			}
		}
		else if( GamePlayDatas.machineID == 5)
		{
			// 5번 슬롯머신인 경우
			if( gamePlay_SlotManager_5._levelup)
			{
				if( gamePlay_SlotManager_5.isBonus )
				{
					gamePlay_SlotManager_5.SetBonusSetting();
				}
				else if( gamePlay_SlotManager_5.isScatter )
				{
					gamePlay_SlotManager_5.SetScatterSetting();
				}
			}
		}
		else if( GamePlayDatas.machineID == 6)
		{
			// 6번 슬롯머신인 경우
			if( gamePlay_SlotManager_6._levelup)
			{
				if( gamePlay_SlotManager_6.isBonus )
				{
					gamePlay_SlotManager_6.SetBonusSetting();
				}
				else if( gamePlay_SlotManager_6.isScatter )
				{
					gamePlay_SlotManager_6.SetScatterSetting();
				}
			}
		}
		
	}
}
