/*
 * Runs the title screen. Start hides both start buttons and asks for a version check, and
 * Version_Check_Response either opens the update popup or shows the buttons. A guest click posts a
 * guest game-info request at once. A Facebook click starts the SDK login, and Update polls each
 * frame until that login has a token, then posts the member game-info page or the guest-to-login
 * page, chosen by the saved isPlayedGuest flag. Both paths set bStart and clear c_gv.bParsingEnd.
 * Update then waits for c_network to set bParsingEnd, builds c_gv.myInfo from c_xml.obj, records
 * which kind of player started and moves to LobbyScene.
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

public class sc_MainScene : MonoBehaviour {

    public GameObject GuestStart_Btn;    //게스트 시작 버튼
    public GameObject FaceBookStart_Btn; //페이스북 시작 버튼

    private Popup_Update popup_Update;

    /// <summary>
    /// Set whenever a start request is posted and never cleared in this class, so once a request is
    /// under way both click handlers return early.
    /// </summary>
    private bool bStart;          //게임정보 요청중
    private bool bFaceBookLogin;  //페이스북 로그인 대기중

    void Start()
    {
        // The buttons stay hidden until Version_Check_Response finds no newer version; when a
        // newer version exists, only the update popup is shown.
        GuestStart_Btn.SetActive(false);
        FaceBookStart_Btn.SetActive(false);

        Protocol_Version_Check.Request();
    }

    void Update()
    {
        // The login callback only sets flags, so completion is polled here; checkFacebookLogin
        // also needs the token that LoginCallback stores, and bFaceBookLogin is cleared first so
        // the request below is posted only once.
        if (bFaceBookLogin && c_facebook.checkFacebookLogin())
        {
            bFaceBookLogin = false;
            bStart = true;

            // Cleared before posting so the block below waits for this request's answer and not
            // for one parsed earlier.
            c_gv.bParsingEnd = false;

            c_util.F_LOG("success fb login");

            Dictionary<string, string> mParam = new Dictionary<string, string>();
            mParam.Add("access_token", c_facebook.s_userAccessToken);
            mParam.Add("unique_id", c_gv.sUnique_id);
            mParam.Add("zip", "1");
            mParam.Add("device", "android");
            mParam.Add("userversion", GamePlayDatas.version.ToString());

            // The flag is written below when the lobby is entered (0 after a Facebook start, 1
            // after a guest start), so a player whose last start was as a guest goes through the
            // guest-to-login page.
            if (EncryptedPlayerPrefs.GetInt("isPlayedGuest") == 0)
            {
                // bGameInfo is true, so c_network.Land replaces every table and sets
                // c_gv.bParsingEnd, which the next block waits for; for such answers Land does not
                // look at the type number.
                c_network.setPost(c_url.GAME_INFO, mParam, 0, true);
            }
            else if (EncryptedPlayerPrefs.GetInt("isPlayedGuest") == 1)
            {
                c_network.setPost(c_url.GAME_START_GUEST_TO_LOGIN, mParam, 24, true);
            }
        }

        // Both start paths end here, and bParsingEnd is cleared at once so that a later parsed
        // answer does not build the player a second time.
        if (bStart && c_gv.bParsingEnd)
        {
            c_gv.bParsingEnd = false;
            c_gv.myInfo = null;

            if (!c_gv.bLogin)
                c_util.F_LOG("success nf login");

            // sc_LobbyBottomUI 와 같은 값으로 (로그인 0 / 게스트 2)
            c_gv.myInfo = new c_user(
                c_gv.bLogin ? 0 : 2,
                c_xml.obj[c_gv.bLogin ? "mid" : "unique_id"],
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
                c_gv.bLogin ? c_xml.obj["like"] : null,
                c_xml.obj["collect_left_time"],
                c_xml.obj["collect_chips"],
                null,
                c_xml.obj["have_purchase"]
                );

            c_gv.bConnectInit = false;

            // The next Facebook click reads this value to choose between GAME_INFO and
            // GAME_START_GUEST_TO_LOGIN.
            EncryptedPlayerPrefs.SetInt("isPlayedGuest", c_gv.bLogin ? 0 : 1);

            GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("LobbyScene", 2);
        }
    }

    void Version_Check_Response(ACECASINO_Version_Check resData)
    {
        // The answer has arrived, so the WebClient's loading overlay is hidden before anything
        // else is shown.
        GameObject.Find("WebClient").GetComponent<WebClient>().UI_Loading.SetActive(false);

        if (resData.version_check.Equals("1")) //새 버전
        {
            popup_Update = (Popup_Update)Instantiate(Resources.Load("Popup/Popup_Update", typeof(Popup_Update)));

            // force_update "1" gives the popup button set 1; any other value gives set 0.
            if (resData.force_update.Equals("1"))
            {
                popup_Update.SetPopupButton(1);
            }
            else
            {
                popup_Update.SetPopupButton(0);
            }
        }
        else
        {
            SetButtonStart();
        }
    }

    public void SetButtonStart()
    {
        GuestStart_Btn.SetActive(true);
        FaceBookStart_Btn.SetActive(true);
    }

    void Click_GuestStart()
    {
        if (SoundList.isEffectSound)
            AudioController.Play(SoundList.Sound_Lobby_Click);

        // The click sound plays even when the click is ignored.
        if (bStart)
            return;

        bStart = true;

        // With bLogin false, Update builds a type 2 c_user keyed by unique_id, reads no "like"
        // attribute and stores isPlayedGuest as 1.
        c_gv.bLogin = false;
        c_gv.bParsingEnd = false;

        Dictionary<string, string> mParam = new Dictionary<string, string>();
        mParam.Add("unique_id", c_gv.sUnique_id);
        mParam.Add("zip", "1");
        mParam.Add("device", "android");
        mParam.Add("userversion", GamePlayDatas.version.ToString());

        c_network.setPost(c_url.GAME_INFO_NF, mParam, 1, true);
    }

    void Click_FacebookStart()
    {
        if (SoundList.isEffectSound)
            AudioController.Play(SoundList.Sound_Lobby_Click);

        // Clicks are ignored while a start is under way or before the SDK is initialised; bStart
        // itself is only set in Update after the login completes.
        if (bStart || !c_facebook.isInit)
            return;

        bFaceBookLogin = true;

        c_facebook.loginToFacebook();
    }
}
