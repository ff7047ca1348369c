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
		// The hourly bonus counts down from the collect_left_time last set, by the game's clock.
		static int collectFrom;
		static float collectStart;

		static int[] friendFrom = new int[0];
		static float friendStart;

		public static void SetCollectTime()
		{
			collectFrom = c_gv.myInfo.collect_left_time;
			collectStart = Time.time;
		}

		public static void RunCollectTime()
		{
			int left = collectFrom - (int)(Time.time - collectStart);
			if (left <= 0)
			{
				left = 0;
				c_gv.bCollect = true;
			}
			c_gv.myInfo.collect_left_time = left;
		}

		public static void SetFriendCollectTime(List<c_friend> friends)
		{
			friendFrom = new int[friends.Count];
			for (int i = 0; i < friends.Count; i++)
				friendFrom[i] = friends[i].waiting;
			friendStart = Time.time;
		}

		public static void RunFriendCollectTime(List<c_friend> friends)
		{
			int passed = (int)(Time.time - friendStart);
			for (int i = 0; i < friends.Count && i < friendFrom.Length; i++)
			{
				if (friendFrom[i] == 0)
					continue;
				int left = friendFrom[i] - passed;
				if (left <= 0)
				{
					left = 0;
					c_gv.bCollect_friendList[i] = true;
				}
				friends[i].waiting = left;
			}
		}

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

			Texture2D picture = new Texture2D(2, 2);
			picture.LoadImage(www.bytes);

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
