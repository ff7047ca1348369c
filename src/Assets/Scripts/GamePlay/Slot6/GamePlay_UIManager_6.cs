/*
 * Drives the bet and line controls of slot 6 and the result text. SetInit, run from Start, reads
 * the machine level and picks a starting bet from the slotinfoObj table. betPlus, betMinus and
 * betMax walk that table, and each change ends in SetTotalBet. Every control does nothing unless
 * the slot manager reports isAvailableSpin.
 */
using UnityEngine;
using DorteRia.Networks;
using DorteRia.Global;

public class GamePlay_UIManager_6 : MonoBehaviour {
	public GamePlay_SlotManager_6 gamePlay_SlotManager;
	public sc_TopUI m_sc_TopUI;

	public int betPrice;
	public int pre_betPrice;
	public tk2dTextMesh betText;			// Base on xml
	public tk2dTextMesh lineText;
	public tk2dTextMesh totalbetText;
	public tk2dTextMesh winText;

	public string xmlData = string.Empty;
	/// <summary>
	/// Row of slotinfoObj for the current bet, from 0 to SlotLevel - 1; -1 and -2 stand for the
	/// fixed bets 5 and 1, and -3 exists only briefly inside betPlus.
	/// </summary>
	public int betIdx = 15;
	public int lineCount = 30;
	private bool isSwitch = true;


	void Start () {
		SetInit ();
	}

	void Update () {
	
	}

	public void SetInit()
	{
		lineText.text = "30";
		GamePlayDatas.SlotLevel = int.Parse (c_xml.gameInfoObj [GlobalVariable.c_gv.iSlotNum - 1] ["machine_level"]); 
		// Starts at row (level + 1) / 2, so SlotLevel 7 gives row 4.
		betPrice = int.Parse (c_xml.slotinfoObj[(GamePlayDatas.SlotLevel+1)/2]["bet"]);
		betIdx = (GamePlayDatas.SlotLevel+1)/2;
		winText.text = "0";
		betText.text = c_xml.slotinfoObj [(GamePlayDatas.SlotLevel+1)/2] ["bet"];
		SetTotalBet ();
	}

	public void SetResultUIControll()
	{
		winText.text = GamePlayDatas.xml_ReelSpin.total_amount;
		m_sc_TopUI.setCoin(long.Parse(GamePlayDatas.xml_ReelSpin.coin));

		m_sc_TopUI.setLevel(int.Parse(GamePlayDatas.xml_ReelSpin.user_level) ,long.Parse(GamePlayDatas.xml_ReelSpin.exp));
		m_sc_TopUI.setSlot(int.Parse(GamePlayDatas.xml_ReelSpin.machine_level) ,long.Parse(GamePlayDatas.xml_ReelSpin.machine_exp));
	}

	public void MoveToLobby()
	{
		GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("LobbyScene",2);
	}

	/// <summary>
	/// Cycles upward through fixed 1, fixed 5, table rows 0 to SlotLevel - 1, then back to 1. At
	/// the top it sets -3 and recurses to land on 1, so with SlotLevel 5 at row 4 the next press
	/// gives bet 1 at index -2.
	/// </summary>
	public void betPlus()
	{
		if (gamePlay_SlotManager.isAvailableSpin) {
			pre_betPrice = betPrice;
			if(betIdx == -2)
			{
				betIdx ++;
				betPrice = 5;
				betText.text = betPrice.ToString();
				SetTotalBet ();
			}
			else if(betIdx == -3)
			{
				betIdx ++;
				betPrice = 1;
				betText.text = betPrice.ToString();
				SetTotalBet ();
			}
			else if (GamePlayDatas.SlotLevel > betIdx+1) {
				betIdx ++;
				// A row whose bet equals the previous one is skipped by recursing; pre_betPrice
				// keeps its value because betPrice has not changed yet.
				if (int.Parse(c_xml.slotinfoObj[betIdx]["bet"]) == pre_betPrice){
					betPlus();
				}
				else {
					betPrice = int.Parse(c_xml.slotinfoObj[betIdx]["bet"]);
					betText.text = betPrice.ToString();
					SetTotalBet ();
				}
			}
			else {
				betIdx = -3;
				betPlus();
			}
		}
	}

	/// <summary>
	/// Mirrors betPlus: it walks the rows down to 0, then gives 5, then 1, then wraps to the top
	/// row, SlotLevel - 1.
	/// </summary>
	public void betMinus()
	{
		if (gamePlay_SlotManager.isAvailableSpin) {
			pre_betPrice = betPrice;
			if(betIdx == 0)
			{
				betIdx --;
				betPrice = 5;
				betText.text = betPrice.ToString();
				SetTotalBet ();
			}
			else if(betIdx == -1)
			{
				betIdx --;
				betPrice = 1;
				betText.text = betPrice.ToString();
				SetTotalBet ();
			}
			else if (0 < betIdx) {
				betIdx --;
				if (int.Parse(c_xml.slotinfoObj[betIdx]["bet"]) == pre_betPrice){
					betMinus();
				}
				else {
					betPrice = int.Parse(c_xml.slotinfoObj[betIdx]["bet"]);
					betText.text = betPrice.ToString();
					SetTotalBet ();
				}
			}
			else {
				betIdx = GamePlayDatas.SlotLevel-1;
				betPrice = int.Parse(c_xml.slotinfoObj[betIdx]["bet"]);
				betText.text = betPrice.ToString();
				SetTotalBet ();
			}

		}
	}

	public void betMax()
	{
		if (gamePlay_SlotManager.isAvailableSpin) {
			betIdx = GamePlayDatas.SlotLevel-1;
			betPrice = int.Parse(c_xml.slotinfoObj[betIdx]["bet"]);
			betText.text = betPrice.ToString();
			SetTotalBet ();
		}
	}

	public void linePlus()
	{
		if (gamePlay_SlotManager.isAvailableSpin) {
			
			// Lines wrap between 1 and 30 in both directions.
			if (lineCount < 30) {
				lineCount ++;
				lineText.text = lineCount.ToString ();
				SetTotalBet ();
			}
			else {
				lineCount = 1;
				lineText.text = lineCount.ToString ();
				SetTotalBet ();
			}
		}
	}

	public void lineMinus()
	{
		if (gamePlay_SlotManager.isAvailableSpin){
			if (lineCount > 1) {
				lineCount--;
				lineText.text = lineCount.ToString ();
				SetTotalBet ();
			}
			else {
				lineCount = 30;
				lineText.text = lineCount.ToString ();
				SetTotalBet ();
			}
		}
	}

	public void SetTotalBet()
	{
		// Total bet is bet times lines, e.g. 100 * 30 = 3000.
		totalbetText.text = (betPrice * lineCount).ToString ();
	}

}
