/*
 * Runs the jackpot sequence for slot machines 2 and 4. It requests the jackpot receipt from the
 * server, slides the jackpot panel in, waits for the reply and counts the prize up on screen, then
 * slides out and applies the receipt to the player and the slot manager. The reply arrives through
 * Protocol_Receipt_JackPot_Response, which stores Receipt_JackPot and raises isResponse. A
 * coroutine polls that flag, so the reply may land before or after the entry tween finishes.
 * StartGetEffect, QuitJackPot and JackPotAllEnd then run in turn, each started when the step
 * before it ends.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class JackPotNotSpin : MonoBehaviour {

	/// <summary>
	/// Awake finds only the manager that matches the current machine, and the other stays null;
	/// every later use is guarded by the same machineID check.
	/// </summary>
	GamePlay_SlotManager_2 gamePlay_SlotManager_2;
	GamePlay_SlotManager_4 gamePlay_SlotManager_4;
	
	public ACECASINO_Receipt_JackPot Receipt_JackPot;
	public GameObject particle_effect;
	
	public tk2dTextMesh total_amount;
	public Transform JackPot;
	
	private Tweener SpinTween;

	public bool isResponse;

	void Awake()
	{
		if(GamePlayDatas.machineID == 2)
		{
			gamePlay_SlotManager_2 = GameObject.Find ("Reel_Set").GetComponent<GamePlay_SlotManager_2> ();
		}
		else if (GamePlayDatas.machineID == 4)
		{
			gamePlay_SlotManager_4 = GameObject.Find ("Reel_Set").GetComponent<GamePlay_SlotManager_4> ();
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void StartJackPotAnimation()
	{
		// The request goes out before the entry tween, so the server has that one second of
		// animation to reply.
		Protocol_Receipt_JackPot.Request (GamePlayDatas.machineID.ToString ());
		total_amount.text = "$ 0";

		if (!JackPot.gameObject.activeSelf) {
			JackPot.gameObject.SetActive(true);
		}

		// Brings the object back from where JackPotAllEnd parks it, at y -1500.
		transform.position = new Vector3 (0, 0, -20f);
		HOTween.To (JackPot.transform, 1f, new TweenParms().Prop("localPosition", new Vector3(0, 19, -20)).Ease(EaseType.EaseInOutQuad).OnComplete(StartAfterResponse));
	}

	void StartAfterResponse()
	{
		StartCoroutine ("StartAfterResponse_Coroutine");
	}

	IEnumerator StartAfterResponse_Coroutine()
	{
		// Checks every 0.05 seconds until the response handler sets the flag; clearing it
		// afterwards makes the next jackpot wait for its own reply.
		while (!isResponse) {
			yield return new WaitForSeconds (0.05f);
		}
		isResponse = false;
		StartCoroutine ("StartGetEffect");
	}
	
	IEnumerator StartGetEffect()
	{

		if (GamePlayDatas.machineID == 2) {
			if (SoundList.isMusicSound) {
				AudioController.Stop (SoundList.Sound_Slot2_BGM);
				AudioController.Play (SoundList.Sound_Slot2_Jackpot);
			}
		} else if (GamePlayDatas.machineID == 4) {
			if (SoundList.isMusicSound) {
				AudioController.Stop (SoundList.Sound_Slot4_BGM);
				AudioController.Play (SoundList.Sound_Slot4_Jackpot);
			}
		}

		// Counts up in 500 steps (5 / 0.01), each adding amount / 500 rounded to a whole number.
		// For 123456 the step is 247 and the last counted value is 123500, so the exact amount is
		// written after the loop. An amount of 250 or less rounds the step to 0 and shows $ 0
		// until then. Each wait lasts at least one frame, so the count can take longer than 5
		// seconds.
		double amount = double.Parse (Receipt_JackPot.jackpot_amount);
		float time = 5f / 1;		// count_sec
		float plus_time = 0.01f / 1;	// count_speed
		double current_value = 0;
		double increase = 0;
		float count = time / plus_time;
		increase = System.Math.Round (amount / count, 0);
		particle_effect.SetActive (true);
		
		for (long i = 0; i < count; i++) {
			current_value += increase;
			// The #,##0 format adds group separators, so 1234567 shows as 1,234,567 in a culture
			// that uses commas.
			total_amount.text = "$ " + string.Format("{0}", System.Math.Round (current_value, 0).ToString("#,##0"));
			yield return new WaitForSeconds (plus_time);
		}

		if (GamePlayDatas.machineID == 2) {
			if (SoundList.isMusicSound) {
				AudioController.Stop (SoundList.Sound_Slot2_Jackpot);
				AudioController.Play (SoundList.Sound_Slot2_JackpotEnd);
			}
		} else if (GamePlayDatas.machineID == 4) {
			if (SoundList.isMusicSound) {
				AudioController.Stop (SoundList.Sound_Slot4_Jackpot);
				AudioController.Play (SoundList.Sound_Slot4_JackpotEnd);
			}
		}

		current_value = amount;
		total_amount.text = "$ " + string.Format("{0}", System.Math.Round (current_value, 0).ToString("#,##0"));
		
		yield return new WaitForSeconds(3f);		// count_sec
		QuitJackPot ();
	}
	
	public void QuitJackPot()
	{
		particle_effect.SetActive (false);
		HOTween.To (JackPot, 1f, new TweenParms().Prop("localPosition", new Vector3(0, -800, -20)).Ease(EaseType.EaseInOutQuad).OnComplete(JackPotAllEnd));
	}

	public void JackPotAllEnd()
	{
		// Receipt values arrive as strings and are parsed here; gameInfoObj is indexed with
		// iSlotNum - 1, so iSlotNum counts from 1.
		DorteRia.Global.GlobalVariable.c_gv.myInfo.coin = long.Parse (Receipt_JackPot.coin);
		DorteRia.Global.GlobalVariable.c_gv.myInfo.lobby_freespin = int.Parse(Receipt_JackPot.lobby_freespin);
		DorteRia.Global.GlobalVariable.c_gv.myInfo.level = int.Parse(Receipt_JackPot.user_level);
		DorteRia.Global.GlobalVariable.c_gv.myInfo.exp = long.Parse (Receipt_JackPot.exp);
		DorteRia.Networks.c_xml.gameInfoObj[DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1]["machine_level"] = Receipt_JackPot.machine_level;
		DorteRia.Networks.c_xml.gameInfoObj[DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1]["machine_exp"] = Receipt_JackPot.machine_exp;
		
		if (GamePlayDatas.machineID == 2) {
			gamePlay_SlotManager_2.winPrice += long.Parse (Receipt_JackPot.jackpot_amount);
		} else if (GamePlayDatas.machineID == 4) {
			gamePlay_SlotManager_4.winPrice += long.Parse (Receipt_JackPot.jackpot_amount);
		}
		GameObject.Find ("TOP_bar").GetComponent<sc_TopUI> ().setCoin (DorteRia.Global.GlobalVariable.c_gv.myInfo.coin);

		if (GamePlayDatas.machineID == 2) {
			if (SoundList.isMusicSound) {
				AudioController.Stop (SoundList.Sound_Slot2_JackpotEnd);
				AudioController.Play (SoundList.Sound_Slot2_BGM);
			}
		} else if (GamePlayDatas.machineID == 4) {
			if (SoundList.isMusicSound) {
				AudioController.Stop (SoundList.Sound_Slot4_JackpotEnd);
				AudioController.Play (SoundList.Sound_Slot4_BGM);
			}
		}

		if (GamePlayDatas.machineID == 2) {
			gamePlay_SlotManager_2.total_win += long.Parse (Receipt_JackPot.jackpot_amount);
			// The new SlotLevel and the isLevelUp flag are written before TotalWinPopup is called.
			if(Receipt_JackPot.is_machine_levelup.Equals("Y"))
			{
				GamePlayDatas.SlotLevel = int.Parse(Receipt_JackPot.machine_level);
				gamePlay_SlotManager_2.isLevelUp = true;
			}
			gamePlay_SlotManager_2.TotalWinPopup ();
			// Parks the object off screen and resets the panel, hidden, to the end point of the
			// exit tween, ready for the next StartJackPotAnimation; dropping the receipt means the
			// next run needs a fresh reply.
			transform.position = new Vector3 (0, -1500f, -20f);
			JackPot.localPosition = new Vector3(0,-800,-20);
			JackPot.gameObject.SetActive(false);
			Receipt_JackPot = null;
		} else if (GamePlayDatas.machineID == 4) {
			gamePlay_SlotManager_4.total_win += long.Parse (Receipt_JackPot.jackpot_amount);
			if(Receipt_JackPot.is_machine_levelup.Equals("Y"))
			{
				GamePlayDatas.SlotLevel = int.Parse(Receipt_JackPot.machine_level);
				gamePlay_SlotManager_4.isLevelUp = true;
			}
			gamePlay_SlotManager_4.TotalWinPopup ();
			transform.position = new Vector3 (0, -1500f, -20f);
			JackPot.localPosition = new Vector3(0,-800,-20);
			JackPot.gameObject.SetActive(false);
			Receipt_JackPot = null;
		}
	}

	/// <summary>
	/// Public way to start the exit tween, the same step StartGetEffect takes after its 3 second
	/// hold.
	/// </summary>
	public void JackPotEnd()
	{
		QuitJackPot ();
	}

	public void Protocol_Receipt_JackPot_Response(ACECASINO_Receipt_JackPot xmlACECASINO_ReceiptJackPot)
	{
		// StartGetEffect and JackPotAllEnd read the stored receipt, and JackPotAllEnd clears it at
		// its end.
		Receipt_JackPot = xmlACECASINO_ReceiptJackPot;
		isResponse = true;
	}
}
