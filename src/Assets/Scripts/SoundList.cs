// The sound settings and the AudioController audio ids.
public class SoundList
{
	/// <summary>
	/// Static, so the setting holds across every scene until changed.
	/// </summary>
	public static bool isMusicSound = true;
	/// <summary>
	/// Checked before each effect sound, for example in SpinStart and StopSlotSpin, so turning it
	/// off silences the clicks.
	/// </summary>
	public static bool isEffectSound = true;

	/// <summary>
	/// Each value is the AudioController audio id and equals the constant's name without the
	/// "Sound_" prefix. A new entry follows the same pattern: Sound_Area_Name = "Area_Name".
	/// </summary>
	public const string Sound_Common_Bet = "Common_Bet";
	public const string Sound_Common_BigwinChange = "Common_BigwinChange";
	public const string Sound_Common_Count = "Common_Count";
	public const string Sound_Common_LevelUp = "Common_LevelUp";
	public const string Sound_Common_MaxClick = "Common_MaxClick";
	public const string Sound_Common_PayTable = "Common_PayTable";
	/// <summary>
	/// Played by SpinStart on every spin, including free spins and stun respins.
	/// </summary>
	public const string Sound_Common_SpinClick = "Common_SpinClick";
	/// <summary>
	/// Played by StopSlotSpin only after the server has answered.
	/// </summary>
	public const string Sound_Common_StopClick = "Common_StopClick";

	/// <summary>
	/// Sounds used by the lobby scene.
	/// </summary>
	public const string Sound_Lobby_BGM = "Lobby_BGM";
	public const string Sound_Lobby_BonusClick = "Lobby_BonusClick";
	public const string Sound_Lobby_BonusSpin = "Lobby_BonusSpin";
	public const string Sound_Lobby_BonusSpinClick = "Lobby_BonusSpinClick";
	public const string Sound_Lobby_BonusWin = "Lobby_BonusWin";
	public const string Sound_Lobby_Click = "Lobby_Click";
	public const string Sound_Lobby_Close = "Lobby_Close";
	public const string Sound_Lobby_Collect = "Lobby_Collect";
	public const string Sound_Lobby_Popup = "Lobby_Popup";
	public const string Sound_Lobby_Shop = "Lobby_Shop";

	/// <summary>
	/// Each slot machine has its own group, numbered 1 to 4, and the groups do not all have the
	/// same names.
	/// </summary>
	public const string Sound_Slot1_BGM = "Slot1_BGM";
	public const string Sound_Slot1_BigWin = "Slot1_BigWin";
	public const string Sound_Slot1_BigWinEnd = "Slot1_BigWinEnd";
	public const string Sound_Slot1_BonusPopup = "Slot1_BonusPopup";
	public const string Sound_Slot1_JackPotPinSound = "Slot1_JackPotPinSound";
	public const string Sound_Slot1_Jackpot = "Slot1_Jackpot";
	public const string Sound_Slot1_JackpotSpin = "Slot1_JackpotSpin";
	public const string Sound_Slot1_Spin = "Slot1_Spin";
	public const string Sound_Slot1_SpinPoint = "Slot1_SpinPoint";
	public const string Sound_Slot1_Stop = "Slot1_Stop";
	public const string Sound_Slot1_Win = "Slot1_Win";

	/// <summary>
	/// Slot2 has JackpotEnd in place of JackpotSpin.
	/// </summary>
	public const string Sound_Slot2_BGM = "Slot2_BGM";
	public const string Sound_Slot2_BigWin = "Slot2_BigWin";
	public const string Sound_Slot2_BigWinEnd = "Slot2_BigWinEnd";
	public const string Sound_Slot2_BonusPopup = "Slot2_BonusPopup";
	public const string Sound_Slot2_Jackpot = "Slot2_Jackpot";
	public const string Sound_Slot2_JackpotEnd = "Slot2_JackpotEnd";
	public const string Sound_Slot2_Spin = "Slot2_Spin";
	public const string Sound_Slot2_SpinPoint = "Slot2_SpinPoint";
	public const string Sound_Slot2_Stop = "Slot2_Stop";
	public const string Sound_Slot2_Win = "Slot2_Win";

	/// <summary>
	/// Slot3 has JackpotSpin and no JackpotEnd, like Slot1.
	/// </summary>
	public const string Sound_Slot3_BGM = "Slot3_BGM";
	public const string Sound_Slot3_BigWin = "Slot3_BigWin";
	public const string Sound_Slot3_BigWinEnd = "Slot3_BigWinEnd";
	public const string Sound_Slot3_BonusPopup = "Slot3_BonusPopup";
	public const string Sound_Slot3_Jackpot = "Slot3_Jackpot";
	public const string Sound_Slot3_JackpotSpin = "Slot3_JackpotSpin";
	public const string Sound_Slot3_Spin = "Slot3_Spin";
	public const string Sound_Slot3_SpinPoint = "Slot3_SpinPoint";
	public const string Sound_Slot3_Stop = "Slot3_Stop";
	public const string Sound_Slot3_Win = "Slot3_Win";

	/// <summary>
	/// Slot4 is the only group with its own BonusBGM.
	/// </summary>
	public const string Sound_Slot4_BGM = "Slot4_BGM";
	public const string Sound_Slot4_BigWin = "Slot4_BigWin";
	public const string Sound_Slot4_BigWinEnd = "Slot4_BigWinEnd";
	public const string Sound_Slot4_BonusBGM = "Slot4_BonusBGM";
	public const string Sound_Slot4_BonusPopup = "Slot4_BonusPopup";
	public const string Sound_Slot4_Jackpot = "Slot4_Jackpot";
	public const string Sound_Slot4_JackpotEnd = "Slot4_JackpotEnd";
	public const string Sound_Slot4_Spin = "Slot4_Spin";
	public const string Sound_Slot4_SpinPoint = "Slot4_SpinPoint";
	public const string Sound_Slot4_Stop = "Slot4_Stop";
	public const string Sound_Slot4_Win = "Slot4_Win";
}
