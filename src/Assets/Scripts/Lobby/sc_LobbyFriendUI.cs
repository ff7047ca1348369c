/*
 * Builds and runs the lobby's friend ranking strip for logged-in players. Start creates one
 * friend_slot prefab for each of the first c_gv.iNumOfRankinList entries of c_gv.friendsModel.
 * Update then refreshes each slot's collect button or countdown about once a second, based on
 * c_gv.bCollect_friendList. Buttons slide the bar in and out with HOTween and page the content
 * left or right by slot widths. A collect sends a Facebook app request to that friend and, on
 * success, posts COLLECT_FRIEND_BONUS; Response_CollectChip then marks the slot collected, with
 * collect_idx and isProtocolSending carrying state between the steps.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using DorteRia.Global;
using DorteRia.Util;
using DorteRia.Data.Model;
using DorteRia.Define;
using DorteRia.Networks;
using Facebook;
using Facebook.MiniJSON;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

public class sc_LobbyFriendUI : MonoBehaviour
{
    /// <summary>
    /// Horizontal spacing between slots, and also the step used when paging.
    /// </summary>
    private const int SLOT_WIDTH = 105;
    /// <summary>
    /// Fixed y that paging writes whenever it sets the content position directly.
    /// </summary>
    private const int SLOT_CONTENTS_Y = -376;

    /// <summary>
    /// bShow is true while the bar is raised; bMove blocks new slides until moveComplete runs.
    /// </summary>
    bool bShow;
    bool bMove;

    private GameObject gFRIEND_bar;
    private GameObject gBOTTOM;

    private GameObject gScrollableArea_Horizontal;
    private GameObject gFriendsContent;

    public GameObject Popup_Invite;

    private List<GameObject> gFriendsSlot;

    /// <summary>
    /// Seconds accumulated since the last countdown refresh.
    /// </summary>
    private float collect_time = 0;

    private string[] friend_array;
    /// <summary>
    /// Scrollable length computed in setFriends; it also sets the right paging limit.
    /// </summary>
    private int contentLen;

    /// <summary>
    /// Index of the friend whose collect is in flight. The request, its callback,
    /// Response_CollectChip and the effect coroutine all read it.
    /// </summary>
    public int collect_idx;
    public bool isProtocolSending;

    void Start()
    {
        HOTween.Init(true, true, true);
        gFRIEND_bar = GameObject.Find("FRIEND_bar");
        gBOTTOM = GameObject.Find("BOTTOM");

        // Slots exist only for logged-in players. For guests the friends button is hidden and
        // gFriendsSlot stays null, which keeps Update idle.
        if (c_gv.bLogin)
        {
            gFriendsContent = GameObject.Find("FriendsContent");
            gScrollableArea_Horizontal = GameObject.Find("FriendList_ScrollableArea_Horizontal");
            setFriends();
        }

        if (c_gv.bLogin)
        {
            c_util.SetFriendCollectTime(c_gv.friendsModel);
            
            // With fewer than 8 friends the scroll area is disabled, and every paging button
            // returns early on the same test.
            if (c_gv.iNumOfRankinList < 8)
            {
                gScrollableArea_Horizontal.GetComponent<tk2dUIScrollableArea>().enabled = false;
            }
        }
        else
        {
            GameObject.Find("btn_friends").SetActive(false);
        }
    }

    void Update()
    {
        if (c_gv.bLogin && gFriendsSlot != null)
        {   
            // Refreshes only while the slot count matches iNumOfRankinList, as built by
            // setFriends.
            if (gFriendsSlot.Count == c_gv.iNumOfRankinList)
            {
                setFriendCollectTime();
            }
        }
    }

    private void setFriendCollectTime()
    {

        // Delta time accumulates until it passes 1 second, then resets to 0 and one refresh pass
        // runs, so updates come roughly once a second.
        if (collect_time > 1)
        {
            collect_time = 0;

            for (int i = 0; i < c_gv.iNumOfRankinList; i++ )
            {                
                // The player's own row never shows a collect button, effect or timer.
                if (c_gv.friendsModel[i].uid.Equals(c_gv.myInfo.uid))
                {
                    gFriendsSlot[i].GetComponent<FriendList_Obj>().Collect_Btn.SetActive(false);
                    gFriendsSlot[i].GetComponent<FriendList_Obj>().Collect_Effect.SetActive(false);
                    gFriendsSlot[i].GetComponent<FriendList_Obj>().Collect_Time.SetActive(false);
                    
                }
                else
                {
                    // When a friend is not collectable, the button and effect are hidden if
                    // showing and the timer is redrawn. When collectable, they are shown if
                    // hidden. The activeSelf checks skip SetActive calls that would change
                    // nothing.
                    if (!c_gv.bCollect_friendList[i])
                    {
                        if (gFriendsSlot[i].GetComponent<FriendList_Obj>().Collect_Btn.activeSelf)
                        {
                            gFriendsSlot[i].GetComponent<FriendList_Obj>().Collect_Btn.SetActive(false);
                            gFriendsSlot[i].GetComponent<FriendList_Obj>().Collect_Effect.SetActive(false);
                        }
                        setFriendCollectTimeSet(gFriendsSlot[i], i);
                    }
                    else
                    {
                        if (!gFriendsSlot[i].GetComponent<FriendList_Obj>().Collect_Btn.activeSelf)
                        {
                            gFriendsSlot[i].GetComponent<FriendList_Obj>().Collect_Btn.SetActive(true);
                            gFriendsSlot[i].GetComponent<FriendList_Obj>().Collect_Effect.SetActive(true);
                        }
                    }
                }
            }
        }
        else
        {
            collect_time += Time.deltaTime;
        }
    }

    private void setFriendCollectTimeSet(GameObject go, int idx)
    {
        // A zero wait leaves the timer text unchanged. Otherwise c_util.RunFriendCollectTime is
        // given the whole friendsModel list, once for each waiting slot in a pass. The wait is
        // then written as hour:min:sec into the child tagged frd_collecttime.
        if(c_gv.friendsModel[idx].waiting != 0)
        {
            c_util.RunFriendCollectTime(c_gv.friendsModel);

            tk2dTextMesh[] childObjs = go.GetComponentsInChildren<tk2dTextMesh>();
            for (int i = 0; i < childObjs.Length; i++)
            {
                if (childObjs[i].tag.Equals("frd_collecttime"))
                {
                    string hour = string.Empty;
                    string min = string.Empty;
                    string sec = string.Empty;

                    hour = c_util.getHour(c_gv.friendsModel[idx].waiting);
                    min = c_util.getMin(c_gv.friendsModel[idx].waiting);
                    sec = c_util.getSec(c_gv.friendsModel[idx].waiting);

                    childObjs[i].text = hour + ":" + min + ":" + sec;
                }
            }
        }
    }

    private void setFriends()
    {
        gFriendsSlot = null;
        gFriendsSlot = new List<GameObject>();
        
        for (int i = 0; i < c_gv.iNumOfRankinList; i++)
        {
            gFriendsSlot.Add(c_util.LoadPrefab("friend_slot"));
            
            // Slots go under the scroll area's content container and are laid out left to right;
            // for example, slot 3 sits at x = -400 + 105 * 3 = -85.
            gFriendsSlot[i].GetComponent<tk2dUILayout>().transform.parent = gScrollableArea_Horizontal.GetComponent<tk2dUIScrollableArea>().contentContainer.transform;
            
            gFriendsSlot[i].GetComponent<tk2dUILayout>().transform.localPosition = new Vector3(-400 + ( SLOT_WIDTH * i ), 72, -0.1f);


            setFriendSlot(gFriendsSlot[i], i);
        }

        // Content length is 105 for each friend beyond the first 4, with a minimum of 453. For
        // example, 10 friends give 630, while 6 give 210, which is raised to 453.
        contentLen = SLOT_WIDTH * (c_gv.iNumOfRankinList - 4);
        if (contentLen < 453)
        {
            contentLen = 453;
        }

        gScrollableArea_Horizontal.GetComponent<tk2dUIScrollableArea>().ContentLength = contentLen;

    }

    private void setFriendSlot(GameObject go, int idx)
    {
        // The slot keeps its list index in GameobjectIdx. The rank text is idx + 1, so
        // friendsModel order is the displayed ranking.
        go.name = "f_slot_" + idx;
        go.GetComponent<FriendList_Obj>().GameobjectIdx = idx;

        tk2dTextMesh[] childObjs = go.GetComponentsInChildren<tk2dTextMesh>();
        for (int i = 0; i < childObjs.Length; i++)
        {
            if (childObjs[i].tag.Equals("frd_rank"))
            {
                childObjs[i].text = (idx + 1).ToString();
            }
            else if (childObjs[i].tag.Equals("frd_name"))
            {
                childObjs[i].text = c_gv.friendsModel[idx].fb_name;
            }
            else if (childObjs[i].tag.Equals("frd_collecttime"))
            {
                if (c_gv.friendsModel[idx].waiting != 0)
                {
                    string hour = string.Empty;
                    string min = string.Empty;
                    string sec = string.Empty;

                    hour = c_util.getHour(c_gv.friendsModel[idx].waiting);
                    min = c_util.getMin(c_gv.friendsModel[idx].waiting);
                    sec = c_util.getSec(c_gv.friendsModel[idx].waiting);

                    childObjs[i].text = hour + ":" + min + ":" + sec;
                }
            }
        }

        // The player's own row gets the bottom_friends_mycell sprite on its frd_case frame.
        if ( c_gv.friendsModel[idx].uid.Equals(c_gv.myInfo.uid) )
        {
            tk2dSprite[] imgs = go.GetComponentsInChildren<tk2dSprite>();
            for(int i=0; i < imgs.Length; i++)
            {
                if ( imgs[i].tag.Equals( "frd_case" ) )
                {
                    imgs[i].SetSprite("bottom_friends_mycell");
                }
            }
        }

        // The profile picture comes from the Facebook Graph picture URL for the friend's uid and
        // is loaded by a coroutine in c_util.
        string url = "https://graph.facebook.com/" + c_gv.friendsModel[idx].uid + "/picture";
        StartCoroutine( c_util.SetImgUrl(url, go, 9, 1.6f, new Vector3(0.0f, 18.0f, 0.0f), "Default"));
    }

    void touchBtnFriendList()
    {
        // Ignored while a slide is running; moveComplete clears bMove and flips bShow.
        if (bMove)
            return;

        bMove = true;

        if (bShow)
        {
            if (SoundList.isEffectSound)
                AudioController.Play(SoundList.Sound_Lobby_Click);
            gBOTTOM.SetActive(true);

            // The true argument makes the position tween relative: over 0.4 s the bar drops 150
            // units when raised and rises 150 otherwise. BOTTOM is re-enabled before the bar
            // lowers.
            HOTween.To(gFRIEND_bar.transform, 0.4f,
                new TweenParms().Prop("position", new Vector3(0, -150, 0), true).
                OnComplete(moveComplete));
        }
        else
        {
            if (SoundList.isEffectSound)
                AudioController.Play(SoundList.Sound_Lobby_Click);
            HOTween.To(gFRIEND_bar.transform, 0.4f,
                new TweenParms().Prop("position", new Vector3(0, 150, 0), true).
                OnComplete(moveComplete));
        }
    }

    void touchBtnMoveLeft1()
    {
        if (SoundList.isEffectSound)
            AudioController.Play(SoundList.Sound_Lobby_Click);

        if (c_gv.iNumOfRankinList < 8)
        {
            return;
        }

        // Paging left shifts the content right by one slot, clamped at x = 0 so the first slot
        // cannot pass the start.
        float x = gFriendsContent.transform.position.x + SLOT_WIDTH;

        if (x > 0)
        {
            x = 0;
        }
        gFriendsContent.transform.position = new Vector3(x, SLOT_CONTENTS_Y, -5.1f);
    }


    void touchBtnMoveLeft()
    {
        if (SoundList.isEffectSound)
            AudioController.Play(SoundList.Sound_Lobby_Click);

        if (c_gv.iNumOfRankinList < 8)
        {
            return;
        }

        // Same as touchBtnMoveLeft1, but seven slots per step.
        float x = gFriendsContent.transform.position.x + SLOT_WIDTH * 7;

        if (x > 0)
        {
            x = 0;
        }

        gFriendsContent.transform.position = new Vector3(x, SLOT_CONTENTS_Y, -5.1f);
    }

    void touchBtnMoveLeftEnd()
    {
        if (SoundList.isEffectSound)
            AudioController.Play(SoundList.Sound_Lobby_Click);

        if (c_gv.iNumOfRankinList < 8)
        {
            return;
        }

        gFriendsContent.transform.position = new Vector3(0, SLOT_CONTENTS_Y, -5.1f);
    }

    void touchBtnMoveRight1()
    {

        if (SoundList.isEffectSound)
            AudioController.Play(SoundList.Sound_Lobby_Click);

        if (c_gv.iNumOfRankinList < 8)
        {
            return;
        }

        float x = gFriendsContent.transform.position.x - SLOT_WIDTH;

        // The right limit is -contentLen + 370; with a contentLen of 630, the content stops at x =
        // -260.
        if (x < -contentLen + 420 - 50)
        {
            x = -contentLen + 420 - 50;
        }

        gFriendsContent.transform.position = new Vector3(x, SLOT_CONTENTS_Y, -5.1f);
    }

    void touchBtnMoveRight()
    {

        if (SoundList.isEffectSound)
            AudioController.Play(SoundList.Sound_Lobby_Click);

        if (c_gv.iNumOfRankinList < 8)
        {
            return;
        }

        // Seven-slot step with the same right limit.
        float x = gFriendsContent.transform.position.x - SLOT_WIDTH * 7;

        if (x < -contentLen + 420 - 50)
        {
            x = -contentLen + 420 - 50;
        }

        gFriendsContent.transform.position = new Vector3(x, SLOT_CONTENTS_Y, -5.1f);
    }

    void touchBtnMoveRightEnd()
    {
        if (SoundList.isEffectSound)
            AudioController.Play(SoundList.Sound_Lobby_Click);

        if (c_gv.iNumOfRankinList < 8)
        {
            return;
        }

        // Jumps straight to the right limit.
        gFriendsContent.transform.position = new Vector3(-contentLen + 420 - 50, SLOT_CONTENTS_Y, -5.1f);
    }

    void touchBtnInvite()
    {
        if (SoundList.isEffectSound)
            AudioController.Play(SoundList.Sound_Lobby_Click);

        Popup_Invite.SetActive(true);
    }

    public void ClickFriendListCollect( int idx )
    {
        // Only one collect runs at a time, and only for a slot whose bCollect_friendList flag is
        // set.
        if (isProtocolSending)
            return;

        if ( !c_gv.bCollect_friendList[ idx ] )
            return;

        c_util.L_LOG("touchBtnFriendBonusChips");

        isProtocolSending = true;

        collect_idx = idx;
        
        if ( SoundList.isEffectSound )
            AudioController.Play( SoundList.Sound_Lobby_Collect );

        // The app request targets only the chosen friend's uid.
        friend_array = new string[1];
        friend_array[0] = c_gv.friendsModel[collect_idx].uid;
        
        ShowAppRequest_CollectFriends(friend_array);
    }

    public void ShowAppRequest_CollectFriends(string[] friends)
    {
        // The Facebook SDK reports the outcome through OnAppRequestCallback_CollectFriends.
        FacebookDelegate resultCallback = OnAppRequestCallback_CollectFriends;

        FB.AppRequest(
            message: "AceCasino Invite Mobile",
            to: friends,
            filters: null,
            excludeIds: null,
            maxRecipients: null,
            data: string.Empty,
            title: string.Empty,
            callback: resultCallback
            );
    }

    private void OnAppRequestCallback_CollectFriends(FBResult result)
    {
        if ( result != null )
        {
            // An SDK error, an unparsable response, or one with error_code, cancelled or error
            // keys clears isProtocolSending and stops, so the player can tap again. Only a clean
            // response goes on to post the bonus request.
            if(result.Error != null)
            {
                isProtocolSending = false;
                return;
            }

            var responseObject = Json.Deserialize(result.Text) as Dictionary<string, object>;
            
            if (responseObject == null || responseObject.ContainsKey("error_code") || responseObject.ContainsKey("cancelled") || responseObject.ContainsKey("error"))
            {
                isProtocolSending = false;
                return;
            }

            Dictionary<string, string> mParam = new Dictionary<string, string>();
            // Logged-in players send their access token and the target uid; guests send unique_id
            // and cid. Request id 5 is used either way.
            if (c_gv.bLogin)
            {
                mParam.Add("access_token", c_facebook.s_userAccessToken);
                mParam.Add("target_uid", c_gv.friendsModel[collect_idx].uid);
            }
            else
            {
                mParam.Add("unique_id", c_gv.sUnique_id);
                mParam.Add("cid", c_gv.sCid);
            }
            mParam.Add("zip", "0");
            mParam.Add("device", "android");
            mParam.Add("userversion", GamePlayDatas.version.ToString());

            c_network.setPost(c_url.COLLECT_FRIEND_BONUS, mParam, 5, false);
        }
    }

    public void Response_CollectChip()
    {
        // Marks the friend collected, so later refresh passes treat the slot as waiting and redraw
        // its timer while its wait is non-zero.
        c_gv.bCollect_friendList[collect_idx] = false;
        gFriendsSlot[collect_idx].GetComponent<FriendList_Obj>().Collect_Btn.SetActive(false);
        gFriendsSlot[collect_idx].GetComponent<FriendList_Obj>().Collect_Effect.SetActive(false);
        gFriendsSlot[collect_idx].GetComponent<FriendList_Obj>().Collect_Chip_Effect.SetActive(true);
        StartCoroutine("DisAppearCollectChipEffect");
    }

    IEnumerator DisAppearCollectChipEffect()
    {
        // idx is copied before the wait, so a later collect that changes collect_idx does not
        // change which slot's effect gets hidden.
        int idx = collect_idx;
        yield return new WaitForSeconds(3.0f);

        gFriendsSlot[idx].GetComponent<FriendList_Obj>().Collect_Chip_Effect.SetActive(false);
    }

    void moveComplete()
    {
        bMove = false;
        // bShow flips only when the tween finishes, and BOTTOM is hidden once the bar is raised.
        bShow = !bShow;

        if (bShow)
        {
            gBOTTOM.SetActive(false);
        }
    }
}
