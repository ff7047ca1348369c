/*
 * A shop popup that buys chip packs through InAppManager and reports each purchase to the game
 * server. A Buy button plays a click, shows the loading overlay, records its 1-based item in
 * iap_item and starts the matching productIdentifiers purchase, passing the iOS or Android
 * completion method. Platforms other than these start no purchase. The completion method reads
 * iap_item, so the request describes the last button pressed. Close plays a sound and destroys the
 * popup.
 */
using UnityEngine;
using DorteRia.Util;
using DorteRia.Define;
using DorteRia.Networks;
using DorteRia.Global;
using System.Collections.Generic;

public class Popup_Shop : MonoBehaviour {

	private InAppManager inAppManager;
	/// <summary>
	/// Example: Click_Buy_3 sets 3, so lid is sent as "3" and the iOS request names
	/// productIdentifiers_ios[2].
	/// </summary>
	private int iap_item;

	private string ios_purchaseData_Receipt = string.Empty;
	private string ios_purchaseData_id = string.Empty;
	
	/// <summary>
	/// This array is read only in PurchasedComplete_iOS, by iap_item-1; purchases themselves use
	/// productIdentifiers on every platform.
	/// </summary>
	private string[] productIdentifiers_ios = { 
								"acecasino_coin_01",
								"acecasino_coin_02",
								"acecasino_coin_03", 
								"acecasino_coin_04",
								"acecasino_coin_05"
								};
	
	private string[] productIdentifiers = { 
								"chip_1",
								"chip_2",
								"chip_3", 
								"chip_4",
								"chip_5"
								};

	// Use this for initialization
	void Start () {
		inAppManager = GameObject.Find("InAppManager").GetComponent<InAppManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Click_Close(){
		if(SoundList.isEffectSound){
			AudioController.Play(SoundList.Sound_Lobby_Close);
		}
		Destroy(gameObject);
	}

	public void Click_Buy_1(){ 
		if(SoundList.isEffectSound){
			AudioController.Play(SoundList.Sound_Lobby_Click);
		}		
		GameObject.Find("SceneManager").GetComponent<ACSceneManager>().UI_Loading.SetActive(true);
		
		iap_item = 1;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			inAppManager.Purchase_Product(productIdentifiers[0], PurchasedComplete_iOS);
		}
		else if(Application.platform == RuntimePlatform.Android){
			inAppManager.Purchase_Product(productIdentifiers[0], PurchasedComplete_Android);
		}

	}

	public void Click_Buy_2(){
		if(SoundList.isEffectSound){
			AudioController.Play(SoundList.Sound_Lobby_Click);
		}		
		GameObject.Find("SceneManager").GetComponent<ACSceneManager>().UI_Loading.SetActive(true);
		
		iap_item = 2;
		
		
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			inAppManager.Purchase_Product(productIdentifiers[1], PurchasedComplete_iOS);
		}
		else if(Application.platform == RuntimePlatform.Android){
			inAppManager.Purchase_Product(productIdentifiers[1], PurchasedComplete_Android);
		}

	}

	public void Click_Buy_3(){
		if(SoundList.isEffectSound){
			AudioController.Play(SoundList.Sound_Lobby_Click);
		}		
		GameObject.Find("SceneManager").GetComponent<ACSceneManager>().UI_Loading.SetActive(true);
		
		iap_item = 3;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			inAppManager.Purchase_Product(productIdentifiers[2], PurchasedComplete_iOS);
		}
		else if(Application.platform == RuntimePlatform.Android){
			inAppManager.Purchase_Product(productIdentifiers[2], PurchasedComplete_Android);
		}
	}

	public void Click_Buy_4(){
		if(SoundList.isEffectSound){
			AudioController.Play(SoundList.Sound_Lobby_Click);
		}		
		GameObject.Find("SceneManager").GetComponent<ACSceneManager>().UI_Loading.SetActive(true);
		
		iap_item = 4;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			inAppManager.Purchase_Product(productIdentifiers[3], PurchasedComplete_iOS);
		}
		else if(Application.platform == RuntimePlatform.Android){
			inAppManager.Purchase_Product(productIdentifiers[3], PurchasedComplete_Android);
		}
	}
	
	public void Click_Buy_5(){
		if(SoundList.isEffectSound){
			AudioController.Play(SoundList.Sound_Lobby_Click);
		}		
		GameObject.Find("SceneManager").GetComponent<ACSceneManager>().UI_Loading.SetActive(true);
		
		iap_item = 5;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			inAppManager.Purchase_Product(productIdentifiers[4], PurchasedComplete_iOS);
		}
		else if(Application.platform == RuntimePlatform.Android){
			inAppManager.Purchase_Product(productIdentifiers[4], PurchasedComplete_Android);
		}
	}
	
	/// <summary>
	/// Completion callback for iOS purchases. With Facebook login, the request carries the access
	/// token and goes to BUY_CHIP with id 11. Otherwise, the device unique_id and cid go to
	/// BUY_CHIP_NF with id 12.
	/// </summary>
	public void PurchasedComplete_iOS(string Receipt, string id){ 
		
		c_util.N_LOG("Sucessful Purchase ");
		c_util.N_LOG("c_gv.bLogin=" + GlobalVariable.c_gv.bLogin);		
		
		ios_purchaseData_Receipt = Receipt;
		// The id argument is not used; the store id comes from iap_item instead.
		ios_purchaseData_id = productIdentifiers_ios[iap_item-1];
		
		Dictionary<string, string> param = new Dictionary<string, string>();
		param.Add("device","ios");
		param.Add("receipt", ios_purchaseData_Receipt);
		param.Add("iap_item",ios_purchaseData_id);
		param.Add("lid",iap_item.ToString());
		
		// bLogin decides both the credentials added here and the endpoint chosen below, so the two
		// checks must stay in agreement.
		if(GlobalVariable.c_gv.bLogin){
			param.Add("access_token", c_facebook.s_userAccessToken);
		}else{
			param.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
			param.Add("cid", GlobalVariable.c_gv.sCid);
		}
				
		StaticSet.test = false;
		
		if(GlobalVariable.c_gv.bLogin){
			c_network.setPost(c_url.BUY_CHIP, param, 11, false);
		}else{
			c_network.setPost(c_url.BUY_CHIP_NF, param, 12, false);
		}
	}
	
	/// <summary>
	/// Android completion callback. The purchase JSON and its signature are held in the ios_ fields
	/// and sent as signed_data and signature. Credentials and endpoint are chosen by login in the
	/// same way as on the iOS path.
	/// </summary>
	public void PurchasedComplete_Android(string json, string signature){
		
		c_util.N_LOG("Sucessful Purchase ");
		
		ios_purchaseData_Receipt = json;
		ios_purchaseData_id = signature;

		Dictionary<string, string> param = new Dictionary<string, string>();
				
		if(GlobalVariable.c_gv.bLogin){
			param.Add("access_token", c_facebook.s_userAccessToken);
		}else{
			param.Add("unique_id", GlobalVariable.c_gv.sUnique_id);
			param.Add("cid", GlobalVariable.c_gv.sCid);			
		}
		
		param.Add("device","android");
		param.Add("signed_data", ios_purchaseData_Receipt);
		param.Add("signature", ios_purchaseData_id);

		// As on iOS, lid comes from iap_item.
		param.Add("lid",iap_item.ToString());
		
		StaticSet.test = false;
		if(GlobalVariable.c_gv.bLogin){
			c_network.setPost(c_url.BUY_CHIP, param, 11, false);
		}else{
			c_network.setPost(c_url.BUY_CHIP_NF, param, 12, false);
		}
	}

}
