/*
 * Runs the jackpot bonus round for slot machines 1 and 3. StartJackPotAnimation fills the four
 * prize labels, slides the bonus frame in, and then shows the jackpot wheel. StartSpin winds the
 * wheel up, loops it, and asks the server for the result. When the reply has arrived, SpinPoint's
 * trigger starts the slowdown on the winning segment. The won amount is then counted up on screen,
 * the panel slides out, and JackPotAllEnd applies the receipt to the player and to the machine's
 * slot manager.
 */
using System;
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class JackPotSpin : MonoBehaviour {

    /// <summary>
    /// Only the manager matching GamePlayDatas.machineID is looked up in Awake; for any other
    /// machine ID both stay null.
    /// </summary>
    GamePlay_SlotManager_1 gamePlay_SlotManager_1;
	GamePlay_SlotManager_3 gamePlay_SlotManager_3;
	
    public ACECASINO_Receipt_JackPot Receipt_JackPot;
	public Transform JackPot_Wheel;
	public Transform Bonus;
	public Transform Frame_BG;
	public Transform JackPot;

	public GameObject jackpot_1;
	public GameObject jackpot_2;
	public GameObject jackpot_3;
	public GameObject jackpot_4;

	public tk2dTextMesh jackpot_amount_1;
	public tk2dTextMesh jackpot_amount_2;
	public tk2dTextMesh jackpot_amount_3;
	public tk2dTextMesh jackpot_amount_4;

	/// <summary>
	/// Shared run flag for JackPot_effect and JackPot_effect_last: each coroutine raises it and
	/// loops until something clears it.
	/// </summary>
	bool isjackpot_effect;
	
	public tk2dTextMesh JackPot_amount;

	public SpinPoint spinpoint;

	Tweener SpinTween;

	/// <summary>
	/// Set by Protocol_Receipt_JackPot_Response once Receipt_JackPot holds the server result, and
	/// cleared when the final slowdown begins. SpinPoint reads it so that the stop can only start
	/// after a reply.
	/// </summary>
	public bool isResponse = false;
	public bool isResponse_pre = false;

	public bool isSpining = false;

	/// <summary>
	/// Wheel phase read by SpinPoint to pick its flick speed: 1 is the wind-up turn, 2 the endless
	/// loop, 3 the final slowdown.
	/// </summary>
	public int spinmode = 0;

	void Awake()
    {
		if(GamePlayDatas.machineID == 1)
            gamePlay_SlotManager_1 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_1>();
		else if (GamePlayDatas.machineID == 3)
            gamePlay_SlotManager_3 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_3>();
    }
	
	void Start () {
		
	}
	
	void Update () {
	
	}

	public void StartJackPotAnimation()
	{
		JackPot_amount.text = "0";
		
		// Prize values are multipliers scaled by the bet. For example, "1500" with betPrice 10
		// gives 15000, shown as "15,000". The reel-spin data is used when present, otherwise the
		// first entry of the network jackpot list.
		if(GamePlayDatas.xml_ReelSpin != null){
			jackpot_amount_1.text = string.Format("{0}",Math.Round(Double.Parse(GamePlayDatas.xml_ReelSpin.JACKPOTINFO.JACKPOT.fst) * GamePlayDatas.betPrice,0).ToString("#,##0") );
			jackpot_amount_2.text = string.Format("{0}",Math.Round(Double.Parse(GamePlayDatas.xml_ReelSpin.JACKPOTINFO.JACKPOT.snd) * GamePlayDatas.betPrice,0).ToString("#,##0") );
			jackpot_amount_3.text = string.Format("{0}",Math.Round(Double.Parse(GamePlayDatas.xml_ReelSpin.JACKPOTINFO.JACKPOT.trd) * GamePlayDatas.betPrice,0).ToString("#,##0") );
			jackpot_amount_4.text = string.Format("{0}",Math.Round(Double.Parse(GamePlayDatas.xml_ReelSpin.JACKPOTINFO.JACKPOT.fth) * GamePlayDatas.betPrice,0).ToString("#,##0") );
		}
		else
		{
			jackpot_amount_1.text = string.Format("{0}",Math.Round(Double.Parse(DorteRia.Networks.c_xml.jackpotInfoObj[0]["fst"]) * GamePlayDatas.betPrice,0).ToString("#,##0") );
			jackpot_amount_2.text = string.Format("{0}",Math.Round(Double.Parse(DorteRia.Networks.c_xml.jackpotInfoObj[0]["snd"]) * GamePlayDatas.betPrice,0).ToString("#,##0") );
			jackpot_amount_3.text = string.Format("{0}",Math.Round(Double.Parse(DorteRia.Networks.c_xml.jackpotInfoObj[0]["trd"]) * GamePlayDatas.betPrice,0).ToString("#,##0") );
			jackpot_amount_4.text = string.Format("{0}",Math.Round(Double.Parse(DorteRia.Networks.c_xml.jackpotInfoObj[0]["fth"]) * GamePlayDatas.betPrice,0).ToString("#,##0") );
		}

		if(GamePlayDatas.machineID == 1)
		{
			if(SoundList.isMusicSound)
			{
				AudioController.Stop(SoundList.Sound_Slot1_BGM);
			    AudioController.Play(SoundList.Sound_Slot1_Jackpot);
			}
		}
		else if(GamePlayDatas.machineID == 3)
		{
			if(SoundList.isMusicSound)
			{
				AudioController.Stop(SoundList.Sound_Slot3_BGM);
			    AudioController.Play(SoundList.Sound_Slot3_Jackpot);
			}
		}
		
		if(!Bonus.gameObject.activeSelf)
			Bonus.gameObject.SetActive(true);
		
		if(JackPot.gameObject.activeSelf)
			JackPot.gameObject.SetActive(false);
		
		// Bonus and Frame_BG both move to y=19 over 1 s, and only the Frame_BG tween's completion
		// continues to BonusAppear.
		gameObject.transform.position = new Vector3(0 ,0 ,-10 );
		HOTween.To(Bonus.transform,1f ,new TweenParms().Prop("position", new Vector3(0 ,19 ,-10 )).Ease(EaseType.EaseInOutQuad));
		HOTween.To(Frame_BG,1f ,new TweenParms().Prop("position", new Vector3(0 ,19 ,-10 )).Ease(EaseType.EaseInOutQuad).OnComplete(BonusAppear));
	}

	public void BonusAppear () 
	{
		StartCoroutine("JackPotAppear");
	}

	IEnumerator JackPotAppear()
	{
		yield return new WaitForSeconds(2);

		if(Bonus.gameObject.activeSelf)
		{
			Bonus.gameObject.SetActive(false);
			// Parked off-screen so that the next StartJackPotAnimation slides it in again from
			// below.
			Bonus.position = new Vector3(0,-750,0);
		}
		
		if(!JackPot.gameObject.activeSelf)
			JackPot.gameObject.SetActive(true);
	}

	public void QuitJackPot()
	{
		HOTween.To(JackPot,1f ,new TweenParms().Prop("position", new Vector3(0 ,-750 ,-10 )).Ease(EaseType.EaseInOutQuad));
		HOTween.To(Frame_BG,1f ,new TweenParms().Prop("position", new Vector3(0 ,-750 ,-10 )).Ease(EaseType.EaseInOutQuad).OnComplete(JackPotAllEnd));
	}


    public void JackPotAllEnd()
    {
        // The receipt fields are strings and are parsed here, so a missing or non-numeric field
        // throws before any state is applied.
        DorteRia.Global.GlobalVariable.c_gv.myInfo.coin = System.Int64.Parse(Receipt_JackPot.coin);
        DorteRia.Global.GlobalVariable.c_gv.myInfo.lobby_freespin = System.Int32.Parse(Receipt_JackPot.lobby_freespin);
        DorteRia.Global.GlobalVariable.c_gv.myInfo.level = System.Int32.Parse(Receipt_JackPot.user_level);
        DorteRia.Global.GlobalVariable.c_gv.myInfo.exp = System.Int64.Parse(Receipt_JackPot.exp);

        // iSlotNum is 1-based, hence the -1 to index gameInfoObj.
        DorteRia.Networks.c_xml.gameInfoObj[DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1]["machine_level"] = Receipt_JackPot.machine_level;
        DorteRia.Networks.c_xml.gameInfoObj[DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1]["machine_exp"] = Receipt_JackPot.machine_exp;

		if(GamePlayDatas.machineID == 1)
		{
            gamePlay_SlotManager_1.winPrice += System.Int64.Parse(Receipt_JackPot.jackpot_amount);
		}
		else if(GamePlayDatas.machineID == 3)
		{
            gamePlay_SlotManager_3.winPrice += System.Int64.Parse(Receipt_JackPot.jackpot_amount);
        }

		GameObject.Find("TOP_bar").GetComponent<sc_TopUI>().setCoin(DorteRia.Global.GlobalVariable.c_gv.myInfo.coin);
		

		if(GamePlayDatas.machineID == 1)
		{
			if(SoundList.isMusicSound)
			{
				AudioController.Stop(SoundList.Sound_Slot1_Jackpot);
			    AudioController.Play(SoundList.Sound_Slot1_BGM);
			}
		}
		else if(GamePlayDatas.machineID == 3)
		{
			if(SoundList.isMusicSound)
			{
				AudioController.Stop(SoundList.Sound_Slot3_Jackpot);
			    AudioController.Play(SoundList.Sound_Slot3_BGM);
			}
		}
		
		if(GamePlayDatas.machineID == 1)
		{
            gamePlay_SlotManager_1.total_win += System.Int64.Parse(Receipt_JackPot.jackpot_amount);

            if (Receipt_JackPot.is_machine_levelup.Equals("Y"))
            {
				GamePlayDatas.SlotLevel = System.Int32.Parse(Receipt_JackPot.machine_level);
				gamePlay_SlotManager_1.isLevelUp = true;
            }

			gamePlay_SlotManager_1.TotalWinPopup();
			
			// Moves this object to y=-1500 and puts JackPot back at its resting local position for
			// the next round. Receipt_JackPot is nulled, so a new round needs a fresh server reply
			// before the stop can trigger.
			gameObject.transform.position = new Vector3(0 ,-1500 ,0 );
			JackPot.localPosition = new Vector3(-42.7f ,0 ,0);
			JackPot.gameObject.SetActive(false);
			Receipt_JackPot = null;		
		}
		else if(GamePlayDatas.machineID == 3)
		{
            gamePlay_SlotManager_3.total_win += System.Int64.Parse(Receipt_JackPot.jackpot_amount);

            if (Receipt_JackPot.is_machine_levelup.Equals("Y"))
            {
                GamePlayDatas.SlotLevel = System.Int32.Parse(Receipt_JackPot.machine_level);
				gamePlay_SlotManager_3.isLevelUp = true;
            }

			gamePlay_SlotManager_3.TotalWinPopup();
			
			gameObject.transform.position = new Vector3(0 ,-1500 ,0 );
			JackPot.localPosition = new Vector3(-42.7f ,0 ,0);
			JackPot.gameObject.SetActive(false);
			Receipt_JackPot = null;	
		}
	}

	/// <summary>
	/// Chases a highlight across the four jackpot markers every 0.1 s while the wheel loops. The
	/// count runs 1 to 4: each step turns off the previous marker, and step 4 wraps back to 1. All
	/// four are hidden once the flag drops.
	/// </summary>
	IEnumerator JackPot_effect()
	{
		isjackpot_effect = true;
		int count = 0;
		
		while(isjackpot_effect)
		{
			yield return new WaitForSeconds(0.1f);
			
			count++;
			
			if(count == 1)
			{
				jackpot_4.SetActive(false);
				jackpot_1.SetActive(true);
			}
			else if(count == 2)
			{
				jackpot_1.SetActive(false);
				jackpot_2.SetActive(true);
			}
			else if(count == 3)
			{
				jackpot_2.SetActive(false);
				jackpot_3.SetActive(true);
			}
			else if(count == 4)
			{
				jackpot_3.SetActive(false);
				jackpot_4.SetActive(true);
				count = 0;
			}
		}

		jackpot_1.SetActive(false);
		jackpot_2.SetActive(false);
		jackpot_3.SetActive(false);
		jackpot_4.SetActive(false);
	}
	
	public void StartJackPotWheelSpin()
	{
		if(isSpining)
			return;

		isSpining = true;
		spinmode = 1;
		// Rotation is relative, so this adds one full backward-eased turn from the current angle,
		// then hands over to the endless loop.
		HOTween.To(JackPot_Wheel,1f ,new TweenParms().Prop("eulerAngles", new Vector3(0,0,-360), true).Ease(EaseType.EaseInBack).OnComplete(JackPotWheelSpining)); ////1회전
	}

	public void JackPotWheelSpining()
	{
		StartCoroutine("JackPot_effect");

		StartCoroutine("ResultResponse");

		spinmode = 2;
		SpinTween = HOTween.To(JackPot_Wheel,0.5f ,new TweenParms().Prop("eulerAngles", new Vector3(0,0,-360), true).Ease(EaseType.Linear).Loops(-1,LoopType.Restart)); ////1회전
	}

	/// <summary>
	/// Sends the jackpot request and keeps the wheel looping for at least 2 s, then polls every 0.1
	/// s until the reply handler sets isResponse.
	/// </summary>
	private IEnumerator ResultResponse()
	{
		Protocol_Receipt_JackPot.Request(GamePlayDatas.machineID.ToString());
		yield return new WaitForSeconds(2);

		while(!isResponse)
            yield return new WaitForSeconds(0.1f);

		isResponse_pre = true;
	}

	public void BetweenJackPotWheelSpin1()
	{
		// Clearing isResponse stops later pin contacts from calling this again during the
		// slowdown.
		isResponse = false;
		isResponse_pre = false;
		spinmode = 3;
		SpinTween.Kill();
		// Four whole turns relative to the angle at contact. The wheel therefore comes to rest at
		// the same orientation it had when the pointer touched the winning segment, easing out
		// over 6 s.
		HOTween.To(JackPot_Wheel,6f ,new TweenParms().Prop("eulerAngles", new Vector3(0,0,-360 * 4), true).Ease(EaseType.EaseOutCubic).OnComplete(SpinEnd));
	}

	public void SpinEnd()
	{
		isSpining = false;

		// Restores the pointer flick duration that grew by 0.01 per pin during the slowdown.
		spinpoint.spinpoint_speed = 0.02F;

		StartAfterResponse();
	}

	void StartAfterResponse()
	{
		StartCoroutine("StartGetEffect");
	}

	IEnumerator StartGetEffect()
	{
		// Ends the cycling effect. The 0.2 s wait lets JackPot_effect, which checks every 0.1 s,
		// see the false flag and hide all markers before JackPot_effect_last raises the flag
		// again.
		isjackpot_effect = false;

		yield return new WaitForSeconds(0.2f);

		double amount = Double.Parse(Receipt_JackPot.jackpot_amount);
		float time = 5f;
		float plus_time = 0.01f;
		
		double current_value = 0;
		double increase = 0;
		
		// 5 / 0.01 gives about 500 steps, each waiting at least 0.01 s.
		float count = time / plus_time;

		// Each step adds a rounded share of the total. For example, 123456 / 500 = 246.9, rounded
		// to 247, so the count reaches 123500. The exact amount is written after the loop.
		increase = Math.Round(amount / count,0);
		
		StartCoroutine("JackPot_effect_last");
		
		for(long i = 0; i < count; i++)
		{
			current_value += increase;
			JackPot_amount.text = string.Format("{0}",Math.Round(current_value,0).ToString("#,##0") );
			yield return new WaitForSeconds(plus_time);
		}
		
		isjackpot_effect = false;
		
		current_value = amount;
		JackPot_amount.text = string.Format("{0}",Math.Round(current_value,0).ToString("#,##0") );

		yield return new WaitForSeconds(1);

		QuitJackPot();
	}

	/// <summary>
	/// Lights only the marker named by jackpot_num ("1" to "4") and keeps it lit until
	/// StartGetEffect clears the flag after the count-up.
	/// </summary>
	IEnumerator JackPot_effect_last()
	{
		isjackpot_effect = true;

		if(Receipt_JackPot.jackpot_num.Equals("1"))
		{
			jackpot_1.SetActive(true);
		}
		else if(Receipt_JackPot.jackpot_num.Equals("2"))
		{
			jackpot_2.SetActive(true);
		}
		else if(Receipt_JackPot.jackpot_num.Equals("3"))
		{
			jackpot_3.SetActive(true);
		}
		else if(Receipt_JackPot.jackpot_num.Equals("4"))
		{
			jackpot_4.SetActive(true);
		}
		
		while(isjackpot_effect)
		{
			yield return new WaitForSeconds(0.2f);
		}

		if(Receipt_JackPot.jackpot_num.Equals("1"))
		{
			jackpot_1.SetActive(false);
		}
		else if(Receipt_JackPot.jackpot_num.Equals("2"))
		{
			jackpot_2.SetActive(false);
		}
		else if(Receipt_JackPot.jackpot_num.Equals("3"))
		{
			jackpot_3.SetActive(false);
		}
		else if(Receipt_JackPot.jackpot_num.Equals("4"))
		{
			jackpot_4.SetActive(false);
		}
	}

    public void StartSpin()
    {
		StartJackPotWheelSpin();
    }

	public void Protocol_Receipt_JackPot_Response(ACECASINO_Receipt_JackPot xmlACECASINO_ReceiptJackPot)
	{
		Receipt_JackPot = xmlACECASINO_ReceiptJackPot;
		isResponse = true;
	}
}


/// <summary>
/// Pointer on the jackpot wheel. Each pin it passes flicks it to 45 degrees, and it springs back to
/// 0. Contact with the winning segment after the reply starts the wheel's final slowdown.
/// </summary>
public class SpinPoint : MonoBehaviour {

	public JackPotSpin jackPotSpin;

	private Tweener spinTweener;

	/// <summary>
	/// Name of the last pin hit, so a repeated trigger on the same pin neither replays the sound
	/// nor restarts the flick.
	/// </summary>
	string pre_Collider = string.Empty;
	
	public float spinpoint_speed = 0.02f;

	void Start () {
		
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		// Segment colliders are named like jackpot_num; contact with the matching one only counts
		// once the server reply is in.
		if(jackPotSpin.isResponse && (other.name.Equals(jackPotSpin.Receipt_JackPot.jackpot_num)))
		{
			jackPotSpin.BetweenJackPotWheelSpin1();
		}

		// Pin colliders are recognised by a leading "p"; other colliders skip the flick.
		if(other.name.Substring(0,1).Equals("p"))
		{
			if((!pre_Collider.Equals(other.name)) || pre_Collider == null)
			{
				if(SoundList.isEffectSound)
				{
				    AudioController.Play(SoundList.Sound_Slot1_JackPotPinSound);
				}
				
                pre_Collider = other.name;
				
				if(jackPotSpin.isSpining)
				{
					// Kills the running flick so that a new pin restarts it from wherever the
					// pointer is.
					if(spinTweener != null)
						spinTweener.Kill();
						
					if(jackPotSpin.spinmode == 1)
						spinTweener = HOTween.To(gameObject.transform,0.1f ,new TweenParms().Prop("eulerAngles", new Vector3(0, 0,45)).Ease(EaseType.Linear).OnStepComplete(Init));
						    
					if(jackPotSpin.spinmode == 2)
						spinTweener = HOTween.To(gameObject.transform,0.05f ,new TweenParms().Prop("eulerAngles", new Vector3(0, 0,45)).Ease(EaseType.Linear).OnStepComplete(Init));
				
					if(jackPotSpin.spinmode == 3)
					{
					    // During the slowdown each pin lengthens the flick by 0.01 s. Starting at
					    // 0.02, the flicks take 0.03, 0.04 s and so on.
					    spinpoint_speed += 0.01f;
						spinTweener = HOTween.To(gameObject.transform,spinpoint_speed ,new TweenParms().Prop("eulerAngles", new Vector3(0, 0,45)).Ease(EaseType.Linear).OnStepComplete(Init));
					}
				    
				}
			}
		}
	}
	
	private void Init()
	{
		// Returns the pointer to 0 degrees over 0.1 s after each flick. It is stored in
		// spinTweener so that the next pin can kill it.
		spinTweener = HOTween.To(gameObject.transform,0.1f ,new TweenParms().Prop("eulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.Linear));
	}
	
}
