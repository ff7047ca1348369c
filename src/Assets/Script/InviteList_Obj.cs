/*
 * An invite row that starts checked and toggles its check mark on each click, then notifies the
 * Popup_Invite found in Start. Unchecking calls DisAppear_SelectAll first; both branches then call
 * Check_SelectAll.
 */
using UnityEngine;

public class InviteList_Obj : MonoBehaviour {
	
	public int GameobjectIdx;
	Popup_Invite popup_Invite;
	public GameObject img_Check;
	public bool isCheck = true;
	
	public tk2dSprite friends_photo;
	public tk2dTextMesh friends_name;
	
	// Use this for initialization
	void Start () {
		popup_Invite = GameObject.Find("Popup_Invite").GetComponent<Popup_Invite>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable(){

	}

	
	public void ClickList(){
		if(isCheck){
			isCheck = false;
			img_Check.SetActive(false);
			
			popup_Invite.DisAppear_SelectAll();
			popup_Invite.Check_SelectAll();
		}else{
			isCheck = true;
			img_Check.SetActive(true);
			
			popup_Invite.Check_SelectAll();
		}
	}
}
