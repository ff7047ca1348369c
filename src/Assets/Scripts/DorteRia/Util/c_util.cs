/*
 * Keeps the countdowns of the hourly bonus and the friends' bonuses, formats seconds as two-digit
 * hours, minutes and seconds, loads prefabs and remote pictures, and tags log lines. Each Set
 * method records a starting value and the current Time.time. Each Run method, called repeatedly,
 * subtracts whole elapsed seconds, writes the remaining time back into the model and raises
 * c_gv.bCollect or the friend's flag at zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DorteRia.Data.Model;
using c_gv = DorteRia.Global.GlobalVariable.c_gv;

namespace DorteRia.Util
{
	public static class c_util
	{
		// The hourly bonus and the friends' bonuses count down by the game's clock from the value the server gave. Set
		// again with the value the count wrote itself (the lobby's Start, back from a slot), the count goes on.
		static int collectFrom;
		static float collectStart;
		static c_user collectUser;
		static int collectLeft;

		static List<c_friend> friendList;
		static int[] friendFrom = new int[0];
		static int[] friendLeft = new int[0];
		static float[] friendStart = new float[0];

		public static void SetCollectTime()
		{
			// When the value equals what RunCollectTime last wrote, it is the countdown's own
			// output. For example, a count from 3600 set at t=100 writes 3540 at t=160; setting it
			// again with 3540 returns here, and the count continues as 3600-(t-100).
			if (c_gv.myInfo == collectUser && c_gv.myInfo.collect_left_time == collectLeft)
				return;
			collectUser = c_gv.myInfo;
			collectFrom = c_gv.myInfo.collect_left_time;
			collectStart = Time.time;
		}

		public static void RunCollectTime()
		{
			// Elapsed time is truncated, so with collectFrom 10, 10.9 s gives 10-10=0 and raises
			// bCollect; nothing here ever clears bCollect.
			int left = collectFrom - (int)(Time.time - collectStart);
			if (left <= 0)
			{
				left = 0;
				c_gv.bCollect = true;
			}
			c_gv.myInfo.collect_left_time = collectLeft = left;
		}

		public static void SetFriendCollectTime(List<c_friend> friends)
		{
			// A different list starts fresh timers with every slot 0, so each friend whose waiting
			// is not 0 is started below.
			if (friends != friendList)
			{
				friendList = friends;
				friendFrom = new int[friends.Count];
				friendLeft = new int[friends.Count];
				friendStart = new float[friends.Count];
			}
			for (int i = 0; i < friends.Count; i++)
			{
				// The same self-written-value check as SetCollectTime, applied per friend: a
				// waiting value equal to the last written one keeps its original start.
				if (friends[i].waiting == friendLeft[i])
					continue;
				friendFrom[i] = friendLeft[i] = friends[i].waiting;
				friendStart[i] = Time.time;
			}
		}

		public static void RunFriendCollectTime(List<c_friend> friends)
		{
			// Bounded by both lengths, so a list longer than the timers set up for it leaves the
			// extra friends untouched.
			for (int i = 0; i < friends.Count && i < friendFrom.Length; i++)
			{
				// A friend that started at 0 is skipped, keeping the waiting 0 and the collectable
				// flag that c_network gave it.
				if (friendFrom[i] == 0)
					continue;
				int left = friendFrom[i] - (int)(Time.time - friendStart[i]);
				if (left <= 0)
				{
					left = 0;
					c_gv.bCollect_friendList[i] = true;
				}
				friends[i].waiting = friendLeft[i] = left;
			}
		}

		/// <summary>
		/// For example, 3725 seconds gives "01", then getMin "02" and getSec "05".
		/// </summary>
		public static string getHour(int seconds) { return (seconds / 3600).ToString("00"); }
		public static string getMin(int seconds) { return (seconds % 3600 / 60).ToString("00"); }
		public static string getSec(int seconds) { return (seconds % 60).ToString("00"); }

		public static GameObject LoadPrefab(string name)
		{
			return (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + name, typeof(GameObject)));
		}

		// Shows the picture at url on a plane under target; a picture that does not load is left out.
		public static IEnumerator SetImgUrl(string url, GameObject target, int sortingOrder, float scale, Vector3 offset, string layerName)
		{
			if (string.IsNullOrEmpty(url))
				yield break;

			WWW www = new WWW(url);
			yield return www;

			if (www.error != null || target == null)
				yield break;

			// The 2x2 size is only a starting texture; LoadImage replaces it with the image's own
			// size, and a load that fails adds no plane.
			Texture2D picture = new Texture2D(2, 2);
			if (!picture.LoadImage(www.bytes))
				yield break;

			GameObject plane = GameObject.CreatePrimitive(PrimitiveType.Plane);
			plane.name = "picture";
			plane.layer = LayerMask.NameToLayer(layerName);
			plane.transform.parent = target.transform;
			plane.transform.localPosition = offset;
			plane.transform.localScale = new Vector3(scale, scale, scale);
			plane.renderer.material.mainTexture = picture;
			plane.renderer.sortingOrder = sortingOrder;
		}

		public static void L_LOG(string text) { Debug.Log("[L] " + text); }
		public static void N_LOG(string text) { Debug.Log("[N] " + text); }
		public static void F_LOG(string text) { Debug.Log("[F] " + text); }
		public static void M_LOG(string text) { Debug.Log("[M] " + text); }
	}
}
