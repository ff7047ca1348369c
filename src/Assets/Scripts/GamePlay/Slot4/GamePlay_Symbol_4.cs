/*
 * Moves one reel symbol through a spin and shows its win animation. SymbolStartMove lifts the
 * symbol, then drops it in fixed steps until it passes a depth. While isProtocolResponse is false,
 * the symbol goes back to the parent reel manager through InsertSymbol. Once it is true, the
 * symbol counts itself, tells the reel manager through SpinEnd and does a dip-and-rise bounce. The
 * reel named "Reel_5" then calls SpinAllEnd. For the win animation, SetAnimation builds an
 * Animator instance once, and Play, Pause and Destroy swap between it and the static sprite's
 * MeshRenderer.
 */
using System.Collections;
using UnityEngine;

public class GamePlay_Symbol_4 : MonoBehaviour {

	/// <summary>
	/// Taken from the parent in OnEnable. It is needed for InsertSymbol, SpinEnd and SpinAllEnd,
	/// and to reach the slot manager's counters and the effect manager's playAnim flag.
	/// </summary>
	GamePlay_ReelManager_4 gamePlay_ReelManager;

	public Animator symbol_win_effect;
	public tk2dSprite symbol_img;

	public bool isProtocolResponse = false;

	public bool isInReel = false;

	/// <summary>
	/// Fall depth used by SymbolStartMove, counted in multiples of GamePlayDatas.SYMBOL_SIZE_X.
	/// </summary>
	int pos = 3;

	public bool isAnimationPlaying = false;

	public string anim_name = string.Empty;

	public Animator symbol_Anim;
	public MeshRenderer symbol_MeshRenderer;

	void Awake() {

	}

	void OnEnable() {
		// The parent is looked up only while the field is still null, and only if the symbol
		// already has a parent. So the symbol must sit under a GamePlay_ReelManager_4 when it is
		// first enabled.
		if(gamePlay_ReelManager == null) {
			if(this.gameObject.transform.parent != null) {
				gamePlay_ReelManager = this.gameObject.transform.parent.GetComponent<GamePlay_ReelManager_4>();
			}
		}
	}

	void Start () {

	}
	
	void Update () {

	}

	public void SetAnimation() {

		// Builds the animation only when none exists; further calls do nothing until
		// DestroyAnimation clears symbol_Anim. The tk2dSprite's current sprite name must parse as
		// an integer, or int.Parse throws. The names 47 to 60 each pick the resource with the same
		// number, and any other number picks the fixed fallback resource.
		if(symbol_Anim == null) {
			if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 47) {
				anim_name = "slot04_symbol_47";
			}
			else if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 48) {
				anim_name = "slot04_symbol_48";
			}
			else if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 49) {
				anim_name = "slot04_symbol_49";
			}
			else if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 50) {
				anim_name = "slot04_symbol_50";
			}
			else if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 51) {
				anim_name = "slot04_symbol_51";
			}
			else if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 52) {
				anim_name = "slot04_symbol_52";
			}
			else if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 53) {
				anim_name = "slot04_symbol_53";
			}
			else if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 54) {
				anim_name = "slot04_symbol_54";
			}
			else if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 55) {
				anim_name = "slot04_symbol_55";
			}
			else if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 56) {
				anim_name = "slot04_symbol_56";
			}
			else if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 57) {
				anim_name = "slot04_symbol_57";
			}
			else if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 58) {
				anim_name = "slot04_symbol_58";
			}
			else if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 59) {
				anim_name = "slot04_symbol_59";
			}
			else if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 60) {
				anim_name = "slot04_symbol_60";
			}
			else {
				anim_name = "slot03_symbol_47";
			}
			// The instance is loaded from Resources and parented to this symbol so it follows the
			// reel movement. It is placed at the symbol's x and y but at a fixed z of -12.
			symbol_Anim = (Animator)Instantiate(Resources.Load("Symbol_Animation/Slot_4/" + anim_name, typeof(Animator)));
			symbol_Anim.transform.parent = this.transform;
			symbol_Anim.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -12f);
		}
	}

	/// <summary>
	/// SetAnimation must have run first, because symbol_Anim is used here without a null check. The
	/// sprite's renderer is hidden while the animation object is shown, and PauseAnimation reverses
	/// both.
	/// </summary>
	public void PlayAnimation() {
		isAnimationPlaying = true;
		symbol_MeshRenderer.enabled = false;
		symbol_Anim.gameObject.SetActive(true);
	}

	public void PauseAnimation() {
		isAnimationPlaying = false;
		symbol_MeshRenderer.enabled = true;
		symbol_Anim.gameObject.SetActive(false);
	}

	public void DestroyAnimation() {
		isAnimationPlaying = false;
		// This works with or without an instance. Clearing the field lets the next SetAnimation
		// create a fresh one, and the renderer is shown again.
		if(symbol_Anim != null) {
			Destroy(symbol_Anim.gameObject);
		}
		symbol_Anim = null;
		if(symbol_MeshRenderer.enabled == false) {
			symbol_MeshRenderer.enabled = true;
		}
	}

	public IEnumerator CheckCompleteAnimation() {
		isAnimationPlaying = true;

		// Checks every 0.01 s and stops once the effect manager's playAnim is false. It also stops
		// when SetAnimComplete, PauseAnimation or DestroyAnimation clears isAnimationPlaying, so a
		// caller can yield on this to wait.
		while(isAnimationPlaying) {
			yield return new WaitForSeconds(0.01f);
			if(gamePlay_ReelManager.gamePlay_SlotManager.gamePlay_EffectManager_4.playAnim == false) {
				isAnimationPlaying = false;
			}
		}
		yield return null;
	}

	public void SetAnimComplete() {
		isAnimationPlaying = false;
	}

	public void SymbolStartMove()
	{
		StartCoroutine(this.SymbolStartMove_Coroutine ());
	}

	IEnumerator SymbolStartMove_Coroutine ()
	{

		int MoveUpCount = 0;

		// Lifts the symbol by 10 × 1.125 = 11.25 units before the fall starts.
		while(MoveUpCount < 10) {
			yield return new WaitForSeconds(0.01f);
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 1.125f, gameObject.transform.position.z);
			MoveUpCount ++;
		}

		StartCoroutine(this.SymbolMove_Coroutine (pos));
	}

	public void SymbolEndMove()
	{
		StartCoroutine(this.SymbolEndMoveDown_Coroutine ());
	}

	IEnumerator SymbolEndMoveDown_Coroutine ()
	{

		int MoveUpCount = 0;

		// Only symbols flagged isInReel add to the slot manager's bonus or scatter count. The
		// counting and SpinEnd both run before the bounce moves the symbol.
		if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 49 && isInReel == true) {
			gamePlay_ReelManager.gamePlay_SlotManager.bonus_reelsymbol_Count++;
		}
		else if(int.Parse(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name) == 51 && isInReel == true) {
			gamePlay_ReelManager.gamePlay_SlotManager.scatter_reelsymbol_Count++;
		}

		gamePlay_ReelManager.SpinEnd();
		// Dips 11.25 units, and the up coroutine then restores the same 11.25, so the symbol ends
		// where its fall stopped.
		while(MoveUpCount < 10) {
			yield return new WaitForSeconds(0.01f);
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 1.125f, gameObject.transform.position.z);
			MoveUpCount ++;
		}

		StartCoroutine(this.SymbolEndMoveUp_Coroutine ());
	}

	IEnumerator SymbolEndMoveUp_Coroutine ()
	{

		int MoveUpCount = 0;

		while(MoveUpCount < 10) {
			yield return new WaitForSeconds(0.01f);
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 1.125f, gameObject.transform.position.z);
			MoveUpCount ++;
		}

		// Only the reel object named "Reel_5" reports SpinAllEnd, and it does so after its own
		// bounce finishes.
		if(gamePlay_ReelManager.gameObject.name.Equals("Reel_5")) {
			gamePlay_ReelManager.SpinAllEnd();
		}
	}


	public void SymbolMove(int pos)
	{
		StartCoroutine(this.SymbolMove_Coroutine (pos));
	}

	IEnumerator SymbolMove_Coroutine (int pos)
	{

		// Drops 37.5 units per step and stops at the first step at or below -pos × SYMBOL_SIZE_X.
		// The final y can therefore overshoot that line by up to 37.5.
		while(gameObject.transform.position.y > -pos * GamePlayDatas.SYMBOL_SIZE_X) {
			yield return new WaitForSeconds(0.01f);
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 37.5f, gameObject.transform.position.z);
		}

		// With no server result yet, the symbol resets its scale and sorting order and is handed
		// back to the reel manager to be placed again. With a result, it stops and runs the end
		// bounce.
		if(isProtocolResponse == false) {

			GetComponent<tk2dSprite>().scale = new Vector3(1,1,1);
			GetComponent<tk2dSprite>().SortingOrder = 0;
			gamePlay_ReelManager.InsertSymbol(this.transform);
		}
		else {
			SymbolEndMove();
		}
	}

	public void SetSpriteSymbol(string imgID) {
		symbol_img.SetSprite(imgID);
	}



}
