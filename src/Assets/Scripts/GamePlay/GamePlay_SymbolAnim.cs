/*
 * Forwards an animation-finished signal from this object to a symbol component on its parent,
 * picking which component types to look for by GamePlayDatas.machineID (1 to 4; any other ID does
 * nothing). For machine 3 it may also pause the effect manager's change-wild animation before
 * signalling completion.
 */
using UnityEngine;

public class GamePlay_SymbolAnim : MonoBehaviour {

   
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetAnimState ()
	{
		if (GamePlayDatas.machineID == 1) {
		if (transform.parent.GetComponent<GamePlay_Symbol_1> () != null) {
			transform.parent.GetComponent<GamePlay_Symbol_1> ().SetAnimComplete ();
		}
		} else if (GamePlayDatas.machineID == 2) {
			// The regular symbol is checked first, so the long wild symbol is signalled only when
			// the parent lacks GamePlay_Symbol_2.
			if (transform.parent.GetComponent<GamePlay_Symbol_2> () != null) {
				transform.parent.GetComponent<GamePlay_Symbol_2> ().SetAnimComplete ();
			} else if (transform.parent.GetComponent<GamePlay_LongWildSymbol_2> () != null) {
				transform.parent.GetComponent<GamePlay_LongWildSymbol_2> ().SetAnimComplete ();
			}
		} else if (GamePlayDatas.machineID == 3) {
			// The effect manager is looked up by name on every call, and the pause happens only
			// when the parent is that manager's current change-wild symbol.
			if (GameObject.Find ("GamePlay_EffectManager").GetComponent<GamePlay_EffectManager_3> ().gamePlay_ChangeWildSymbol != null) {
				if (transform.parent.gameObject == GameObject.Find ("GamePlay_EffectManager").GetComponent<GamePlay_EffectManager_3> ().gamePlay_ChangeWildSymbol.gameObject) {
					transform.parent.GetComponent<GamePlay_Symbol_3> ().gamePlay_ReelManager.gamePlay_SlotManager.gamePlay_EffectManager_3.PauseChangeWildSymbol_Anim ();
					
				}
			}
			
			// Runs whether or not the pause above happened.
			if (transform.parent.GetComponent<GamePlay_Symbol_3> () != null) {
				transform.parent.GetComponent<GamePlay_Symbol_3> ().SetAnimComplete ();
			} else if (transform.parent.GetComponent<GamePlay_BonusWildSymbol_3> () != null) {
				transform.parent.GetComponent<GamePlay_BonusWildSymbol_3> ().SetAnimComplete ();
			}
		} else if (GamePlayDatas.machineID == 4) {
			if (transform.parent.GetComponent<GamePlay_Symbol_4> () != null) {
				transform.parent.GetComponent<GamePlay_Symbol_4> ().SetAnimComplete ();
			}
		}
		
	}
}
