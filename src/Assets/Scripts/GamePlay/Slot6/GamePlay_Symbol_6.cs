/*
 * Moves one symbol of a slot-6 reel through a spin. SymbolStartMove lifts it 11.25 units in ten
 * steps, then SymbolMove_Coroutine drops it 37.5 units per step until it passes -pos *
 * SYMBOL_SIZE_X. If isProtocolResponse is still false, the symbol is reset and handed back to the
 * parent GamePlay_ReelManager_6 through InsertSymbol. Once it is true, SymbolEndMove counts bonus
 * and scatter symbols, calls SpinEnd and plays a bounce of 11.25 units down and back up.
 */
using UnityEngine;
using System.Collections;

public class GamePlay_Symbol_6 : MonoBehaviour {

	private GamePlay_ReelManager_6 gamePlay_ReelManager;
	public tk2dSpriteAnimator symbol_win_effect;

	public tk2dSprite symbol_img;


	public bool isProtocolResponse;

	public bool isInReel;

	// Use this for initialization
	void Awake () {
	}

	void OnEnable () {
		// The parent reel manager is looked up only once, and only when the symbol has a parent.
		if(gamePlay_ReelManager == null && transform.gameObject.transform.parent != null)
		{
			gamePlay_ReelManager = transform.gameObject.transform.parent.GetComponent <GamePlay_ReelManager_6>();
		}
	}

	void Start () {
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Drop depth in symbol sizes used when a spin starts; inside SymbolMove_Coroutine the pos
	/// parameter hides this field.
	/// </summary>
	private int pos = 3;
	public void SymbolStartMove()
	{
		StartCoroutine (SymbolStartMove_Coroutine ());
	}

	IEnumerator SymbolStartMove_Coroutine()
	{
		int MoveUpCount = 0;
		while (MoveUpCount < 10) {
			yield return new WaitForSeconds(0.01f);
			transform.position = new Vector3(transform.position.x,
			                                 transform.position.y + 1.125f, transform.position.z);
			MoveUpCount++;
		}
		StartCoroutine (SymbolMove_Coroutine (pos));
	}

	public void SymbolEndMove()
	{
		StartCoroutine (SymbolEndMoveDown_Coroutine ());
	}
	
	IEnumerator SymbolEndMoveDown_Coroutine()
	{
		int MoveUpCount = 0;
		// Sprite names must be numeric or int.Parse throws; sprites 78 and 79 add to the bonus and
		// scatter counts only while isInReel is set.
		if (int.Parse(GetComponent <tk2dSprite>().CurrentSprite .name) == 78 && isInReel)
		{
			gamePlay_ReelManager.gamePlay_SlotManager.bonus_reelsymbol_Count ++;
		}
		else if (int.Parse(GetComponent <tk2dSprite>().CurrentSprite .name) == 79 && isInReel)
		{
			gamePlay_ReelManager.gamePlay_SlotManager.scatter_reelsymbol_Count ++;
		}
		// SpinEnd is called as the bounce begins, not after it.
		gamePlay_ReelManager.SpinEnd();
		while (MoveUpCount < 10) {
			yield return new WaitForSeconds(0.01f);

			transform.position = new Vector3(transform.position.x,
			                                 transform.position.y - 1.125f, transform.position.z);
			MoveUpCount++;
		}
		StartCoroutine (SymbolEndMoveUp_Coroutine());
	}

	IEnumerator SymbolEndMoveUp_Coroutine()
	{
		int MoveUpCount = 0;
		while (MoveUpCount < 10) {
			yield return new WaitForSeconds(0.01f);

			transform.position = new Vector3(transform.position.x,
			                                 transform.position.y + 1.125f, transform.position.z);
			MoveUpCount++;
		}
		// Only the reel named Reel_5 reports SpinAllEnd, and only after its bounce finishes.
		if(gamePlay_ReelManager.gameObject.name.Equals("Reel_5"))
		{
			gamePlay_ReelManager.SpinAllEnd();
		}
	}

	public void SymbolMove(int pos)
	{
		StartCoroutine (SymbolMove_Coroutine (pos));
	}

	IEnumerator SymbolMove_Coroutine(int pos)
	{
		while (transform.position.y > -pos * GamePlayDatas.SYMBOL_SIZE_X) {
			yield return new WaitForSeconds(0.01f);
			transform.position = new Vector3(transform.position.x,
			                                 transform.position.y - (37.5f), transform.position.z);
		}
		if (!isProtocolResponse) {
			// Restores full scale and sorting order 0 before the symbol goes back to the reel
			// manager, undoing the zero scale that SetSpriteSymbol gives image "77".
			GetComponent<tk2dSprite>().scale = new Vector3 (1,1,1);
			GetComponent<tk2dSprite>().SortingOrder = 0;
			gamePlay_ReelManager.InsertSymbol (transform);
		}
		else {
			SymbolEndMove();
		}
	}

	// Set Symbol Image
	public void SetSpriteSymbol(string imgID)
	{
		// Image "77" is still set but scaled to zero, so the symbol keeps its place without being
		// drawn.
		if (imgID.Equals ("77")) {
			gameObject.GetComponent<tk2dSprite>().scale = new Vector3(0,0,0);
		}
		else{
			gameObject.GetComponent<tk2dSprite>().scale = new Vector3(1,1,1);
		}
		symbol_img.SetSprite (imgID);
	}

}
