// Stands in for Unity's first scene (build index 0): the objects that live through every scene load.
using UnityEngine;

public static class BootScene
{
	public static void Build()
	{
		Scenes scene = new Scenes();

		GameObject sceneManager = scene.Make("SceneManager", null, typeof(DontDestroy_Set), typeof(ACSceneManager));
		sceneManager.GetComponent<ACSceneManager>().UI_Loading = scene.MakeHidden("UI_Loading", sceneManager);

		GameObject webClient = scene.Make("WebClient", null, typeof(WebClient));
		webClient.GetComponent<WebClient>().UI_Loading = scene.MakeHidden("UI_Loading", webClient);
		webClient.GetComponent<WebClient>().ReConnectUI = scene.MakeHidden("ReConnectUI", webClient);

		GameObject inAppManager = scene.Make("InAppManager", null, typeof(InAppManager));
		GameObject facebookManager = scene.Make("FacebookManager", null, typeof(FacebookManager));

		// DontDestroy_Set keeps "SceneManager"; no script keeps these three, the scene does.
		Object.DontDestroyOnLoad(webClient);
		Object.DontDestroyOnLoad(inAppManager);
		Object.DontDestroyOnLoad(facebookManager);

		scene.Finish();
	}
}
