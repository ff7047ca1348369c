/*
 * Runs one reel column. The first ReelInit spawns six pooled symbols from a SpawnPool named after
 * this GameObject and gives them random sprite ids, and StartReelSpin sets them moving. Each
 * symbol handed back through InsertSymbol is despawned and replaced by a fresh one at the top
 * slot. Once isResponse is true, the third, fourth and fifth replacements carry the result ids
 * mReel.sid_2, sid_1 and sid_0 and are registered in the slot manager's shared Symbol_Idx grid.
 * SpinAllEnd and SpinEnd count per-symbol callbacks and, on reaching six, report the finished spin
 * or start a reel effect.
 */
using UnityEngine;
using System;
using System.Collections;
using PathologicalGames;

public class GamePlay_ReelManager_5 : MonoBehaviour {

	/// <summary>
	/// Set in Awake. It owns the Symbol_Idx grid, Reel_Item and the bonus and scatter counts that
	/// this reel reads and writes.
	/// </summary>
	public GamePlay_SlotManager_5 gamePlay_SlotManager;
	/// <summary>
	/// Its sid_0 to sid_2 are read only in the response branch of InsertSymbol.
	/// </summary>
	public REEL mReel;
	/// <summary>
	/// Counts SpinAllEnd calls. StartReelSpin resets it to 0.
	/// </summary>
	int LastSymbol;
	/// <summary>
	/// Counts SpinEnd calls. StartReelSpin does not reset it; only SpinEnd does.
	/// </summary>
	int currentSymbol;
	/// <summary>
	/// StartReelSpin sets this to false. While it is true, InsertSymbol spawns stopping symbols
	/// that carry the result.
	/// </summary>
	public bool isResponse;
	public GameObject longsymbol;
	public tk2dSpriteAnimator longsymbol_Effect;
	int rand;
	/// <summary>
	/// Filled only by the first ReelInit. Index i holds the symbol first placed at slot i.
	/// </summary>
	GameObject[] SymbolPos = new GameObject[6];

	string poolName = string.Empty;
	string longpoolName = string.Empty;
	/// <summary>
	/// Loop counter for the first ReelInit. It counts down from 6 to 1 and is set back to 6 at the
	/// end.
	/// </summary>
	int Reel_Symbol_Count = 6;
	/// <summary>
	/// Passed to SymbolMove by inserts in the response phase. It runs 3, 2, 1, 0 and then goes
	/// negative.
	/// </summary>
	int StopCount = 3;
	/// <summary>
	/// Decremented together with StopCount. The values 4, 3 and 2 pick the result rows.
	/// </summary>
	public int Symbol_Index = 6;
	/// <summary>
	/// GamePlay_ReelManager_5's Awake function
	/// </summary>
	void Awake()
	{
		// Throws if no "Reel_Set" object exists in the scene.
		gamePlay_SlotManager = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_5>();
	}
	/// <summary>
	/// GamePlay_ReelManager_5's Start function
	/// </summary>
	void Start()
	{
		
	}
	/// <summary>
	/// While true, ReelInit spawns the symbols. Afterwards it only gives existing symbols new
	/// sprites.
	/// </summary>
	public bool isFirstInit = true;
	/// <summary>
	/// GamePlay_ReelManager_5's Update function
	/// </summary>
	void Update()
	{
	}
	/// <summary>
	/// Initializes reel
	/// </summary>
	public void ReelInit()
	{
		if(isFirstInit)
		{
			while(Reel_Symbol_Count > 0)
			{	
				// InsertSymbol reuses this prefab name, so the first ReelInit must run before any
				// insert.
				poolName = this.gameObject.GetComponent<SpawnPool> ()._perPrefabPoolOptions [0].prefab.name;
				Debug.Log ("poolName = " + poolName);
				// The pool is looked up by this GameObject's name.
				GameObject tempSymbol = PoolManager.Pools [this.gameObject.name].Spawn (poolName).gameObject;
				SymbolPos [(Reel_Symbol_Count - 1)] = tempSymbol;
			
				// The first pass uses slot 5, which gives y = (5 - 3) * SYMBOL_SIZE_Y. The last
				// pass uses slot 0.
				SetSymbolPos(tempSymbol,0f, Reel_Symbol_Count - 1);
				
				// Random.Range with int bounds excludes the upper bound, so machine 1 gets ids 1
				// to 14. Any other machineID leaves rand at its previous value.
				if(GamePlayDatas.machineID == 1)
				{
					rand = UnityEngine.Random.Range(1,15);
				}
				else if(GamePlayDatas.machineID == 2)
				{
					rand = UnityEngine.Random.Range(15,29);
					
					// For machine 2 the draw repeats until the id is not 16, 18 or 19.
					if(rand == 18 || rand == 19 || rand == 16)
					{
						while(rand == 18 || rand == 19 || rand == 16)
						{
							rand = UnityEngine.Random.Range(15,29);
						}
					}
				}
				else if(GamePlayDatas.machineID == 3)
				{
					rand = UnityEngine.Random.Range(29, 43);
				}
				else if(GamePlayDatas.machineID == 4)
				{
					rand = UnityEngine.Random.Range(47, 61);
				}
				else if(GamePlayDatas.machineID == 5)
				{
					rand = UnityEngine.Random.Range(61, 76);
					
					if(rand == 71 || rand == 70)
					{
						while(rand == 71 || rand == 70)
						{
							rand = UnityEngine.Random.Range(61, 76);
						}
					}
				}
				else if(GamePlayDatas.machineID == 6)
				{
					rand = UnityEngine.Random.Range(76, 90);
					
					if(rand == 77 || rand == 80 || rand == 76)
					{
						while(rand == 77 || rand == 80 || rand == 76)
						{
							rand = UnityEngine.Random.Range(76, 90);
						}
					}
				}
				
				// Only slots 1, 2 and 3 are registered in Symbol_Idx. The column is the sixth
				// character of the name minus one, and the row offset is 0, 5 or 10. For example,
				// digit 3 maps to indices 2, 7 and 12.
				if(Reel_Symbol_Count == 2)
				{
					gamePlay_SlotManager.Symbol_Idx[(int.Parse(this.gameObject.name.Substring(5,1))) - 1] = tempSymbol;
				}
				else if(Reel_Symbol_Count == 3)
				{
					gamePlay_SlotManager.Symbol_Idx[(int.Parse(this.gameObject.name.Substring(5,1))) - 1 + 5] = tempSymbol;
				}
				else if(Reel_Symbol_Count == 4)
				{
					gamePlay_SlotManager.Symbol_Idx[(int.Parse(this.gameObject.name.Substring(5,1))) - 1 + 10] = tempSymbol;
				}
				
				tempSymbol.GetComponent<GamePlay_Symbol_5>().SetSpriteSymbol(rand.ToString());
				
				Reel_Symbol_Count -= 1;
			}
			
			isFirstInit = false;
		}
		else
		{
			// The reference is dropped without despawning the long symbol.
			longsymbol = null;
			
			// This loop covers the whole shared Symbol_Idx array, so it gives new sprites to every
			// reel's registered symbols, not only this reel's.
			for(int i = 0; i < gamePlay_SlotManager.Symbol_Idx.Length; i++)
			{
				if(GamePlayDatas.machineID == 1)
				{
					rand = UnityEngine.Random.Range(1,15);
				}
				else if(GamePlayDatas.machineID == 2)
				{
					rand = UnityEngine.Random.Range(15,29);
					
					if(rand == 18 || rand == 19 || rand == 16)
					{
						while(rand == 18 || rand == 19 || rand == 16)
						{
							rand = UnityEngine.Random.Range(15,29);
						}
					}
				}
				else if(GamePlayDatas.machineID == 3)
				{
					rand = UnityEngine.Random.Range(29, 43);
				}
				else if(GamePlayDatas.machineID == 4)
				{
					rand = UnityEngine.Random.Range(47, 61);
				}
				else if(GamePlayDatas.machineID == 5)
				{
					rand = UnityEngine.Random.Range(61, 76);
					
					if(rand == 71 || rand == 70)
					{
						while(rand == 71 || rand == 70)
						{
							rand = UnityEngine.Random.Range(61, 76);
						}
					}
				}
				else if(GamePlayDatas.machineID == 6)
				{
					rand = UnityEngine.Random.Range(76, 90);
					
					if(rand == 77 || rand == 80 || rand == 76)
					{
						while(rand == 77 || rand == 80 || rand == 76)
						{
							rand = UnityEngine.Random.Range(76, 90);
						}
					}
				}
				
				gamePlay_SlotManager.Symbol_Idx[i].GetComponent<GamePlay_Symbol_5>().SetSpriteSymbol(rand.ToString());
			}
		}

		// Put back so that the loop above would run six times again.
		Reel_Symbol_Count = 6;

	}
	/// <summary>
	/// Starts the reel spin.
	/// </summary>
	public void StartReelSpin()
	{
		// These counters are reset for each spin, so each spin's inserts and callbacks start
		// counting again.
		StopCount = 3;
		Symbol_Index = 6;
		LastSymbol = 0;

		isResponse = false;
		// The coroutine waits a frame, so the long symbol below starts moving before the regular
		// symbols.
		StartCoroutine(StartReelSpin_Coroutine());
		
		if(longsymbol != null)
		{
			longsymbol.GetComponent<GamePlay_LongWildSymbol_5>().LongSymbolMove(1);
		}
	}
	/// <summary>
	/// Starts the reel spin coroutine.
	/// </summary>
	/// <returns>The reel spin coroutine.</returns>
	IEnumerator StartReelSpin_Coroutine()
	{
		yield return null;

		for(int i = 0; i < SymbolPos.Length; i++)
		{
			// Clears the response flag left on symbols from the previous spin.
			SymbolPos[i].GetComponent<GamePlay_Symbol_5>().isProtocolResponse = false;
			SymbolPos[i].GetComponent<GamePlay_Symbol_5>().SymbolStartMove();
		}	
	}
	/// <summary>
	/// Stops the reel spin.
	/// </summary>
	public void StopReelSpin()
	{

	}
	/// <summary>
	/// Inserts the symbol.
	/// </summary>
	/// <param name="despawnObj">Despawn object.</param>
	public void InsertSymbol(Transform despawnObj)
	{
		if(isResponse == false)
		{
			// The outgoing symbol goes back to the pool before a replacement is taken from it.
			PoolManager.Pools [this.gameObject.name].Despawn(despawnObj);

			GameObject tempSymbol = PoolManager.Pools [this.gameObject.name].Spawn (poolName).gameObject;

			// Slot 6 is 3 symbol heights above centre, one slot above the highest initial slot.
			SetSymbolPos(tempSymbol,0f, 6);
			// While spinning, every replacement gets the fixed argument 3.
			tempSymbol.GetComponent<GamePlay_Symbol_5>().SymbolMove (3);
		

			if(GamePlayDatas.machineID == 1)
			{
				rand = UnityEngine.Random.Range(1,15);
				
				// Only this branch lets machine 1 show id 4, drawn enlarged with sorting order 2.
				// The response branch draws again whenever it gets 4.
				if(rand == 4)
				{
					tempSymbol.GetComponent<tk2dSprite>().scale = new Vector3(1.34f,1.34f,1.34f);
					tempSymbol.GetComponent<tk2dSprite>().SortingOrder = 2;
				}
			}
			else if(GamePlayDatas.machineID == 2)
			{
				rand = UnityEngine.Random.Range(15,29);
				
				if(rand == 18 || rand == 19 || rand == 16)
				{
					while(rand == 18 || rand == 19 || rand == 16)
					{
						rand = UnityEngine.Random.Range(15,29);
					}
				}
			}
			else if(GamePlayDatas.machineID == 3)
			{
				rand = UnityEngine.Random.Range(29, 43);
			}
			else if(GamePlayDatas.machineID == 4)
			{
				rand = UnityEngine.Random.Range(47, 61);
			}
			else if(GamePlayDatas.machineID == 5)
			{
				rand = UnityEngine.Random.Range(61, 76);
				
				if(rand == 71 || rand == 70)
				{
					while(rand == 71 || rand == 70)
					{
						rand = UnityEngine.Random.Range(61, 76);
					}
				}
			}
			else if(GamePlayDatas.machineID == 6)
			{
				rand = UnityEngine.Random.Range(76, 90);
				
				if(rand == 77 || rand == 80 || rand == 76)
				{
					while(rand == 77 || rand == 80 || rand == 76)
					{
						rand = UnityEngine.Random.Range(76, 90);
					}
				}
			}
			
			tempSymbol.GetComponent<GamePlay_Symbol_5>().SetSpriteSymbol(rand.ToString());

		}
		else
		{
			// If the outgoing symbol is the long symbol, both references are dropped so
			// StartReelSpin and ReelInit stop using them.
			if(longsymbol != null)
			{
				if(longsymbol == despawnObj.gameObject)
				{
					longsymbol = null;
					longsymbol_Effect = null;
				}
			}

			PoolManager.Pools [this.gameObject.name].Despawn(despawnObj);
			
			GameObject tempSymbol = PoolManager.Pools [this.gameObject.name].Spawn (poolName).gameObject;
			
			tempSymbol.GetComponent<GamePlay_Symbol_5>().isProtocolResponse = true;
			
			SetSymbolPos(tempSymbol,0f, 6);

			// Successive inserts pass 3, 2, 1, 0, -1 and so on.
			tempSymbol.GetComponent<GamePlay_Symbol_5>().SymbolMove(StopCount);

			if(GamePlayDatas.machineID == 1)
			{
				rand = UnityEngine.Random.Range(1,15);
				
				while(rand == 4)
				{
					rand = UnityEngine.Random.Range(1,15);
				}
			}
			else if(GamePlayDatas.machineID == 2)
			{
				rand = UnityEngine.Random.Range(15,29);
				
				if(rand == 18 || rand == 19 || rand == 16)
				{
					while(rand == 18 || rand == 19 || rand == 16)
					{
						rand = UnityEngine.Random.Range(15,29);
					}
				}
			}
			else if(GamePlayDatas.machineID == 3)
			{
				rand = UnityEngine.Random.Range(29, 43);
			}
			else if(GamePlayDatas.machineID == 4)
			{
				rand = UnityEngine.Random.Range(47, 61);
			}
			else if(GamePlayDatas.machineID == 5)
			{
				rand = UnityEngine.Random.Range(61, 76);
				
				if(rand == 71 || rand == 70)
				{
					while(rand == 71 || rand == 70)
					{
						rand = UnityEngine.Random.Range(61, 76);
					}
				}
			}
			else if(GamePlayDatas.machineID == 6)
			{
				rand = UnityEngine.Random.Range(76, 90);
				
				if(rand == 77 || rand == 80 || rand == 76)
				{
					while(rand == 77 || rand == 80 || rand == 76)
					{
						rand = UnityEngine.Random.Range(76, 90);
					}
				}
			}

			// Trace: Symbol_Index values 6 and 5 give random filler, 4 gives sid_2 at row +10, 3
			// gives sid_1 at row +5, and 2 gives sid_0 at row 0. Values below 2 give filler again.
			// For the result rows, rand is computed but not used.
			if(Symbol_Index == 2)
			{
				gamePlay_SlotManager.Symbol_Idx[(int.Parse(this.gameObject.name.Substring(5,1))) - 1] = tempSymbol;

				tempSymbol.GetComponent<GamePlay_Symbol_5>().SetSpriteSymbol(mReel.sid_0);

				tempSymbol.GetComponent<GamePlay_Symbol_5>().isInReel = true;
			}

			else if(Symbol_Index == 3)
			{
				gamePlay_SlotManager.Symbol_Idx[(int.Parse(this.gameObject.name.Substring(5,1))) - 1 + 5] = tempSymbol;

				tempSymbol.GetComponent<GamePlay_Symbol_5>().SetSpriteSymbol(mReel.sid_1);

				tempSymbol.GetComponent<GamePlay_Symbol_5>().isInReel = true;
			}

			else if(Symbol_Index == 4)
			{
				tempSymbol.GetComponent<GamePlay_Symbol_5>().isInReel = true;

				gamePlay_SlotManager.Symbol_Idx[(int.Parse(this.gameObject.name.Substring(5,1))) - 1 + 10] = tempSymbol;

				tempSymbol.GetComponent<GamePlay_Symbol_5>().SetSpriteSymbol(mReel.sid_2);
			}

			else
			{	
				tempSymbol.GetComponent<GamePlay_Symbol_5>().SetSpriteSymbol(rand.ToString());
				
				tempSymbol.GetComponent<GamePlay_Symbol_5>().isInReel = false;
			}
			
			// Both counters change only in this branch, so inserts made before the response do not
			// use up result rows.
			StopCount--;
			Symbol_Index--;
		}

	}


	public void SpinAllEnd()
	{
		LastSymbol += 1;

		// The test is equality, so the slot manager is told only once per spin.
		if(LastSymbol == 6)
		{
			gamePlay_SlotManager.SpinAllEnd();
		}
	}

	public void SpinEnd()
	{
		currentSymbol += 1;

		if(currentSymbol == 6)
		{
			Debug.Log("This !!!!!!!!!!! =" + this.name.Substring(5,1));
			// The reel number is the sixth character of the name. Reels numbered 5 and above get
			// no effect and never reset the counter.
			if(int.Parse(this.name.Substring(5,1)) < 5)
			{
				// The bonus count is checked first. Both branches play the same effect.
				if(gamePlay_SlotManager.bonus_reelsymbol_Count >= 2 )
				{
					Debug.Log("Reel Effect Idx = " + int.Parse(this.name.Substring(5,1)));
					// Reel_Item is indexed by the digit itself, without subtracting one as
					// Symbol_Idx does.
					gamePlay_SlotManager.gamePlay_EffectManager_5.ReelEffect(gamePlay_SlotManager.Reel_Item[(int.Parse(this.name.Substring(5,1)))].transform);
				}
				else if(gamePlay_SlotManager.scatter_reelsymbol_Count >= 2 )
				{
					Debug.Log("Reel Effect Idx = " + int.Parse(this.name.Substring(5,1)));
					gamePlay_SlotManager.gamePlay_EffectManager_5.ReelEffect(gamePlay_SlotManager.Reel_Item[(int.Parse(this.name.Substring(5,1)))].transform);
				}

				currentSymbol = 0;
			}
		}
	}

	/// <summary>
	/// Sets the symbol position.
	/// </summary>
	/// <param name="symbol">Symbol.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public void SetSymbolPos(GameObject symbol, float x, float y)
	{
		// A null symbol is ignored.
		if(symbol != null)
		{
			// y is (slot - 3) * SYMBOL_SIZE_Y. For example, slot 6 gives +3 heights and slot 0
			// gives -3, with z fixed at -1.
			symbol.transform.localPosition = new Vector3(x,y * GamePlayDatas.SYMBOL_SIZE_Y - GamePlayDatas.SYMBOL_SIZE_Y*3,-1f);
		}
	}
}
