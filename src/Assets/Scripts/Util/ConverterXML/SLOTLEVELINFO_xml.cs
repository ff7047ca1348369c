/*
 * Root element wrapping one SLOTLEVELINFO. Response deserializes Test.xml into it.
 */
using System.Xml.Serialization;

[XmlRoot("ACECASINO")]
public class SLOTLEVELINFO_xml
{
	[XmlElement("SLOTLEVELINFO")]
	public SLOTLEVELINFO SLOTLEVELINFO
	{
		get;
		set;
	}
}
