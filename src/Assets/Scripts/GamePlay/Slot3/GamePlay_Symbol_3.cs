/*
 * Drives one pooled reel symbol of the third slot: how it drops and bounces during a spin, and a
 * per-symbol win animation that replaces its sprite. A spin starts with SymbolStartMove, which
 * lifts the symbol and then lets it fall. Before isProtocolResponse is set, each fall ends in the
 * owning reel manager's InsertSymbol, which recycles the symbol. Once it is set, the fall ends in
 * the end-of-spin bounce, which reports SpinEnd and, on Reel_5, SpinAllEnd. SetAnimation must run
 * before PlayAnimation or PauseAnimation, since those use symbol_Anim directly.
 */
using UnityEngine;
using System.Collections;
using DorteRia.Global;
using DorteRia.Networks;
using PathologicalGames;

public class GamePlay_Symbol_3 : MonoBehaviour {

	public GamePlay_ReelManager_3 gamePlay_ReelManager;
	public Animator symbol_Anim;
	public Animator symbol_win_effect;
	public tk2dSprite symbol_img;
	public MeshRenderer symbol_MeshRenderer;

	/// <summary>
	/// Set on symbols placed after the result arrives; it decides whether a finished fall recycles
	/// the symbol or stops it.
	/// </summary>
	public bool isProtocolResponse = false;
	/// <summary>
	/// Only symbols with this flag add to the slot manager's bonus and scatter counts when they
	/// stop.
	/// </summary>
	public bool isInReel = false;
	public bool isAnimationPlaying = false;

	public string anim_name = string.Empty;
	/// <summary>
	/// Target row for the first fall of a spin; SymbolMove_Coroutine takes its own parameter of the
	/// same name, which hides this field.
	/// </summary>
	int pos = 3;

	// Use this for initialization
	void Awake () {
		
	}

	void OnEnable()
	{
		// Falls back to the parent's reel manager when none was assigned, so a symbol spawned
		// under a reel finds its owner each time it is enabled.
		if(gamePlay_ReelManager == null)
		{
			if(gameObject.transform.parent != null)
			{
				gamePlay_ReelManager = gameObject.transform.parent.GetComponent<GamePlay_ReelManager_3>();
			}
		}
	}

	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	#region Animation
	public void SetAnimation()
	{
		// Builds the animator once; later calls do nothing until DestroyAnimation clears
		// symbol_Anim.
		if(symbol_Anim == null)
		{
		// The sprite name is parsed as an integer, so a non-numeric name throws FormatException;
		// names 29 to 42 pick the matching prefab and any other number falls back to 29.
		if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 29)
			{
				anim_name = "slot03_symbol_29";
			}
			else if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 30)
			{
				anim_name = "slot03_symbol_30";
			}
			else if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 31)
			{
				anim_name = "slot03_symbol_31";
			}
			else if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 32)
			{
				anim_name = "slot03_symbol_32";
			}
			else if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 33)
			{
				anim_name = "slot03_symbol_33";
			}
			else if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 34)
			{
				anim_name = "slot03_symbol_34";
			}
			else if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 35)
			{
				anim_name = "slot03_symbol_35";
			}
			else if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 36)
			{
				anim_name = "slot03_symbol_36";
			}
			else if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 37)
			{
				anim_name = "slot03_symbol_37";
			}
			else if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 38)
			{
				anim_name = "slot03_symbol_38";
			}
			else if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 39)
			{
				anim_name = "slot03_symbol_39";
			}
			else if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 40)
			{
				anim_name = "slot03_symbol_40";
			}
			else if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 41)
			{
				anim_name = "slot03_symbol_41";
			}
			else if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 42)
			{
				anim_name = "slot03_symbol_42";
			}
			else
			{
				anim_name = "slot03_symbol_29";
			}
			// The prefab is loaded from Resources by name, cloned, parented to this symbol and
			// placed at the symbol's x and y with z -12.
			symbol_Anim = (Animator)Instantiate (Resources.Load ("Symbol_Animation/Slot_3/"+anim_name, typeof(Animator)));
			symbol_Anim.transform.parent = transform;
			symbol_Anim.transform.position = new Vector3 (transform.position.x, transform.position.y, -12);
		}
	}

	public void PlayAnimation()
	{
		isAnimationPlaying = true;
		// The static sprite is hidden while the animation object is shown; PauseAnimation reverses
		// both.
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
			Destroy(symbol_Anim.gameObject);
		}
		// Clearing the reference lets the next SetAnimation build a fresh animator.
		symbol_Anim = null;
		if(symbol_MeshRenderer.enabled == false)
		{
			symbol_MeshRenderer.enabled = true;
		}
	}

	/// <summary>
	/// Polls every 0.01 s and ends when the effect manager's playAnim turns false or
	/// SetAnimComplete clears isAnimationPlaying, so callers can yield on it to wait.
	/// </summary>
	public IEnumerator CheckCompleteAnimation()
	{
		isAnimationPlaying = true;
		while(isAnimationPlaying)
		{
			yield return new WaitForSeconds(0.01f);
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
	#endregion
	
	public void SymbolStartMove()
	{
		StartCoroutine(SymbolStartMove_Coroutine());
	}
	
	IEnumerator SymbolStartMove_Coroutine()
	{
		// Ten steps of 1.125 lift the symbol 11.25 units before it falls toward row pos.
		int MoveUpCount = 0;
		while(MoveUpCount < 10)
		{
			yield return new WaitForSeconds(0.01f);
			transform.position = new Vector3(transform.position.x,transform.position.y + 1.125f,transform.position.z);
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
		// Counted before the bounce starts, so the slot manager's bonus and scatter totals are
		// already updated when SpinEnd runs.
		if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 29 && isInReel == true)
		{
			gamePlay_ReelManager.gamePlay_SlotManager.bonus_reelsymbol_Count++;
		}
		else if(int.Parse(GetComponent<tk2dSprite>().CurrentSprite.name) == 31 && isInReel == true)
		{
			gamePlay_ReelManager.gamePlay_SlotManager.scatter_reelsymbol_Count++;
		}
		gamePlay_ReelManager.SpinEnd();
		// Drops 11.25 units, and SymbolEndMoveUp_Coroutine raises it by the same amount, so the
		// bounce ends where the fall stopped.
		while(MoveUpCount < 10)
		{
			yield return new WaitForSeconds(0.01f);
			transform.position = new Vector3(transform.position.x,transform.position.y - 1.125f,transform.position.z);
			MoveUpCount++;
		}
		StartCoroutine(SymbolEndMoveUp_Coroutine());
	}

	IEnumerator SymbolEndMoveUp_Coroutine()
	{
		int MoveUpCount = 0;
		while(MoveUpCount < 10)
		{
			yield return new WaitForSeconds(0.01f);
			transform.position = new Vector3(transform.position.x,transform.position.y + 1.125f,transform.position.z);
			MoveUpCount++;
		}
		// Only symbols on the reel named Reel_5 report SpinAllEnd, and only after their bounce is
		// done.
		if(gamePlay_ReelManager.gameObject.name.Equals("Reel_5") == true)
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
		// Falls 37.5 units per tick in world space until y is at or below -pos * SYMBOL_SIZE_X, so
		// it can pass that line by up to one step.
		while (transform.position.y > -(pos)*GamePlayDatas.SYMBOL_SIZE_X) {
			yield return new WaitForSeconds (0.01f);
			transform.position = new Vector3(transform.position.x,transform.position.y - 37.5f,transform.position.z);
		}
		// Before the result arrives, scale and sorting order are reset and the symbol goes back to
		// the reel manager; after the result, the fall ends the spin for this symbol.
		if(isProtocolResponse == false)
		{
			GetComponent<tk2dSprite>().scale = new Vector3(1,1,1);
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
		// Sprite 32 is set but drawn at zero scale; every other id restores full scale.
		if(imgID.Equals("32"))
		{
			gameObject.GetComponent<tk2dSprite>().scale = new Vector3(0,0,0);
		}
		else
		{
			gameObject.GetComponent<tk2dSprite>().scale = new Vector3(1,1,1);
		}
		symbol_img.SetSprite(imgID);
	}
}
