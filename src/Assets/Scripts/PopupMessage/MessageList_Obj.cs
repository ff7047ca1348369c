/*
 * Represents one row of the message-center popup. Start finds the Popup_MessageCenter component by
 * object name, and ClickList passes this row's GameobjectIdx to its Click_Send.
 */
using UnityEngine;

public class MessageList_Obj : MonoBehaviour {
    
    public int GameobjectIdx;
    private Popup_MessageCenter popup_MessageCenter;

    public tk2dSprite friends_photo;
    public tk2dTextMesh friends_name;

    public string sendUid = string.Empty;
    public string sendKey = string.Empty;
    public string sendType = string.Empty;
    public string sendQty = string.Empty;    
	
	void Start () {
        popup_MessageCenter = GameObject.Find("Popup_MessageCenter").GetComponent<Popup_MessageCenter>();
	}
	
	void Update () {
	
	}

    void OnEnable()
    {
    }

    public void ClickList()
    {
        popup_MessageCenter.Click_Send(GameobjectIdx);
    }
}
