/*
 * Builds a scrollable two-column list of invitable friends from DorteRia.Networks.c_xml.inviteObj,
 * lets the player tick entries, and sends a Facebook app request to the ticked ones. Each row is a
 * frame_invite prefab whose InviteList_Obj holds its index, name, photo and isCheck flag, and the
 * select-all methods read and toggle those flags. After a successful, uncancelled app request the
 * invite is reported to the server through c_network.setPost. Row i of InviteListObj matches entry
 * i of inviteObj, and every loop here relies on that.
 */
using UnityEngine;
using System.Collections.Generic;

public class Popup_Invite : MonoBehaviour {
	private const int SLOT_WIDTH = 390;
	/// <summary>
	/// Row height; each row holds two friends.
	/// </summary>
	private const int SLOT_HEIGH = 90;
	
	private List<GameObject> InviteListObj;
	
	GameObject gInviteContent;
	GameObject gScrollableArea_Horizontal;
	
	private int contentLen;

	string[] invite_array;

	public GameObject check_btn;

	/// <summary>
	/// Mirrors whether check_btn, the select-all tick, is shown; Click_SelectAll uses it to choose
	/// between ticking and unticking everything.
	/// </summary>
	bool isSelectAll = true;

	void Start ()
	{
		gInviteContent = GameObject.Find("invitecontent");
		gScrollableArea_Horizontal = GameObject.Find("Invite_ScrollableArea_Horizontal");	
		
		setInviteList(); //친구목록 셋팅
	}
	
	void Update ()
	{
	}
	
	void setInviteList()
	{
		InviteListObj = null;
		InviteListObj = new List<GameObject> ();
		
		// One prefab is loaded only to measure its layout height and is then destroyed.
		tk2dUILayout layout = DorteRia.Util.c_util.LoadPrefab("frame_invite").GetComponent<tk2dUILayout>();

		float cur_pos = 0;
		float intervals = layout.GetMaxBounds ().y - layout.GetMinBounds ().y;
		Destroy(layout.gameObject);

		for(int i = 0; i < DorteRia.Networks.c_xml.inviteObj.Count; i++)
		{
			InviteListObj.Add(DorteRia.Util.c_util.LoadPrefab("frame_invite"));
			
			// Rows are parented under the scroll area's content container so they scroll with it.
			InviteListObj[i].GetComponent<tk2dUILayout>().transform.parent = gScrollableArea_Horizontal.GetComponent<tk2dUIScrollableArea>().contentContainer.transform;			
			InviteListObj[i].GetComponent<tk2dUILayout>().transform.localPosition = SetPosition(i);
			// Named by index, matching the GameobjectIdx set in setFriendSlot.
			InviteListObj[i].name = i.ToString();

			setFriendSlot(InviteListObj[i], i);
			cur_pos += intervals;
		}

		// Row count rounds up. For example, 11 friends give 6 rows and 540, while 5 friends give
		// 270, which is raised to the 410 minimum below.
		contentLen = SLOT_HEIGH * ((DorteRia.Networks.c_xml.inviteObj.Count + 1) / 2);

		if( contentLen < 410 )
			contentLen = 410;

		gScrollableArea_Horizontal.GetComponent<tk2dUIScrollableArea>().ContentLength = contentLen;
	}
	
	/// <summary>
	/// Even indices go to the left column (x -434) and odd ones to the right (x -44). Each pair
	/// shares a row 90 lower than the last, so index 3 lands at (-44, -180).
	/// </summary>
	Vector3 SetPosition(int idx)
	{	
		float x = 0;
		float y = 0;
		float z = 0.1f;
		
		if((idx+1)%2 == 1)
		{
			x = -434;
		}
		else
		{
			x = -44;
		}
		
		if(idx == 0)
		{
			y = -90;
		}
		else
		{
			y = -90*(idx/2+1);
		}
		
		return new Vector3(x,y,z);
	}

	void setFriendSlot(GameObject go, int idx)
	{
		go.GetComponent<InviteList_Obj>().GameobjectIdx		= idx;
		go.GetComponent<InviteList_Obj>().friends_name.text	= DorteRia.Networks.c_xml.inviteObj[idx]["first_name"];

		// The photo is the Facebook Graph picture for the friend's uid, loaded into friends_photo
		// by a coroutine.
		string url			= "https://graph.facebook.com/"+DorteRia.Networks.c_xml.inviteObj[idx]["uid"]+"/picture";
		StartCoroutine (DorteRia.Util.c_util.SetImgUrl(url, go.GetComponent<InviteList_Obj>().friends_photo.gameObject, 22, 1.3f, new Vector3(0, 0, 0), "Popup"));
	}

	public void DisAppear_SelectAll()
	{
		if (isSelectAll) {
			isSelectAll = false;
			check_btn.SetActive (false);
		}
	}

	public void Check_SelectAll()
	{
		bool isAllCheck = true;

		// With no friends the loop never runs, isAllCheck stays true and the tick is shown.
		for (int i = 0; i < DorteRia.Networks.c_xml.inviteObj.Count; i++) {
			if (!InviteListObj [i].GetComponent<InviteList_Obj> ().isCheck) {
				isAllCheck = false;
			}
		}

		if (isAllCheck) {
			isSelectAll = true;
			check_btn.SetActive (true);
		} else {
			check_btn.SetActive (false);
		}
	}

	public void Click_SelectAll()
	{
		if (isSelectAll) {
			isSelectAll = false;
			check_btn.SetActive (false);

			for (int i = 0; i < DorteRia.Networks.c_xml.inviteObj.Count; i++) {
				// ClickList toggles an entry, so only ticked entries are clicked here, and only
				// unticked ones in the loop below.
				if(InviteListObj [i].GetComponent<InviteList_Obj> ().isCheck)
					InviteListObj [i].GetComponent<InviteList_Obj> ().ClickList();
			}
		} else {
			isSelectAll = true;
			check_btn.SetActive (true);

			for (int i = 0; i < DorteRia.Networks.c_xml.inviteObj.Count; i++) {
				if(!InviteListObj [i].GetComponent<InviteList_Obj> ().isCheck)
					InviteListObj [i].GetComponent<InviteList_Obj> ().ClickList();
			}
		}
	}

	public void Click_Send()
	{
		// The first pass counts ticked entries so the uid array can be sized exactly; the second
		// pass fills it in list order.
		int cnt = 0;

		for (int i = 0; i < DorteRia.Networks.c_xml.inviteObj.Count; i++) {
			if (InviteListObj[i].GetComponent<InviteList_Obj>().isCheck) {
				cnt++;
			}
		}

		invite_array = new string[cnt];

		cnt = 0;
		for (int i = 0; i < DorteRia.Networks.c_xml.inviteObj.Count; i++)
		{
			if (InviteListObj[i].GetComponent<InviteList_Obj>().isCheck) {
				invite_array[cnt] = DorteRia.Networks.c_xml.inviteObj[i]["uid"];
				cnt++;
			}
		}

		// With nothing ticked, the popup just closes and no request is sent.
		if (cnt > 0) {
			ShowAppRequest_InviteFriends (invite_array);
		} else {
			Popup_Invite_Close ();
		}

		invite_array = null;
	}

	public void ShowAppRequest_InviteFriends(string[] friends){
		Facebook.FacebookDelegate callback = OnAppRequestCallback_InviteFriends;
		FB.AppRequest("AceCasino Invite Mobile", friends, null, null, null, "", "", callback);
	}

	private void OnAppRequestCallback_InviteFriends(FBResult result) {
		if (result != null) {
			if (result.Error != null) {
			} else {
				Dictionary<string, object> response = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;

				// A response carrying error_code, cancelled or error means the dialog failed or
				// was dismissed, so nothing is reported to the server.
				if (response != null
					&& !response.ContainsKey("error_code")
					&& !response.ContainsKey("cancelled")
					&& !response.ContainsKey("error")) {
					Dictionary<string, string> post_arg = new Dictionary<string, string>();

					// Logged-in players are identified by their Facebook access token and the raw
					// result; other players by unique_id and cid.
					if( DorteRia.Global.GlobalVariable.c_gv.bLogin )
					{
						post_arg.Add("access_token",DorteRia.Networks.c_facebook.s_userAccessToken);
						post_arg.Add("recvURL", result.ToString());
					}
					else
					{
						post_arg.Add("unique_id",DorteRia.Global.GlobalVariable.c_gv.sUnique_id);
						post_arg.Add("cid",DorteRia.Global.GlobalVariable.c_gv.sCid);
					}

					post_arg.Add("zip","0");
					post_arg.Add("device","android");				
					post_arg.Add("userversion", GamePlayDatas.version.ToString());

					DorteRia.Networks.c_network.setPost (DorteRia.Define.c_url.INVITE, post_arg, 9, false);
				}
			}
		}
	}

	public void Popup_Invite_Close()
	{
		this.gameObject.SetActive (false);
	}
}
