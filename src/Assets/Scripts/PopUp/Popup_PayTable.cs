/*
 * Slides a two-page pay table in and out over a slot machine. Start caches the
 * GamePlay_SlotManager for GamePlayDatas.machineID, and StartPayTableAnimation raises page one
 * while that machine is idle in normal mode. OpenTable1 and OpenTable2 switch pages, and
 * DownPayTableAnimation slides the shown page down, after which PayTableClose parks everything off
 * screen.
 */
using UnityEngine;

public class Popup_PayTable : MonoBehaviour {
	
	public Transform table1;
	public Transform table2;

	private GamePlay_SlotManager_1 gamePlay_SlotManager_1;
	private GamePlay_SlotManager_2 gamePlay_SlotManager_2;
	private GamePlay_SlotManager_3 gamePlay_SlotManager_3;
	private GamePlay_SlotManager_4 gamePlay_SlotManager_4;
	
	private bool isClosing;
	
	public int		currentPage = 1;

	void Start ()
	{
	
		// Only the manager matching machineID is cached; the others stay null, and the checks
		// below read the same one.
		if(GamePlayDatas.machineID == 1)
		{
				gamePlay_SlotManager_1 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_1>();
		}
		else if(GamePlayDatas.machineID == 2)
		{
				gamePlay_SlotManager_2 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_2>();
		}
		else if(GamePlayDatas.machineID == 3)
		{
				gamePlay_SlotManager_3 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_3>();
		}
		else if(GamePlayDatas.machineID == 4)
		{
				gamePlay_SlotManager_4 = GameObject.Find("Reel_Set").GetComponent<GamePlay_SlotManager_4>();
		}
		

	}
	

	void Update () 
	{
	}
	
	
	public void StartPayTableAnimation()
	{

		// Opening is refused while a spin is unavailable or the machine is not in STATE_NORMAL; a
		// machineID outside 1 to 4 skips both checks.
		if(GamePlayDatas.machineID == 1)
		{
				if(!gamePlay_SlotManager_1.isAvailableSpin)
				{
						return;
				}
		}
		else if(GamePlayDatas.machineID == 2)
		{
				if(!gamePlay_SlotManager_2.isAvailableSpin)
				{
						return;
				}
		}
		else if(GamePlayDatas.machineID == 3)
		{
				if(!gamePlay_SlotManager_3.isAvailableSpin)
				{
						return;
				}
		}
		else if(GamePlayDatas.machineID == 4)
		{
				if(!gamePlay_SlotManager_4.isAvailableSpin)
				{
						return;
				}
		}
		
		
		
		if(GamePlayDatas.machineID == 1)
		{
				if(gamePlay_SlotManager_1.SlotMode != GamePlayDatas.STATE_NORMAL)
				{
						return;
				}
		}
		else if(GamePlayDatas.machineID == 2)
		{
				if(gamePlay_SlotManager_2.SlotMode != GamePlayDatas.STATE_NORMAL)
				{
						return;
				}
		}
		else if(GamePlayDatas.machineID == 3)
		{
				if(gamePlay_SlotManager_3.SlotMode != GamePlayDatas.STATE_NORMAL)
				{
						return;
				}				
		}
		else if(GamePlayDatas.machineID == 4)
		{
				if(gamePlay_SlotManager_4.SlotMode != GamePlayDatas.STATE_NORMAL)
				{
						return;
				}
		}

		
	  
		if(SoundList.isEffectSound)		AudioController.Play(SoundList.Sound_Common_PayTable);
		
		if(!table1.gameObject.activeSelf)
		{
				table1.gameObject.SetActive(true);
		}
	
		if(table2.gameObject.activeSelf)
		{
				table2.gameObject.SetActive(false);
		}
			
		currentPage = 1;
		// Brings the popup root forward to z -10 before table1 tweens up to y 19.44 over one
		// second.
		this.gameObject.transform.position =  new Vector3(0,0,-10);
		Holoville.HOTween.HOTween.To(
				table1.transform
				, 1
				, new Holoville.HOTween.TweenParms()
				.Prop("position", new Vector3(0, 19.44f ,-20))
				.Ease(Holoville.HOTween.EaseType.EaseInOutQuad)
				);			                 
	}
	
	public void DownPayTableAnimation()
	{
		// isClosing blocks a second close while the slide-down tween runs; PayTableClose clears it
		// when the tween completes.
		if(!isClosing)
		{
				isClosing = true;
				// The page slid away is chosen by currentPage, which OpenTable1 and OpenTable2
				// keep in step with the visible table.
				if(currentPage == 1)
				{
						Holoville.HOTween.HOTween.To(
								table1.transform
								, 1
								, new Holoville.HOTween.TweenParms()
								.Prop("position", new Vector3(0, -800, -20))
								.Ease(Holoville.HOTween.EaseType.EaseInOutQuad)
								.OnComplete(PayTableClose));
				}
				else if(currentPage == 2)
				{
						Holoville.HOTween.HOTween.To(
								table2.transform
								, 1
								, new Holoville.HOTween.TweenParms()
								.Prop("position", new Vector3(0, -800, -20))
								.Ease(Holoville.HOTween.EaseType.EaseInOutQuad)
								.OnComplete(PayTableClose));
				}
		}

	}
	
	public void OpenTable1()
	{
		currentPage = 1;
		
		table1.gameObject.SetActive(true);
		table2.gameObject.SetActive(false);
	}
	public void OpenTable2()
	{
		currentPage = 2;
		
		table1.gameObject.SetActive(false);
		table2.gameObject.SetActive(true);
	}
	
	public void PayTableClose()
	{
		isClosing = false;
		currentPage = 1;
		// Parks the root at y -1500, puts table1 back below at -800 and table2 at 19.44, ready for
		// the next opening.
		this.gameObject.transform.position =  new Vector3(0,-1500,0);
		table1.localPosition =  new Vector3(0,-800,0);
		table2.localPosition =  new Vector3(0,19.44f,0);
	}
}
