/*
 * Runs one reel of the fourth slot with six pooled symbols from the SpawnPool named after this
 * reel, placed in rows 0 to 5 by SetSymbolPos. StartReelSpin resets the per-spin counters and
 * starts each stored symbol moving. Each symbol handed back through InsertSymbol is despawned, and
 * a new one is spawned at row 6. Until isResponse is set, the new symbol gets a random sprite for
 * the current machineID. After that, insertions count down through StopCount and Symbol_Index, and
 * three of them take sid_2, sid_1 and sid_0 from mReel and register in the slot manager's
 * Symbol_Idx. SpinEnd and SpinAllEnd count per-symbol reports and act on the sixth one.
 */
using PathologicalGames;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorteRia.Networks;
using DorteRia.Global;
using System;


public class GamePlay_ReelManager_4 : MonoBehaviour {

	public GamePlay_SlotManager_4 gamePlay_SlotManager;
	public REEL mReel;
	/// <summary>
	/// Filled only in Start, with the first six spawned symbols; StartReelSpin iterates this array.
	/// </summary>
	GameObject[] SymbolPos = new GameObject[6];
	string poolName = string.Empty;
	/// <summary>
	/// Counts SpinEnd calls and resets itself after six.
	/// </summary>
	int currentSymbol = 0;
	/// <summary>
	/// Counts SpinAllEnd calls; reset at each StartReelSpin.
	/// </summary>
	int LastSymbol = 0;
	int	rand =0;
	
	
	public bool isResponse = false;
	int Reel_Symbol_Count = 6;
	/// <summary>
	/// Target row for the next symbol inserted after the response; starts at 3 and drops by one per
	/// insert.
	/// </summary>
	int StopCount = 3;
	/// <summary>
	/// Slot number of the next symbol inserted after the response; the values 4, 3 and 2 receive
	/// sid_2, sid_1 and sid_0.
	/// </summary>
	int Symbol_Index = 6;

	/// <summary>
	/// The middle-row symbol that received sid 48, along with its win effect animator; both are
	/// cleared when that symbol is despawned.
	/// </summary>
	public GameObject LongWild = null;

	public UnityEngine.Animator LongWild_effect = null;

	void Awake()
	{
		// Found by name on Awake, so a Reel_Set object carrying GamePlay_SlotManager_4 must exist
		// in the scene.
		gamePlay_SlotManager = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_4>();
	}

	// Use this for initialization
	void Start () {
		// Fills rows 5 down to 0; integer Random.Range excludes the upper bound, so machine 1
		// draws from 1 to 14, minus 4 and 5.
		while(Reel_Symbol_Count > 0)
		{
			// The first prefab of this reel's SpawnPool names the pool item; InsertSymbol reuses
			// poolName, so Start must run first.
			poolName = gameObject.GetComponent<SpawnPool>()._perPrefabPoolOptions[0].prefab.name;
			GameObject symbol_obj = PoolManager.Pools[gameObject.name].Spawn(poolName).gameObject;
			SymbolPos[Reel_Symbol_Count-1] = symbol_obj;
			SetSymbolPos(symbol_obj,0,Reel_Symbol_Count-1);
			
						
			if( GamePlayDatas.machineID == 1 )
			{
				rand = UnityEngine.Random.Range(1 , 15);
				
				

				while(rand == 4 || rand == 5)
				{
					rand = UnityEngine.Random.Range(1 , 15);			
				}
			}
			else if( GamePlayDatas.machineID == 2 )
			{
				rand = UnityEngine.Random.Range(15 , 29);
			}
			else if( GamePlayDatas.machineID == 3 )
			{
				rand = UnityEngine.Random.Range(29 , 43);
			}
			else if( GamePlayDatas.machineID == 4 )
			{
				rand = UnityEngine.Random.Range(47 , 61);
				// Machine 4 rerolls 48 and 50 during the initial fill.
				while(rand == 48 || rand == 50)
				{
					rand = UnityEngine.Random.Range(47 , 61);
				}
			}
			else if( GamePlayDatas.machineID == 5 )
			{
				rand = UnityEngine.Random.Range(61 , 75);
			}
			else if( GamePlayDatas.machineID ==6 )
			{
				rand = UnityEngine.Random.Range(1, 14);
			}
			
			symbol_obj.GetComponent<GamePlay_Symbol_4>().SetSpriteSymbol(rand.ToString());
			
			Reel_Symbol_Count--;
			
		}

	}
	

	// Update is called once per frame
	void Update () {
	   
	}
	

	public void StartReelSpin()
	{
		StopCount = 3;
		Symbol_Index = 6;
		LastSymbol = 0;
		isResponse = false;
 		StartCoroutine(StartReelSpin_Coroutine());
	}
	
	IEnumerator StartReelSpin_Coroutine()
	{	
		// Waits one frame before moving the symbols.
		yield return null;
		for(int i=0;i<SymbolPos.Length;++i)
		{
			SymbolPos[i].GetComponent<GamePlay_Symbol_4>().isProtocolResponse = false;
			SymbolPos[i].GetComponent<GamePlay_Symbol_4>().SymbolStartMove();
		}

	}
	
	public void StopReelSpin()
	{
		
	}


	public void InsertSymbol(Transform despawnObj)
	{	
		// Before the response, each recycled symbol re-enters at row 6 and falls toward row 3 with
		// a random sprite.
		if(isResponse == false)
		{
			PoolManager.Pools[gameObject.name].Despawn(despawnObj);
			GameObject symbol_obj = PoolManager.Pools[gameObject.name].Spawn(poolName).gameObject;
			SetSymbolPos(symbol_obj,0,6);
			symbol_obj.GetComponent<GamePlay_Symbol_4>().SymbolMove(3);
			
			if( GamePlayDatas.machineID == 1 )
			{
				rand = UnityEngine.Random.Range(1 , 15);
				// Machine 1 sprite 4 and machine 4 sprite 48 are drawn slightly enlarged and
				// sorted above their neighbours.
				if(rand == 4)
				{
					symbol_obj.GetComponent<tk2dSprite>().scale = new Vector3(1.08f,1.01f,1f);
					symbol_obj.GetComponent<tk2dSprite>().SortingOrder = 2;
				}
			}
			else if( GamePlayDatas.machineID == 2 )
			{
				rand = UnityEngine.Random.Range(15 , 29);
			}
			else if( GamePlayDatas.machineID == 3 )
			{
				rand = UnityEngine.Random.Range(29 , 43);
			}
			else if( GamePlayDatas.machineID == 4 )
			{
				rand = UnityEngine.Random.Range(47 , 61);
				if(rand == 48)
				{
					symbol_obj.GetComponent<tk2dSprite>().scale = new Vector3(1.08f,1.01f,1f);
					symbol_obj.GetComponent<tk2dSprite>().SortingOrder = 2;
				}
			}
			else if( GamePlayDatas.machineID == 5 )
			{
				rand = UnityEngine.Random.Range(61 , 75);
			}
			else if( GamePlayDatas.machineID ==6 )
			{
				rand = UnityEngine.Random.Range(1 , 14);
			}
			symbol_obj.GetComponent<GamePlay_Symbol_4>().SetSpriteSymbol(rand.ToString());
			
		}
		else
		{
			// Drops the LongWild references when the symbol being recycled is the recorded one.
			if((LongWild != null) && (LongWild == despawnObj.gameObject))
			{
				LongWild = null;
				LongWild_effect = null;
			}
			PoolManager.Pools[gameObject.name].Despawn(despawnObj);
			GameObject symbol_obj = PoolManager.Pools[gameObject.name].Spawn(poolName).gameObject;
			symbol_obj.GetComponent<GamePlay_Symbol_4>().isProtocolResponse = true;
			SetSymbolPos(symbol_obj,0,6);
			// Traced from StartReelSpin: the first insert after the response has Symbol_Index 6
			// and StopCount 3, the second 5 and 2, the third 4 and 1 with sid_2, the fourth 3 and
			// 0 with sid_1, and the fifth 2 and -1 with sid_0.
			symbol_obj.GetComponent<GamePlay_Symbol_4>().SymbolMove(StopCount);
			
			if( GamePlayDatas.machineID == 1 )
			{
				rand = UnityEngine.Random.Range(1 , 15);
				
				// Random filler drawn after the response never uses 4 on machine 1 or 48 on
				// machine 4.
				while(rand == 4 )
				{
					rand = UnityEngine.Random.Range(1 , 15);			
				}
			}
			else if( GamePlayDatas.machineID == 2 )
			{
				rand = UnityEngine.Random.Range(15 , 29);
			}
			else if( GamePlayDatas.machineID == 3 )
			{
				rand = UnityEngine.Random.Range(29 , 43);
			}
			else if( GamePlayDatas.machineID == 4 )
			{
				rand = UnityEngine.Random.Range(47 , 61); 
				while(rand == 48)
				{
					rand = UnityEngine.Random.Range(47 , 61);
				}
			}
			else if( GamePlayDatas.machineID == 5 )
			{
				rand = UnityEngine.Random.Range(61 , 75);
			}
			else if( GamePlayDatas.machineID ==6 )
			{
				rand = UnityEngine.Random.Range(1, 14);
			}
			if(Symbol_Index == 2)
			{
				// The column comes from the sixth character of the reel's name, so Reel_3 gives
				// column 2; Symbol_Idx holds rows of five, at offsets 0, 5 and 10.
				gamePlay_SlotManager.Symbol_Idx[int.Parse(gameObject.name.Substring(5,1))-1] = symbol_obj;
				symbol_obj.GetComponent<GamePlay_Symbol_4>().SetSpriteSymbol(mReel.sid_0);
				symbol_obj.GetComponent<GamePlay_Symbol_4>().isInReel = true;
				// A 48 in sid_0 or sid_2 is drawn at zero scale with sorting order -1, while a 48
				// in sid_1 is enlarged and kept as LongWild.
				if(mReel.sid_0 == "48")
				{
					symbol_obj.GetComponent<tk2dSprite>().scale = new Vector3(0,0,0);
					symbol_obj.GetComponent<tk2dSprite>().SortingOrder = -1;
				}	
				
			}
			else if(Symbol_Index == 3)
			{
				gamePlay_SlotManager.Symbol_Idx[int.Parse(gameObject.name.Substring(5,1))-1 + 5] = symbol_obj;
				symbol_obj.GetComponent<GamePlay_Symbol_4>().SetSpriteSymbol(mReel.sid_1);
				symbol_obj.GetComponent<GamePlay_Symbol_4>().isInReel = true;
				if(mReel.sid_1 == "48")
				{
					symbol_obj.GetComponent<tk2dSprite>().scale = new Vector3(1.08f,1.01f,1f);
					symbol_obj.GetComponent<tk2dSprite>().SortingOrder = 2;
					LongWild = symbol_obj;
					LongWild_effect = LongWild.GetComponent<GamePlay_Symbol_4>().symbol_win_effect;
				}
			}
			else if(Symbol_Index == 4)
			{
				symbol_obj.GetComponent<GamePlay_Symbol_4>().isInReel = true;
				gamePlay_SlotManager.Symbol_Idx[int.Parse(gameObject.name.Substring(5,1))-1 + 10] = symbol_obj;
				symbol_obj.GetComponent<GamePlay_Symbol_4>().SetSpriteSymbol(mReel.sid_2);
				if(mReel.sid_2 == "48")
				{
					symbol_obj.GetComponent<tk2dSprite>().scale = new Vector3(0,0,0);
					symbol_obj.GetComponent<tk2dSprite>().SortingOrder = -1;
				}
			}
			else
			{
				symbol_obj.GetComponent<GamePlay_Symbol_4>().isInReel = false;
				symbol_obj.GetComponent<GamePlay_Symbol_4>().SetSpriteSymbol(rand.ToString());
			}
			
			StopCount--;
			Symbol_Index--;
		}
	}

	public void SpinAllEnd()
	{
		LastSymbol++;
		// Only the sixth report of a spin is passed on to the slot manager.
		if(LastSymbol==6)
		{

			gamePlay_SlotManager.SpinAllEnd();
		}
	}

	public void SpinEnd()
	{
		currentSymbol++;
		if(currentSymbol == 6)
		{
			if(SoundList.isEffectSound == true) AudioController.Play(SoundList.Sound_Slot4_Stop);
			if(SoundList.isEffectSound == true) AudioController.Stop(SoundList.Sound_Slot4_Spin);

			// For reels 1 to 4, two or more bonus or scatter symbols so far trigger ReelEffect on
			// Reel_Item at the reel's own digit, so Reel_2 uses Reel_Item[2].
			if(int.Parse (name.Substring (5, 1)) < 5)
			{
				if(gamePlay_SlotManager.bonus_reelsymbol_Count >= 2)
				{
					gamePlay_SlotManager.gamePlay_EffectManager_4.ReelEffect(gamePlay_SlotManager.Reel_Item[int.Parse (name.Substring (5, 1))].transform);
				}
				else if(gamePlay_SlotManager.scatter_reelsymbol_Count >= 2)
				{
					gamePlay_SlotManager.gamePlay_EffectManager_4.ReelEffect(gamePlay_SlotManager.Reel_Item[int.Parse (name.Substring (5, 1))].transform);
				}
			}
			// Reset so the next spin counts its six stops from zero.
			currentSymbol = 0;
		}
	}
	
	public void SetSymbolPos(GameObject symbol,float x,float y)
	{
		if(symbol != null)
		{
			
			// Row y sits at (y - 3) * SYMBOL_SIZE_Y on the local y axis with z -1; row 0 is at -3
			// sizes and row 6, where new symbols enter, is at +3.
			symbol.transform.localPosition = new Vector3(x ,y*GamePlayDatas.SYMBOL_SIZE_Y - (GamePlayDatas.SYMBOL_SIZE_Y*3) , -1);
		}
	}
	
}
