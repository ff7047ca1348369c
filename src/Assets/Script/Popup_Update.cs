/*
 * An update prompt. Update opens the app's store page on Android or iOS and leaves the popup open.
 * Close calls SetButtonStart on the sc_MainScene of MAIN_UI and destroys the popup. SetPopupButton
 * with any mode other than 0 hides Close, leaving only Update.
 */
using UnityEngine;

public class Popup_Update : MonoBehaviour {
	
	public GameObject Close_BT;
	public GameObject Update_BT;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetPopupButton(int mode){
		if(mode == 0){
		}else{
			Close_BT.SetActive(false);
		}
	}
	
	public void Click_Close(){
		if(SoundList.isEffectSound){
			AudioController.Play(SoundList.Sound_Lobby_Click);
		}
		
		GameObject.Find("MAIN_UI").GetComponent<sc_MainScene>().SetButtonStart();
		Destroy(gameObject);
	}
	
	public void Click_Update(){
		if(SoundList.isEffectSound){
			AudioController.Play(SoundList.Sound_Lobby_Click);
		}
		
		if(Application.platform == RuntimePlatform.Android){
			Application.OpenURL("market://details?id=com.dorteria.acecasino");
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			Application.OpenURL("https://itunes.apple.com/us/app/ace-casino/id000000000");
		}
	}
}
