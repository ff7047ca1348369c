/*
 * Holds the slot-1 bet controls and shows the bet, line count, total bet and win on text meshes.
 * SetInit reads the machine level from the loaded game info and starts the bet at the row at half
 * that level. The bet and line buttons then step betIdx and lineCount through wrapping cycles.
 * Every change goes through SetTotalBet, which recomputes the total, restarts the jackpot
 * coroutine on the top bar and publishes the bet to GamePlayDatas. SetChip takes the total bet
 * from the player's coin, and SetResultUIControll later refreshes the win, coin, level and slot
 * progress.
 */
using DorteRia.Global;
using DorteRia.Networks;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using UnityEngine;
using Object = UnityEngine.Object;

public class GamePlay_UIManager_1 : MonoBehaviour
{
	public GamePlay_SlotManager_1 gamePlay_SlotManager;
	public sc_TopUI m_sc_TopUI;
	public int betPrice;
	/// <summary>
	/// Bet before the latest step. betPlus and betMinus compare the new row's bet against it so
	/// that rows with the same value are skipped.
	/// </summary>
	public int pre_betPrice;
	/// <summary>
	/// Bet times lines. It is computed in SetTotalBet and taken from the coin by SetChip.
	/// </summary>
	public int totalbetPrice;
	public tk2dTextMesh betText;
	public tk2dTextMesh lineText;
	public tk2dTextMesh totalbetText;
	public tk2dTextMesh winText;
	public string xmlData = string.Empty;
	/// <summary>
	/// Paired with betPrice: -2 means a bet of 1, -1 means 5, and 0 or above means the bet column
	/// of that slotinfoObj row. -3 appears only briefly while betPlus wraps.
	/// </summary>
	public int betIdx = 15;
	public int lineCount = 30;
	private bool isSwitch = true;
	
	private void Start()
	{
		this.SetInit();
	}
	
	private void Update()
	{
	}
	
	public void SetInit()
	{
		this.lineText.text = "30";
		// The game info row is iSlotNum - 1, so iSlotNum counts from 1.
		GamePlayDatas.SlotLevel = int.Parse(c_xml.gameInfoObj[GlobalVariable.c_gv.iSlotNum - 1]["machine_level"]);
		// Starts at the middle of the unlocked rows. For example, level 7 gives 7 / 2 = 3, so the
		// bet comes from row 3.
		this.betPrice = int.Parse(c_xml.slotinfoObj[GamePlayDatas.SlotLevel / 2]["bet"]);
		this.betIdx = GamePlayDatas.SlotLevel / 2;
		this.winText.text = "0";
		this.betText.text = string.Format("{0}", int.Parse(c_xml.slotinfoObj[GamePlayDatas.SlotLevel / 2]["bet"]).ToString("#,##0"));
		this.SetTotalBet();
	}
	
	public void SetChip()
	{
		// Subtracts the current total bet from the stored coin, then shows the new balance.
		GlobalVariable.c_gv.myInfo.coin -= this.totalbetPrice;
		this.m_sc_TopUI.setCoin(GlobalVariable.c_gv.myInfo.coin);
	}
	
	public void SetResultUIControll()
	{
		this.winText.text = string.Format("{0}", this.gamePlay_SlotManager.winPrice.ToString("#,##0"));
		this.m_sc_TopUI.setCoin(GlobalVariable.c_gv.myInfo.coin);
		this.m_sc_TopUI.setLevel(GlobalVariable.c_gv.myInfo.level, GlobalVariable.c_gv.myInfo.exp);
		// Machine exp is parsed as a long, while the machine level is parsed as an int.
		this.m_sc_TopUI.setSlot(int.Parse(c_xml.gameInfoObj[GlobalVariable.c_gv.iSlotNum - 1]["machine_level"]), long.Parse(c_xml.gameInfoObj[GlobalVariable.c_gv.iSlotNum - 1]["machine_exp"]));
	}
	
	public void Response()
	{
		// Reads the whole XML file from the StreamingAssets folder into xmlData, then parses it as
		// a SLOTLEVELINFO_xml document.
		StreamReader streamReader = new StreamReader(Application.streamingAssetsPath + "/Test.xml");
		this.xmlData = streamReader.ReadToEnd();
		streamReader.Close();
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(SLOTLEVELINFO_xml));
		xmlSerializer.Deserialize(new StringReader(this.xmlData));
	}
	
	public void MoveToLobby()
	{
		GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("LobbyScene", 2);
	}
	
	public void betPlus()
	{
		// Bet and line changes are ignored outside normal mode and while a spin is unavailable.
		if (this.gamePlay_SlotManager.SlotMode != GamePlayDatas.STATE_NORMAL)
		{
			return;
		}
		if (this.gamePlay_SlotManager.isAvailableSpin)
		{
			if (SoundList.isEffectSound)
			{
				AudioController.Play(SoundList.Sound_Common_Bet);
			}
			this.pre_betPrice = this.betPrice;
			// The upward cycle is 1, then 5, then rows 0 to SlotLevel - 1, then back to 1.
			if (this.betIdx == -2)
			{
				this.betIdx++;
				this.betPrice = 5;
				this.betText.text = string.Format("{0}", this.betPrice.ToString("#,##0"));
				this.SetTotalBet();
			}
			else if (this.betIdx == -3)
			{
				this.betIdx++;
				this.betPrice = 1;
				this.betText.text = string.Format("{0}", this.betPrice.ToString("#,##0"));
				this.SetTotalBet();
			}
			else if (GamePlayDatas.SlotLevel > this.betIdx + 1)
			{
				this.betIdx++;
				if (int.Parse(c_xml.slotinfoObj[this.betIdx]["bet"]) == this.pre_betPrice)
				{
					// When the new row has the same bet as before, the method recurses to step
					// again. For example, 5 followed by a row with bet 5 jumps on to the next row.
					this.betPlus();
				}
				else
				{
					this.betPrice = int.Parse(c_xml.slotinfoObj[this.betIdx]["bet"]);
					this.betText.text = string.Format("{0}", this.betPrice.ToString("#,##0"));
					this.SetTotalBet();
				}
			}
			else
			{
				// At the top row the index wraps to -3, and the recursive call turns that into -2
				// with a bet of 1.
				this.betIdx = -3;
				this.betPlus();
			}
		}
	}
	
	public void betMinus()
	{
		if (this.gamePlay_SlotManager.SlotMode != GamePlayDatas.STATE_NORMAL)
		{
			return;
		}
		if (this.gamePlay_SlotManager.isAvailableSpin)
		{
			if (SoundList.isEffectSound)
			{
				AudioController.Play(SoundList.Sound_Common_Bet);
			}
			this.pre_betPrice = this.betPrice;
			// The downward cycle runs from row SlotLevel - 1 down to row 0, then 5, then 1, then
			// back to the top row.
			if (this.betIdx == 0)
			{
				this.betIdx--;
				this.betPrice = 5;
				this.betText.text = string.Format("{0}", this.betPrice.ToString("#,##0"));
				this.SetTotalBet();
			}
			else if (this.betIdx == -1)
			{
				this.betIdx--;
				this.betPrice = 1;
				this.betText.text = string.Format("{0}", this.betPrice.ToString("#,##0"));
				this.SetTotalBet();
			}
			else if (0 < this.betIdx)
			{
				this.betIdx--;
				if (int.Parse(c_xml.slotinfoObj[this.betIdx]["bet"]) == this.pre_betPrice)
				{
					this.betMinus();
				}
				else
				{
					this.betPrice = int.Parse(c_xml.slotinfoObj[this.betIdx]["bet"]);
					this.betText.text = string.Format("{0}", this.betPrice.ToString("#,##0"));
					this.SetTotalBet();
				}
			}
			else
			{
				// Reached from -2 (bet 1) or -3, and wraps to the highest unlocked row.
				this.betIdx = GamePlayDatas.SlotLevel - 1;
				this.betPrice = int.Parse(c_xml.slotinfoObj[this.betIdx]["bet"]);
				this.betText.text = string.Format("{0}", this.betPrice.ToString("#,##0"));
				this.SetTotalBet();
			}
		}
	}
	
	public void betMax()
	{
		if (this.gamePlay_SlotManager.SlotMode != GamePlayDatas.STATE_NORMAL)
		{
			return;
		}
		if (this.gamePlay_SlotManager.isAvailableSpin)
		{
			if (SoundList.isEffectSound)
			{
				AudioController.Play(SoundList.Sound_Common_MaxClick);
			}
			// Jumps straight to the top row and the full 30 lines, without the duplicate-bet
			// check.
			this.betIdx = GamePlayDatas.SlotLevel - 1;
			this.betPrice = int.Parse(c_xml.slotinfoObj[this.betIdx]["bet"]);
			this.betText.text = string.Format("{0}", this.betPrice.ToString("#,##0"));
			this.lineCount = 30;
			this.lineText.text = this.lineCount.ToString();
			this.SetTotalBet();
		}
	}
	
	public void linePlus()
	{
		if (this.gamePlay_SlotManager.SlotMode != GamePlayDatas.STATE_NORMAL)
		{
			return;
		}
		if (this.gamePlay_SlotManager.isAvailableSpin)
		{
			if (SoundList.isEffectSound)
			{
				AudioController.Play(SoundList.Sound_Common_Bet);
			}
			// Lines cycle from 1 to 30, and 30 wraps to 1.
			if (30 > this.lineCount)
			{
				this.lineCount++;
				this.lineText.text = this.lineCount.ToString();
				this.SetTotalBet();
			}
			else
			{
				this.lineCount = 1;
				this.lineText.text = this.lineCount.ToString();
				this.SetTotalBet();
			}
		}
	}
	
	public void lineMinus()
	{
		if (this.gamePlay_SlotManager.SlotMode != GamePlayDatas.STATE_NORMAL)
		{
			return;
		}
		if (this.gamePlay_SlotManager.isAvailableSpin)
		{
			if (SoundList.isEffectSound)
			{
				AudioController.Play(SoundList.Sound_Common_Bet);
			}
			// 1 wraps to 30.
			if (1 < this.lineCount)
			{
				this.lineCount--;
				this.lineText.text = this.lineCount.ToString();
				this.SetTotalBet();
			}
			else
			{
				this.lineCount = 30;
				this.lineText.text = this.lineCount.ToString();
				this.SetTotalBet();
			}
		}
	}
	
	public void SetTotalBet()
	{
		// Example: a bet of 100 on 30 lines shows 3,000 and sets totalbetPrice to 3000.
		this.totalbetText.text = string.Format("{0}", (this.betPrice * this.lineCount).ToString("#,##0"));
		this.totalbetPrice = this.betPrice * this.lineCount;
		// Stopping the coroutine by name before restarting it keeps these calls from stacking
		// copies.
		GameObject.Find("TOP_bar").GetComponent<sc_TopUI>().StopCoroutine("JackPotSetting_Progressive");
		GameObject.Find("TOP_bar").GetComponent<sc_TopUI>().StartCoroutine("JackPotSetting_Progressive");
		GamePlayDatas.betPrice = this.betPrice;
	}
}
