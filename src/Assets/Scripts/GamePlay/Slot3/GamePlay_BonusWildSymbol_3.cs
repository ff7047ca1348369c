/*
 * Controls one moving long-wild symbol of the third slot, which ends its run by going back to the
 * "LongWild" pool. Besides the ordinary drop and bounce, LongSymbolMove slides it 166.5 units left
 * per call. While more than one step is left, each call first frees its wildsymbol slot on the
 * current GamePlay_ReelManager_3 and claims the same slot on the next reel; wildPos (1 to 3) picks
 * the slot. MoveCount counts the steps left, and at zero the symbol clears its slot if it still
 * owns it and despawns. FindParent sets the starting reel from the transform's parent.
 */
using UnityEngine;
using System.Collections;

public class GamePlay_BonusWildSymbol_3 : MonoBehaviour
{
	/// <summary>
	/// Which of the reel manager's three wild slots (1, 2 or 3) this symbol occupies; other values
	/// claim no slot.
	/// </summary>
	public int wildPos;
	public GamePlay_ReelManager_3 gamePlay_ReelManager;
	public Animator symbol_win_effect;
	private int pos = 3;
	public bool isAnimationPlaying;
	public string anim_name = string.Empty;
	public Animator symbol_Anim;
	public MeshRenderer symbol_MeshRenderer;
	/// <summary>
	/// Steps of LongSymbolMove still to run; SetMoveCount sets it before a run.
	/// </summary>
	public int MoveCount = 3;

	// Use this for initialization
	void Awake ()
	{
	}
	void Start ()
	{
	}	

    public void FindParent()
    {
        gamePlay_ReelManager = gameObject.transform.parent.GetComponent<GamePlay_ReelManager_3>();
    }

    public void FindNextParent()
    {
		if(wildPos == 1)
		{
			gamePlay_ReelManager.wildsymbol_1 = null;
			gamePlay_ReelManager.wildsymbol_1_Effect = null;
			// The next reel is the Reel_Item entry at the reel name's sixth character minus 2,
			// e.g. "Reel_4" gives index 2; without a digit at that spot, int.Parse throws.
			gamePlay_ReelManager = gamePlay_ReelManager.gamePlay_SlotManager.Reel_Item[int.Parse(gamePlay_ReelManager.name.Substring(5, 1)) - 2].GetComponent<GamePlay_ReelManager_3>();
			gamePlay_ReelManager.wildsymbol_1 = this.gameObject;
			gamePlay_ReelManager.wildsymbol_1_Effect = symbol_win_effect;
		}
		else if(wildPos == 2)
		{
			gamePlay_ReelManager.wildsymbol_2 = null;
			gamePlay_ReelManager.wildsymbol_2_Effect = null;
			gamePlay_ReelManager = gamePlay_ReelManager.gamePlay_SlotManager.Reel_Item[int.Parse(gamePlay_ReelManager.name.Substring(5, 1)) - 2].GetComponent<GamePlay_ReelManager_3>();
			gamePlay_ReelManager.wildsymbol_2 = this.gameObject;
			gamePlay_ReelManager.wildsymbol_2_Effect = symbol_win_effect;
		}
		else if(wildPos == 3)
		{
			gamePlay_ReelManager.wildsymbol_3 = null;
			gamePlay_ReelManager.wildsymbol_3_Effect = null;
			gamePlay_ReelManager = gamePlay_ReelManager.gamePlay_SlotManager.Reel_Item[int.Parse(gamePlay_ReelManager.name.Substring(5, 1)) - 2].GetComponent<GamePlay_ReelManager_3>();
			gamePlay_ReelManager.wildsymbol_3 = this.gameObject;
			gamePlay_ReelManager.wildsymbol_3_Effect = symbol_win_effect;
		}
    }

    public void SetMoveCount(int count)
    {
        MoveCount = count;
    }
	// Update is called once per frame
	void Update ()
	{
	}

	public void SetAnimation()
	{
		if (symbol_Anim == null)
		{
			anim_name = "slot03_symbol_32";
			// The long wild uses this one animation prefab, cloned once as a child at z -12.
			symbol_Anim = (Animator)Instantiate(Resources.Load("Symbol_Animation/Slot_3/" + anim_name, typeof(Animator)));
			symbol_Anim.transform.parent = transform;
			symbol_Anim.transform.position = new Vector3(transform.position.x, transform.position.y, -12f);
		}
	}
	

	public void PlayAnimation()
	{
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
		isAnimationPlaying = false;
		if(symbol_Anim != null)
		{
			Destroy (symbol_Anim.gameObject);
		}
		symbol_Anim = null;
		if(symbol_MeshRenderer.enabled == false)
			symbol_MeshRenderer.enabled = true;
	}

	public IEnumerator CheckCompleteAnimation()
	{
		isAnimationPlaying = true;
		while(isAnimationPlaying)
		{
			yield return new WaitForSeconds(0.01f);
			// Polls every 0.01 s until the third slot's effect manager clears playAnim or
			// SetAnimComplete clears the flag.
			if(gamePlay_ReelManager.gamePlay_SlotManager.gamePlay_EffectManager_3.playAnim == false)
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
		int MoveUpCount = 0;
		while(MoveUpCount < 10)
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
		// Landing bounce: 11.25 units down, then 11.25 back up, with no report to the reel
		// manager.
		int MoveUpCount = 0;
		while(MoveUpCount < 10)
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
		while(MoveUpCount < 10)
		{
			yield return new WaitForSeconds(0.01f);
			transform.position = new Vector3(transform.position.x, transform.position.y + 1.125f, transform.position.z);
			++MoveUpCount;
		}
	}

	//일반적으로 내려오는것
	public void SymbolMove(int pos)
	{
		StartCoroutine(SymbolMove_Coroutine(pos));
	}
	
	IEnumerator SymbolMove_Coroutine(int pos)
	{   
		while(transform.position.y > -pos * GamePlayDatas.SYMBOL_SIZE_X)
		{
			yield return new WaitForSeconds(0.01f);
			transform.position = new Vector3(transform.position.x, transform.position.y - 37.5f, transform.position.z);
		}
        // The wild goes straight to the landing bounce after the drop, with no server-response
        // check.
        SymbolEndMove();
	}

	//롱와일드 움직임 이펙트 여러개 찍히는것
	public void LongSymbolMove(int pos)
	{
		StartCoroutine(LongSymbolMove_Coroutine(pos));
	}
	
	IEnumerator LongSymbolMove_Coroutine(int pos)
	{                
        // With MoveCount 3, the first two calls hand the slot to the next reel before sliding, and
        // the third only slides, reaching 0 and despawning; the handover comes first so the new
        // reel holds the wild while it travels.
        if (MoveCount > 1)
        {
            FindNextParent();
        }
		// 120 steps of 1.3875 every 0.01 s move it 166.5 units left.
		for(int i = 0; i < 120;++i)
		{
			yield return new WaitForSeconds(0.01f);
			transform.position = new Vector3(transform.position.x - 1.3875f, transform.position.y, transform.position.z);
		}
        --MoveCount;
		if(MoveCount <= 0)
        {
			// Clears a slot only if it still points at this object, so a slot already taken by
			// another wild is left alone.
			if(wildPos == 1 && gamePlay_ReelManager.wildsymbol_1 != null && gamePlay_ReelManager.wildsymbol_1 == this.gameObject)
			{
				gamePlay_ReelManager.wildsymbol_1 = null;
				gamePlay_ReelManager.wildsymbol_1_Effect = null;
			}

			if(wildPos == 2 && gamePlay_ReelManager.wildsymbol_2 != null && gamePlay_ReelManager.wildsymbol_2 == this.gameObject)
			{
				gamePlay_ReelManager.wildsymbol_2 = null;
				gamePlay_ReelManager.wildsymbol_2_Effect = null;
			}
			
			if(wildPos == 3 && gamePlay_ReelManager.wildsymbol_3 != null && gamePlay_ReelManager.wildsymbol_3 == this.gameObject)
			{
				gamePlay_ReelManager.wildsymbol_3 = null;
				gamePlay_ReelManager.wildsymbol_3_Effect = null;
			}
			// MoveCount is forced to 0 before despawning, so a later SetMoveCount starts from a
			// clean value when the pool hands this object out again.
			MoveCount = 0;
            PathologicalGames.PoolManager.Pools["LongWild"].Despawn(transform);
        }
	}
}
