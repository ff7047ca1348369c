/*
 * Runs one slot reel. It fills the reel with six pooled symbol objects, starts them moving, and
 * replaces each symbol handed to InsertSymbol with a new one spawned at the top. While isResponse
 * is false, new symbols get random sprite ids. Once it is true, a Symbol_Index countdown places
 * mReel.sid_0 to sid_2 into the slot manager's Symbol_Idx grid, and spawns a long wild when all
 * three are "18". SpinEnd and SpinAllEnd count calls from symbols, and the sixth call plays the
 * stop sound, triggers effects or notifies the slot manager. The reel number is read from the
 * character at index 5 of the GameObject name, and the spawn pool is looked up by that name.
 */
using UnityEngine;
using System.Collections;

public class GamePlay_ReelManager_2 : MonoBehaviour {

	public GamePlay_SlotManager_2 gamePlay_SlotManager;
	public REEL mReel;
	/// <summary>
	/// Counts SpinAllEnd calls since the last StartReelSpin.
	/// </summary>
	private int LastSymbol;
	/// <summary>
	/// Counts SpinEnd calls and is reset to 0 on the sixth.
	/// </summary>
	private int currentSymbol;
	public bool isResponse;
	public GameObject longsymbol;

	private int rand;
	/// <summary>
	/// Filled only on first init: index equals the slot row (0 to 5) the symbol was placed in.
	/// </summary>
	private GameObject[] SymbolPos = new GameObject[6];
	private string poolName=string.Empty;
	private string longpoolName = string.Empty;
	private int Reel_Symbol_Count = 6;
	/// <summary>
	/// Move count given to result-phase symbols, dropping by one per insert: 3, 2, 1, 0, -1.
	/// </summary>
	private int StopCount = 3;
	/// <summary>
	/// Countdown of result-phase inserts: values 4, 3 and 2 pick the rows for sid_2, sid_1 and
	/// sid_0.
	/// </summary>
	public int Symbol_Index = 6;

	public bool isFirstInit = true;

	void Awake(){
		gamePlay_SlotManager = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_2>();
	}
	void Start () {
	}
	
	void Update () {
	}

	public void ReelInit(){
		if(isFirstInit)
		{
			while(Reel_Symbol_Count>0)
			{
				// The prefab name comes from the first per-prefab option of this object's own
				// SpawnPool.
				poolName = gameObject.GetComponent<PathologicalGames.SpawnPool>()._perPrefabPoolOptions[0].prefab.name;
				GameObject symbol = PathologicalGames.PoolManager.Pools[gameObject.name].Spawn(poolName).gameObject;
				SymbolPos[Reel_Symbol_Count-1]= symbol;
				SetSymbolPos(symbol,0f, Reel_Symbol_Count-1);
				// Random.Range with ints excludes the upper bound, so machine 1 draws 1 to 14 and
				// machine 4 draws 47 to 60. Machine 2 re-rolls 16, 18 and 19. Any other machineID
				// leaves rand at its previous value.
				if(GamePlayDatas.machineID ==1)
				{
					rand = Random.Range(1,15);
				}
				else if(GamePlayDatas.machineID ==2)
				{
					rand = Random.Range(15,29);
					if(rand == 18 || rand == 19 || rand==16)
					{
						while(rand == 18 || rand ==19 || rand == 16)
						{
							rand = Random.Range(15,29);
						}
					}
				}
				else if(GamePlayDatas.machineID ==3)
				{
					rand = Random.Range(29,43);
				}
				else if(GamePlayDatas.machineID==4)
				{
					rand = Random.Range(47,61);
				}
				else if(GamePlayDatas.machineID==5)
				{
					rand = Random.Range(61,75);
				}
				else if(GamePlayDatas.machineID==6)
				{
					rand = Random.Range(1,14);
				}

				// Only slots 1 to 3 are registered. Symbol_Idx is laid out as rows of five reels
				// at offsets 0, 5 and 10. Example: a name with '3' at index 5 and a count of 3
				// gives 3-1+5 = 7.
				if(Reel_Symbol_Count==2)
				{
					gamePlay_SlotManager.Symbol_Idx[ int.Parse(gameObject.name.Substring(5,1))-1 ] = symbol ;
				}
				else if(Reel_Symbol_Count==3)
				{
					gamePlay_SlotManager.Symbol_Idx[ int.Parse(gameObject.name.Substring(5,1))-1 + 5] = symbol ;
				}
				else if(Reel_Symbol_Count==4)
				{
					gamePlay_SlotManager.Symbol_Idx[ int.Parse(gameObject.name.Substring(5,1))-1 + 10] = symbol ;
				}
				symbol.GetComponent<GamePlay_Symbol_2>().SetSpriteSymbol(rand.ToString());
				Reel_Symbol_Count--;
			}
			// Later calls take the else branch and only re-roll sprites on symbols already in the
			// grid.
			isFirstInit =false;
		}
		else
		{
			longsymbol = null;

			// Walks the whole Symbol_Idx array, so one reel's call re-rolls every reel's visible
			// symbols.
			for(int idx =0 ; idx < gamePlay_SlotManager.Symbol_Idx.Length ; idx++)
			{
				if(GamePlayDatas.machineID ==1)
				{
					rand = Random.Range(1,15);
				}
				else if(GamePlayDatas.machineID ==2)
				{
					rand = Random.Range(15,29);
					if(rand == 18 || rand == 19 || rand==16)
					{
						while(rand == 18 || rand ==19 || rand == 16)
						{
							rand = Random.Range(15,29);
						}
					}
				}
				else if(GamePlayDatas.machineID ==3)
				{
					rand = Random.Range(29,43);
				}
				else if(GamePlayDatas.machineID==4)
				{
					rand = Random.Range(47,61);
				}
				else if(GamePlayDatas.machineID==5)
				{
					rand = Random.Range(61,75);
				}
				else if(GamePlayDatas.machineID==6)
				{
					rand = Random.Range(1,14);
				}
				gamePlay_SlotManager.Symbol_Idx[idx].GetComponent<GamePlay_Symbol_2>().SetSpriteSymbol(rand.ToString());
			}
		}
		Reel_Symbol_Count = 6;
	}


	public void StartReelSpin(){
		// Resets the counters so each spin's result phase starts at StopCount 3 and Symbol_Index
		// 6.
		StopCount = 3;
		Symbol_Index = 6;
		LastSymbol =0;
		isResponse = false;
		StartCoroutine(StartReelSpin_Coroutine());
		if(longsymbol != null)
		{
			longsymbol.GetComponent<GamePlay_LongWildSymbol_2>().LongSymbolMove(1);
		}
	}
	IEnumerator StartReelSpin_Coroutine(){

		// Waits one frame before the six initial symbols start moving.
		yield return null;
		for(int idx =0 ; idx < SymbolPos.Length ; idx++)
		{
			SymbolPos[idx].GetComponent<GamePlay_Symbol_2>().isProtocolResponse = false;
			SymbolPos[idx].GetComponent<GamePlay_Symbol_2>().SymbolStartMove();
		}
	}

	public void StopReelSpin(){

	}

	/// <summary>
	/// Receives a symbol to recycle. The replacement is spawned at slot 6, the top of the strip.
	/// </summary>
	public void InsertSymbol(Transform despawnObj){

		if(!isResponse)
		{
			PathologicalGames.PoolManager.Pools[gameObject.name].Despawn(despawnObj);
			GameObject symbol = PathologicalGames.PoolManager.Pools[gameObject.name].Spawn(poolName).gameObject;
			SetSymbolPos(symbol,0f,6f);
			symbol.GetComponent<GamePlay_Symbol_2>().SymbolMove(3);

			if(GamePlayDatas.machineID ==1)
			{
				rand = Random.Range(1,15);
				// On machine 1, id 4 is drawn larger and with sorting order 2.
				if(rand == 4)
				{
					symbol.GetComponent<tk2dSprite>().scale = new Vector3(1.34f,1.34f,1.34f);
					symbol.GetComponent<tk2dSprite>().SortingOrder = 2;
				}

			}
			else if(GamePlayDatas.machineID ==2)
			{
				rand = Random.Range(15,29);
				if(rand == 18 || rand == 19 ||rand==16)
				{
					while(rand == 18 || rand ==19 || rand == 16)
					{
						rand = Random.Range(15,29);
					}
				}
			}
			else if(GamePlayDatas.machineID ==3)
			{
				rand = Random.Range(29,43);
			}
			else if(GamePlayDatas.machineID==4)
			{
				rand = Random.Range(47,61);
			}
			else if(GamePlayDatas.machineID==5)
			{
				rand = Random.Range(61,75);
			}
			else if(GamePlayDatas.machineID==6)
			{
				rand = Random.Range(1,14);
			}

			symbol.GetComponent<GamePlay_Symbol_2>().SetSpriteSymbol(rand.ToString());
		}
		else
		{
			if(longsymbol != null)
			{
				// A departing long wild drops the reference so StartReelSpin no longer moves it.
				if(longsymbol == despawnObj.gameObject )
				{
					longsymbol = null;
				}
			}
			PathologicalGames.PoolManager.Pools[gameObject.name].Despawn(despawnObj);
			GameObject symbol = PathologicalGames.PoolManager.Pools[gameObject.name].Spawn(poolName).gameObject;

			symbol.GetComponent<GamePlay_Symbol_2>().isProtocolResponse = true;

			SetSymbolPos(symbol,0f,6f);
			symbol.GetComponent<GamePlay_Symbol_2>().SymbolMove(StopCount);

			if(GamePlayDatas.machineID ==1)
			{
				rand = Random.Range(1,15);
				// On machine 1, result-phase filler symbols never use id 4.
				while(rand==4)
				{
					rand = Random.Range(1,15);
				}
			}
			else if(GamePlayDatas.machineID ==2)
			{
				rand = Random.Range(15,29);
				if(rand == 18 || rand == 19 ||rand==16)
				{
					while(rand == 18 || rand ==19 || rand ==16)
					{
						rand = Random.Range(15,29);
					}
				}
			}
			else if(GamePlayDatas.machineID ==3)
			{
				rand = Random.Range(29,43);
			}
			else if(GamePlayDatas.machineID==4)
			{
				rand = Random.Range(47,61);
			}
			else if(GamePlayDatas.machineID==5)
			{
				rand = Random.Range(61,75);
			}
			else if(GamePlayDatas.machineID==6)
			{
				rand = Random.Range(1,14);
			}

			// Trace from Symbol_Index 6: inserts 1 and 2 are random. Insert 3 (index 4, StopCount
			// 1) shows sid_2, insert 4 (StopCount 0) shows sid_1, and insert 5 (StopCount -1)
			// shows sid_0. Only these three get isInReel true.
			if(Symbol_Index ==2)
			{
				gamePlay_SlotManager.Symbol_Idx[ int.Parse(gameObject.name.Substring(5,1))-1 ] = symbol;
				symbol.GetComponent<GamePlay_Symbol_2>().SetSpriteSymbol(mReel.sid_0);
				symbol.GetComponent<GamePlay_Symbol_2>().isInReel = true;
			}
			else if(Symbol_Index ==3)
			{
				gamePlay_SlotManager.Symbol_Idx[ int.Parse(gameObject.name.Substring(5,1))-1 + 5] = symbol;
				symbol.GetComponent<GamePlay_Symbol_2>().SetSpriteSymbol(mReel.sid_1);
				symbol.GetComponent<GamePlay_Symbol_2>().isInReel = true;

				// When all three result ids are "18", a long wild is spawned from the "LongWild"
				// pool. It uses the slot manager's prefab, is parented to this reel, is placed at
				// the top and moves with the current StopCount.
				if(mReel.sid_0=="18" && mReel.sid_1=="18" && mReel.sid_2=="18")
				{

					longpoolName = gamePlay_SlotManager.gameObject.GetComponent<PathologicalGames.SpawnPool>()._perPrefabPoolOptions[0].prefab.name;
					longsymbol = PathologicalGames.PoolManager.Pools["LongWild"].Spawn(longpoolName).gameObject;
					longsymbol.transform.parent = gameObject.transform;
					longsymbol.GetComponent<tk2dSprite>().scale = new Vector3(1.34f,1.34f,1.34f);
					longsymbol.GetComponent<GamePlay_LongWildSymbol_2>().SetMoveCount(3);
					longsymbol.GetComponent<GamePlay_LongWildSymbol_2>().FindParent();


					SetSymbolPos(longsymbol,0f,6f);
					longsymbol.GetComponent<GamePlay_LongWildSymbol_2>().SymbolMove(StopCount);
				}
			}
			else if(Symbol_Index ==4)
			{
				symbol.GetComponent<GamePlay_Symbol_2>().isInReel = true;
				gamePlay_SlotManager.Symbol_Idx[ int.Parse(gameObject.name.Substring(5,1))-1 + 10] = symbol;
				symbol.GetComponent<GamePlay_Symbol_2>().SetSpriteSymbol(mReel.sid_2);
			}
			else
			{
				symbol.GetComponent<GamePlay_Symbol_2>().SetSpriteSymbol(rand.ToString());
				symbol.GetComponent<GamePlay_Symbol_2>().isInReel = false;
			}

			StopCount--;
			Symbol_Index--;
		}
	}

	public void SpinAllEnd(){
		LastSymbol++;

		// Fires once per spin: later calls push the counter past 6.
		if(LastSymbol ==6)
		{
			gamePlay_SlotManager.SpinAllEnd();
		}
	}

	public void SpinEnd(){
		currentSymbol++;

		if(currentSymbol == 6)
		{
			if(SoundList.isEffectSound)
			{
				AudioController.Play(SoundList.Sound_Slot2_Stop);
			}
			if(SoundList.isEffectSound)
			{
				AudioController.Stop(SoundList.Sound_Slot2_Spin);
			}

			// Only reels 1 to 4 get the effect, and only when the bonus or scatter count is at
			// least 2. Reel_Item is indexed by the 1-based reel number without subtracting one.
			if(int.Parse(this.name.Substring(5,1)) < 5)
			{
				if(gamePlay_SlotManager.bonus_reelsymbol_Count >=2 )
				{
					gamePlay_SlotManager.gamePlay_EffectManager_2.ReelEffect(gamePlay_SlotManager.Reel_Item[int.Parse(this.name.Substring(5,1))].transform);
				}
				else if(gamePlay_SlotManager.scatter_reelsymbol_Count >=2 )
				{
					gamePlay_SlotManager.gamePlay_EffectManager_2.ReelEffect(gamePlay_SlotManager.Reel_Item[int.Parse(this.name.Substring(5,1))].transform);
				}
			}
			currentSymbol =0;
		}
	}

	/// <summary>
	/// y is in slot units: local y = (y - 3) * SYMBOL_SIZE_Y, so slot 0 is three sizes below centre
	/// and slot 6 is three above. z is fixed at -1.
	/// </summary>
	public void SetSymbolPos(GameObject symbol,float x, float y){
		if(symbol!=null)
		{
			symbol.transform.localPosition = new Vector3(x, y * (GamePlayDatas.SYMBOL_SIZE_Y)- (GamePlayDatas.SYMBOL_SIZE_Y)*3, -1);
		}
	}
}
