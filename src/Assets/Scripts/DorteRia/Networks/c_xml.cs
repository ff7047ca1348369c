using System.Collections.Generic;

namespace DorteRia.Networks
{
	// The server's answers to c_network, as attribute maps: obj = the root ACECASINO's attributes,
	// each list = the attributes of that answer's rows of one kind (see c_network.Land).
	public static class c_xml
	{
		/// <summary>
		/// Every matching answer assigns a new object to each field. A reference kept from before
		/// still holds the old answer.
		/// </summary>
		public static Dictionary<string, string> obj = new Dictionary<string, string>();
		public static List<Dictionary<string, string>> gameInfoObj = new List<Dictionary<string, string>>();        // GAMEINFO, one per slot machine
		public static List<Dictionary<string, string>> slotinfoObj = new List<Dictionary<string, string>>();        // SLOTINFO, one per machine level
		public static List<Dictionary<string, string>> userlevelinfoObj = new List<Dictionary<string, string>>();   // USERLEVELINFO, one per player level
		public static List<Dictionary<string, string>> jackpotInfoObj = new List<Dictionary<string, string>>();     // JACKPOTINFO
		public static Dictionary<string, string> ingameInfoObj = new Dictionary<string, string>();                   // INGAMEINFO
		public static List<Dictionary<string, string>> inviteObj = new List<Dictionary<string, string>>();          // INVITE
		public static List<Dictionary<string, string>> MCObj = new List<Dictionary<string, string>>();              // MESSAGE
	}
}
