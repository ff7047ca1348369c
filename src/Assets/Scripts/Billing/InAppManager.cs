/*
 * Wraps Unibiller for consumable in-app purchases: Start attaches the event handlers and
 * initialises the biller, onBillerReady caches the consumable catalogue, and Purchase_Product
 * starts a purchase for a known item id. When a purchase completes, the receipt's json and
 * signature strings go to the callback handed to Purchase_Product. Every outcome, whether
 * completed, cancelled, deferred or failed, hides the scene manager's loading overlay.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.MiniJSON;
using DorteRia;

public class InAppManager : MonoBehaviour {

	public delegate	void	 CallBack_Inapp(string a , string b);
	public CallBack_Inapp mCallBack_Inapp;
   	private PurchasableItem[] items;

	void Start () {
		
			// listen for events
		Unibiller.onBillerReady 			+= onBillerReady;
		Unibiller.onTransactionsRestored	+= onTransactionsRestored;
		
		Unibiller.onPurchaseCancelled		+= onCancelled;
		Unibiller.onPurchaseFailed			+= onFailed;
		Unibiller.onPurchaseCompleteEvent	+= onPurchased;
		Unibiller.onPurchaseDeferred        += onDeferred;
		
		// Handlers are attached before initialising so that the events raised by initialisation
		// reach them.
		Unibiller.Initialise();

	}

	void Update () {
	}

	void onBillerReady( UnibillState state )
	{
		if(state == UnibillState.SUCCESS)
		{
			SetBillingData();
		}
   	}
	
	void onTransactionsRestored( bool success)
	{
	}	
	
	void onPurchased(PurchaseEvent e)
	{
    	GameObject.Find("SceneManager").GetComponent<ACSceneManager>().UI_Loading.SetActive(false);

		// The receipt is a JSON object, and its "json" and "signature" entries must be strings or
		// the casts below throw.
		Dictionary<string, object>  receipt = (Dictionary<string, object>)Json.Deserialize(e.Receipt);
   
		
        if(mCallBack_Inapp != null)	{
				mCallBack_Inapp((string)receipt["json"], (string)receipt["signature"]);
		}

	}  

	void onCancelled(PurchasableItem item)
	{

		
		GameObject.Find("SceneManager").GetComponent<ACSceneManager>().UI_Loading.SetActive(false);
	}
	
	void onDeferred(PurchasableItem item)
	{

		
		GameObject.Find("SceneManager").GetComponent<ACSceneManager>().UI_Loading.SetActive(false);
	}	
	
	void onFailed(PurchasableItem item)
	{

		
		GameObject.Find("SceneManager").GetComponent<ACSceneManager>().UI_Loading.SetActive(false);
	}


	private	void	SetBillingData()	
	{
		items = Unibiller.AllConsumablePurchasableItems;
	}

	public	void Purchase_Product(string itemid, CallBack_Inapp _mCallBack_Inapp)
	{

		
    		// The callback is stored even when no item matches, so a later completion still
    		// reports to it.
    		mCallBack_Inapp = _mCallBack_Inapp;


				for(int i = 0 ; i < items.Length ; i++)
				{

				 // Relies on items having been filled by SetBillingData after the biller reported
				 // SUCCESS; an id not in the consumable list starts no purchase.
				 if(items[i].Id.Equals(itemid))
				 {
					 Unibiller.initiatePurchase(itemid);
					 break;
				 }
			}


	}

	
}
