/*
 * Drives one reel's column of pooled symbol objects in a slot machine. ReelInit fills the column
 * on its first call; later calls re-randomize sprites and release any long-wild overlays.
 * StartReelSpin resets the per-spin counters and starts every symbol moving. InsertSymbol is then
 * called each time a symbol leaves: it recycles the symbol and spawns a replacement at the top,
 * using random sprites until isResponse is set externally. After that, the replacements take
 * mReel's result ids and are recorded in the slot manager's Symbol_Idx grid. SpinEnd and
 * SpinAllEnd count per-symbol callbacks and act on the sixth.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class GamePlay_ReelManager_3 : MonoBehaviour {

	public GamePlay_SlotManager_3 gamePlay_SlotManager;

	/// <summary>
	/// Filled only by the first ReelInit; StartReelSpin_Coroutine dereferences every entry, so
	/// ReelInit must run before any spin.
	/// </summary>
	private GameObject[] SymbolPos = new GameObject[6];

	/// <summary>
	/// Set in the first ReelInit pass and reused by InsertSymbol to spawn replacements.
	/// </summary>
	private string poolName = string.Empty;
	private string wildpoolName = string.Empty;
	
	public  REEL mReel;
	
	/// <summary>
	/// Counts down from 6 to 0 during the first ReelInit and is restored to 6 at its end.
	/// </summary>
	private int Reel_Symbol_Count = 6;
	/// <summary>
	/// Passed to SymbolMove for result-phase replacements; restarts at 3 each spin and drops by one
	/// per insertion.
	/// </summary>
	private int StopCount = 3;

	/// <summary>
	/// Drops from 6 once per result-phase insertion. The values 4, 3 and 2 pick sid_2, sid_1 and
	/// sid_0, so a spin's first two replacements are random filler. Paired with StopCount, the five
	/// insertions pass 3, 2, 1, 0, -1 to SymbolMove.
	/// </summary>
	public int Symbol_Index = 6;

	/// <summary>
	/// Counts SpinAllEnd calls since StartReelSpin; the slot manager is notified on the sixth.
	/// </summary>
	private int LastSymbol;
	/// <summary>
	/// Counts SpinEnd calls and is cleared only when it reaches six, not by StartReelSpin.
	/// </summary>
	private int currentSymbol;
		
	/// <summary>
	/// Switches InsertSymbol from filler to result placement; StartReelSpin clears it.
	/// </summary>
	public bool isResponse;

	public bool isFirstInit = true;

	// Long Wild
	public GameObject wildsymbol_1;
	/// <summary>
	/// Each overlay is spawned from the LongWild pool when its row's result id is "32", and is
	/// released by a non-first ReelInit.
	/// </summary>
	public Animator wildsymbol_1_Effect;
	public GameObject wildsymbol_2;
	public Animator wildsymbol_2_Effect;
	public GameObject wildsymbol_3;
	public Animator wildsymbol_3_Effect;

	private int rand;
	
	void Awake(){
		// Requires a scene object named Reel_Set carrying GamePlay_SlotManager_3.
		gamePlay_SlotManager = GameObject.Find ("Reel_Set").GetComponent<GamePlay_SlotManager_3> ();
		
	}

	void Start () {
	
	}

	void Update () {
	
	}

	public void ReelInit(){

		if(isFirstInit){

			while (Reel_Symbol_Count > 0) {
				
				// The pool is looked up by this GameObject's name, so that name must match a
				// registered SpawnPool.
				poolName = this.gameObject.GetComponent<SpawnPool>()._perPrefabPoolOptions[0].prefab.name;
				GameObject sobj = PoolManager.Pools [this.gameObject.name].Spawn (poolName).gameObject;	
				
				// Fills indices 5 down to 0.
				SymbolPos [Reel_Symbol_Count - 1] = sobj;		
				
				// The index is used as y, and SetSymbolPos maps it to y*size minus 3*size. Index 5
				// sits two symbol heights above the origin; index 0 sits three below.
				SetSymbolPos (sobj,0,Reel_Symbol_Count-1);
				
				// Random.Range's int upper bound is exclusive. The ids drawn are 1–14 for machine
				// 1, 15–28 for machine 2, 29–42 for machine 3, 47–60 for machine 4, 61–74 for
				// machine 5 and 1–13 for machine 6. Any other machineID keeps the previous rand.
				if(GamePlayDatas.machineID == 1) {
					rand = Random.Range(1,15);
				}else if(GamePlayDatas.machineID == 2) {
					rand = Random.Range(15,29);
					// Rerolls until none of the excluded ids is drawn.
					if(rand == 18 || rand == 19 || rand == 16){
						while(rand == 18 || rand == 19 || rand == 16){
							rand = Random.Range(15,29);
						}
					}
				}else if(GamePlayDatas.machineID == 3) {
					rand = Random.Range(29,43);
					if(rand == 32  || rand == 33){
						while(rand == 32  || rand == 33){
							rand = Random.Range(29,43);
						}
					}
				}else if(GamePlayDatas.machineID == 4) {
					rand = Random.Range(47,61);
				}else if(GamePlayDatas.machineID == 5) {
					rand = Random.Range(61,75);
				}else if(GamePlayDatas.machineID == 6) {
					rand = Random.Range(1,14);
				}
				
				// Records SymbolPos[4], [3] and [2] in Symbol_Idx at row offsets 0, 5 and 10. The
				// column comes from the digit at character 5 of the GameObject name, minus one.
				// For example, digit 2 with count 4 gives index 1+5=6. A name without a digit
				// there makes int.Parse throw.
				if (Reel_Symbol_Count == 5) {
					
					gamePlay_SlotManager.Symbol_Idx [int.Parse (this.gameObject.name.Substring (5, 1)) - 1] = sobj;
				} else if (Reel_Symbol_Count == 4) {
					
					gamePlay_SlotManager.Symbol_Idx [int.Parse (this.gameObject.name.Substring (5, 1)) - 1 + 5 ] = sobj;
				} else if (Reel_Symbol_Count == 3) {
					
					gamePlay_SlotManager.Symbol_Idx [int.Parse (this.gameObject.name.Substring (5, 1)) - 1 + 10] = sobj;
				}
				sobj.GetComponent<GamePlay_Symbol_3> ().SetSpriteSymbol (rand.ToString());
				
				Reel_Symbol_Count --;
				
			}

			isFirstInit = false;

		}else{
			
			// Each reference is nulled after despawning, so the next "32" result spawns a fresh
			// overlay.
			if(wildsymbol_1 != null){
				PoolManager.Pools ["LongWild"].Despawn (wildsymbol_1.transform);
				wildsymbol_1 = null;
			}
			if(wildsymbol_2 != null){
				PoolManager.Pools ["LongWild"].Despawn (wildsymbol_2.transform);
				wildsymbol_2 = null;
			}
			if(wildsymbol_3 != null){
				PoolManager.Pools ["LongWild"].Despawn (wildsymbol_3.transform);
				wildsymbol_3 = null;
			}
			
			// Walks the slot manager's entire Symbol_Idx array, not only this reel's entries.
			for(int i=0;i< gamePlay_SlotManager.Symbol_Idx.Length;i++) {
				if(GamePlayDatas.machineID == 1) {
					rand = Random.Range(1,15);
				}else if(GamePlayDatas.machineID == 2) {
					rand = Random.Range(15,29);
					if(rand == 18 || rand == 19 || rand == 16){
						while(rand == 18 || rand == 19 || rand == 16){
							rand = Random.Range(15,29);
						}
					}
				}else if(GamePlayDatas.machineID == 3) {
					rand = Random.Range(29,43);
					if(rand == 32  || rand == 33){
						while(rand == 32  || rand == 33){
							rand = Random.Range(29,43);
						}
					}
				}else if(GamePlayDatas.machineID == 4) {
					rand = Random.Range(47,61);
				}else if(GamePlayDatas.machineID == 5) {
					rand = Random.Range(61,75);
				}else if(GamePlayDatas.machineID == 6) {
					rand = Random.Range(1,14);
				}
				gamePlay_SlotManager.Symbol_Idx[i].GetComponent<GamePlay_Symbol_3>().SetSpriteSymbol(rand.ToString());
			}
		}
		
		// The first branch leaves the counter at 0; it is restored here for both paths.
		Reel_Symbol_Count = 6;
		
	}

	public void StartReelSpin(){
				
		StopCount = 3;

		Symbol_Index = 6;

		LastSymbol = 0;

		isResponse = false;

		// The coroutine waits a frame first, so the wild LongSymbolMove calls below run before any
		// symbol starts moving.
		StartCoroutine (StartReelSpin_Coroutine ());
		
		if(wildsymbol_1 != null){
			wildsymbol_1.GetComponent<GamePlay_BonusWildSymbol_3>().LongSymbolMove(1);
		}
		if(wildsymbol_2 != null){
			wildsymbol_2.GetComponent<GamePlay_BonusWildSymbol_3>().LongSymbolMove(1);
		}
		if(wildsymbol_3 != null){
			wildsymbol_3.GetComponent<GamePlay_BonusWildSymbol_3>().LongSymbolMove(1);
		}
				
	}

	IEnumerator StartReelSpin_Coroutine(){

		yield return null;

		for (int i = 0; i < SymbolPos.Length; i++)
		{
			// Clears the result flag left on symbols by the previous spin.
			SymbolPos [i].GetComponent<GamePlay_Symbol_3>().isProtocolResponse = false;
			SymbolPos [i].GetComponent<GamePlay_Symbol_3>().SymbolStartMove();
		}

	}
	
	public void StopReelSpin() {
	}

	/// <summary>
	/// A replacement spawns at y=6, which is 6*size - 3*size = three symbol heights above the
	/// origin.
	/// </summary>
	public void InsertSymbol(Transform despawnObj){
		
		if (!isResponse) {

			PoolManager.Pools [this.gameObject.name].Despawn (despawnObj);
			
			GameObject sobj = PoolManager.Pools [this.gameObject.name].Spawn (poolName).gameObject;
			
			SetSymbolPos (sobj, 0, 6);

			// Filler always moves with count 3, whatever StopCount is.
			sobj.GetComponent<GamePlay_Symbol_3> ().SymbolMove (3);
					
			if(GamePlayDatas.machineID == 1) {

				rand =  Random.Range(1,15);

				// In filler, machine 1's id 4 is enlarged to 1.34 and drawn at sorting order 2;
				// the result phase rerolls id 4 away.
				if(rand == 4){
					sobj.GetComponent<tk2dSprite>().scale= new Vector3(1.34f, 1.34f, 1.34f);
					sobj.GetComponent<tk2dSprite>().SortingOrder = 2;
				}

			}else if(GamePlayDatas.machineID == 2) {
				// No machine 2 ids are excluded here, unlike ReelInit.
				rand = Random.Range(15,29);
			}else if(GamePlayDatas.machineID == 3) {
				rand = Random.Range(29,43);
				if(rand == 32  || rand == 33){
					while(rand == 32  || rand == 33){
						rand = Random.Range(29,43);
					}
				}
			}else if(GamePlayDatas.machineID == 4) {
				rand = Random.Range(47,61);
			}else if(GamePlayDatas.machineID == 5) {
				rand = Random.Range(61,75);
			}else if(GamePlayDatas.machineID == 6) {
				rand = Random.Range(1,14);
			}
			sobj.GetComponent<GamePlay_Symbol_3>().SetSpriteSymbol(rand.ToString());

		}else{
			
			PoolManager.Pools [this.gameObject.name].Despawn (despawnObj);
			
			GameObject sobj = PoolManager.Pools [this.gameObject.name].Spawn (poolName).gameObject;		

			// Marks the replacement before it moves, so it is handled as a result-phase symbol.
			sobj.GetComponent<GamePlay_Symbol_3>().isProtocolResponse = true;

			SetSymbolPos (sobj, 0, 6);

			sobj.GetComponent<GamePlay_Symbol_3>().SymbolMove (StopCount);

			if(GamePlayDatas.machineID == 1) {

				rand =  Random.Range(1,15);

				while(rand == 4){
					rand = Random.Range(1,15); 
				}

			}else if(GamePlayDatas.machineID == 2) {
				rand = Random.Range(15,29);
			}else if(GamePlayDatas.machineID == 3) {
				rand = Random.Range(29,43);
				if(rand == 32  || rand == 33){
					while(rand == 32  || rand == 33){
						rand = Random.Range(29,43);
					}
				}
			}else if(GamePlayDatas.machineID == 4) {
				rand = Random.Range(47,61);
			}else if(GamePlayDatas.machineID == 5) {
				rand = Random.Range(61,75);
			}else if(GamePlayDatas.machineID == 6) {
				rand = Random.Range(1,14);
			}
						
			if (Symbol_Index == 2) {
				 
				gamePlay_SlotManager.Symbol_Idx[int.Parse(this.gameObject.name.Substring(5,1)) - 1] = sobj;
				
				// The server id replaces the random draw; rand is ignored in this branch.
				sobj.GetComponent<GamePlay_Symbol_3>().SetSpriteSymbol(mReel.sid_0); 

				sobj.GetComponent<GamePlay_Symbol_3>().isInReel = true;

				// A "32" result hides the normal symbol at zero scale. If this row has no overlay
				// yet, one is spawned; an existing overlay is kept.
				if(mReel.sid_0 == "32" &&  wildsymbol_1 != null){
					sobj.GetComponent<tk2dSprite>().scale= new Vector3(0f, 0f, 0f);
					sobj.GetComponent<tk2dSprite>().SortingOrder = 0;
				}else if(mReel.sid_0 == "32" &&  wildsymbol_1 == null){

					sobj.GetComponent<tk2dSprite>().scale= new Vector3(0f, 0f, 0f);
					sobj.GetComponent<tk2dSprite>().SortingOrder = 0;

					// The wild prefab name comes from the slot manager's own SpawnPool, not this
					// reel's.
					wildpoolName = gamePlay_SlotManager.gameObject.GetComponent<SpawnPool>()._perPrefabPoolOptions[0].prefab.name;
					wildsymbol_1 = PoolManager.Pools["LongWild"].Spawn(wildpoolName).gameObject;
					
					wildsymbol_1.transform.parent = this.gameObject.transform;
					wildsymbol_1_Effect = wildsymbol_1.GetComponent<GamePlay_BonusWildSymbol_3>().symbol_win_effect;
					// Gives the overlay this reel's 1-based number from the name digit.
					wildsymbol_1.GetComponent<GamePlay_BonusWildSymbol_3>().SetMoveCount(int.Parse(this.gameObject.name.Substring(5,1)));
					wildsymbol_1.GetComponent<GamePlay_BonusWildSymbol_3>().FindParent();
					wildsymbol_1.GetComponent<GamePlay_BonusWildSymbol_3>().wildPos = 1;

					// Placed at the same spawn height as the replacement.
					SetSymbolPos(wildsymbol_1,0,6);

					// Uses the same StopCount as the symbol, so both travel together.
					wildsymbol_1.GetComponent<GamePlay_BonusWildSymbol_3>().SymbolMove (StopCount);

				}


			} else if (Symbol_Index == 3) {

				// Row offset 5 for sid_1.
				gamePlay_SlotManager.Symbol_Idx[int.Parse(this.gameObject.name.Substring(5,1)) - 1 + 5] = sobj;
				
				sobj.GetComponent<GamePlay_Symbol_3>().SetSpriteSymbol(mReel.sid_1); 

				sobj.GetComponent<GamePlay_Symbol_3>().isInReel = true;

				if(mReel.sid_1 == "32" &&  wildsymbol_2 != null){
					sobj.GetComponent<tk2dSprite>().scale= new Vector3(0f, 0f, 0f);
					sobj.GetComponent<tk2dSprite>().SortingOrder = 0;
				}else if(mReel.sid_1 == "32" &&  wildsymbol_2 == null){

					sobj.GetComponent<tk2dSprite>().scale= new Vector3(0f, 0f, 0f);
					sobj.GetComponent<tk2dSprite>().SortingOrder = 0;

					wildpoolName = gamePlay_SlotManager.gameObject.GetComponent<SpawnPool>()._perPrefabPoolOptions[0].prefab.name;
					wildsymbol_2 = PoolManager.Pools["LongWild"].Spawn(wildpoolName).gameObject;
					
					wildsymbol_2.transform.parent = this.gameObject.transform;
					wildsymbol_2_Effect = wildsymbol_2.GetComponent<GamePlay_BonusWildSymbol_3>().symbol_win_effect;
					wildsymbol_2.GetComponent<GamePlay_BonusWildSymbol_3>().SetMoveCount(int.Parse(this.gameObject.name.Substring(5,1)));
					wildsymbol_2.GetComponent<GamePlay_BonusWildSymbol_3>().FindParent();
					wildsymbol_2.GetComponent<GamePlay_BonusWildSymbol_3>().wildPos = 2;

					SetSymbolPos(wildsymbol_2,0,6);

					wildsymbol_2.GetComponent<GamePlay_BonusWildSymbol_3>().SymbolMove (StopCount);

				}
				
			} else if (Symbol_Index == 4) {

				// Row offset 10 for sid_2.
				gamePlay_SlotManager.Symbol_Idx[int.Parse(this.gameObject.name.Substring(5,1)) - 1 + 10] = sobj;
							
				sobj.GetComponent<GamePlay_Symbol_3>().SetSpriteSymbol(mReel.sid_2); 

				sobj.GetComponent<GamePlay_Symbol_3>().isInReel = true;

				if(mReel.sid_2 == "32" &&  wildsymbol_3 != null){
					sobj.GetComponent<tk2dSprite>().scale= new Vector3(0f, 0f, 0f);
					sobj.GetComponent<tk2dSprite>().SortingOrder = 0;
				}else if(mReel.sid_2 == "32" &&  wildsymbol_3 == null){

					sobj.GetComponent<tk2dSprite>().scale= new Vector3(0f, 0f, 0f);
					sobj.GetComponent<tk2dSprite>().SortingOrder = 0;

					wildpoolName = gamePlay_SlotManager.gameObject.GetComponent<SpawnPool>()._perPrefabPoolOptions[0].prefab.name;
					wildsymbol_3 = PoolManager.Pools["LongWild"].Spawn(wildpoolName).gameObject;
					
					wildsymbol_3.transform.parent = this.gameObject.transform;
					wildsymbol_3_Effect = wildsymbol_3.GetComponent<GamePlay_BonusWildSymbol_3>().symbol_win_effect;
					wildsymbol_3.GetComponent<GamePlay_BonusWildSymbol_3>().SetMoveCount(int.Parse(this.gameObject.name.Substring(5,1)));
					wildsymbol_3.GetComponent<GamePlay_BonusWildSymbol_3>().FindParent();
					wildsymbol_3.GetComponent<GamePlay_BonusWildSymbol_3>().wildPos = 3;

					SetSymbolPos(wildsymbol_3,0,6);

					wildsymbol_3.GetComponent<GamePlay_BonusWildSymbol_3>().SymbolMove (StopCount);

				}
				
			} else {	

				// Handles every Symbol_Index other than 2–4, including the first two insertions
				// and any after the fifth.
				sobj.GetComponent<GamePlay_Symbol_3>().SetSpriteSymbol(rand.ToString());
				
				sobj.GetComponent<GamePlay_Symbol_3>().isInReel = false;

			}

			// Both counters drop together, which keeps the 3-to-(-1) StopCount pairing traced
			// above.
			StopCount --;

			Symbol_Index --;

		}

	}

	public void SpinAllEnd(){

		LastSymbol ++;

		// Relies on exactly six calls per spin; a seventh call would never match again before the
		// next StartReelSpin.
		if (LastSymbol == 6) {


			gamePlay_SlotManager.SpinAllEnd ();


		}

	}

	public void SpinEnd(){


		currentSymbol++;
		
		// Acts once per six SpinEnd calls, then resets the count.
		if (currentSymbol == 6) {

			if(SoundList.isEffectSound){
				AudioController.Play(SoundList.Sound_Slot3_Stop);
			}
			
			if(SoundList.isEffectSound){
				AudioController.Stop(SoundList.Sound_Slot3_Spin);
			}

			// Only reels whose digit is below 5 trigger the effect. Reel_Item is indexed by the
			// digit itself, one past the zero-based column used for Symbol_Idx. The bonus count is
			// checked before the scatter count.
			if(int.Parse(this.name.Substring(5,1)) <5){
				if(gamePlay_SlotManager.bonus_reelsymbol_Count >= 2){
					gamePlay_SlotManager.gamePlay_EffectManager_3.ReelEffect(gamePlay_SlotManager.Reel_Item[int.Parse(this.name.Substring(5,1))].transform);
				}else if(gamePlay_SlotManager.scatter_reelsymbol_Count >= 2){
					gamePlay_SlotManager.gamePlay_EffectManager_3.ReelEffect(gamePlay_SlotManager.Reel_Item[int.Parse(this.name.Substring(5,1))].transform);
				}
			}
			currentSymbol = 0;
		}

	}

	public void SetSymbolPos(GameObject symbol,float x,float y){
		
		if (symbol != null) {
			// The z value of -1 is fixed; a null symbol is ignored.
			symbol.transform.localPosition = new Vector3 (x, y * GamePlayDatas.SYMBOL_SIZE_Y - GamePlayDatas.SYMBOL_SIZE_Y * 3, -1);
		}
		
	}
}
