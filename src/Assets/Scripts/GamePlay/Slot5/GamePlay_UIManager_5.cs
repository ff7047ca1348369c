/*
 * Holds the bet and line controls for this slot screen and shows the results of a spin. SetInit,
 * run from Start, reads the machine level and a starting bet from the parsed server XML tables.
 * betPlus, betMinus and betMax walk betIdx through the bet table, and linePlus and lineMinus cycle
 * the line count between 1 and 30. Each of these is ignored unless the slot manager's
 * isAvailableSpin is true, and each change ends in SetTotalBet. SetResultUIControll copies the win
 * amount, coins, user level and machine level from the spin result into the top bar.
 */
using UnityEngine;

public class GamePlay_UIManager_5 : MonoBehaviour
{
    public GamePlay_SlotManager_5 gamePlay_SlotManager;
    public sc_TopUI m_sc_TopUI;

    public int betPrice = 0;
    /// <summary>
    /// Bet in effect before the current step, used to skip table entries equal to it.
    /// </summary>
    public int pre_betPrice = 0;
    public tk2dTextMesh betText;
    public tk2dTextMesh lineText;
    public tk2dTextMesh totalbetText;
    public tk2dTextMesh winText;
    public string xmlData = string.Empty;
    /// <summary>
    /// Index into slotinfoObj, or a negative marker for the two small bets below the table: -1
    /// means a bet of 5, -2 a bet of 1, and -3 is only a passing value on the way up to -2.
    /// </summary>
    public int betIdx = 15;

    public int lineCount = 30;
    /// <summary>
    /// Never read in this class.
    /// </summary>
    private bool isSwitch = true;
    // Use this for initialization
    void Start()
    {
        SetInit();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetInit()
    {
        lineText.text = "30";
        // The starting bet index is (SlotLevel + 1) / 2 with integer division, e.g. level 5 gives
        // index 3 and level 4 gives index 2.
        GamePlayDatas.SlotLevel =
                   int.Parse(DorteRia.Networks.c_xml.gameInfoObj[DorteRia.Global.GlobalVariable.c_gv.iSlotNum - 1]["machine_level"]);

        betPrice = int.Parse(DorteRia.Networks.c_xml.slotinfoObj[(GamePlayDatas.SlotLevel + 1) / 2]["bet"]);
        betIdx = (GamePlayDatas.SlotLevel + 1) / 2;
        winText.text = "0";
        betText.text = DorteRia.Networks.c_xml.slotinfoObj[(GamePlayDatas.SlotLevel + 1) / 2]["bet"];
        SetTotalBet();
    }

    public void SetResultUIControll()
    {
        // The result fields arrive as strings; any that is not numeric throws in Parse.
        winText.text = GamePlayDatas.xml_ReelSpin.total_amount;
        m_sc_TopUI.setCoin(long.Parse(GamePlayDatas.xml_ReelSpin.coin));
        m_sc_TopUI.setLevel(int.Parse(GamePlayDatas.xml_ReelSpin.user_level), long.Parse(GamePlayDatas.xml_ReelSpin.exp));
        m_sc_TopUI.setSlot(int.Parse(GamePlayDatas.xml_ReelSpin.machine_level), long.Parse(GamePlayDatas.xml_ReelSpin.machine_exp));
    }

    public void MoveToLobby()
    {
        GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("LobbyScene", 2);
    }

    public void betPlus()
    {
        if (gamePlay_SlotManager.isAvailableSpin != false)
        {
            pre_betPrice = betPrice;
            // Stepping up from the bet-of-1 marker goes to the bet-of-5 marker.
            if (betIdx == -2)
            {
                betIdx += 1;
                betPrice = 5;
                betText.text = betPrice.ToString();
                SetTotalBet();
            }
            else if (betIdx == -3)
            {
                betIdx += 1;
                betPrice = 1;
                betText.text = betPrice.ToString();
                SetTotalBet();
            }
            else if (GamePlayDatas.SlotLevel >  betIdx + 1)
            {
                betIdx += 1;
                // A table entry equal to the bet just left is skipped by calling betPlus again,
                // which moves one more step up.
                if (int.Parse(DorteRia.Networks.c_xml.slotinfoObj[betIdx]["bet"]) 
                         == pre_betPrice )
                {
                    betPlus();
                }
                else
                {
                    betPrice = int.Parse(DorteRia.Networks.c_xml.slotinfoObj[betIdx]["bet"]);
                    betText.text = betPrice.ToString();
                    SetTotalBet();
                }
            }
            else
            {
                // Past the top the index wraps to -3, and the recursive call turns it into -2 with
                // a bet of 1.
                betIdx = -3;
                betPlus();
            }
        }

    }

    public void betMinus()
    {
        if (gamePlay_SlotManager.isAvailableSpin != false)
        {
            pre_betPrice = betPrice;
            // Below table index 0 come the bet-of-5 marker and then the bet-of-1 marker.
            if (betIdx == 0)
            {
                betIdx -= 1;
                betPrice = 5;
                betText.text = betPrice.ToString();
                SetTotalBet();
            }
            else if (betIdx == -1)
            {
                betIdx -= 1;
                betPrice = 1;
                betText.text = betPrice.ToString();
                SetTotalBet();
            }
            else if (0 < betIdx)
            {
                betIdx -= 1;
                // An equal neighbouring bet is skipped by stepping down again.
                if (int.Parse(DorteRia.Networks.c_xml.slotinfoObj[betIdx]["bet"]) == pre_betPrice)
                {
                    betMinus();
                }
                else
                {
                    betPrice = int.Parse(DorteRia.Networks.c_xml.slotinfoObj[betIdx]["bet"]);
                    betText.text = betPrice.ToString();
                    SetTotalBet();
                }
            }
            else
            {
                // Reached from -2 (the bet of 1), this wraps to the highest bet the machine level
                // allows.
                betIdx = GamePlayDatas.SlotLevel - 1;
                betPrice = int.Parse(DorteRia.Networks.c_xml.slotinfoObj[betIdx]["bet"]);
                betText.text = betPrice.ToString();
                SetTotalBet();
            }
        }
    }

    public void betMax()
    {
        if (gamePlay_SlotManager.isAvailableSpin != false)
        {
            // Jumps straight to the top index without the duplicate check the step methods use.
            betIdx = GamePlayDatas.SlotLevel - 1;
            betPrice = int.Parse(DorteRia.Networks.c_xml.slotinfoObj[betIdx]["bet"]);
            betText.text = betPrice.ToString();
            SetTotalBet();
        }
    }

    public void linePlus()
    {
        if (gamePlay_SlotManager.isAvailableSpin != false)
        {
            // Lines wrap from 30 back to 1.
            if (30 > lineCount)
            {
                lineCount += 1;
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
        if (gamePlay_SlotManager.isAvailableSpin != false)
        {
            // Lines wrap from 1 up to 30.
            if (1 < lineCount)
            {
                lineCount -= 1;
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
        // Total is bet per line times lines, e.g. 5 × 30 = 150.
        totalbetText.text = (betPrice * lineCount).ToString();
    }

}
