/*
 * Drives one reel symbol of the second slot through three jobs: its spin motion, its win animation
 * and its sprite. A spin runs as a chain of coroutines. SymbolStartMove lifts the symbol, and
 * SymbolMove_Coroutine then drops it in fixed steps until it passes a row limit. After that it
 * either hands the symbol back to the parent GamePlay_ReelManager_2 through InsertSymbol or, once
 * isProtocolResponse is set, runs the landing bounce, which reports SpinEnd and, on the reel named
 * Reel_5, SpinAllEnd. PlayAnimation and PauseAnimation swap between the static mesh and the
 * animation clone that SetAnimation creates, so SetAnimation has to run first.
 */
using System.Collections;
using UnityEngine;
using DorteRia.Global;
using DorteRia.Networks;

public class GamePlay_Symbol_2 : MonoBehaviour
{
    /// <summary>
    /// The landing, recycling and animation-wait paths reach the slot manager through this
    /// reference.
    /// </summary>
    private GamePlay_ReelManager_2 gamePlay_ReelManager;
    public Animator symbol_win_effect;
    public tk2dSprite symbol_img;
    public bool isProtocolResponse;
    public bool isInReel;
    public bool isAnimationPlaying;
    /// <summary>
    /// Row count for the spin that SymbolStartMove begins; with 3 the drop stops once y is at or
    /// below -3 × SYMBOL_SIZE_X.
    /// </summary>
    private int pos = 3;
    public string anim_name = string.Empty;
    public Animator symbol_Anim;
    public MeshRenderer symbol_MeshRenderer;

    void Awake()
    {
    }

    void OnEnable()
    {
        // The lookup happens only while the field is still null and a parent exists, so a symbol
        // enabled before it is parented keeps a null manager until it is enabled again under a
        // reel.
        if(gamePlay_ReelManager == null && gameObject.transform.parent != null)
            gamePlay_ReelManager = gameObject.transform.parent.GetComponent<GamePlay_ReelManager_2>();
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetAnimation()
    {
        if (symbol_Anim == null)
        {
            // The sprite name must parse as an integer or int.Parse throws; names 15 to 28 pick
            // the prefab with the same number, and any other number falls back to 15.
            if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 15)
            {
                anim_name = "slot02_symbol_15";
            }
            else if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 16)
            {
                anim_name = "slot02_symbol_16";
            }
            else if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 17)
            {
                anim_name = "slot02_symbol_17";
            }
            else if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 18)
            {
                anim_name = "slot02_symbol_18";
            }
            else if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 19)
            {
                anim_name = "slot02_symbol_19";
            }
            else if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 20)
            {
                anim_name = "slot02_symbol_20";
            }
            else if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 21)
            {
                anim_name = "slot02_symbol_21";
            }
            else if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 22)
            {
                anim_name = "slot02_symbol_22";
            }
            else if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 23)
            {
                anim_name = "slot02_symbol_23";
            }
            else if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 24)
            {
                anim_name = "slot02_symbol_24";
            }
            else if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 25)
            {
                anim_name = "slot02_symbol_25";
            }
            else if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 26)
            {
                anim_name = "slot02_symbol_26";
            }
            else if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 27)
            {
                anim_name = "slot02_symbol_27";
            }
            else if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 28)
            {
                anim_name = "slot02_symbol_28";
            }
            else
            {
                anim_name = "slot02_symbol_15";
            }
            // Loads the chosen Animator prefab from Resources and clones it as a child, placed at
            // the symbol's x and y with a fixed z of -12.
            symbol_Anim = (Animator)Instantiate(Resources.Load("Symbol_Animation/Slot_2/"+anim_name, typeof(Animator)));
            symbol_Anim.transform.parent = transform;
            symbol_Anim.transform.position = new Vector3(transform.position.x, transform.position.y, -12f);
        }
    }

    public void PlayAnimation()
    {
        // Hides the static mesh and shows the clone; symbol_Anim is used without a null check, so
        // SetAnimation must have run.
        isAnimationPlaying = true;
        symbol_MeshRenderer.enabled = false;
        symbol_Anim.gameObject.SetActive(true);

    }
    public void PauseAnimation()
    {
        isAnimationPlaying = false;
        symbol_MeshRenderer.enabled = true;
        symbol_Anim.gameObject.SetActive(false);

    }
    public void DestroyAnimation()
    {
        // Works with or without a clone: it destroys the clone if present, clears the reference so
        // the next SetAnimation builds a new one, and turns the mesh back on.
        isAnimationPlaying = false;
        if (symbol_Anim != null)
        {
            Destroy(symbol_Anim.gameObject);
        }
        symbol_Anim = null;
        if (symbol_MeshRenderer.enabled == false)
            symbol_MeshRenderer.enabled = true;
    }

    public IEnumerator CheckCompleteAnimation()
    {
        // Sets the flag, then polls every 0.01 s until the effect manager's playAnim goes false or
        // SetAnimComplete clears the flag from outside; a caller can yield on this to wait for the
        // win effect.
        isAnimationPlaying = true;
        while (isAnimationPlaying)
        {
            yield return new WaitForSeconds(0.01f);
            if (gamePlay_ReelManager.gamePlay_SlotManager.gamePlay_EffectManager_2.playAnim == false)
            {
                isAnimationPlaying = false;
            }
        }
        yield return null;
    }
    public void SetAnimComplete()
    {
        isAnimationPlaying = false;
    }

    public void SymbolStartMove()
    {
        StartCoroutine(SymbolStartMove_Coroutine());
    }

    IEnumerator SymbolStartMove_Coroutine()
    {
        // Ten steps of 1.125 lift the symbol 11.25 units, and then the drop starts with the fixed
        // row count in pos.
        int MoveUpCount = 0;
        while (MoveUpCount < 10)
        {
            yield return new WaitForSeconds(0.01f);
            transform.position = new Vector3(transform.position.x, transform.position.y + 1.125f, transform.position.z);
            ++MoveUpCount;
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
        // At landing, a symbol that is in the reel is counted once: sprite 15 adds to
        // bonus_reelsymbol_Count and sprite 17 to scatter_reelsymbol_Count, and both happen before
        // SpinEnd is reported.
        if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 15 && isInReel == true)
        {
            gamePlay_ReelManager.gamePlay_SlotManager.bonus_reelsymbol_Count++;
        }
        else if (int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 17 && isInReel == true)
        {
            gamePlay_ReelManager.gamePlay_SlotManager.scatter_reelsymbol_Count++;
        }
        gamePlay_ReelManager.SpinEnd();
        // The bounce goes down 11.25 units here and back up the same 11.25 in
        // SymbolEndMoveUp_Coroutine, so the symbol comes to rest where the drop left it.
        while (MoveUpCount < 10)
        {
            yield return new WaitForSeconds(0.01f);
            transform.position = new Vector3(transform.position.x, transform.position.y - 1.125f, transform.position.z);
            ++MoveUpCount;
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
            ++MoveUpCount;
        }
        // Only the symbol on the reel object named Reel_5 reports SpinAllEnd, and only after its
        // own bounce has finished.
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
        // Moves down in steps of 37.5 every 0.01 s until y is at or below -pos × SYMBOL_SIZE_X;
        // the last step can overshoot the limit by up to 37.5.
        while (transform.position.y > -pos * GamePlayDatas.SYMBOL_SIZE_X)
        {
            yield return new WaitForSeconds(0.01f);
            transform.position = new Vector3(transform.position.x, transform.position.y - 37.5f, transform.position.z);
        }
        // Before the server result is in, the symbol is reset to 1.1 scale and sorting order 0 and
        // given back to the reel manager to be placed again; once isProtocolResponse is set it
        // lands instead.
        if (!isProtocolResponse)
        {
            GetComponent<tk2dSprite>().scale = new Vector3(1.1f, 1.1f, 1.1f);
            GetComponent<tk2dSprite>().SortingOrder = 0;
            gamePlay_ReelManager.InsertSymbol(transform);
        }
        else
        {
            SymbolEndMove();
        }
    }

    //심볼 이미지 결정
    public void SetSpriteSymbol(string imgID)
    {
        // Image id "18" gets zero scale, so the symbol is drawn invisible; any other id restores
        // 1.1. The scale is set before the sprite is changed.
        if (imgID.Equals("18"))
        {
            gameObject.GetComponent<tk2dSprite>().scale = new Vector3(0f, 0f, 0f);
        }
        else
        {
            gameObject.GetComponent<tk2dSprite>().scale = new Vector3(1.1f, 1.1f, 1.1f);
        }
        symbol_img.SetSprite(imgID);
    }
}
