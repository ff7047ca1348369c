/*
 * Refresh button handler that reloads the lobby or main scene through ACSceneManager, restarts its
 * InitSDK coroutine when the current scene name is empty, and sends any other scene to LobbyScene,
 * playing a click first when effects are on.
 */
using UnityEngine;

public class Popup_Refresh : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
	public void Click_Refresh()
	{
			if(SoundList.isEffectSound)		AudioController.Play (SoundList.Sound_Lobby_Click);

	
   		if (StaticSet.CurrentSceneName.Equals("LobbyScene"))
		{
				GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("LobbyScene", 2);
		}
		else if (StaticSet.CurrentSceneName.Equals("MainScene"))
		{
				GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("MainScene", 1);
		}
  		else if (StaticSet.CurrentSceneName.Equals(string.Empty))
		{
				GameObject.Find("SceneManager").GetComponent<ACSceneManager>().StartCoroutine("InitSDK");
		}
		else
		{
				GameObject.Find("SceneManager").GetComponent<ACSceneManager>().MoveToScene("LobbyScene", 2);
		}
			
	}
}
