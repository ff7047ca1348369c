/*
 * Popup that either opens the shop through the top bar or just closes, destroying itself in both
 * cases.
 */
using UnityEngine;

public class Popup_NeedChips : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}
	public	void	Click_BuyChips()		
	{

     		GameObject.Find("TOP_bar").GetComponent<sc_TopUI>().Click_Shop();
			GameObject.Destroy(this.gameObject);

	}
	public	void	Close_NeedChip()		
	{
			if(SoundList.isEffectSound)		AudioController.Play (SoundList.Sound_Lobby_Close);

			GameObject.Destroy(this.gameObject);

	}
}
