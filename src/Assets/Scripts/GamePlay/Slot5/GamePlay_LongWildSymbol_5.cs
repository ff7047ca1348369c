/*
 * Drives a long wild symbol that is spawned from the "LongWild" pool. FindParent must be called
 * once the symbol is parented, because every reel-manager access uses the field it sets.
 * SymbolStartMove and SymbolMove lift and drop the symbol like an ordinary reel symbol, but they
 * always finish with the dip-and-rise bounce and never hand the symbol back. LongSymbolMove shifts
 * it down one block per call. After MoveCount calls it releases the reel manager's reference and
 * returns itself to the pool.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;

public class GamePlay_LongWildSymbol_5 : MonoBehaviour {

	GamePlay_ReelManager_5 gamePlay_ReelManager;

	public tk2dSpriteAnimator symbol_win_effect;
	/// <summary>
	/// Fall depth used by SymbolStartMove, counted in multiples of GamePlayDatas.SYMBOL_SIZE_X.
	/// </summary>
	int pos = 3;

	/// <summary>
	/// The number of LongSymbolMove calls left before despawn. It is reset to 3 just before
	/// despawning, so a respawned instance starts fresh.
	/// </summary>
	public int MoveCount = 3;

	void Awake() {

	}

	void Start () {
	}

	public void FindParent() {
		gamePlay_ReelManager = this.gameObject.transform.parent.GetComponent<GamePlay_ReelManager_5>();
		Debug.Log("gamePlay_ReelManager = " + gamePlay_ReelManager.gameObject.name);
	}

	public void SetMoveCount(int count) {
		MoveCount = count;
	}

	void Update () {

	}

	public void SymbolStartMove()
	{
		StartCoroutine(this.SymbolStartMove_Coroutine ());
	}

	IEnumerator SymbolStartMove_Coroutine ()
	{

		int MoveUpCount = 0;

		while(MoveUpCount < 10) {
			yield return new WaitForSeconds(0.01f);
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 1.125f, gameObject.transform.position.z);
			MoveUpCount ++;
		}

		StartCoroutine(this.SymbolMove_Coroutine (pos));
	}

	public void SymbolEndMove()
	{
		StartCoroutine(this.SymbolEndMoveDown_Coroutine ());
	}

	IEnumerator SymbolEndMoveDown_Coroutine ()
	{

		int MoveUpCount = 0;

		while(MoveUpCount < 10) {
			yield return new WaitForSeconds(0.01f);
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 1.125f, gameObject.transform.position.z);
			MoveUpCount ++;
		}

		StartCoroutine(this.SymbolEndMoveUp_Coroutine ());
	}

	IEnumerator SymbolEndMoveUp_Coroutine ()
	{

		int MoveUpCount = 0;

		while(MoveUpCount < 10) {
			yield return new WaitForSeconds(0.01f);
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 1.125f, gameObject.transform.position.z);
			MoveUpCount ++;
		}
	}


	public void SymbolMove(int pos)
	{
		StartCoroutine(this.SymbolMove_Coroutine (pos));
	}

	IEnumerator SymbolMove_Coroutine (int pos)
	{

		// Drops 37.5 per step until y is at or below -pos × SYMBOL_SIZE_X. It then always runs the
		// 11.25-unit dip and rise.
		while(gameObject.transform.position.y > -pos * GamePlayDatas.SYMBOL_SIZE_X) {
			yield return new WaitForSeconds(0.01f);
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 37.5f, gameObject.transform.position.z);
		}

		SymbolEndMove();
	}

	public void LongSymbolMove(int pos)
	{
		StartCoroutine(this.LongSymbolMove_Coroutine (pos));
	}

	IEnumerator LongSymbolMove_Coroutine (int pos)
	{
		
		// 120 steps of 1.25 move the symbol 150 units down. Each step waits at least 0.01 s and at
		// least one frame.
		for (int i = 0; i < 12 * 10; i++) {
			yield return new WaitForSeconds(0.01f);
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 1.25f, gameObject.transform.position.z);
		}

		MoveCount--;

		if(MoveCount == 0) {
			// The reel manager's longsymbol is cleared only when it still points to this object,
			// so a newer long symbol keeps its reference.
			if(gamePlay_ReelManager.longsymbol != null && gamePlay_ReelManager.longsymbol == this.gameObject) {
				gamePlay_ReelManager.longsymbol = null;
			}
			MoveCount = 3;
			PoolManager.Pools["LongWild"].Despawn(this.transform);
		}
	}
}
