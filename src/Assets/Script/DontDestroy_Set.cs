/*
 * Keeps its GameObject alive across scene loads and applies app-wide setup when it wakes. On
 * Android and iOS the screen is kept from sleeping, the frame rate is targeted at 60, and
 * EncryptedPlayerPrefs gets its five keys. Start repeats the sleep setting and turns music and
 * effect sound on.
 */
using UnityEngine;
using System.Collections;
 
public class DontDestroy_Set : MonoBehaviour {

    void Awake() {
		if(Application.platform == RuntimePlatform.Android){
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			iPhoneSettings.screenCanDarken = false;
		}
		
		DontDestroyOnLoad(this.gameObject);
		Application.targetFrameRate = 60;
		
		// The keys are set in Awake so they exist before any Start method in the scene runs.
		EncryptedPlayerPrefs.keys = new string[5];
		EncryptedPlayerPrefs.keys[0] = "PREFS_KEY_1";
		EncryptedPlayerPrefs.keys[1] = "PREFS_KEY_2";
		EncryptedPlayerPrefs.keys[2] = "PREFS_KEY_3";
		EncryptedPlayerPrefs.keys[3] = "PREFS_KEY_4";
		EncryptedPlayerPrefs.keys[4] = "PREFS_KEY_5";
    }
	
	// Use this for initialization
	void Start () {
		if(Application.platform == RuntimePlatform.Android){
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			iPhoneSettings.screenCanDarken = false;
		}
		
		StartCoroutine("MoveToScene");
		
		SoundList.isMusicSound = true;
		SoundList.isEffectSound = true;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private IEnumerator MoveToScene(){
		yield return new WaitForSeconds(0.1f);
	}
	
}
