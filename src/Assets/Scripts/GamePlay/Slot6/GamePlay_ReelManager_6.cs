/*
 * Drives one reel of six symbol slots. ReelInit spawns the reel's symbols from a pool named after
 * this object, or on later calls only rerolls the sprites in the slot manager's shared Symbol_Idx
 * grid. StartReelSpin resets the per-spin counters and starts each initial symbol moving, and
 * InsertSymbol despawns the symbol it is given and spawns a replacement at the top. Before
 * isResponse is set the replacements get random sprites; after it they fall to decreasing stop
 * heights, and the three visible rows get the result ids from mReel, with a long wild spawned when
 * all three are "77". SpinEnd and SpinAllEnd count symbol reports to trigger reel effects and the
 * slot manager's end of spin.
 */
using UnityEngine;
using System.Collections;

public class GamePlay_ReelManager_6 : MonoBehaviour
{
    public GamePlay_SlotManager_6 gamePlay_SlotManager;

    public REEL mReel;

    /// <summary>
    /// Symbols spawned by the first ReelInit, stored by slot 0 to 5; StartReelSpin_Coroutine starts
    /// the spin on each of them.
    /// </summary>
    GameObject[] SymbolPos = new GameObject[3 * 2];
    int Reel_Symbol_Count = 3 * 2;
    string poolName = string.Empty;
    string longpoolName = string.Empty;

    /// <summary>
    /// Counts SpinAllEnd calls; the sixth forwards to the slot manager.
    /// </summary>
    int LastSymbol = 0;
    /// <summary>
    /// Counts SpinEnd calls, checked against six per reel.
    /// </summary>
    int currentSymbol = 0;

    /// <summary>
    /// Fall target passed to each replacement after the response; it starts at 3 and drops by one
    /// per insert.
    /// </summary>
    int StopCount = 3;
    /// <summary>
    /// Counts response-phase inserts down from 6; the values 4, 3 and 2 pick the three visible
    /// rows.
    /// </summary>
    public int Symbol_Index = 3 * 2;

    public bool isFirstInit = true;

    public bool isResponse = false;

    public GameObject longsymbol = null;
    public tk2dSpriteAnimator longsymbol_Effect;

    /// <summary>
    /// Keeps its last value, so a machineID outside 1 to 6 reuses the previous draw (0 before any).
    /// </summary>
    int rand = 0;

    void Awake()
    {
        // Found by object name, so an object named "Reel_Set" carrying the slot manager must exist
        // when this awakes.
        gamePlay_SlotManager = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_6>();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ReelInit()
    {
        if (isFirstInit == true)
        {
            // Fills slots 5 down to 0; slot n is placed at y = (n - 3) * SYMBOL_SIZE_Y, so slot 5
            // sits at 2 * SYMBOL_SIZE_Y and slot 0 at -3 * SYMBOL_SIZE_Y.
            while (Reel_Symbol_Count > 0)
            {
                // The prefab name comes from the first per-prefab option of this object's
                // SpawnPool, and InsertSymbol reuses the same name.
                poolName = gameObject.GetComponent<PathologicalGames.SpawnPool>()._perPrefabPoolOptions[0].prefab.name;

                GameObject symbol = PathologicalGames.PoolManager.Pools[gameObject.name].Spawn(poolName).gameObject;
                SymbolPos[Reel_Symbol_Count - 1] = symbol;
                SetSymbolPos(symbol, 0, Reel_Symbol_Count - 1);

                // Each machine draws from its own sprite id range; Random.Range with int bounds
                // excludes the upper bound, so machine 1 gets 1 to 14. The while loops redraw
                // until the id is outside that machine's excluded set.
                if (GamePlayDatas.machineID == 1)
                {
                    rand = Random.Range(1, 15);
                }
                else if (GamePlayDatas.machineID == 2)
                {
                    rand = Random.Range(15, 29);
                    if (rand == 18 || rand == 19 || rand == 16)
                    {
                        while (rand == 18 || rand == 19 || rand == 16)
                        {
                            rand = Random.Range(15, 29);
                        }
                    }
                }
                else if (GamePlayDatas.machineID == 3)
                {
                    rand = Random.Range(29, 43);
                }
                else if (GamePlayDatas.machineID == 4)
                {
                    rand = Random.Range(47, 61);
                }
                else if (GamePlayDatas.machineID == 5)
                {
                    rand = Random.Range(61, 75);
                    if (rand == 62 || rand == 65 || rand == 61)
                    {
                        while (rand == 62 || rand == 65 || rand == 61)
                        {
                            rand = Random.Range(61, 75);
                        }
                    }
                }
                else if (GamePlayDatas.machineID == 6)
                {
                    rand = Random.Range(76, 90);
                    if (rand == 77 || rand == 80 || rand == 76)
                    {
                        while (rand == 77 || rand == 80 || rand == 76)
                        {
                            rand = Random.Range(76, 90);
                        }
                    }
                }


                // Only slots 2, 3 and 4 are registered in the shared grid. The reel number is the
                // digit at index 5 of the object name, e.g. "Reel_3" gives 3, so its entries go to
                // indices 2, 7 and 12 (row times 5 plus reel - 1).
                if (Reel_Symbol_Count == 2)
                {
                    gamePlay_SlotManager.Symbol_Idx[int.Parse(gameObject.name.Substring(5, 1)) - 1] = symbol;
                }
                else if (Reel_Symbol_Count == 3)
                {
                    gamePlay_SlotManager.Symbol_Idx[int.Parse(gameObject.name.Substring(5, 1)) - 1 + 5] = symbol;
                }
                else if (Reel_Symbol_Count == 4)
                {
                    gamePlay_SlotManager.Symbol_Idx[int.Parse(gameObject.name.Substring(5, 1)) - 1 + 10] = symbol;
                }
                symbol.GetComponent<GamePlay_Symbol_6>().SetSpriteSymbol(rand.ToString());
                Reel_Symbol_Count--;
            }
            isFirstInit = false;
        }
        else
        {
            // Later calls drop the long symbol reference without despawning it and reroll every
            // entry of the shared grid, not only this reel's.
            longsymbol = null;
            for (int i = 0; i < gamePlay_SlotManager.Symbol_Idx.Length; i++)
            {
                if (GamePlayDatas.machineID == 1)
                {
                    rand = Random.Range(1, 15);
                }
                else if (GamePlayDatas.machineID == 2)
                {
                    rand = Random.Range(15, 29);
                    if (rand == 18 || rand == 19 || rand == 16)
                    {
                        while (rand == 18 || rand == 19 || rand == 16)
                        {
                            rand = Random.Range(15, 29);
                        }
                    }
                }
                else if (GamePlayDatas.machineID == 3)
                {
                    rand = Random.Range(29, 43);
                }
                else if (GamePlayDatas.machineID == 4)
                {
                    rand = Random.Range(47, 61);
                }
                else if (GamePlayDatas.machineID == 5)
                {
                    rand = Random.Range(61, 75);
                    if (rand == 62 || rand == 65 || rand == 61)
                    {
                        while (rand == 62 || rand == 65 || rand == 61)
                        {
                            rand = Random.Range(61, 75);
                        }
                    }
                }
                else if (GamePlayDatas.machineID == 6)
                {
                    rand = Random.Range(76, 90);
                    if (rand == 77 || rand == 80 || rand == 76)
                    {
                        while (rand == 77 || rand == 80 || rand == 76)
                        {
                            rand = Random.Range(76, 90);
                        }
                    }
                }
                gamePlay_SlotManager.Symbol_Idx[i].GetComponent<GamePlay_Symbol_6>().SetSpriteSymbol(rand.ToString());
            }
        }

        // Reset so that a later first-time init counts down from six again.
        Reel_Symbol_Count = 3 * 2;

    }


    public void StartReelSpin()
    {
        // Counters are reset per spin so the response-phase row mapping and the end counts start
        // fresh.
        StopCount = 3;
        Symbol_Index = 3 * 2;
        LastSymbol = 0;
        isResponse = false;
        StartCoroutine(StartReelSpin_Coroutine());

        // A long wild left from an earlier spin slides down one step and counts toward its
        // despawn.
        if (longsymbol != null)
        {
            longsymbol.GetComponent<GamePlay_LongWildSymbol_6>().LongSymbolMove(1);
        }
    }

    IEnumerator StartReelSpin_Coroutine()
    {
        yield return null;
        for (int i = 0; i < SymbolPos.Length; i++)
        {
            // Cleared so these symbols come back through InsertSymbol instead of settling.
            SymbolPos[i].GetComponent<GamePlay_Symbol_6>().isProtocolResponse = false;
            SymbolPos[i].GetComponent<GamePlay_Symbol_6>().SymbolStartMove();
        }

    }

    public void StopReelSpin()
    {
        
    }

    public void InsertSymbol(Transform despawnObj)
    {
        if (isResponse == false)
        {
            // Before the response, replacements fall to height 3 and keep cycling.
            PathologicalGames.PoolManager.Pools[gameObject.name].Despawn(despawnObj);

            GameObject symbol = PathologicalGames.PoolManager.Pools[gameObject.name].Spawn(poolName).gameObject;
            // Slot 6 puts the new symbol at y = 3 * SYMBOL_SIZE_Y, above the topmost initial slot.
            SetSymbolPos(symbol, 0, 3 * 2);
            symbol.GetComponent<GamePlay_Symbol_6>().SymbolMove(3);
            

            if (GamePlayDatas.machineID == 1)
            {
                rand = Random.Range(1, 15);
                // On machine 1, id 4 is drawn larger and in front while spinning; after the
                // response it is redrawn instead.
                if (rand == 4)
                {
                    symbol.GetComponent<tk2dSprite>().scale = new Vector3(1.34f, 1.34f, 1.34f);
                    symbol.GetComponent<tk2dSprite>().SortingOrder = 2;
                }
            }
            else if (GamePlayDatas.machineID == 2)
            {
                rand = Random.Range(15, 29);
                if (rand == 18 || rand == 19 || rand == 16)
                {
                    while (rand == 18 || rand == 19 || rand == 16)
                    {
                        rand = Random.Range(15, 29);
                    }
                }
            }
            else if (GamePlayDatas.machineID == 3)
            {
                rand = Random.Range(29, 43);
            }
            else if (GamePlayDatas.machineID == 4)
            {
                rand = Random.Range(47, 61);
            }
            else if (GamePlayDatas.machineID == 5)
            {
                rand = Random.Range(61, 75);
                if (rand == 62 || rand == 65 || rand == 61)
                {
                    while (rand == 62 || rand == 65 || rand == 61)
                    {
                        rand = Random.Range(61, 75);
                    }
                }
            }
            else if (GamePlayDatas.machineID == 6)
            {
                rand = Random.Range(76, 90);
                if (rand == 77 || rand == 80 || rand == 76)
                {
                    while (rand == 77 || rand == 80 || rand == 76)
                    {
                        rand = Random.Range(76, 90);
                    }
                }
            }
            symbol.GetComponent<GamePlay_Symbol_6>().SetSpriteSymbol(rand.ToString());
        }
        else
        {
            
            // If the long wild itself is being replaced, its reference and effect are cleared
            // first.
            if (longsymbol != null && longsymbol == despawnObj.gameObject)
            {
                longsymbol = null;
                longsymbol_Effect = null;
            }
            PathologicalGames.PoolManager.Pools[gameObject.name].Despawn(despawnObj);

            GameObject symbol = PathologicalGames.PoolManager.Pools[gameObject.name].Spawn(poolName).gameObject;
            symbol.GetComponent<GamePlay_Symbol_6>().isProtocolResponse = true;
            SetSymbolPos(symbol, 0, 3 * 2);
            // StopCount and Symbol_Index fall together: the first insert gets (3, 6), then (2, 5),
            // (1, 4), (0, 3), (-1, 2). So sid_2 falls to target 1, sid_1 to 0 and sid_0 to -1, the
            // highest of the three stop lines, while earlier inserts keep a random sprite.
            symbol.GetComponent<GamePlay_Symbol_6>().SymbolMove(StopCount);

            if (GamePlayDatas.machineID == 1)
            {
                rand = Random.Range(1, 15);
                // While the result is placed, machine 1 never shows id 4.
                while (rand == 4)
                {
                    rand = Random.Range(1, 15);
                }
            }
            else if (GamePlayDatas.machineID == 2)
            {
                rand = Random.Range(15, 29);
                if (rand == 18 || rand == 19 || rand == 16)
                {
                    while (rand == 18 || rand == 19 || rand == 16)
                    {
                        rand = Random.Range(15, 29);
                    }
                }
            }
            else if (GamePlayDatas.machineID == 3)
            {
                rand = Random.Range(29, 43);
            }
            else if (GamePlayDatas.machineID == 4)
            {
                rand = Random.Range(47, 61);
            }
            else if (GamePlayDatas.machineID == 5)
            {
                rand = Random.Range(61, 75);
                if (rand == 62 || rand == 65 || rand == 61)
                {
                    while (rand == 62 || rand == 65 || rand == 61)
                    {
                        rand = Random.Range(61, 75);
                    }
                }
            }
            else if (GamePlayDatas.machineID == 6)
            {
                rand = Random.Range(76, 90);
                if (rand == 77 || rand == 80 || rand == 76)
                {
                    while (rand == 77 || rand == 80 || rand == 76)
                    {
                        rand = Random.Range(76, 90);
                    }
                }
            }

            if (Symbol_Index == 2)
            {
                gamePlay_SlotManager.Symbol_Idx[int.Parse(gameObject.name.Substring(5, 1)) - 1] = symbol;
                symbol.GetComponent<GamePlay_Symbol_6>().SetSpriteSymbol(mReel.sid_0);
                symbol.GetComponent<GamePlay_Symbol_6>().isInReel = true;
            }
            else if (Symbol_Index == 3)
            {
                gamePlay_SlotManager.Symbol_Idx[int.Parse(gameObject.name.Substring(5, 1)) - 1 + 5] = symbol;
                symbol.GetComponent<GamePlay_Symbol_6>().SetSpriteSymbol(mReel.sid_1);
                symbol.GetComponent<GamePlay_Symbol_6>().isInReel = true;


                // When all three result ids for this reel are "77", a long wild is spawned from
                // the "LongWild" pool using the first prefab of the slot manager's SpawnPool. It
                // is parented before FindParent, which reads the parent, and falls to the same
                // target as this row, 0.
                if (mReel.sid_0 == "77"
                    && mReel.sid_1 == "77"
                    && mReel.sid_2 == "77")
                {
                    longpoolName = gamePlay_SlotManager.gameObject.GetComponent<PathologicalGames.SpawnPool>()._perPrefabPoolOptions[0].prefab.name;

                    longsymbol = PathologicalGames.PoolManager.Pools["LongWild"].Spawn(longpoolName).gameObject;
                    longsymbol.transform.parent = gameObject.transform;
                    longsymbol.GetComponent<tk2dSprite>().scale = new Vector3(1.15f, 1.02f, 1.0f);
                    longsymbol_Effect = longsymbol.GetComponent<GamePlay_LongWildSymbol_6>().symbol_win_effect;
                    longsymbol.GetComponent<GamePlay_LongWildSymbol_6>().SetMoveCount(3);
                    longsymbol.GetComponent<GamePlay_LongWildSymbol_6>().FindParent();
                    SetSymbolPos(longsymbol, 0, 3 * 2);

                    longsymbol.GetComponent<GamePlay_LongWildSymbol_6>().SymbolMove(StopCount);
                }

            }
            else if (Symbol_Index == 4)
            {
                symbol.GetComponent<GamePlay_Symbol_6>().isInReel = true;
                gamePlay_SlotManager.Symbol_Idx[int.Parse(gameObject.name.Substring(5, 1)) - 1 + 10] = symbol;
                symbol.GetComponent<GamePlay_Symbol_6>().SetSpriteSymbol(mReel.sid_2);
                


            }
            else
            {
                // Inserts outside the three rows keep the random sprite drawn above.
                symbol.GetComponent<GamePlay_Symbol_6>().SetSpriteSymbol(rand.ToString());
                symbol.GetComponent<GamePlay_Symbol_6>().isInReel = false;
            }
            StopCount--;
            Symbol_Index--;
        }
    }

    public void SpinAllEnd()
    {
        // Six reports finish this reel's spin and hand over to the slot manager.
        LastSymbol++;

        if (LastSymbol == 3 * 2)
        {
            gamePlay_SlotManager.SpinAllEnd();
        }
    }

    public void SpinEnd()
    {
        currentSymbol++;

        // After six landings on reels 1 to 4, a slot-wide bonus or scatter count of at least 2
        // plays a reel effect on the Reel_Item whose index equals this reel's number, e.g. Reel_2
        // uses Reel_Item[2].
        if (currentSymbol == 3 * 2 && int.Parse(gameObject.name.Substring(5, 1)) < 5)
        {
            if (gamePlay_SlotManager.bonus_reelsymbol_Count >= 2)
            {
                gamePlay_SlotManager.gamePlay_EffectManager_6.ReelEffect
                    (gamePlay_SlotManager.Reel_Item[int.Parse(gameObject.name.Substring(5, 1))].transform);
            }
            else if (gamePlay_SlotManager.scatter_reelsymbol_Count >= 2)
            {
                gamePlay_SlotManager.gamePlay_EffectManager_6.ReelEffect
                    (gamePlay_SlotManager.Reel_Item[int.Parse(gameObject.name.Substring(5, 1))].transform);
            }

            currentSymbol = 0;
        }
    }

    public void SetSymbolPos(GameObject symbol, float x, float y)
    {
        // Null symbols are ignored; z is -1 in local space, and y is the slot index shifted down
        // by three slots, e.g. slot 0 gives -3 * SYMBOL_SIZE_Y.
        if (symbol != null)
        {
            symbol.transform.localPosition =
                new Vector3(x,
                    (y * GamePlayDatas.SYMBOL_SIZE_Y) - (GamePlayDatas.SYMBOL_SIZE_Y * 3),
                    -1
                    );
        }
    }


}
