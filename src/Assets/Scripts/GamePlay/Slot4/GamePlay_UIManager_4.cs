/*
 * Holds the slot's bet-per-line, line count and total bet, and shows each of them in tk2d text
 * meshes. Every bet and line control returns early unless the slot manager is in STATE_NORMAL with
 * isAvailableSpin set. Bet steps walk the rows of c_xml.slotinfoObj from 0 to SlotLevel - 1. Two
 * extra prices, 5 and 1, are reached through negative betIdx values. SetChip takes the total bet
 * from the player's coins, SetResultUIControll refreshes the win and top bar, and SetTotalBet
 * keeps totalbetPrice and the jackpot display in step.
 */
using UnityEngine;

using c_gv = DorteRia.Global.GlobalVariable.c_gv;
using DorteRia.Networks;

public class GamePlay_UIManager_4 : MonoBehaviour
{
    public GamePlay_SlotManager_4 gamePlay_SlotManager;

    public sc_TopUI m_sc_TopUI;

    public int betPrice = 0;
    public int pre_betPrice = 0;
    public int totalbetPrice = 0;
    public tk2dTextMesh betText;
    public tk2dTextMesh lineText;
    public tk2dTextMesh totalbetText;
    public tk2dTextMesh winText;

    public string xmlData = string.Empty;

    /// <summary>
    /// A value of 0 or more indexes slotinfoObj. -1 stands for price 5 and -2 for price 1. -3
    /// exists only briefly inside betPlus while it wraps. The initial value is replaced by SetInit.
    /// </summary>
    public int betIdx = 15;
    public int lineCount = 30;

    bool isSwitch = true;

    void Start()
    {
        SetInit();
    }

    void Update()
    {

    }

    public void SetInit()
    {
        // Matches the default lineCount of 30.
        lineText.text = "30";

        //default bet setting
        GamePlayDatas.SlotLevel = int.Parse(c_xml.gameInfoObj[c_gv.iSlotNum - 1]["machine_level"]);
        // Starts at the middle of the unlocked table through integer division. For example,
        // SlotLevel 7 gives betIdx 3, the fourth row.
        betPrice = int.Parse(c_xml.slotinfoObj[GamePlayDatas.SlotLevel / 2]["bet"]);
        betIdx = GamePlayDatas.SlotLevel / 2;
        winText.text = "0";

        betText.text = string.Format("{0}", int.Parse(c_xml.slotinfoObj[GamePlayDatas.SlotLevel / 2]["bet"]).ToString("#,##0"));

        SetTotalBet ();
    }

    public void SetChip()
    {
        SetTotalBet ();
        // SetTotalBet runs first so the deduction uses the current bet. For example, 100 per line
        // × 30 lines takes 3,000 coins.
        c_gv.myInfo.coin -= totalbetPrice;
        m_sc_TopUI.setCoin(c_gv.myInfo.coin);
    }

    public void SetResultUIControll()
    {
		winText.text = string.Format("{0}", gamePlay_SlotManager.winPrice.ToString("#,##0"));

		m_sc_TopUI.setCoin(c_gv.myInfo.coin);
        m_sc_TopUI.setLevel(c_gv.myInfo.level, c_gv.myInfo.exp);
        // The slot level and exp are read again from gameInfoObj rather than from cached values.
        m_sc_TopUI.setSlot(int.Parse(c_xml.gameInfoObj[c_gv.iSlotNum - 1]["machine_level"]), long.Parse(c_xml.gameInfoObj[c_gv.iSlotNum - 1]["machine_exp"]));
    }

    public void MoveToLobby()
    {
		GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("LobbyScene", 2);
	}

	#region Item function

    public void betPlus()
    {
        if (gamePlay_SlotManager.SlotMode != GamePlayDatas.STATE_NORMAL) {
            return;
        }

		if(gamePlay_SlotManager.isAvailableSpin)
		{
			if(SoundList.isEffectSound)
				AudioController.Play(SoundList.Sound_Common_Bet);

            pre_betPrice = betPrice;

            // Going up, the cycle runs 1 → 5 → row 0 → … → row SlotLevel-1, then wraps back to 1.
            if (betIdx == -2)
            {
                betIdx++;
                betPrice = 5;
                betText.text = string.Format("{0}", betPrice.ToString("#,##0"));
                SetTotalBet();
            }
            else if (betIdx == -3)
            {
                betIdx++;
                betPrice = 1;
                betText.text = string.Format("{0}", betPrice.ToString("#,##0"));
                SetTotalBet();
            }
            else if (GamePlayDatas.SlotLevel > betIdx + 1)
            {
                betIdx++;

                // A row with the same price as before is skipped by recursing. pre_betPrice is
                // reassigned to the unchanged betPrice, so the comparison still uses the original
                // price.
                if (int.Parse(c_xml.slotinfoObj [betIdx]["bet"]) == pre_betPrice)
                {
                    betPlus ();
                }
                else
                {
                    betPrice = int.Parse(c_xml.slotinfoObj [betIdx]["bet"]);
                    betText.text = string.Format("{0}", betPrice.ToString("#,##0"));
                    SetTotalBet();
                }
            }
            else
            {
                // -3 makes the recursive call take the -3 branch, which sets price 1 and betIdx
                // -2.
                betIdx = -3;

                betPlus();
            }
        }
    }

    public void betMinus()
    {
        if (gamePlay_SlotManager.SlotMode != GamePlayDatas.STATE_NORMAL) {
            return;
        }

		if(gamePlay_SlotManager.isAvailableSpin)
		{
			if(SoundList.isEffectSound)
				AudioController.Play(SoundList.Sound_Common_Bet);

            pre_betPrice = betPrice;

            // Going down, the cycle runs row 0 → 5 → 1, then wraps to the top row. This mirrors
            // betPlus, so -1 is 5 and -2 is 1.
            if (betIdx == 0)
            {
                betIdx--;
                betPrice = 5;
                betText.text = string.Format("{0}", betPrice.ToString("#,##0"));
                SetTotalBet();
            }
            else if (betIdx == -1)
            {
                betIdx--;
                betPrice = 1;
                betText.text = string.Format("{0}", betPrice.ToString("#,##0"));
                SetTotalBet();
            }
            else if (0 < betIdx)
            {
                betIdx--;

                // Duplicate prices are skipped by recursing. Reaching row 0 this way continues
                // into the 5 step.
                if (int.Parse(c_xml.slotinfoObj [betIdx]["bet"]) == pre_betPrice)
                {
                    betMinus ();
                }
                else
                {
                    betPrice = int.Parse(c_xml.slotinfoObj [betIdx]["bet"]);
                    betText.text = string.Format("{0}", betPrice.ToString("#,##0"));
                    SetTotalBet();
                }
            }
            else
            {
                // Reached from -2, after price 1, and wraps to the highest unlocked row.
                betIdx = GamePlayDatas.SlotLevel - 1;

                betPrice = int.Parse(c_xml.slotinfoObj [betIdx]["bet"]);
                betText.text = string.Format("{0}", betPrice.ToString("#,##0"));
                SetTotalBet();
            }
        }
    }

    public void betMax()
    {
        if (gamePlay_SlotManager.SlotMode != GamePlayDatas.STATE_NORMAL) {
            return;
        }

		if(gamePlay_SlotManager.isAvailableSpin)
		{
			if(SoundList.isEffectSound)
				AudioController.Play(SoundList.Sound_Common_MaxClick);

            // Jumps to the top unlocked row and all 30 lines in one step.
            betIdx = GamePlayDatas.SlotLevel - 1;
            betPrice = int.Parse(c_xml.slotinfoObj [betIdx]["bet"]);
            betText.text = string.Format("{0}", betPrice.ToString("#,##0"));

            lineCount = 30;
            lineText.text = lineCount.ToString();
            SetTotalBet();
        }
    }

    public void linePlus()
    {
        if (gamePlay_SlotManager.SlotMode != GamePlayDatas.STATE_NORMAL) {
            return;
        }

		if(gamePlay_SlotManager.isAvailableSpin)
		{
			if(SoundList.isEffectSound)
				AudioController.Play(SoundList.Sound_Common_Bet);

            // Lines run from 1 to 30: plus wraps from 30 to 1, and minus below wraps from 1 to 30.
            if (30 > lineCount)
            {
                lineCount++;
                lineText.text = lineCount.ToString();
                SetTotalBet();
            }
            else
            {
                lineCount = 1;
                lineText.text = lineCount.ToString();
                SetTotalBet();
            }
        }
    }

    public void lineMinus()
    {
        if (gamePlay_SlotManager.SlotMode != GamePlayDatas.STATE_NORMAL) {
            return;
        }

		if(gamePlay_SlotManager.isAvailableSpin)
		{
			if(SoundList.isEffectSound)
				AudioController.Play(SoundList.Sound_Common_Bet);

            if (1 < lineCount)
            {
                lineCount--;
                lineText.text = lineCount.ToString();
                SetTotalBet();
            }
            else
            {
                lineCount = 30;
                lineText.text = lineCount.ToString();
                SetTotalBet();
            }
        }
    }

    public void SetTotalBet()
    {
        // For example, betPrice 100 with 30 lines shows "3,000" through "#,##0" and stores 3000.
        totalbetText.text = string.Format("{0}", (betPrice * lineCount).ToString("#,##0"));
        totalbetPrice = betPrice * lineCount;

        // Looks up "TOP_bar" by name on every call, so that object must exist in the scene.
        GameObject.Find ("TOP_bar").GetComponent<sc_TopUI> ().JackPotSetting_Normal (betPrice);
    }
    #endregion
}
