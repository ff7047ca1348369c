/*
 * Moves a slot-2 long wild symbol and plays its win animation. It falls and bounces like a normal
 * symbol through SymbolMove. It also has a separate shaking drop, LongSymbolMove, which it repeats
 * MoveCount times before it clears itself from the reel manager and returns to the LongWild pool.
 * FindParent must run before any step that reaches the reel manager, and SetAnimation must run
 * before PlayAnimation or PauseAnimation.
 */
using PathologicalGames;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

public class GamePlay_LongWildSymbol_2 : MonoBehaviour
{
	/// <summary>
	/// Set only by FindParent. CheckCompleteAnimation and the final LongSymbolMove read it.
	/// </summary>
	private GamePlay_ReelManager_2 gamePlay_ReelManager;
	public bool isAnimationPlaying;
	public Animator symbol_Anim;
	public MeshRenderer symbol_MeshRenderer;
	private int pos = 3;
	public string anim_name = string.Empty;
	/// <summary>
	/// Drops left before despawn. It is reset to 3 just before the object returns to the pool, so a
	/// reused instance starts fresh.
	/// </summary>
	public int MoveCount = 3;
	
	private void Awake()
	{
	}
	
	private void Start()
	{
	}
	
	public void FindParent()
	{
		// Needs a parent that carries GamePlay_ReelManager_2, because the parent is dereferenced.
		this.gamePlay_ReelManager = base.gameObject.transform.parent.GetComponent<GamePlay_ReelManager_2>();
	}
	
	public void SetMoveCount(int count)
	{
		// Lets a caller set how many LongSymbolMove runs remain. For example, 1 despawns the
		// symbol after the next run.
		this.MoveCount = count;
	}
	
	private void Update()
	{
	}
	
	public void SetAnimation()
	{
		if (this.symbol_Anim == null)
		{
			this.anim_name = "slot02_symbol_18";
			
			// Always loads the symbol 18 animation, and keeps the symbol's full position,
			// including z.
			this.symbol_Anim = (Animator)UnityEngine.Object.Instantiate(Resources.Load("Symbol_Animation/Slot_2/" + this.anim_name, typeof(Animator)));
			this.symbol_Anim.transform.parent = base.transform;
			this.symbol_Anim.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z);
		}
	}
	
	public void PlayAnimation()
	{
		this.isAnimationPlaying = true;
		this.symbol_MeshRenderer.enabled = false;
		this.symbol_Anim.gameObject.SetActive(true);
	}
	
	public void PauseAnimation()
	{
		this.isAnimationPlaying = false;
		this.symbol_MeshRenderer.enabled = true;
		this.symbol_Anim.gameObject.SetActive(false);
	}
	
	public void DestroyAnimation()
	{
		this.isAnimationPlaying = false;
		if (this.symbol_Anim != null)
		{
			UnityEngine.Object.Destroy(this.symbol_Anim.gameObject);
		}
		this.symbol_Anim = null;
		if (!this.symbol_MeshRenderer.enabled)
		{
			this.symbol_MeshRenderer.enabled = true;
		}
	}
	
	public IEnumerator CheckCompleteAnimation()
	{
		// Polls every 0.01 s until the slot-2 effect manager's playAnim is false or
		// SetAnimComplete clears the flag.
		this.isAnimationPlaying = true;
		while (this.isAnimationPlaying)
		{
			yield return new WaitForSeconds(0.01f);
			if (!this.gamePlay_ReelManager.gamePlay_SlotManager.gamePlay_EffectManager_2.playAnim)
			{
				this.isAnimationPlaying = false;
			}
		}
		yield return null;
	}
	
	public void SetAnimComplete()
	{
		this.isAnimationPlaying = false;
	}
	
	public void SymbolStartMove()
	{
		base.StartCoroutine(this.SymbolStartMove_Coroutine());
	}
	
	private IEnumerator SymbolStartMove_Coroutine()
	{
		// Rises 11.25 units in ten steps of 1.125, then drops to the depth given by pos, which is
		// 3 by default.
		int MoveUpCount = 0;
		while (MoveUpCount < 10)
		{
			yield return new WaitForSeconds(0.01f);
			base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 1.125f, base.transform.position.z);
			MoveUpCount++;
		}
		base.StartCoroutine(this.SymbolMove_Coroutine(this.pos));
	}
	
	public void SymbolEndMove()
	{
		base.StartCoroutine(this.SymbolEndMoveDown_Coroutine());
	}
	
	private IEnumerator SymbolEndMoveDown_Coroutine()
	{
		// Bounces 11.25 units down, then 11.25 up. Unlike the slot-1 symbol, it reports nothing to
		// the reel manager.
		int MoveUpCount = 0;
		while (MoveUpCount < 10)
		{
			yield return new WaitForSeconds(0.01f);
			base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y - 1.125f, base.transform.position.z);
			MoveUpCount++;
		}
		base.StartCoroutine(this.SymbolEndMoveUp_Coroutine());
	}
	
	private IEnumerator SymbolEndMoveUp_Coroutine()
	{
		int MoveUpCount = 0;
		while (MoveUpCount < 10)
		{
			yield return new WaitForSeconds(0.01f);
			base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 1.125f, base.transform.position.z);
			MoveUpCount++;
		}
	}
	
	public void SymbolMove(int pos)
	{
		base.StartCoroutine(this.SymbolMove_Coroutine(pos));
	}
	
	private IEnumerator SymbolMove_Coroutine(int pos)
	{
		// Drops 37.5 per 0.01 s step until y reaches -pos × SYMBOL_SIZE_X, then always bounces.
		while (base.transform.position.y > -pos * GamePlayDatas.SYMBOL_SIZE_X)
		{
			yield return new WaitForSeconds(0.01f);
			base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y - 37.5f, base.transform.position.z);
		}
		this.SymbolEndMove();
	}
	
	public void LongSymbolMove(int pos)
	{
		base.StartCoroutine(this.LongSymbolMove_Coroutine(pos));
	}
	
	private IEnumerator LongSymbolMove_Coroutine(int pos)
	{
		int earth_quake = 0;
		float origin_pos = base.transform.position.x;
		int i = 0;
		// 120 steps of 1.25 lower the symbol by 150 units. Meanwhile x cycles through -3, origin,
		// +3 and origin, so the 120 steps make 30 full shakes.
		while (i < 120)
		{
			yield return new WaitForSeconds(0.01f);
			if (earth_quake == 0)
			{
				base.transform.position = new Vector3(base.transform.position.x - 3f, base.transform.position.y - 1.25f, base.transform.position.z);
				earth_quake++;
			}
			else if (earth_quake == 1)
			{
				base.transform.position = new Vector3(origin_pos, base.transform.position.y - 1.25f, base.transform.position.z);
				earth_quake++;
			}
			else if (earth_quake == 2)
			{
				base.transform.position = new Vector3(base.transform.position.x + 3f, base.transform.position.y - 1.25f, base.transform.position.z);
				earth_quake++;
			}
			else if (earth_quake == 3)
			{
				base.transform.position = new Vector3(origin_pos, base.transform.position.y - 1.25f, base.transform.position.z);
				earth_quake = 0;
			}
			i++;
		}
		base.transform.position = new Vector3(origin_pos, base.transform.position.y, base.transform.position.z);
		this.MoveCount--;
		// With the default of 3, the third call despawns the symbol after a drop of 450 units in
		// all.
		if (this.MoveCount == 0)
		{
			// Clears the manager's reference only if it still points at this object, so a newer
			// long wild is left alone.
			if (this.gamePlay_ReelManager.longsymbol != null && this.gamePlay_ReelManager.longsymbol == base.gameObject)
			{
				this.gamePlay_ReelManager.longsymbol = null;
			}
			this.MoveCount = 3;
			PoolManager.Pools["LongWild"].Despawn(base.transform);
		}
	}
}
