/*
 * Handles the lobby's slot buttons. touchBtnSlot stores the chosen slot number and posts the
 * in-game info request, choosing the endpoint and credentials by login state. Response_IngameInfo
 * then loads the scene named after that same number.
 */
using UnityEngine;
using System.Collections.Generic;
using DorteRia.Networks;
using DorteRia.Define;
using DorteRia.Util;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

// 로비의 슬롯 선택 ("SLOT_list"): 슬롯 번호를 정하고 그 슬롯의 인게임 정보를 받은 뒤 "GamePlay_SlotN" 으로 이동.
public class sc_LobbySlotUI : MonoBehaviour
{
    public void touchBtnSlot(int slotNum)
    {
        c_util.L_LOG("touchBtnSlot " + slotNum);
        // Read later by Response_IngameInfo and by the slot scene as its machine id.
        c_gv.iSlotNum = slotNum;

        Dictionary<string, string> mParam = new Dictionary<string, string>();
        // Logged-in users send their access token, and other users send unique_id and cid; the
        // endpoint differs in the same way.
        if ( c_gv.bLogin )
        {
            mParam.Add("access_token", c_facebook.s_userAccessToken);
        }
        else
        {
            mParam.Add("unique_id", c_gv.sUnique_id);
            mParam.Add("cid", c_gv.sCid);
        }
        mParam.Add("mid", slotNum.ToString());
        mParam.Add("zip", "0");
        mParam.Add("device", "android");
        mParam.Add("userversion", GamePlayDatas.version.ToString());

        if ( c_gv.bLogin )
            c_network.setPost(c_url.INGAME_INFO, mParam, 25, false);
        else
            c_network.setPost(c_url.INGAME_INFO_NF, mParam, 25, false);
    }

    // c_network: the slot's in-game info is in c_xml.ingameInfoObj
    public void Response_IngameInfo()
    {
        // Slot 6 loads "GamePlay_Slot6".
        GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("GamePlay_Slot" + c_gv.iSlotNum, 3);
    }
}
