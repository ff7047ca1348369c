/*
 * Builds each server page address on every read by joining StaticSet.SERVER_URL with a page name,
 * so a change to SERVER_URL applies to the next request that reads a property. An "_NF" page is
 * the guest form of the page with the same name.
 */
namespace DorteRia.Define
{
	// The pages that c_network posts to, on the server that StaticSet.SERVER_URL names now; "_nf" = guest.
	public static class c_url
	{
		public static string GAME_INFO { get { return StaticSet.SERVER_URL + "m_game_info.php"; } }
		public static string GAME_INFO_NF { get { return StaticSet.SERVER_URL + "m_game_info_nf.php"; } }
		/// <summary>
		/// sc_MainScene posts here instead of GAME_INFO when the saved isPlayedGuest flag is 1.
		/// </summary>
		public static string GAME_START_GUEST_TO_LOGIN { get { return StaticSet.SERVER_URL + "m_game_start_guest_to_login.php"; } }
		public static string COLLECT_BONUS { get { return StaticSet.SERVER_URL + "m_collect_bonus.php"; } }
		public static string COLLECT_BONUS_NF { get { return StaticSet.SERVER_URL + "m_collect_bonus_nf.php"; } }
		public static string COLLECT_FRIEND_BONUS { get { return StaticSet.SERVER_URL + "m_collect_friend_bonus.php"; } }
		public static string MESSAGE { get { return StaticSet.SERVER_URL + "m_message.php"; } }
		public static string BUY_CHIP { get { return StaticSet.SERVER_URL + "m_buy_chip.php"; } }
		public static string BUY_CHIP_NF { get { return StaticSet.SERVER_URL + "m_buy_chip_nf.php"; } }
		public static string INGAME_INFO { get { return StaticSet.SERVER_URL + "m_ingame_info.php"; } }
		public static string INGAME_INFO_NF { get { return StaticSet.SERVER_URL + "m_ingame_info_nf.php"; } }
		public static string INVITE { get { return StaticSet.SERVER_URL + "m_invite.php"; } }
	}
}
