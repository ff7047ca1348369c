/// <summary>
/// Settings shared by the whole process, held in static fields.
/// </summary>
public class StaticSet
{
	public static string SERVER_URL = "http://127.0.0.1:8080/"; // the game server; the host sets it at start
	public static string SERVER_API_URL = "http://127.0.0.1:8080/";
	public static string Access_Token = string.Empty;
	public static bool PacketCompressd = true; // WebClient unzips gzip answers (plain text passes through)
	public static string CurrentSceneName = string.Empty;
	public static bool test;

	/// <summary>
	/// One display name per machine, numbered 1 to 6.
	/// </summary>
	public static string SLOT1_NAME = "Slot 1";
	public static string SLOT2_NAME = "Slot 2";
	public static string SLOT3_NAME = "Slot 3";
	public static string SLOT4_NAME = "Slot 4";
	public static string SLOT5_NAME = "Slot 5";
	public static string SLOT6_NAME = "Slot 6";
}
