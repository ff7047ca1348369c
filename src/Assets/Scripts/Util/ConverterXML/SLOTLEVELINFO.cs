/*
 * Collects the repeated SLOTLEVEL child elements into one array.
 */
using System.Xml.Serialization;

public class SLOTLEVELINFO
{
	[XmlElement("SLOTLEVEL")]
	public SLOTLEVEL[] SLOTLEVEL
	{
		get;
		set;
	}
}
