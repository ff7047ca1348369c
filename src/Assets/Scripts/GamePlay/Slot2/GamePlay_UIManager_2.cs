/*
 * Holds the bet settings of the second slot and mirrors them on screen: the per-line bet, the line
 * count and their product, the total bet. SetInit reads the machine level from c_xml and starts
 * the bet at index level / 2 in the slot info table. The plus, minus and max handlers then move
 * betIdx through that table, and each change ends in SetTotalBet, which also updates the jackpot
 * on the TOP_bar object. The handlers do nothing outside STATE_NORMAL or while isAvailableSpin is
 * false. SetChip takes totalbetPrice from the player's coin, and SetResultUIControll shows the win
 * and refreshes the top bar.
 */
using UnityEngine;
using DorteRia.Networks;
using DorteRia.Global;

public class GamePlay_UIManager_2 : MonoBehaviour
{

    public GamePlay_SlotManager_2 gamePlay_SlotManager;
    public sc_TopUI m_sc_TopUI;
    /// <summary>
    /// Index into c_xml.slotinfoObj. The values -1 and -2 are extra steps below the table holding
    /// bets of 5 and 1, and -3 is set only briefly by betPlus to wrap around.
    /// </summary>
    public int betIdx = 15;
    public int betPrice;
    /// <summary>
    /// The bet before the last change, used to skip table entries whose bet equals it.
    /// </summary>
    public int pre_betPrice;
    public int totalbetPrice;
    public int lineCount = 30;
    public tk2dTextMesh betText;
    public tk2dTextMesh lineText;
    public tk2dTextMesh totalbetText;
    public tk2dTextMesh winText;
    public string xmlData = string.Empty;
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

    //2.UI동 설정 유아이 초기화

    public void SetInit()
    {
        lineText.text = "30";
        // The slot's row in gameInfoObj is iSlotNum - 1, and the start index is machine_level / 2
        // with integer division, e.g. level 7 gives index 3.
        GamePlayDatas.SlotLevel = int.Parse(c_xml.gameInfoObj[GlobalVariable.c_gv.iSlotNum - 1]["machine_level"]);
        betPrice = int.Parse(c_xml.slotinfoObj[(GamePlayDatas.SlotLevel) / 2]["bet"]);
        betIdx = (GamePlayDatas.SlotLevel) / 2;
        winText.text = "0";
        betText.text = string.Format("{0}", int.Parse(c_xml.slotinfoObj[(GamePlayDatas.SlotLevel) / 2]["bet"]).ToString("#,##0"));
        SetTotalBet();
    }

    public void SetChip()
    {
        // Deducts the whole stake (bet × lines) from the stored coin and shows the new balance.
        GlobalVariable.c_gv.myInfo.coin -= totalbetPrice;
        m_sc_TopUI.setCoin(GlobalVariable.c_gv.myInfo.coin);
    }

    public void SetResultUIControll()
    {
        winText.text = string.Format("{0}", gamePlay_SlotManager.winPrice.ToString("#,##0"));

        m_sc_TopUI.setCoin(GlobalVariable.c_gv.myInfo.coin);
        m_sc_TopUI.setLevel(GlobalVariable.c_gv.myInfo.level, GlobalVariable.c_gv.myInfo.exp);
        // The slot level and experience are read straight from gameInfoObj, so this shows whatever
        // values c_xml holds at that moment.
        m_sc_TopUI.setSlot(int.Parse(c_xml.gameInfoObj[GlobalVariable.c_gv.iSlotNum - 1]["machine_level"]), long.Parse(c_xml.gameInfoObj[GlobalVariable.c_gv.iSlotNum - 1]["machine_exp"]));
    }

    public void MoveToLobby()
    {
        GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("LobbyScene", 2);
    }

    //베팅금액을 상승한다.
    public void betPlus()
    {
        if (gamePlay_SlotManager.SlotMode != GamePlayDatas.STATE_NORMAL)//보너스 or 프리스핀일때는 반응 X
        {
            return;
        }

        if (gamePlay_SlotManager.isAvailableSpin)
        {
            if (SoundList.isEffectSound)
                AudioController.Play(SoundList.Sound_Common_Bet);
            pre_betPrice = betPrice;

            // Going up, the order is -2 (bet 1), then -1 (bet 5), then table indexes 0 to
            // SlotLevel - 1, then around to bet 1 again.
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
                // If the next entry repeats the current bet, the method calls itself to take one
                // more step, so each press changes the shown bet; the sound plays again on each
                // such step.
                if (int.Parse(c_xml.slotinfoObj[(betIdx)]["bet"]) == pre_betPrice)
                {
                    betPlus();
                }
                else
                {
                    betPrice = int.Parse(c_xml.slotinfoObj[(betIdx)]["bet"]);//배당금 + 기본금
                    betText.text = string.Format("{0}", betPrice.ToString("#,##0"));
                    SetTotalBet();
                }
            }
            else
            {
                // Setting -3 and recursing lands on -2 with a bet of 1, the bottom of the cycle.
                betIdx = -3;
                betPlus();
            }
        }

    }

    //베팅금액을 감소한다.
    public void betMinus()
    {

        if (gamePlay_SlotManager.SlotMode != GamePlayDatas.STATE_NORMAL)//보너스 or 프리스핀일때는 반응 X
        {
            return;
        }

        if (gamePlay_SlotManager.isAvailableSpin)
        {
            if (SoundList.isEffectSound)
                AudioController.Play(SoundList.Sound_Common_Bet);

            pre_betPrice = betPrice;
            // Going down mirrors betPlus: 0 goes to -1 (bet 5), -1 goes to -2 (bet 1), and from -2
            // the last branch wraps to the top entry, SlotLevel - 1.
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
                // Repeated bets are skipped by recursion, as in betPlus.
                if (int.Parse(c_xml.slotinfoObj[(betIdx)]["bet"]) == pre_betPrice)
                {
                    betMinus();
                }
                else
                {
                    betPrice = int.Parse(c_xml.slotinfoObj[(betIdx)]["bet"]);//배당금 + 기본금
                    betText.text = string.Format("{0}", betPrice.ToString("#,##0"));
                    SetTotalBet();
                }
            }
            else
            {
                betIdx = GamePlayDatas.SlotLevel - 1;
                betPrice = int.Parse(c_xml.slotinfoObj[(betIdx)]["bet"]);//배당금 + 기본금
                betText.text = string.Format("{0}", betPrice.ToString("#,##0"));
                SetTotalBet();
            }
        }
    }

    public void betMax()
    {
        if (gamePlay_SlotManager.SlotMode != GamePlayDatas.STATE_NORMAL)//보너스 or 프리스핀일때는 반응 X
        {
            return;
        }
        if (gamePlay_SlotManager.isAvailableSpin)
        {
            if (SoundList.isEffectSound)
                AudioController.Play(SoundList.Sound_Common_MaxClick);
            // Jumps to the top entry the level allows and also resets the lines to 30.
            betIdx = GamePlayDatas.SlotLevel - 1;
            betPrice = int.Parse(c_xml.slotinfoObj[(betIdx)]["bet"]);//배당금 + 기본금
            betText.text = string.Format("{0}", betPrice.ToString("#,##0"));
            lineCount = 30;
            lineText.text = lineCount.ToString();
            SetTotalBet();
        }
    }

    public void linePlus()
    {
        if (gamePlay_SlotManager.SlotMode != GamePlayDatas.STATE_NORMAL)//보너스 or 프리스핀일때는 반응 X
        {
            return;
        }
        if (gamePlay_SlotManager.isAvailableSpin)
        {
            if (SoundList.isEffectSound)
                AudioController.Play(SoundList.Sound_Common_Bet);
            // Lines cycle through 1 to 30: stepping past 30 wraps to 1, and lineMinus wraps 1 back
            // to 30.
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
        if (gamePlay_SlotManager.SlotMode != GamePlayDatas.STATE_NORMAL)//보너스 or 프리스핀일때는 반응 X
        {
            return;
        }
        if (gamePlay_SlotManager.isAvailableSpin)
        {
            if (SoundList.isEffectSound)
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
        // Total bet is bet × lines, e.g. a bet of 100 on 30 lines gives 3,000; the jackpot is set
        // from the per-line bet only.
        totalbetText.text = string.Format("{0}", (betPrice * lineCount).ToString("#,##0"));
        totalbetPrice = (betPrice * lineCount);
        //Lobby에 ConstantJackPotPrice[0]는 Normal Bet의 JackPot 설정해주는 함수
        GameObject.Find("TOP_bar").GetComponent<sc_TopUI>().JackPotSetting_Normal(betPrice);
    }
}
