/*
 * Drives one symbol on a slot-1 reel: its scroll during a spin, the bounce when it stops, and the
 * swap of its static sprite for an instantiated win animation. A spin starts with SymbolStartMove,
 * which lifts the symbol and then drops it in steps until it passes a depth set by pos. Once the
 * drop ends, the symbol either goes back to the reel manager through InsertSymbol or, if
 * isProtocolResponse is set, runs the stop bounce, which reports SpinEnd and, on the reel named
 * Reel_5, SpinAllEnd. SetAnimation must run before PlayAnimation or PauseAnimation, which show and
 * hide the sprite and the animation in opposite directions.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.CompilerServices;
using System;

public class GamePlay_Symbol_1 : MonoBehaviour
{
	/// <summary>
	/// Cached from the parent in OnEnable. The coroutines that report to the reel manager need it
	/// set, so the symbol must be enabled under a parent carrying GamePlay_ReelManager_1.
	/// </summary>
	private GamePlay_ReelManager_1 gamePlay_ReelManager;
	public Animator symbol_win_effect;
	public tk2dSprite symbol_img;
    /// <summary>
    /// Read when a drop finishes: false hands the symbol back through InsertSymbol, and true makes
    /// it stop with the bounce.
    /// </summary>
    public bool isProtocolResponse;
    /// <summary>
    /// Only symbols with this flag set add to the bonus and scatter counts when they stop.
    /// </summary>
    public bool isInReel;
    public bool isAnimationPlaying;
	public Animator symbol_Anim;
	public MeshRenderer symbol_MeshRenderer;
	/// <summary>
	/// Depth multiplier used by SymbolStartMove: the drop goes on while y is above -3 ×
	/// SYMBOL_SIZE_X.
	/// </summary>
	private int pos = 3;
	public string anim_name = string.Empty;
	
	private void Awake()
	{
	}
	
	private void OnEnable()
	{
		// The lookup happens only once, so a symbol that is re-enabled under another reel keeps
		// the first manager it found.
		if (gamePlay_ReelManager == null)
		{
			if (base.gameObject.transform.parent != null)
			{
				this.gamePlay_ReelManager = base.gameObject.transform.parent.GetComponent<GamePlay_ReelManager_1>();
			}
		}
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	public static GameObject setUnity2DAnimation(string fileName, float _x, float _y)
	{
		// Loads the prefab by name from Resources and instantiates it at the given x and y, with z
		// fixed at -5. A missing prefab makes Instantiate throw.
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/GameScene/tk2d/" + fileName, typeof(GameObject)));
		gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
		gameObject.transform.position = new Vector3(_x, _y, -5f);
		return gameObject;
	}
	
	public void SetAnimation()
	{
		// Skipped when an animation already exists, so repeated calls reuse the first instance.
		if (symbol_Anim == null)
		{
			// The sprite name must parse as an integer or int.Parse throws. Names 2 to 14 pick the
			// matching animation, and any other number, 1 included, falls back to the symbol 14
			// animation.
			if (int.Parse(base.GetComponent<tk2dSprite>().CurrentSprite.name) == 2)
			{
				anim_name = "slot01_symbol_2";
			}
			else if (int.Parse(base.GetComponent<tk2dSprite>().CurrentSprite.name) == 3)
			{
				anim_name = "slot01_symbol_3";
			}
			else if (int.Parse(base.GetComponent<tk2dSprite>().CurrentSprite.name) == 4)
			{
				anim_name = "slot01_symbol_4";
			}
			else if (int.Parse(base.GetComponent<tk2dSprite>().CurrentSprite.name) == 5)
			{
				anim_name = "slot01_symbol_5";
			}
			else if (int.Parse(base.GetComponent<tk2dSprite>().CurrentSprite.name) == 6)
			{
				anim_name = "slot01_symbol_6";
			}
			else if (int.Parse(base.GetComponent<tk2dSprite>().CurrentSprite.name) == 7)
			{
				anim_name = "slot01_symbol_7";
			}
			else if (int.Parse(base.GetComponent<tk2dSprite>().CurrentSprite.name) == 8)
			{
				anim_name = "slot01_symbol_8";
			}
			else if (int.Parse(base.GetComponent<tk2dSprite>().CurrentSprite.name) == 9)
			{
				anim_name = "slot01_symbol_9";
			}
			else if (int.Parse(base.GetComponent<tk2dSprite>().CurrentSprite.name) == 10)
			{
				anim_name = "slot01_symbol_10";
			}
			else if (int.Parse(base.GetComponent<tk2dSprite>().CurrentSprite.name) == 11)
			{
				anim_name = "slot01_symbol_11";
			}
			else if (int.Parse(base.GetComponent<tk2dSprite>().CurrentSprite.name) == 12)
			{
				anim_name = "slot01_symbol_12";
			}
			else if (int.Parse(base.GetComponent<tk2dSprite>().CurrentSprite.name) == 13)
			{
				anim_name = "slot01_symbol_13";
			}
			else if (int.Parse(base.GetComponent<tk2dSprite>().CurrentSprite.name) == 14)
			{
				anim_name = "slot01_symbol_14";
			}
			else
			{
				anim_name = "slot01_symbol_14";
			}
			this.symbol_Anim = (Animator)UnityEngine.Object.Instantiate(Resources.Load("Symbol_Animation/Slot_1/" + anim_name, typeof(Animator)));
			// Parented to the symbol so it follows the reel movement, with x and y matching the
			// symbol and z fixed at -12.
			this.symbol_Anim.transform.parent = base.transform;
			this.symbol_Anim.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, -12f);
		}
	}
	
	public void PlayAnimation()
	{
		this.isAnimationPlaying = true;
		// Hides the static sprite and shows the animation. This needs SetAnimation first, because
		// symbol_Anim is dereferenced.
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
		// Works with or without an animation, and always leaves the sprite visible, so it can
		// follow either PlayAnimation or PauseAnimation.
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
		// Sets the flag, then polls every 0.01 s until the effect manager's playAnim turns false
		// or SetAnimComplete clears the flag, so a caller can yield on it to wait for the win
		// effect.
		this.isAnimationPlaying = true;
		while (this.isAnimationPlaying)
		{
			yield return new WaitForSeconds(0.01f);
			if (!this.gamePlay_ReelManager.gamePlay_SlotManager.gamePlay_EffectManager_1.playAnim)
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
		// Rises 11.25 units in ten steps of 1.125, then starts the drop from the raised spot.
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
		int MoveUpCount = 0;
		// Sprite 1 adds to the bonus count and sprite 3 to the scatter count, but only for symbols
		// flagged isInReel. The sprite name must parse as an integer.
		if (int.Parse(base.GetComponent<tk2dSprite>().CurrentSprite.name) == 1 && this.isInReel)
		{
			this.gamePlay_ReelManager.gamePlay_SlotManager.bonus_reelsymbol_Count++;
		}
		else if (int.Parse(base.GetComponent<tk2dSprite>().CurrentSprite.name) == 3 && this.isInReel)
		{
			this.gamePlay_ReelManager.gamePlay_SlotManager.scatter_reelsymbol_Count++;
		}
		// SpinEnd is reported at the start of the bounce, not after it.
		this.gamePlay_ReelManager.SpinEnd();
		// Drops 11.25 units in ten 0.01 s steps. The up coroutine then raises it by the same
		// amount, so the symbol ends where it stopped.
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
		// Only the symbol on the object named Reel_5 reports the end of the whole spin, and only
		// after its bounce completes.
		if (this.gamePlay_ReelManager.gameObject.name.Equals("Reel_5"))
		{
			this.gamePlay_ReelManager.SpinAllEnd();
		}
	}
	
	public void SymbolMove(int pos)
	{
		base.StartCoroutine(this.SymbolMove_Coroutine(pos));
	}
	
	private IEnumerator SymbolMove_Coroutine(int pos)
	{
		// Moves down in steps of 37.5 until y is at or below -pos × SYMBOL_SIZE_X, so the last
		// step can pass the bound by up to 37.5.
		while (base.transform.position.y > -pos * GamePlayDatas.SYMBOL_SIZE_X)
		{
			yield return new WaitForSeconds(0.01f);
			base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y - 37.5f, base.transform.position.z);
		}
		if (!this.isProtocolResponse)
		{
			// Scale and sorting order are reset before the symbol is handed back to the reel
			// manager.
			base.GetComponent<tk2dSprite>().scale = new Vector3(1f, 1f, 1f);
			base.GetComponent<tk2dSprite>().SortingOrder = 0;
			this.gamePlay_ReelManager.InsertSymbol(base.transform);
		}
		else
		{
			this.SymbolEndMove();
		}
	}
	
	public void SetSpriteSymbol(string imgID)
	{
		this.symbol_img.SetSprite(imgID);
	}
}
