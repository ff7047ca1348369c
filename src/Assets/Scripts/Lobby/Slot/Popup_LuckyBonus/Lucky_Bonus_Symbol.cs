/*
 * Animates one symbol of the lucky bonus reels with coroutines that step its world position every
 * 0.01 seconds. SymbolStartMove raises it 11.25 units in ten steps, then drops it 37.5 units per
 * step until it is at or below -pos * 150. At that point it hands itself to
 * Lucky_Bonus.InsertSymbol for recycling or, once isProtocolResponse is set, bounces down and up
 * 11.25 units. After the bounce it calls Init if it is marked isLastSymbol.
 */
using UnityEngine;
using System.Collections;

public class Lucky_Bonus_Symbol : MonoBehaviour {
	
	public int stopCount;
	public float x_Pos;
	
	public Lucky_Bonus lucky_Bonus;
	public tk2dSprite symbol_img;
	
	public bool isProtocolResponse = false;
	public bool isLastSymbol = false;
	
	private int rand;
	
	/// <summary>
	/// The depth of the first drop, so a newly started symbol falls to y -300 or below before it is
	/// first recycled.
	/// </summary>
	private int pos = 2;
	
	
	void Awake()
	{
		
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void SymbolStartMove()
	{
		StartCoroutine( SymbolStartMove_Coroutine() );
	}
	
	private System.Collections.IEnumerator SymbolStartMove_Coroutine()
	{
		int MoveUpCount = 0;
		while( MoveUpCount < 10 )
		{
			yield return new WaitForSeconds ( 0.01f );
			this.transform.position = new Vector3( transform.position.x, transform.position.y + 1.125f, this.transform.position.z );
			MoveUpCount++;
		}
		
		StartCoroutine(SymbolMove_Coroutine( pos ) );
	}
	
	public void SymbolEndMove()
	{
		StartCoroutine(SymbolEndMoveDown_Coroutine() );
	}
	private System.Collections.IEnumerator SymbolEndMoveDown_Coroutine()
	{
		
		int MoveUpCount = 0;
		while( MoveUpCount < 10 )
		{
			yield return new WaitForSeconds ( 0.01f );
			this.transform.position = new Vector3( transform.position.x, transform.position.y - 1.125f, this.transform.position.z );
			MoveUpCount++;
		}
		
		StartCoroutine(SymbolEndMoveUp_Coroutine() );
		
		
	}
	private System.Collections.IEnumerator SymbolEndMoveUp_Coroutine()
	{
		
		int MoveUpCount = 0;
		while( MoveUpCount < 10 )
		{
			yield return new WaitForSeconds ( 0.01f );
			this.transform.position = new Vector3( transform.position.x, transform.position.y + 1.125f, this.transform.position.z );
			MoveUpCount++;
		}
		
		// The flag is cleared before Init so it does not carry into the next spin.
		if( isLastSymbol )
		{
			isLastSymbol = false;
			lucky_Bonus.Init();
		}
		
		
	}
	
	public void SymbolMove( int pos )
	{
		StartCoroutine(SymbolMove_Coroutine( pos ) );
	}
	
	private System.Collections.IEnumerator SymbolMove_Coroutine( int pos )
	{
		
		// For example, a symbol at y 150 with pos 1 takes eight steps of 37.5 to reach -150, where
		// the loop ends.
		while( this.transform.position.y > (-pos * 150) )
		{
			yield return new WaitForSeconds ( 0.01f );
			this.transform.position = new Vector3( transform.position.x, transform.position.y - 37.5f, this.transform.position.z );
		}
		
		if( !isProtocolResponse )
		{
			
			// Restores unit scale and sorting order 15 before Lucky_Bonus sends the symbol on its
			// next pass.
			this.GetComponent<tk2dSprite>().scale = new Vector3(1f, 1f, 1f);
			this.GetComponent<tk2dSprite>().SortingOrder = 15;
			lucky_Bonus.InsertSymbol( this.transform );
			
			
		}
		else
		{
			SymbolEndMove();
		}	
	}

		

	public void SetSpriteSymbol( string imgID)
	{
		symbol_img.SetSprite( imgID );
	}
}
