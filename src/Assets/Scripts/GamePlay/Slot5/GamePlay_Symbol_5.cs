/*
 * Animates one reel symbol as a chain of coroutines. SymbolStartMove lifts it slightly, then it
 * falls in fixed steps until it passes a target height. At that point it is either handed back to
 * the parent reel manager for recycling or, when isProtocolResponse is set, it bounces down and up
 * to settle. The parent GamePlay_ReelManager_5 is cached in OnEnable and must be found before a
 * fall finishes, since the fall and settle steps call into it. While settling, the symbol adds to
 * the slot manager's bonus or scatter counters and reports SpinEnd, and on the reel named Reel_5
 * it also reports SpinAllEnd.
 */
using UnityEngine;
using System.Collections;

public class GamePlay_Symbol_5 : MonoBehaviour {

    GamePlay_ReelManager_5 gamePlay_ReelManager = null;
    /// <summary>
    /// Fall target used by SymbolStartMove; 3 puts the stop line at -3 * SYMBOL_SIZE_X.
    /// </summary>
    int pos = 3;

    public tk2dSpriteAnimator symbol_win_effect;
    public tk2dSprite symbol_img;

    /// <summary>
    /// When true the symbol settles at the end of its fall instead of being passed to the reel
    /// manager's InsertSymbol.
    /// </summary>
    public bool isProtocolResponse = false;
    /// <summary>
    /// Only symbols with this flag set add to the bonus and scatter counters when they settle.
    /// </summary>
    public bool isInReel = false;

    void Awake()
    {
        
    }

    void OnEnable()
    {
        // The reference is filled only while empty, so a cached manager is kept across later
        // enables.
        if (gamePlay_ReelManager == null && gameObject.transform.parent != null)
        {
            gamePlay_ReelManager = gameObject.transform.parent.GetComponent<GamePlay_ReelManager_5>();
        }
    }

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    public void SymbolStartMove()
    {
        StartCoroutine(SymbolStartMove_Coroutine());
    }

    IEnumerator SymbolStartMove_Coroutine()
    {
        int MoveUpCount = 0;

        // Ten steps of 1.125 lift the symbol 11.25 units over at least 0.1 seconds before the fall
        // starts.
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

        // The sprite name must parse as an integer; a non-numeric name throws here before SpinEnd
        // is reached.
        if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 61 && isInReel == true)
        {
            gamePlay_ReelManager.gamePlay_SlotManager.bonus_reelsymbol_Count++;
        }
        else if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 63 && isInReel == true)
        {
            gamePlay_ReelManager.gamePlay_SlotManager.scatter_reelsymbol_Count++;
        }

        // SpinEnd is reported at landing, before the bounce plays.
        gamePlay_ReelManager.SpinEnd();

        // The 11.25-unit drop here is undone by the 11.25-unit rise that follows, so the symbol
        // ends where it landed.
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
        // Only the symbols of the reel object named Reel_5 report SpinAllEnd after their bounce.
        if (gamePlay_ReelManager.gameObject.name.Equals("Reel_5"))
        {
            gamePlay_ReelManager.SpinAllEnd();
        }
    }


    public void SymbolMove(int pos)
    {
        StartCoroutine(SymbolMove_Coroutine(pos));
    }

    IEnumerator SymbolMove_Coroutine(int pos)
    {
        // Falls 37.5 units per step and stops at the first step at or below -pos * SYMBOL_SIZE_X,
        // so it can end up to 37.5 units past that line.
        while (transform.position.y > -pos * GamePlayDatas.SYMBOL_SIZE_X)
        {
            yield return new WaitForSeconds(0.01f);
            transform.position = new Vector3(transform.position.x, transform.position.y - 37.5f, transform.position.z);
        }

        if (isProtocolResponse == false)
        {
            // Scale and sorting order go back to defaults before the symbol is handed over.
            GetComponent<tk2dSprite>().scale = new Vector3(1.0f, 1.0f, 1.0f);
            GetComponent<tk2dSprite>().SortingOrder = 0;
            gamePlay_ReelManager.InsertSymbol(transform);
        }
        else
        {
            SymbolEndMove();
        }

    }

    public void SetSpriteSymbol(string imgID)
    {
        // The scale reset applies to this object's tk2dSprite, while the new sprite is set on
        // symbol_img.
        gameObject.GetComponent<tk2dSprite>().scale = new Vector3(1f, 1f, 1);
        symbol_img.SetSprite(imgID);
    }
}
