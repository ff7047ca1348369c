// Stands in for Unity's scene "LobbyScene": the top bar, the bottom bar, the friend bar, the slot list and the two
// scene popups; and for the prefabs its bars and popups load through c_util.LoadPrefab (Resources "Prefabs/<name>").
using System;
using UnityEngine;

/// <summary>
/// Builds the lobby's objects through Scenes, which holds the roots inactive until Finish wires the
/// fields left unset and wakes them in the order made; RegisterPrefabs maps Resources paths to
/// factories that build each list row with its children already set in the row script's fields, and
/// tags the friend cell's texts with their own names.
/// </summary>
public static class LobbyScene
{
	public static void Build()
	{
		Scenes scene = new Scenes();

		GameObject top = scene.Make("TOP_bar", null, typeof(sc_TopUI));
		scene.Make("txt_user_info", top, typeof(tk2dTextMesh));
		scene.Make("info_gauge", top, typeof(tk2dSlicedSprite));
		scene.Make("num_chips_13chars", top, typeof(tk2dTextMesh));

		GameObject bottom = scene.Make("BOTTOM", null, typeof(sc_LobbyBottomUI));
		sc_LobbyBottomUI bottomUI = bottom.GetComponent<sc_LobbyBottomUI>();
		GameObject message = scene.Make("btn_message", bottom, typeof(tk2dUIItem));
		scene.Make("num_count", message, typeof(tk2dTextMesh));
		GameObject luckyBonus = scene.Make("btn_luckybonus", bottom, typeof(tk2dUIItem));
		scene.Make("num_spin_count", luckyBonus, typeof(tk2dTextMesh));
		scene.Make("btn_collect_chip", bottom, typeof(tk2dUIItem));
		GameObject collectTime = scene.Make("collect_time", bottom);
		scene.Make("num_h", collectTime, typeof(tk2dTextMesh));
		scene.Make("num_m", collectTime, typeof(tk2dTextMesh));
		scene.Make("num_s", collectTime, typeof(tk2dTextMesh));
		bottomUI.FaceBookLogin_Btn = scene.Make("btn_facebook_login", bottom, typeof(tk2dUIItem));
		bottomUI.Collect_ChipEffect = scene.MakeHidden("collect_chip_effect", bottom);

		GameObject friends = scene.Make("FRIEND_bar", null, typeof(sc_LobbyFriendUI));
		scene.Make("btn_friends", friends, typeof(tk2dUIItem));
		GameObject friendArea = scene.Make("FriendList_ScrollableArea_Horizontal", friends, typeof(tk2dUIScrollableArea));
		friendArea.GetComponent<tk2dUIScrollableArea>().contentContainer = scene.Make("FriendsContent", friendArea);

		scene.Make("SLOT_list", null, typeof(sc_LobbySlotUI));

		GameObject invite = scene.MakeHidden("Popup_Invite", null, typeof(Popup_Invite));
		GameObject inviteArea = scene.Make("Invite_ScrollableArea_Horizontal", invite, typeof(tk2dUIScrollableArea));
		inviteArea.GetComponent<tk2dUIScrollableArea>().contentContainer = scene.Make("invitecontent", inviteArea);
		friends.GetComponent<sc_LobbyFriendUI>().Popup_Invite = invite;

		GameObject messageCenter = scene.MakeHidden("Popup_MessageCenter", null, typeof(Popup_MessageCenter));
		GameObject messageArea = scene.Make("MessageCenter_ScrollableArea_Horizontal", messageCenter, typeof(tk2dUIScrollableArea));
		messageArea.GetComponent<tk2dUIScrollableArea>().contentContainer = scene.Make("messagecontent", messageArea);
		bottomUI.MessageCenter_Btn = messageCenter;

		scene.Finish();
	}

	public static void RegisterPrefabs()
	{
		LobbyPopups.RegisterPrefabs();
		EngineHost.Prefabs["Prefabs/friend_slot"] = FriendSlot;
		EngineHost.Prefabs["Prefabs/frame_invite"] = FrameInvite;
		EngineHost.Prefabs["Prefabs/frame_message"] = FrameMessage;
	}

	// One friend's cell: the texts and the sprite sc_LobbyFriendUI finds by tag, the collect button and effects.
	static GameObject FriendSlot()
	{
		GameObject slot = new GameObject("friend_slot");
		slot.AddComponent<tk2dUILayout>();
		slot.AddComponent<FriendList_Obj>();
		FriendList_Obj cell = slot.GetComponent<FriendList_Obj>();
		Tagged("frd_case", slot, typeof(tk2dSprite));
		Tagged("frd_rank", slot, typeof(tk2dTextMesh));
		Tagged("frd_name", slot, typeof(tk2dTextMesh));
		cell.Collect_Time = Child("Collect_Time", slot);
		Tagged("frd_collecttime", cell.Collect_Time, typeof(tk2dTextMesh));
		cell.Collect_Btn = Child("Collect_Btn", slot, typeof(tk2dUIItem));
		cell.Collect_Effect = Child("Collect_Effect", slot);
		cell.Collect_Chip_Effect = Child("Collect_Chip_Effect", slot);
		cell.Collect_Chip_Effect.SetActive(false);
		return slot;
	}

	// One invitable friend in Popup_Invite: check mark, photo, name.
	static GameObject FrameInvite()
	{
		GameObject row = new GameObject("frame_invite");
		row.AddComponent<tk2dUILayout>();
		InviteList_Obj invite = row.AddComponent<InviteList_Obj>();
		invite.img_Check = Child("img_Check", row);
		invite.friends_photo = Child("friends_photo", row, typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		invite.friends_name = Child("friends_name", row, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		return row;
	}

	// One gift message in Popup_MessageCenter: sender's photo and the line.
	static GameObject FrameMessage()
	{
		GameObject row = new GameObject("frame_message");
		row.AddComponent<tk2dUILayout>();
		MessageList_Obj message = row.AddComponent<MessageList_Obj>();
		message.friends_photo = Child("friends_photo", row, typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		message.friends_name = Child("friends_name", row, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		return row;
	}

	static GameObject Child(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	static GameObject Tagged(string tag, GameObject parent, Type component)
	{
		GameObject go = Child(tag, parent, component);
		go.tag = tag;
		return go;
	}
}
