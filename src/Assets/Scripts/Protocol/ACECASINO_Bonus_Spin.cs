/*
 * Gives XmlSerializer the shape of the bonus spin answer; every attribute stays a string, so any
 * number must be parsed from it, and an element the XML lacks leaves its property null.
 */
using System.Xml.Serialization;

// The lucky-bonus spin answer: <ACECASINO><REELINFO symbol_0=".." symbol_1=".." symbol_2=".."/><WININFO win_amount=".."/></ACECASINO>
[XmlRoot("ACECASINO")]
public class ACECASINO_Bonus_Spin
{
	public class REELINFO_Bonus
	{
		[XmlAttribute]
		public string symbol_0 { get; set; }

		[XmlAttribute]
		public string symbol_1 { get; set; }

		[XmlAttribute]
		public string symbol_2 { get; set; }
	}

	public class WININFO_Bonus
	{
		[XmlAttribute]
		public string win_amount { get; set; }
	}

	[XmlElement("REELINFO")]
	public REELINFO_Bonus REELINFO { get; set; }

	[XmlElement("WININFO")]
	public WININFO_Bonus WININFO { get; set; }
}
