// Stands in for Unity's scene "MainScene": the version check and the guest / Facebook start buttons.
using UnityEngine;

public static class MainScene
{
	public static void Build()
	{
		Scenes scene = new Scenes();

		GameObject mainUI = scene.Make("MAIN_UI", null, typeof(sc_MainScene));
		sc_MainScene main = mainUI.GetComponent<sc_MainScene>();
		main.GuestStart_Btn = scene.Make("btn_guest_start", mainUI, typeof(tk2dUIItem));
		main.FaceBookStart_Btn = scene.Make("btn_facebook_start", mainUI, typeof(tk2dUIItem));

		scene.Finish();
	}
}
