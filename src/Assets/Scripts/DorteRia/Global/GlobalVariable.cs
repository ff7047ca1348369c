using System.Collections.Generic;
using DorteRia.Data.Model;

namespace DorteRia.Global
{
	public class GlobalVariable
	{
		// The session state shared by every scene.
		public static class c_gv
		{
			public static bool bLogin;             // true: Facebook player, false: guest
			public static c_user myInfo;
			public static int iGameState;          // 1 MainScene, 2 LobbyScene, else a slot
			public static int iSlotNum;            // 1-based slot machine
			public static bool bCollect;           // the hourly bonus can be collected
			public static bool bParsingEnd;        // a game-info answer has been parsed
			public static bool bConnectInit;
			public static bool bLoading;           // a Facebook login is under way
			public static bool bNetConn = true;    // no request of c_network is under way (Lucky_Bonus waits for it)
			public static int iNumOfMail;
			public static int iNumOfRankinList;    // friends in the ranking, the player included
			/// <summary>
			/// Each FRIEND answer replaces this list rather than clearing it.
			/// c_util.SetFriendCollectTime treats a new list as a reason to restart all counts.
			/// </summary>
			public static List<c_friend> friendsModel = new List<c_friend>();
			/// <summary>
			/// Entry i goes with friendsModel[i]. Both lists are rebuilt together.
			/// </summary>
			public static List<bool> bCollect_friendList = new List<bool>();
			public static string sUnique_id = string.Empty;
			public static string sCid = string.Empty;
		}
	}
}
