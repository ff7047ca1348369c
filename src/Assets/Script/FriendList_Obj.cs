/*
 * A list entry that forwards its collect button click, tagged with GameobjectIdx, to the
 * sc_LobbyFriendUI on FRIEND_bar, looked up again each time the entry is enabled.
 */
using UnityEngine;

public class FriendList_Obj : MonoBehaviour {
	
	public int GameobjectIdx;
	public GameObject Collect_Btn;
	
	public GameObject Collect_Effect;
	public GameObject Collect_Chip_Effect;
	
	public GameObject Collect_Time;
	
	sc_LobbyFriendUI LobbyFriendUI;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable(){
		
		LobbyFriendUI = GameObject.Find("FRIEND_bar").GetComponent<sc_LobbyFriendUI>();
	}
	
	
	
	public void ClickCollect_Btn(){
		
		LobbyFriendUI.ClickFriendListCollect(GameobjectIdx);
	}
}
