/*
 * Keeps the top bar in step with player and slot data. Start finds the text and gauge objects by
 * name and shows the player's level, experience gauge and chips. Outside game state 2 it also
 * shows the current slot's level and gauge, all taken from c_xml tables. The jackpot display
 * either cycles four tiers every two seconds or shows the top tier for a given bet, reading
 * startup data until isFirstSpin is cleared and GamePlayDatas afterwards. The Option, Shop and
 * NeedChips buttons instantiate popups from Resources.
 */
using UnityEngine;
using System.Collections;
using System;
using DorteRia.Global;
using DorteRia.Networks;

public class sc_TopUI : MonoBehaviour {
	
	GameObject gUserInfoTxt;
	GameObject gUserInfoGauge;
	
	GameObject gUserChipTxt;
	
	GameObject gSlotInfoTxt;
	GameObject gSlotInfoGauge;
	
	public Popup_Option popup_Option;
	public Popup_Shop popup_Shop;
	Popup_NeedChips popup_NeedChips;
	
	public tk2dTextMesh _1st;
	public tk2dTextMesh _2nd;
	public tk2dTextMesh _3rd;
	public tk2dTextMesh _4th;

	public tk2dTextMesh JackPot_amount;
	public tk2dTextMesh JackPot_amount_2;
	
	/// <summary>
	/// While true, jackpot amounts come from c_xml.jackpotInfoObj, and after that from
	/// GamePlayDatas.xml_ReelSpin; this class only reads the flag.
	/// </summary>
	public bool isFirstSpin = true;
	
	// Use this for initialization
	void Start () {
		
		gUserInfoTxt = GameObject.Find("txt_user_info");
		gUserInfoGauge = GameObject.Find("info_gauge");
		
		gUserChipTxt = GameObject.Find("num_chips_13chars");
		
		setLevel(GlobalVariable.c_gv.myInfo.level, GlobalVariable.c_gv.myInfo.exp);
		setCoin(GlobalVariable.c_gv.myInfo.coin);
		
		
		// In game state 2 the slot objects are not looked up, so setSlot must not be called then.
		if(GlobalVariable.c_gv.iGameState == 2){
			
		}else{
			gSlotInfoTxt = GameObject.Find("num_slot_info");
			gSlotInfoGauge = GameObject.Find("slotinfo_gauge");

			
			// Slot data rows are 0-based while iSlotNum is 1-based, hence the -1.
			setSlot(int.Parse(c_xml.gameInfoObj[(GlobalVariable.c_gv.iSlotNum -1)]["machine_level"]),
					long.Parse(c_xml.gameInfoObj[(GlobalVariable.c_gv.iSlotNum-1)]["machine_exp"]));
		}
		
	}
	
	public void setCoin(long myCoin){
		
		// "#,##0" adds group separators and drops decimals: 1234567 shows as 1,234,567.
		gUserChipTxt.GetComponent<tk2dTextMesh>().text = string.Format("{0}",myCoin.ToString("#,##0"));
		
	}
	
	public void setLevel(int myLevel, long myExp){
		
		if(GlobalVariable.c_gv.bLogin){
			gUserInfoTxt.GetComponent<tk2dTextMesh>().text = myLevel.ToString() + "  " + GlobalVariable.c_gv.myInfo.fb_fname;
		}else{
			gUserInfoTxt.GetComponent<tk2dTextMesh>().text = myLevel.ToString();
		}
		
		// Level rows are indexed by level-1, so the level must be at least 1 and within the table.
		gUserInfoGauge.GetComponent<tk2dSlicedSprite>().scale = new Vector3(setGaugeWidht(myExp, long.Parse(c_xml.userlevelinfoObj[(myLevel-1)]["max_exp"]),long.Parse(c_xml.userlevelinfoObj[(myLevel-1)]["min_exp"])),1,1);
		
	}
	
	public void setSlot(int machine_level, long machine_exp){
		
		// Also stores the level in GamePlayDatas.SlotLevel.
		GamePlayDatas.SlotLevel = machine_level;
		gSlotInfoTxt.GetComponent<tk2dTextMesh>().text = machine_level.ToString();
		gSlotInfoGauge.GetComponent<tk2dSlicedSprite>().scale = new Vector3(setGaugeWidht(machine_exp, long.Parse(c_xml.slotinfoObj[(machine_level-1)]["max_exp"]),long.Parse(c_xml.slotinfoObj[(machine_level-1)]["min_exp"])),1,1);

	}
	
	/// <summary>
	/// Returns the fraction of the way from min to max, capped at 1 but not floored at 0. Example:
	/// min 100, max 300 and num 250 give 150 / 200 = 0.75.
	/// </summary>
	private float setGaugeWidht(float num, float max, float min){
		
		float q = num-min;
		float w = q / (max - min);
		
		if(w > 1 )	w = 1;
		return w;
	}
	
	/// <summary>
	/// Loops until it is stopped or its object is destroyed. Each pass colours one tier label gold,
	/// greys the other three and shows that tier times betPrice, then waits 2s, cycling fst, snd,
	/// trd, fth.
	/// </summary>
	public System.Collections.IEnumerator JackPotSetting_Progressive(){
		
		int i = 0;
		yield return null;
		while(true){
			
			if(i == 0){
				_1st.color = new Color(1f, 0.82f, 0.25f);
				_2nd.color = new Color(0.61f, 0.53f, 0.48f);
				_3rd.color = new Color(0.61f, 0.53f, 0.48f);
				_4th.color = new Color(0.61f, 0.53f, 0.48f);

				if(isFirstSpin){
					// Example: a fst value of "1.5" with betPrice 1000 shows "1,500".
					JackPot_amount.text = string.Format("{0}",System.Math.Round(double.Parse(c_xml.jackpotInfoObj[0]["fst"]) * GamePlayDatas.betPrice, 0).ToString("#,##0"));
				}else{
					JackPot_amount.text = string.Format("{0}",System.Math.Round(double.Parse(GamePlayDatas.xml_ReelSpin.JACKPOTINFO.JACKPOT.fst) * GamePlayDatas.betPrice, 0).ToString("#,##0"));
				}
			}else if(i == 1){
				_1st.color = new Color(0.61f, 0.53f, 0.48f);
				_2nd.color = new Color(1f, 0.82f, 0.25f);
				_3rd.color = new Color(0.61f, 0.53f, 0.48f);
				_4th.color = new Color(0.61f, 0.53f, 0.48f);

				if(isFirstSpin){
					JackPot_amount.text = string.Format("{0}",System.Math.Round(double.Parse(c_xml.jackpotInfoObj[0]["snd"]) * GamePlayDatas.betPrice, 0).ToString("#,##0"));
				}else{
					JackPot_amount.text = string.Format("{0}",System.Math.Round(double.Parse(GamePlayDatas.xml_ReelSpin.JACKPOTINFO.JACKPOT.snd) * GamePlayDatas.betPrice, 0).ToString("#,##0"));
				}
			}else if(i == 2){
				_1st.color = new Color(0.61f, 0.53f, 0.48f);
				_2nd.color = new Color(0.61f, 0.53f, 0.48f);
				_3rd.color = new Color(1f, 0.82f, 0.25f);
				_4th.color = new Color(0.61f, 0.53f, 0.48f);

				if(isFirstSpin){
					JackPot_amount.text = string.Format("{0}",System.Math.Round(double.Parse(c_xml.jackpotInfoObj[0]["trd"]) * GamePlayDatas.betPrice, 0).ToString("#,##0"));
				}else{
					JackPot_amount.text = string.Format("{0}",System.Math.Round(double.Parse(GamePlayDatas.xml_ReelSpin.JACKPOTINFO.JACKPOT.trd) * GamePlayDatas.betPrice, 0).ToString("#,##0"));
				}
			}else if(i == 3){
				_1st.color = new Color(0.61f, 0.53f, 0.48f);
				_2nd.color = new Color(0.61f, 0.53f, 0.48f);
				_3rd.color = new Color(0.61f, 0.53f, 0.48f);
				_4th.color = new Color(1f, 0.82f, 0.25f);
				
				if(isFirstSpin){
					JackPot_amount.text = string.Format("{0}",System.Math.Round(double.Parse(c_xml.jackpotInfoObj[0]["fth"]) * GamePlayDatas.betPrice, 0).ToString("#,##0"));
				}else{
					JackPot_amount.text = string.Format("{0}",System.Math.Round(double.Parse(GamePlayDatas.xml_ReelSpin.JACKPOTINFO.JACKPOT.fth) * GamePlayDatas.betPrice, 0).ToString("#,##0"));
				}
			}
			
			i++;
			
			if(i ==4 ){
				i = 0;
			}
			
			yield return new WaitForSeconds(2f);
		}
	}
	
	
	/// <summary>
	/// Shows only the fst tier, scaled by the bet passed in rather than by GamePlayDatas.betPrice.
	/// </summary>
	public void JackPotSetting_Normal(int bet){
		if(isFirstSpin){
			JackPot_amount_2.text = string.Format("{0}",System.Math.Round(double.Parse(c_xml.jackpotInfoObj[0]["fst"]) * bet, 0).ToString("#,##0"));
		}else{
			JackPot_amount_2.text = string.Format("{0}",System.Math.Round(double.Parse(GamePlayDatas.xml_ReelSpin.JACKPOTINFO.JACKPOT.fst) * bet, 0).ToString("#,##0"));
		}
	}
	
	public void Click_Option(){
		
		if(SoundList.isEffectSound){
			AudioController.Play(SoundList.Sound_Lobby_Popup);
		}		
		
		// Loads the prefab from Resources/Popup and keeps the new instance; each click makes
		// another instance.
		popup_Option = (Popup_Option)GameObject.Instantiate(Resources.Load("Popup/Popup_Option", typeof(Popup_Option)));
	}
	public void Click_Shop(){
		
		if(SoundList.isEffectSound){
			AudioController.Play(SoundList.Sound_Lobby_Shop);
		}		
		
		popup_Shop = (Popup_Shop)GameObject.Instantiate(Resources.Load("Popup/Popup_Shop", typeof(Popup_Shop)));
}
	
	public void Open_NeedChip(){
		if(SoundList.isEffectSound){
			AudioController.Play(SoundList.Sound_Lobby_Popup);
		}	
		
		popup_NeedChips = (Popup_NeedChips)GameObject.Instantiate(Resources.Load("Popup/Popup_NeedChips", typeof(Popup_NeedChips)));

	}
	
}
