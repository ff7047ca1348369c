/*
 * Starts the Facebook SDK unless c_facebook.isInit is already set, polls that flag once per frame
 * until OnInitComplete sets it, stores the device's unique identifier in c_gv, and then loads
 * MainScene with game state 1 through MoveToScene, which records the scene name and state before
 * Application.LoadLevel.
 */
using UnityEngine;
using System.Collections;
using DorteRia.Networks;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

// On the boot object "SceneManager": starts the SDKs, then moves between the scenes.
public class ACSceneManager : MonoBehaviour {

	public GameObject UI_Loading;

	void Start () {
		StartCoroutine("InitSDK");
	}

	public void MoveToScene(string sceneName, int state)
	{
		StaticSet.CurrentSceneName = sceneName;
		c_gv.iGameState = state;
		Application.LoadLevel(sceneName);
	}

	IEnumerator InitSDK()
	{
		if (!c_facebook.isInit)
			FB.Init(OnInitComplete);

		while (!c_facebook.isInit)
			yield return null;

		c_gv.sUnique_id = SystemInfo.deviceUniqueIdentifier;

		MoveToScene("MainScene", 1);
	}

	void OnInitComplete()
	{
		c_facebook.isInit = true;
	}
}
