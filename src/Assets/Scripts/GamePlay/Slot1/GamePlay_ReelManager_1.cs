/*
 * Drives one reel column of the first slot machine. It fills the column with six pooled symbol
 * objects. During a spin it recycles each symbol passed to InsertSymbol by despawning it and
 * spawning a new one at the top row. Until isResponse is set, new symbols get random faces. After
 * that, three of the recycled symbols take the results mReel.sid_0 to sid_2 and are registered in
 * the slot manager's Symbol_Idx grid. SpinEnd and SpinAllEnd count calls and act on the sixth.
 */
using UnityEngine;
using System.Collections;

public class GamePlay_ReelManager_1 : MonoBehaviour {

		/// <summary>
		/// One object per row slot, filled from the last index down in Start.
		/// </summary>
		private GameObject[] SymbolPos = new GameObject[6];
		public GamePlay_SlotManager_1 gamePlay_SlotManager;
		public REEL mReel;
		private string poolName = string.Empty;
	
		private int Reel_Symbol_Count = 6;

		private int currentSymbol;

		/// <summary>
		/// Passed to SymbolMove for result-phase symbols and decremented on each insert, so
		/// successive symbols get 3, 2, 1, 0 and so on.
		/// </summary>
		private int StopCount = 3;

		/// <summary>
		/// Countdown that decides which recycled symbol receives which result row. It is reset to 6
		/// on each spin.
		/// </summary>
		private int Symbol_Index = 6;

		private int LastSymbol;
		public bool isResponse = false;

		public GameObject LongWild;

		private int rand = 0;
		private void Awake()
		{
			// Needs an object named Reel_Set in the scene; Find returns null otherwise and
			// GetComponent throws.
			gamePlay_SlotManager = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_1>();
		}//Awake

		private void Start () 
		{
			
			while (Reel_Symbol_Count > 0) {
					
				// The prefab name comes from the first per-prefab pool option. InsertSymbol reuses
				// it, so Start must have run before any insert.
				poolName = this.gameObject.GetComponent<PathologicalGames.SpawnPool> ()._perPrefabPoolOptions [0].prefab.name;

				// Pools are looked up by this object's name, so the reel object and its SpawnPool
				// must share that name.
				GameObject temp = PathologicalGames.PoolManager.Pools[this.gameObject.name].Spawn (poolName).gameObject;

				SymbolPos [Reel_Symbol_Count - 1] = temp;

				SetSymbolPos (temp, 0, Reel_Symbol_Count - 1);

				if(GamePlayDatas.machineID == 1)
				{
					// Random.Range with ints excludes the upper bound, so machine 1 draws 1 to 14
					// and rerolls 4 and 5, and machine 6 draws 1 to 13. An unmatched machineID
					// reuses the previous rand value.
					rand = Random.Range (1, 15);
					while(rand ==4 || rand == 5)
					{
						rand = Random.Range (1, 15);
					}
				}
				else if (GamePlayDatas.machineID == 2)
				{
					rand = Random.Range (15, 29);
				}
				else if (GamePlayDatas.machineID == 3)
				{
					rand = Random.Range (29, 43);
				}
				else if (GamePlayDatas.machineID == 4)
				{
					rand = Random.Range (47, 61);
				}
				else if (GamePlayDatas.machineID == 5)
				{
					rand = Random.Range (61, 75);
				}
				else if (GamePlayDatas.machineID == 6)
				{
					rand = Random.Range (1, 14);
				}
				temp.GetComponent<GamePlay_Symbol_1>().SetSpriteSymbol(rand.ToString());
				Reel_Symbol_Count--;

			}//while
			
		}//Start
		
		private void Update () 
		{

		}//Update

		public void StartReelSpin()
		{
				
			// Counters reset before each spin. Clearing isResponse makes inserts draw random
			// filler until the result arrives.
			StopCount = 3;
			Symbol_Index = 6;
			LastSymbol =0;
			isResponse = false;

			StartCoroutine (StartReelSpin_Coroutine());
			
		}//StartReelSpin

		public void StopReelSpin()
		{
				
		}//StopReelSpin
		
		IEnumerator StartReelSpin_Coroutine()
		{
				
			yield return null;

			for (int i = 0; i < SymbolPos.Length; i++) 
			{
				SymbolPos [i].GetComponent<GamePlay_Symbol_1>().isProtocolResponse = false;
				SymbolPos [i].GetComponent<GamePlay_Symbol_1>().SymbolStartMove ();
			}//for
				
		}//StartReelSpin_Coroutine
		
		public void InsertSymbol(Transform despawnObj)
		{
			// Before the response, recycled symbols are random filler moved with SymbolMove(3).
			if(!isResponse)
			{
				PathologicalGames.PoolManager.Pools[this.gameObject.name].Despawn (despawnObj);

				GameObject temp = PathologicalGames.PoolManager.Pools[this.gameObject.name].Spawn (poolName).gameObject;

				SetSymbolPos (temp, 0, 6);
				temp.GetComponent<GamePlay_Symbol_1>().SymbolMove (3);

				if(GamePlayDatas.machineID == 1)
				{
					rand = Random.Range (1, 15);
					// A 4 can appear here, and its sprite is forced to full scale and sorting
					// order 2.
					if(rand ==4)
					{
						temp.GetComponent<tk2dSprite>().scale = new Vector3 (1,1,1);
						temp.GetComponent<tk2dSprite>().SortingOrder = 2;
					}
				}
				else if (GamePlayDatas.machineID == 2)
				{
					rand = Random.Range (15, 29);
				}
				else if (GamePlayDatas.machineID == 3)
				{
					rand = Random.Range (29, 43);
				}
				else if (GamePlayDatas.machineID == 4)
				{
					rand = Random.Range (47, 61);
				}
				else if (GamePlayDatas.machineID == 5)
				{
					rand = Random.Range (61, 75);
				}
				else if (GamePlayDatas.machineID == 6)
				{
					rand = Random.Range (1, 14);
				}
				temp.GetComponent<GamePlay_Symbol_1>().SetSpriteSymbol(rand.ToString());
			}//if
			else
			{
				// Drops the LongWild reference when that object is the one being despawned, so the
				// field does not keep pointing at a pooled object.
				if(LongWild != null)
				{
					if(LongWild == despawnObj.gameObject)
					{
						LongWild = null;
					}
				}
				
				PathologicalGames.PoolManager.Pools[this.gameObject.name].Despawn (despawnObj);

				GameObject temp = PathologicalGames.PoolManager.Pools[this.gameObject.name].Spawn (poolName).gameObject;
				temp.GetComponent<GamePlay_Symbol_1>().isProtocolResponse = true;
				SetSymbolPos (temp, 0, 6);
				temp.GetComponent<GamePlay_Symbol_1>().SymbolMove (StopCount);

				if(GamePlayDatas.machineID == 1)
				{
					rand = Random.Range (1, 15);
					// Result-phase filler on machine 1 never shows 4.
					while(rand ==4)
					{
						rand = Random.Range (1, 15);
					}
				}
				else if (GamePlayDatas.machineID == 2)
				{
					rand = Random.Range (15, 29);
				}
				else if (GamePlayDatas.machineID == 3)
				{
					rand = Random.Range (29, 43);
				}
				else if (GamePlayDatas.machineID == 4)
				{
					rand = Random.Range (47, 61);
				}
				else if (GamePlayDatas.machineID == 5)
				{
					rand = Random.Range (61, 75);
				}
				else if (GamePlayDatas.machineID == 6)
				{
					rand = Random.Range (1, 14);
				}

				// Trace: Symbol_Index starts at 6, so the first two inserts after the response (6,
				// 5) are filler. The third gets sid_2 into Symbol_Idx[col+10], the fourth sid_1
				// into [col+5], the fifth sid_0 into [col], and later ones are filler. col is the
				// sixth character of the name minus 1: a 3 there gives indices 2, 7 and 12.
				if(Symbol_Index == 2)
				{
					gamePlay_SlotManager.Symbol_Idx [int.Parse (this.gameObject.name.Substring(5,1)) - 1] = temp;
					temp.GetComponent<GamePlay_Symbol_1>().SetSpriteSymbol(mReel.sid_0);
					temp.GetComponent<GamePlay_Symbol_1>().isInReel = true;
					
					// A result 4 in the sid_0 or sid_2 row is hidden with scale 0 and order -1.
					// Only a 4 in the sid_1 row is shown at full scale and kept as LongWild.
					if(mReel.sid_0 == "4")
					{
						temp.GetComponent<tk2dSprite>().scale = new Vector3 (0,0,0);
						temp.GetComponent<tk2dSprite>().SortingOrder = -1;
					}
				}//if
				else if(Symbol_Index == 3)
				{
					gamePlay_SlotManager.Symbol_Idx [(int.Parse (this.gameObject.name.Substring(5,1)) - 1) + 5] = temp;
					temp.GetComponent<GamePlay_Symbol_1>().SetSpriteSymbol(mReel.sid_1);
					temp.GetComponent<GamePlay_Symbol_1>().isInReel = true;
					
					if(mReel.sid_1 == "4")
					{
						temp.GetComponent<tk2dSprite>().scale = new Vector3 (1,1,1);
						temp.GetComponent<tk2dSprite>().SortingOrder = 2;
						LongWild = temp;
					}
						
				}//else if
				else if(Symbol_Index == 4)
				{
					temp.GetComponent<GamePlay_Symbol_1>().isInReel = true;
					gamePlay_SlotManager.Symbol_Idx [(int.Parse (this.gameObject.name.Substring(5,1)) - 1) + 10] = temp;
					temp.GetComponent<GamePlay_Symbol_1>().SetSpriteSymbol(mReel.sid_2);
					if(mReel.sid_2 == "4")
					{
						temp.GetComponent<tk2dSprite>().scale = new Vector3 (0,0,0);
						temp.GetComponent<tk2dSprite>().SortingOrder = -1;
					}
				}//else if
				else
				{
					temp.GetComponent<GamePlay_Symbol_1>().isInReel = false;
					temp.GetComponent<GamePlay_Symbol_1>().SetSpriteSymbol(rand.ToString());
				}//else
				StopCount --;
				Symbol_Index --;
			}//else
		}//InsertSymbol

		/// <summary>
		/// Forwards to the slot manager only on the sixth call. LastSymbol is reset only in
		/// StartReelSpin, so further calls in the same spin do not forward again.
		/// </summary>
		public void SpinAllEnd()
		{

			LastSymbol ++;
			if(LastSymbol == 6)
			{
				gamePlay_SlotManager.SpinAllEnd ();
			}//if

		}//SpinAllEnd

		public void SpinEnd()
		{
				
			// Resets to 0 on reaching 6, so each group of six calls plays the stop sound and stops
			// the spin loop, when effect sounds are on.
			currentSymbol ++;
			if (currentSymbol == 6) 
			{
				if(SoundList.isEffectSound)
					AudioController.Play (SoundList.Sound_Slot1_Stop);
				if(SoundList.isEffectSound)
					AudioController.Stop(SoundList.Sound_Slot1_Spin);

				// Applies only to reels whose name digit is below 5. When two or more bonus
				// symbols, or else two or more scatter symbols, are counted, the reel effect goes
				// on the Reel_Item at the index equal to this reel's digit.
				if (int.Parse (this.name.Substring (5, 1)) < 5) 
				{
					if(gamePlay_SlotManager.bonus_reelsymbol_Count >= 2)
					{
						gamePlay_SlotManager.gamePlay_EffectManager_1.ReelEffect(gamePlay_SlotManager.Reel_Item[int.Parse (this.name.Substring (5, 1))].transform);
					}
					else if(gamePlay_SlotManager.scatter_reelsymbol_Count >= 2)
					{
						gamePlay_SlotManager.gamePlay_EffectManager_1.ReelEffect(gamePlay_SlotManager.Reel_Item[int.Parse (this.name.Substring (5, 1))].transform);
					}
				}
				currentSymbol = 0;
			}//if

		}//SpinEnd

		public void SetSymbolPos(GameObject symbol,float x,float y)
		{
			if (symbol != null) 
			{
				// Row y becomes local y = (y - 3) * 150, so row 0 is at -450, row 3 at 0 and row 6
				// at 450, with z at -1.
				symbol.transform.localPosition = new Vector3 (x, (y * GamePlayDatas.SYMBOL_SIZE_Y) - (GamePlayDatas.SYMBOL_SIZE_Y * 3), -1);
			}//if
		}//SetSymbolPos
		
}//Class End
