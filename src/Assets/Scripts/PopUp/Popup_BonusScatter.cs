/*
 * Shows the bonus or scatter popup for the current slot machine and, once it has played, switches
 * that machine's reel manager into bonus or scatter mode. Awake picks the GamePlay_SlotManager_N
 * on "Reel_Set" that matches the slot number, and the Set*Text methods fill in counts beforehand.
 * A start method records PopupMode and slides a panel in over 1 s. AnimCompleted then waits 2 s
 * and slides the panel out to y -650 over 1 s. SetSlotMode then parks the root at y -1500 and
 * calls the manager chosen by machineID and PopupMode.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class Popup_BonusScatter : MonoBehaviour
{
	/// <summary>
	/// 1 for the bonus panel, 2 for the scatter panel; set by the start methods and read after the
	/// delays to decide which panel slides out and which mode is entered.
	/// </summary>
	int PopupMode;

	public GameObject BonusPopup;
	public GameObject ScatterPopup;

	private GamePlay_SlotManager_1 gamePlay_SlotManager_1;
	private GamePlay_SlotManager_2 gamePlay_SlotManager_2;
	private GamePlay_SlotManager_3 gamePlay_SlotManager_3;
	private GamePlay_SlotManager_4 gamePlay_SlotManager_4;
	private GamePlay_SlotManager_5 gamePlay_SlotManager_5;
	private GamePlay_SlotManager_6 gamePlay_SlotManager_6;

	public tk2dTextMesh scatter_Count_txt;
	public tk2dTextMesh scatter_Message_txt;
	public tk2dTextMesh bonus_Count_txt;

	string scatter_count = string.Empty;
	string bonus_count = string.Empty;
	string freespin_count = string.Empty;

	void Awake()
	{
		// Also writes the shared GamePlayDatas.machineID that the other methods here branch on.
		GamePlayDatas.machineID = DorteRia.Global.GlobalVariable.c_gv.iSlotNum;
		// Only the manager field that matches machineID is filled. For an id outside 1 to 6 none
		// is filled, and SetSlotMode then does nothing.
		if (GamePlayDatas.machineID == 1) {
			gamePlay_SlotManager_1 = GameObject.Find ("Reel_Set").GetComponent<GamePlay_SlotManager_1> ();
		} else if (GamePlayDatas.machineID == 2) {
			gamePlay_SlotManager_2 = GameObject.Find ("Reel_Set").GetComponent<GamePlay_SlotManager_2> ();
		} else if (GamePlayDatas.machineID == 3) {
			gamePlay_SlotManager_3 = GameObject.Find ("Reel_Set").GetComponent<GamePlay_SlotManager_3> ();
		} else if (GamePlayDatas.machineID == 4) {
			gamePlay_SlotManager_4 = GameObject.Find ("Reel_Set").GetComponent<GamePlay_SlotManager_4> ();
		} else if (GamePlayDatas.machineID == 5) {
			gamePlay_SlotManager_5 = GameObject.Find ("Reel_Set").GetComponent<GamePlay_SlotManager_5> ();
		} else if (GamePlayDatas.machineID == 6) {
			gamePlay_SlotManager_6 = GameObject.Find ("Reel_Set").GetComponent<GamePlay_SlotManager_6> ();
		}
	}

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetFreeSpinText(string scatterCount, string freespinCount)
	{
		scatter_count = scatterCount;
		freespin_count = freespinCount;

		scatter_Count_txt.text = "x" + scatter_count;

		// The free-spin message is written only for machine 1; other machines keep the mesh's
		// existing text.
		if (GamePlayDatas.machineID == 1) {
			scatter_Message_txt.text = "You get Free Spin X" + freespin_count;
		}
	}

	public void SetBonusSpinText(string bonusCount, string freespinCount)
	{
		bonus_count = bonusCount;
		freespin_count = freespinCount;

		// Guarded, so a popup without a bonus count mesh only records the counts.
		if (bonus_Count_txt != null) {
			bonus_Count_txt.text = "x" + bonus_count;
		}
	}
	
	public void StartBonusAnimation()
	{
		if (SoundList.isEffectSound) {
			// Sound plays only for machines 1 to 4 and only when effect sounds are on; the scatter
			// animation plays none.
			if (GamePlayDatas.machineID == 1) {
				AudioController.Play (SoundList.Sound_Slot1_BonusPopup);
			} else if (GamePlayDatas.machineID == 2) {
				AudioController.Play (SoundList.Sound_Slot2_BonusPopup);
			} else if (GamePlayDatas.machineID == 3) {
				AudioController.Play (SoundList.Sound_Slot3_BonusPopup);
			} else if (GamePlayDatas.machineID == 4) {
				AudioController.Play (SoundList.Sound_Slot4_BonusPopup);
			}
		}

		// Brings the root back to the origin; SetSlotMode later moves it to y -1500 instead of
		// deactivating it.
		gameObject.transform.position = new Vector3 (0, 0, -20);

		PopupMode = 1;

		if (!BonusPopup.activeSelf) {
			BonusPopup.SetActive (true);
		}

		HOTween.To (BonusPopup.transform, 1.0f, new TweenParms ().Prop ("localPosition", new Vector3 (0, 0, 0))
			.Ease (EaseType.EaseInOutQuad)
			.OnStepComplete(AnimCompleted));
	}

	public void StartScatterAnimation()
	{
		gameObject.transform.position = new Vector3 (0, 0, -20);

		PopupMode = 2;

		if (!ScatterPopup.activeSelf) {
			ScatterPopup.SetActive (true);
		}

		HOTween.To (ScatterPopup.transform, 1.0f, new TweenParms ().Prop ("localPosition", new Vector3 (0, 0, 0))
			.Ease (EaseType.EaseInOutQuad)
			.OnStepComplete(AnimCompleted));
	}

	public void AnimCompleted()
	{
		StartCoroutine ("DownBonusAnimation");
	}

	/// <summary>
	/// From the start call to SetSlotMode takes about 4 s: 1 s sliding in, 2 s waiting and 1 s
	/// sliding out.
	/// </summary>
	IEnumerator DownBonusAnimation()
	{
		yield return new WaitForSeconds (2);
		if (PopupMode == 1) {
			HOTween.To (BonusPopup.transform, 1.0f, new TweenParms ().Prop ("localPosition", new Vector3 (0, -650, 0))
				.Ease (EaseType.EaseInOutQuad)
				.OnStepComplete (SetSlotMode));
		} else if (PopupMode == 2) {
			HOTween.To (ScatterPopup.transform, 1.0f, new TweenParms ().Prop ("localPosition", new Vector3 (0, -650, 0))
				.Ease (EaseType.EaseInOutQuad)
				.OnStepComplete (SetSlotMode));
		}
	}

	void SetSlotMode()
	{
		// The panels stay active at y -650, so the next start method slides the chosen one in
		// again from there.
		gameObject.transform.position = new Vector3 (0, -1500, -20);

		if (GamePlayDatas.machineID == 1) {
			if (PopupMode == 1) {
				gamePlay_SlotManager_1.SetBonusMode ();
			} else if (PopupMode == 2) {
				gamePlay_SlotManager_1.SetScatterMode ();
			}
		} else if (GamePlayDatas.machineID == 2) {
			if (PopupMode == 1) {
				gamePlay_SlotManager_2.SetBonusMode ();
			} else if (PopupMode == 2) {
				gamePlay_SlotManager_2.SetScatterMode ();
			}
		} else if (GamePlayDatas.machineID == 3) {
			if (PopupMode == 1) {
				gamePlay_SlotManager_3.SetBonusMode ();
			} else if (PopupMode == 2) {
				gamePlay_SlotManager_3.SetScatterMode ();
			}
		} else if (GamePlayDatas.machineID == 4) {
			if (PopupMode == 1) {
				gamePlay_SlotManager_4.SetBonusMode ();
			} else if (PopupMode == 2) {
				gamePlay_SlotManager_4.SetScatterMode ();
			}
		} else if (GamePlayDatas.machineID == 5) {
			if (PopupMode == 1) {
				gamePlay_SlotManager_5.SetBonusMode ();
			} else if (PopupMode == 2) {
				gamePlay_SlotManager_5.SetScatterMode ();
			}
		} else if (GamePlayDatas.machineID == 6) {
			if (PopupMode == 1) {
				gamePlay_SlotManager_6.SetBonusMode ();
			} else if (PopupMode == 2) {
				gamePlay_SlotManager_6.SetScatterMode ();
			}
		}
	}
}
