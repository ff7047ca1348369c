/*
 * Moves a tall wild symbol that covers a whole reel and lives in the "LongWild" pool. The reel
 * manager spawns it, parents it, sets MoveCount and calls FindParent, then SymbolMove drops it
 * into place with a small bounce. On each later spin of its reel, LongSymbolMove slides it down a
 * fixed distance. After MoveCount such slides it clears the reel's reference to itself and returns
 * to the pool.
 */
using UnityEngine;
using System.Collections;

public class GamePlay_LongWildSymbol_6 : MonoBehaviour
{
    GamePlay_ReelManager_6 gamePlay_ReelManager = null;
    public tk2dSpriteAnimator symbol_win_effect;
    int pos = 3;

    /// <summary>
    /// Number of LongSymbolMove slides left before the symbol despawns; reset to 3 before each
    /// despawn.
    /// </summary>
    public int MoveCount = 3;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
    }

    public void FindParent()
    {
        // Needs the object already parented under a reel; with no parent this throws.
        gamePlay_ReelManager = gameObject.transform.parent.GetComponent<GamePlay_ReelManager_6>();
    }

    public void SetMoveCount(int count)
    {
        MoveCount = count;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SymbolStartMove()
    {
        StartCoroutine(SymbolStartMove_Coroutine());
    }


    IEnumerator SymbolStartMove_Coroutine()
    {
        int MoveUpCount = 0;

        // Lifts 11.25 units in ten steps before falling.
        while (MoveUpCount < 10)
        {
            yield return new WaitForSeconds(0.01f);
            transform.position = new Vector3(transform.position.x, transform.position.y + 1.125f, transform.position.z);
            MoveUpCount++;
        }

        StartCoroutine(SymbolMove_Coroutine(pos));
    }

    public void SymbolEndMove()
    {
        StartCoroutine(SymbolEndMoveDown_Coroutine());
    }


    IEnumerator SymbolEndMoveDown_Coroutine()
    {
        int MoveUpCount = 0;

        // Bounces 11.25 units down and then back up; unlike the regular symbol, no reel manager is
        // notified.
        while (MoveUpCount < 10)
        {
            yield return new WaitForSeconds(0.01f);
            transform.position = new Vector3(transform.position.x, transform.position.y - 1.125f, transform.position.z);
            MoveUpCount++;
        }

        StartCoroutine(SymbolEndMoveUp_Coroutine());
    }


    IEnumerator SymbolEndMoveUp_Coroutine()
    {
        int MoveUpCount = 0;

        while (MoveUpCount < 10)
        {
            yield return new WaitForSeconds(0.01f);
            transform.position = new Vector3(transform.position.x, transform.position.y + 1.125f, transform.position.z);
            MoveUpCount++;
        }
    }

    public void SymbolMove(int pos)
    {
        StartCoroutine(SymbolMove_Coroutine(pos));
    }

    IEnumerator SymbolMove_Coroutine(int pos)
    {
        // Falls 37.5 units per step until at or below -pos * SYMBOL_SIZE_X, then always settles
        // with the bounce.
        while (transform.position.y > -pos * GamePlayDatas.SYMBOL_SIZE_X)
        {
            yield return new WaitForSeconds(0.01f);
            transform.position = new Vector3(transform.position.x, transform.position.y - 37.5f, transform.position.z);
        }
        SymbolEndMove();
    }

    public void LongSymbolMove(int pos)
    {
        StartCoroutine(LongSymbolMove_Coroutine(pos));
    }

    IEnumerator LongSymbolMove_Coroutine(int pos)
    {
        int i = 0;
        // 120 steps of 1.25 move the symbol 150 units down per call.
        while (i < 120)
        {
            yield return new WaitForSeconds(0.01f);
            transform.position = new Vector3(transform.position.x, transform.position.y - 1.25f, transform.position.z);
            i++;
        }

        MoveCount--;

        if (MoveCount == 0)
        {
            // Clears the reel's reference only if it still points at this object, so a newer long
            // symbol stays registered.
            if (gamePlay_ReelManager.longsymbol != null && gamePlay_ReelManager.longsymbol == gameObject)
            {
                gamePlay_ReelManager.longsymbol = null;
            }

            // Resetting before despawn means a reused instance starts from 3 even if SetMoveCount
            // is not called.
            MoveCount = 3;
            PathologicalGames.PoolManager.Pools["LongWild"].Despawn(transform);
        }
    }
}
