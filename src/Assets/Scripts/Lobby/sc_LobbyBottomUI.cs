/*
 * Drives the lobby's bottom bar. Start looks up its scene objects by name and sets up the
 * chip-collect countdown, mail count, free-spin count and Facebook login button from the global
 * state in c_gv. Update ticks the collect countdown and notices a Facebook login that finishes
 * later, then posts the matching login request. When c_gv.bParsingEnd turns true, Update rebuilds
 * c_gv.myInfo from the parsed c_xml.obj fields and moves to the lobby scene. c_gv.bCollect is the
 * shared flag that decides whether the collect button or the countdown is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorteRia.Global;
using DorteRia.Util;
using DorteRia.Networks;
using DorteRia.Define;
using DorteRia.Data.Model;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

public class sc_LobbyBottomUI : MonoBehaviour {
    
    private GameObject gMessageBtn; //메세지센터 버튼
    /// <summary>
    /// Text mesh that shows c_gv.iNumOfMail; Start sets it to null for guests.
    /// </summary>
    private GameObject gMessageCnt; //메세지센터 버튼
    private GameObject gBonusCnt; //보너스 버튼
    /// <summary>
    /// Countdown group (num_h, num_m, num_s) shown while collect_left_time is non-zero; it is
    /// always toggled opposite to gBtn_collect_chip.
    /// </summary>
    private GameObject gCollect_time;
    private GameObject gBtn_collect_chip;
    private GameObject gNum_h;
    private GameObject gNum_m;
    private GameObject gNum_s;
    
    public GameObject MessageCenter_Btn;//메세지센터팝업
    public GameObject LuckyBonus_Btn; //행운의보너스팝업

    public GameObject FaceBookLogin_Btn;

    public GameObject Collect_ChipEffect;

    /// <summary>
    /// Snapshot of c_gv.bLogin taken in Start; Update compares it with the Facebook state to react
    /// once to a login that completes after the lobby opened.
    /// </summary>
    private bool bLogin;
    private bool bAutoLoginInit;

    void Start()
    {

        if (c_gv.bLogin)
        {
            bLogin = true;
        }
        else
        {
            bLogin = false;
        }
        
        // Every lookup happens once in Start, and GameObject.Find skips inactive objects, so each
        // named object must be active in the scene at that moment.
        gMessageBtn = GameObject.Find("btn_message");
        gMessageCnt = GameObject.Find("num_count");
        gBonusCnt = GameObject.Find("num_spin_count");

        gCollect_time = GameObject.Find("collect_time");
        gBtn_collect_chip = GameObject.Find("btn_collect_chip");
        gNum_h = GameObject.Find("num_h");
        gNum_m = GameObject.Find("num_m");
        gNum_s = GameObject.Find("num_s");

        // A non-zero left time means the bonus is still cooling down. The button is hidden and the
        // time is shown split into hours, minutes and seconds, then c_util.SetCollectTime starts
        // the timer.
        if ( c_gv.myInfo.collect_left_time != 0 )
        {
            c_gv.bCollect = false;
            gBtn_collect_chip.SetActive(false);

            gNum_h.GetComponent<tk2dTextMesh>().text = c_util.getHour(c_gv.myInfo.collect_left_time);
            gNum_m.GetComponent<tk2dTextMesh>().text = c_util.getMin(c_gv.myInfo.collect_left_time);
            gNum_s.GetComponent<tk2dTextMesh>().text = c_util.getSec(c_gv.myInfo.collect_left_time);

            c_util.SetCollectTime();
        }
        else
        {
            c_gv.bCollect = true;
            gCollect_time.SetActive(false);
        }
        
        // Both branches show the free-spin count prefixed with "X  ". Guests also get the login
        // button, and their message button is destroyed.
        if (c_gv.bLogin)
        {
            FaceBookLogin_Btn.SetActive(false);
            gMessageCnt.GetComponent<tk2dTextMesh>().text = c_gv.iNumOfMail.ToString();
            gBonusCnt.GetComponent<tk2dTextMesh>().text = "X  " + c_gv.myInfo.lobby_freespin.ToString();
        }
        else
        {
            gBonusCnt.GetComponent<tk2dTextMesh>().text = "X  " + c_gv.myInfo.lobby_freespin.ToString();
            gMessageCnt = null;
            FaceBookLogin_Btn.SetActive(true);
            
            Destroy(gMessageBtn); 
            gMessageBtn = null;
        }
    }

    void Update()
    {
        // Runs only while a countdown is pending. Once bCollect is true, the time is zeroed and
        // the timer is swapped back for the collect button, and that zero also stops this block on
        // later frames.
        if (c_gv.myInfo.collect_left_time != 0)
        {
            c_util.RunCollectTime();

            if ( c_gv.bCollect )
            {
                c_gv.myInfo.collect_left_time = 0;
                gBtn_collect_chip.SetActive(true);
                gCollect_time.SetActive(false);
            }
            else
            {
                gNum_h.GetComponent<tk2dTextMesh>().text = c_util.getHour(c_gv.myInfo.collect_left_time);
                gNum_m.GetComponent<tk2dTextMesh>().text = c_util.getMin(c_gv.myInfo.collect_left_time);
                gNum_s.GetComponent<tk2dTextMesh>().text = c_util.getSec(c_gv.myInfo.collect_left_time);
            }
        }

        // Fires at most once: bLogin is set right away so later frames skip this, and
        // bAutoLoginInit records that the login came through this path.
        if( c_facebook.checkFacebookLogin() && !bLogin )
        {
            bLogin = true;
            bAutoLoginInit = true;

            // Cleared before posting so that the parse block below only acts on a fresh true.
            c_gv.bParsingEnd = false;
            
            c_util.N_LOG("1231231");

            c_util.F_LOG("success fb login");         
            
            Dictionary<string, string> mParam = new Dictionary<string, string>();
            mParam.Add("access_token", c_facebook.s_userAccessToken);
            mParam.Add("unique_id", c_gv.sUnique_id);
            mParam.Add("zip", "1");
            mParam.Add("device", "android");
            mParam.Add("userversion", GamePlayDatas.version.ToString());

            // The stored isPlayedGuest flag picks the endpoint: 0 loads game info with request id
            // 0, and 1 moves the earlier guest play to the Facebook account with id 24. Any other
            // value posts nothing.
            if (EncryptedPlayerPrefs.GetInt("isPlayedGuest") == 0)
            {
                
                c_network.setPost(c_url.GAME_INFO, mParam, 0, true);
            }
            else if (EncryptedPlayerPrefs.GetInt("isPlayedGuest") == 1)
            {
                c_network.setPost(c_url.GAME_START_GUEST_TO_LOGIN, mParam, 24, true);
            }

        }

        // Reset first so that the rebuild and the scene change run once per parse.
        if (c_gv.bParsingEnd)
        {
            c_gv.bParsingEnd = false;
            c_gv.myInfo = null;

            // The two c_user builds differ in the first argument (0 versus 2), the second field
            // (mid versus unique_id) and the like field, which the guest build passes as null.
            if (c_gv.bLogin) 
            {
                c_gv.myInfo = new c_user( 
                    0,
                    c_xml.obj["mid"],
                    c_xml.obj["uid"],
                    c_xml.obj["locale"],
                    c_xml.obj["sex"],
                    c_xml.obj["age"],
                    c_xml.obj["exp"],
                    c_xml.obj["level"],
                    c_xml.obj["coin"],
                    c_xml.obj["fb_fname"],
                    c_xml.obj["fb_name"],
                    c_xml.obj["fb_imgsrc"],
                    c_xml.obj["like_app"],
                    c_xml.obj["lobby_freespin"],
                    c_xml.obj["total_spend"],
                    c_xml.obj["total_gain"],
                    c_xml.obj["slot_last_mid"],
                    c_xml.obj["vip_left_time"],
                    c_xml.obj["is_vip"],
                    c_xml.obj["achieve_count"],
                    c_xml.obj["invite_success"],
                    c_xml.obj["freespin_reward_date"],
                    c_xml.obj["reg_date"],
                    c_xml.obj["last_access_date"],
                    c_xml.obj["visit_count"],
                    c_xml.obj["neighbor_count"],
                    c_xml.obj["like"],
                    c_xml.obj["collect_left_time"],
                    c_xml.obj["collect_chips"],
                    null,
                    c_xml.obj["have_purchase"]
                    );

                c_gv.bConnectInit = false;

                // Inside this branch c_gv.bLogin holds, so isPlayedGuest is stored as 0, and that
                // steers the next login in Update to GAME_INFO.
                if ( !c_gv.bLogin )
                {
                    EncryptedPlayerPrefs.SetInt("isPlayedGuest", 1);
                }
                else
                {
                    EncryptedPlayerPrefs.SetInt("isPlayedGuest", 0);
                }
                
                GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("LobbyScene", 2);
            }
            else
            {
                c_util.F_LOG("success nf login");

                c_gv.myInfo = new c_user( 2, 
                    c_xml.obj["unique_id"],
                    c_xml.obj["uid"],
                    c_xml.obj["locale"],
                    c_xml.obj["sex"],
                    c_xml.obj["age"],
                    c_xml.obj["exp"],
                    c_xml.obj["level"],
                    c_xml.obj["coin"],
                    c_xml.obj["fb_fname"],
                    c_xml.obj["fb_name"],
                    c_xml.obj["fb_imgsrc"],
                    c_xml.obj["like_app"],
                    c_xml.obj["lobby_freespin"],
                    c_xml.obj["total_spend"],
                    c_xml.obj["total_gain"],
                    c_xml.obj["slot_last_mid"],
                    c_xml.obj["vip_left_time"],
                    c_xml.obj["is_vip"],
                    c_xml.obj["achieve_count"],
                    c_xml.obj["invite_success"],
                    c_xml.obj["freespin_reward_date"],
                    c_xml.obj["reg_date"],
                    c_xml.obj["last_access_date"],
                    c_xml.obj["visit_count"],
                    c_xml.obj["neighbor_count"],
                    null,
                    c_xml.obj["collect_left_time"],
                    c_xml.obj["collect_chips"],
                    null,
                    c_xml.obj["have_purchase"]
                    );

                // Both branches finish the same way: they clear bConnectInit and move to
                // LobbyScene through the object named SceneManager.
                c_gv.bConnectInit = false;
                
                GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("LobbyScene", 2);
            }
        }
    }

    void touchBtnBonusChips()
    {

        // The sound plays before the bCollect check, so a tap during the countdown still makes the
        // sound but sends nothing.
        if (SoundList.isEffectSound)
            AudioController.Play(SoundList.Sound_Lobby_Collect);

        c_util.L_LOG("touchBtnBonusChips");

        if (!c_gv.bCollect)
            return;

        // Cleared before the request so repeated taps return early, and the button is swapped for
        // the timer at once instead of waiting for the reply.
        c_gv.bCollect = false;

        gBtn_collect_chip.SetActive(false);
        gCollect_time.SetActive(true);

        Dictionary<string, string> mParam = new Dictionary<string, string>();
        // Logged-in players are identified by access token, and guests by unique_id plus cid. The
        // endpoint and request id (4 or 23) below are chosen on the same test.
        if ( c_gv.bLogin )
        {
            mParam.Add("access_token", c_facebook.s_userAccessToken);
        }
        else
        {
            mParam.Add("unique_id", c_gv.sUnique_id);
            mParam.Add("cid", c_gv.sCid); 
        }

        mParam.Add("zip", "0");
        mParam.Add("device", "android");
        mParam.Add("userversion", GamePlayDatas.version.ToString());

        if ( c_gv.bLogin )
            c_network.setPost(c_url.COLLECT_BONUS, mParam, 4, false);
        else
            c_network.setPost(c_url.COLLECT_BONUS_NF, mParam, 23, false);
    }

    /// <summary>
    /// Shows the collect effect and hides it again after 3 seconds. The coroutine is started by its
    /// name string, so that string must match DisAppearCollectChipEffect.
    /// </summary>
    public void Response_CollectChip()
    {
        Collect_ChipEffect.SetActive(true);
        StartCoroutine("DisAppearCollectChipEffect");
    }

    IEnumerator DisAppearCollectChipEffect()
    {
        yield return new WaitForSeconds(3.0f);

        Collect_ChipEffect.SetActive(false);
    }

    public void touchBtnMessageCenter()
    {
        if ( SoundList.isEffectSound )
            AudioController.Play(SoundList.Sound_Lobby_Popup);
        MessageCenter_Btn.SetActive(true);
    }

    public void touchBtnLuckyBonus()
    {
        if (SoundList.isEffectSound)
            AudioController.Play(SoundList.Sound_Lobby_BonusClick);
        // Each tap instantiates a new popup from Resources, and LuckyBonus_Btn keeps only the
        // latest one. The rename removes the "(Clone)" suffix that Instantiate adds.
        LuckyBonus_Btn = (GameObject)Instantiate(Resources.Load("Popup/Popup_LuckyBonus", typeof(GameObject)));
        LuckyBonus_Btn.name = "Popup_LuckyBonus";
    }

    public void touchBtnFaceBookLogin()
    {
        if (SoundList.isEffectSound)
            AudioController.Play(SoundList.Sound_Lobby_Click);
        
        c_util.M_LOG("touchBtnLogin");

        // bLoading is set before the login call so further taps return early. The Facebook login
        // itself starts only when c_facebook.isInit is true.
        if (c_gv.bLoading)
            return;

        c_gv.bLoading = true;

        if (c_facebook.isInit)
        {
            c_facebook.loginToFacebook();
        }
    }   
}
