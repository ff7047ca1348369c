/*
 * Static fields shared by all slot scenes. They hold the symbol cell size, the slot mode codes and
 * spin request names, session and player identifiers, the parsed reel and win results, and the
 * bonus and scatter symbol ids of the active machine. Nothing here belongs to an instance, so
 * every reader sees the last value written by any scene.
 */
using UnityEngine;

public class GamePlayDatas {

		/// <summary>
		/// Size of a symbol cell in local units. Reel managers multiply a row index by
		/// SYMBOL_SIZE_Y to place a symbol.
		/// </summary>
		public readonly static int SYMBOL_SIZE_X = 150;
		public readonly static int SYMBOL_SIZE_Y = 150;

		/// <summary>
		/// Codes compared against a slot manager's SlotMode. Effect managers treat BONUS and
		/// SCATTER the same way as auto spin.
		/// </summary>
		public readonly static int STATE_NORMAL = 1;
		public readonly static int STATE_BONUS = 2;
		public readonly static int STATE_SCATTER = 3;

		public readonly static string SPIN_NORMAL = "SPIN";
		public readonly static string SPIN_BONUS = "BONUSFREESPIN";
		public readonly static string SPIN_SCATTER = "FREESPIN";

		public static int GameStageNum = -1;

		public static string Session_Key = string.Empty;

		public static string MyFBID = string.Empty;

		public static int LastPlayChapter = -1;

		public static int CurrentChapter = -1;

		public static int machineID;
		public static int ScatterSymbol;
		public static int BonusSymbol;

		public static int SlotLevel;
		public static int UserLevel;
		public static int LuckyBonus;

		/// <summary>
		/// Parsed spin results. Effect managers walk xml_WinInfo.WINs to decide which cells get a
		/// win effect.
		/// </summary>
		public static ACECASINO_Reel_Spin xml_ReelSpin;
		public static ACECASINO_Reel_Spin xml_ReelSpin_sub;
		public static WININFO xml_WinInfo;

		public static int betPrice;
		public static int version = 103;
		public static TASTYPOP GAMEINFOs;

		public static bool isDropMode;

		public static string[] BlockTypeDrop;
		public static string[] BlockTypeDropPer;
		
	/// <summary>
	/// Maps machine 1 to 6 onto its bonus symbol id, for example slot 3 sets 29. Any other value
	/// leaves BonusSymbol unchanged, so the previous machine's id stays in effect.
	/// </summary>
	public static void SetSlotBonus(int slot)
	{
		if(slot == 1)
		{
			BonusSymbol = 1;
		}
		else if (slot == 2)
		{
			BonusSymbol = 15;
		}
		else if (slot == 3)
		{
			BonusSymbol = 29;
		}
		else if (slot == 4)
		{
			BonusSymbol = 49;
		}
		else if (slot == 5)
		{
			BonusSymbol = 61;
		}
		else if (slot == 6)
		{
			BonusSymbol = 78;
		}
	}
	/// <summary>
	/// Same mapping for the scatter id, for example slot 4 sets ScatterSymbol to 51. Unmatched
	/// values leave it as it was.
	/// </summary>
	public static void SetSlotScatter(int slot)
	{
		if(slot == 1)
		{
			ScatterSymbol = 3;
		}
		else if (slot == 2)
		{
			ScatterSymbol = 17;
		}
		else if (slot == 3)
		{
			ScatterSymbol = 31;
		}
		else if (slot == 4)
		{
			ScatterSymbol = 51;
		}
		else if (slot == 5)
		{
			ScatterSymbol = 63;
		}
		else if (slot == 6)
		{
			ScatterSymbol = 79;
		}
	}
		
}//Class
