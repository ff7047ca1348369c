// Stands in for Unity's scene "LobbyScene": the top bar, the bottom bar, the friend bar and the two scene popups.
using UnityEngine;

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
}
