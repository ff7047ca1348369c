/*
 * Shows the gift messages held in c_xml.MCObj as a scrollable list and sends accept requests for
 * them. setMessageList rebuilds every row from MCObj, placing one frame_message prefab per entry
 * in the scroll area and filling it through setMessageCenter. Click_Send and Click_AcceptAll post
 * to c_url.MESSAGE and record Accept_Type and remove_Idx. ResetMessageList_Accept_Only and
 * ResetMessageList_Accept_All then trim MCObj and the mail count and rebuild the list.
 */
using UnityEngine;
using System.Collections.Generic;
using DorteRia.Networks;
using DorteRia.Util;
using DorteRia.Global;
using DorteRia.Define;

public class Popup_MessageCenter : MonoBehaviour
{
		private const int		SLOT_WIDTH		= 775;
		/// <summary>
		/// Vertical spacing between rows, and the unit of the scroll content length.
		/// </summary>
		private const int		SLOT_HEIGH		= 95;	


		public const int		Accept_Only	= 1;
		public const int		Accept_All	= 2;
		/// <summary>
		/// Set to Accept_Only or Accept_All by the last accept click; it is 0 until one happens.
		/// </summary>
		public int				Accept_Type	= 0;

		private int				contentLen = 0;
		/// <summary>
		/// Index of the entry that ResetMessageList_Accept_Only removes, taken from the last
		/// Click_Send.
		/// </summary>
		private int				remove_Idx = 0;



		public List<GameObject>	MessageListObj;



		private GameObject		gMessageContent;
		private GameObject		gScrollableArea_Horizontal;
		public GameObject		NoMessage_Txt;

		private string[]		message_array;



		void Start()
		{
		
				gMessageContent	  = GameObject.Find("messagecontent");
 				gScrollableArea_Horizontal = GameObject.Find("MessageCenter_ScrollableArea_Horizontal");
				
				setMessageList ();
		}
		
		void Update()
		{
        }



		#region MessageCenter List
		private void setMessageList()
		{
				// Earlier rows are destroyed first so a rebuild does not stack new rows on top of
				// old ones.
				if(MessageListObj != null)
				{
						for(int i=0; i<MessageListObj.Count; i++)
						Destroy(MessageListObj[i]);
				}
				MessageListObj = null;
				MessageListObj = new List<GameObject>();

				
				tk2dUILayout LayOut	= c_util.LoadPrefab ("frame_message").GetComponent<tk2dUILayout>();
				float		fTotleHeight;	
				fTotleHeight		= 0;
				// The row height is measured from a temporary prefab instance, which is destroyed
				// right after.
				float		fUnitHeight	= LayOut.GetMaxBounds().y - LayOut.GetMinBounds().y;
				Destroy(LayOut.gameObject);

				if(c_xml.MCObj != null)
				{
						if(c_xml.MCObj.Count > 0)
						{
								NoMessage_Txt.SetActive(false);
								for(int i=0; i<c_xml.MCObj.Count; i++)
								{
										MessageListObj.Add(c_util.LoadPrefab ("frame_message"));
										MessageListObj[i].GetComponent<tk2dUILayout>().transform.parent = gScrollableArea_Horizontal.GetComponent<tk2dUIScrollableArea>().contentContainer.transform;
										MessageListObj[i].GetComponent<tk2dUILayout>().transform.localPosition = SetPosition(i);
										// Rows are named by their index in MCObj, the same value
										// setMessageCenter stores as GameobjectIdx.
										MessageListObj[i].name = i.ToString();
											
										setMessageCenter(MessageListObj[i], i);

										fTotleHeight += fUnitHeight;
								}
						}
						else
						{
								// The empty-list label only changes when MCObj exists; with MCObj
								// null it keeps whatever state it had.
								NoMessage_Txt.SetActive(true);		
						}
				}

				if(c_xml.MCObj != null)
				{
				// Example: 3 messages give 95*3+30 = 315, which the minimum below raises to 410; 6
				// messages give 600.
				contentLen = SLOT_HEIGH*c_xml.MCObj.Count +30;
				}
				else
				{
				contentLen = SLOT_HEIGH;
				}

				if(contentLen < 410)
				{
						contentLen = 410;
				}
				gScrollableArea_Horizontal.GetComponent<tk2dUIScrollableArea>().ContentLength = contentLen;
		}

		/// <summary>
		/// Stacks rows downward, each 95 units below the previous: index 2 gets (0, -190, 0.1).
		/// </summary>
		private Vector3 SetPosition(int idx)
		{
				float	fMaxBoundx;
				float	fMaxBoundy;
				float	fMaxBoundz;

				fMaxBoundx = 0.0f;
				fMaxBoundy = 0.0f;
				fMaxBoundz = 0.1f;

		 
				fMaxBoundy = -SLOT_HEIGH*idx;

				return new Vector3(fMaxBoundx, fMaxBoundy, fMaxBoundz);
		}

		private void setMessageCenter(GameObject go, int idx)
		{
				// Copies the entry's sender and gift fields onto the row so the row can identify
				// its message later.
				go.GetComponent<MessageList_Obj>().GameobjectIdx	= idx;

				go.GetComponent<MessageList_Obj>().sendUid			= c_xml.MCObj[idx]["sendUid"];
				go.GetComponent<MessageList_Obj>().sendKey			= c_xml.MCObj[idx]["sendKey"];
				go.GetComponent<MessageList_Obj>().sendType			= c_xml.MCObj[idx]["sendType"];
				go.GetComponent<MessageList_Obj>().sendQty			= c_xml.MCObj[idx]["sendQty"];

				go.GetComponent<MessageList_Obj>().friends_name.text= c_xml.MCObj[idx]["fb_name"] + " sent : 100 Free Chips for you.";
				// Builds the sender's Facebook profile picture address from sendUid and loads it
				// into the row through a coroutine.
				string sPictureUrl = "https://graph.facebook.com/" + c_xml.MCObj[idx]["sendUid"] + "/picture";
				StartCoroutine(c_util.SetImgUrl(sPictureUrl,  go.GetComponent<MessageList_Obj>().friends_photo.gameObject, 22, 1.3f, Vector3.zero, "Popup"));

				
		}

		
		public void Click_AcceptAll()
		{
				if(SoundList.isEffectSound)		AudioController.Play (SoundList.Sound_Lobby_Click);
		
				Accept_Type = Accept_All;

				// Nothing is sent when there are no messages, and only the first entry's keys go
				// out alongside accept_type all.
				if(c_xml.MCObj != null &&  c_xml.MCObj.Count > 0)
				{
						Dictionary<string, string> dicMailOpen = new Dictionary<string, string>();

						// Logged-in players are identified by access token and message keys;
						// guests send only unique_id and cid.
						if(GlobalVariable.c_gv.bLogin)
						{
								dicMailOpen.Add("access_token", 		c_facebook.s_userAccessToken);
								dicMailOpen.Add("accept_type", "all");
								dicMailOpen.Add("sendUid", 				c_xml.MCObj[0]["sendUid"]);
								dicMailOpen.Add("sendKey", 				c_xml.MCObj[0]["sendKey"]);
								dicMailOpen.Add("sendType", 			c_xml.MCObj[0]["sendType"]);
						}
						else
						{
								dicMailOpen.Add("unique_id", 			GlobalVariable.c_gv.sUnique_id);
								dicMailOpen.Add("cid", 					GlobalVariable.c_gv.sCid);
						}

						dicMailOpen.Add("zip", 					"0");
						dicMailOpen.Add("device", 				"android");
						dicMailOpen.Add("userversion", 			GamePlayDatas.version.ToString());
						c_network.setPost(c_url.MESSAGE, dicMailOpen, 18, false);
				}
		}
		/// <summary>
		/// idx must lie within MCObj, as it is used directly to read the entry's keys.
		/// </summary>
		public void Click_Send(int idx)
		{
				if(SoundList.isEffectSound)		AudioController.Play (SoundList.Sound_Lobby_Click);
		
				remove_Idx	= idx;

				Accept_Type = Accept_Only;
				

				Dictionary<string, string> dicMailOpen = new Dictionary<string, string>();
				
				if(GlobalVariable.c_gv.bLogin)
				{
						dicMailOpen.Add("access_token", 		c_facebook.s_userAccessToken);
						dicMailOpen.Add("accept_type", 			"accept_only");
						dicMailOpen.Add("sendUid", 				c_xml.MCObj[idx]["sendUid"]);
						dicMailOpen.Add("sendKey", 				c_xml.MCObj[idx]["sendKey"]);
						dicMailOpen.Add("sendType", 			c_xml.MCObj[idx]["sendType"]);
				}
				else
				{
						dicMailOpen.Add("unique_id", 			GlobalVariable.c_gv.sUnique_id);
						dicMailOpen.Add("cid", 					GlobalVariable.c_gv.sCid);
				}

				dicMailOpen.Add("zip", 					"0");
				dicMailOpen.Add("device", 				"android");
				dicMailOpen.Add("userversion", 			GamePlayDatas.version.ToString());
				c_network.setPost(c_url.MESSAGE, dicMailOpen, 18, false);
		}

		public void ResetMessageList_Accept_Only()
		{
				// Decrements the shown mail count and drops the entry at remove_Idx before
				// rebuilding the rows.
				GlobalVariable.c_gv.iNumOfMail -= 1;
				GameObject.Find("num_count").GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv.iNumOfMail.ToString();
				c_xml.MCObj.RemoveAt(remove_Idx);

				setMessageList();
		}
		public void ResetMessageList_Accept_All()
		{
				GlobalVariable.c_gv.iNumOfMail = 0;
				
				// The i++ and --i cancel out, so i stays 0 and the first entry is removed until
				// MCObj is empty.
				for(int i=0; i<c_xml.MCObj.Count; i++, --i)
				{
						c_xml.MCObj.RemoveAt(i);
				}
	  
				GameObject.Find("num_count").GetComponent<tk2dTextMesh>().text = GlobalVariable.c_gv.iNumOfMail.ToString();
				setMessageList();
		}
		#endregion MessageCenter List




		#region Button Click
		public void Popup_MessageCenter_Close()
		{
				if(SoundList.isEffectSound)		AudioController.Play (SoundList.Sound_Lobby_Close);

				this.gameObject.SetActive(false);
		}
		#endregion Button Click





}
