/*
 * Holds one slot level row. Each string property maps to the XML attribute of the same name, so
 * callers parse numbers themselves.
 */
using System.Xml.Serialization;

public class SLOTLEVEL
{
	[XmlAttribute]
	public string lid
	{
		get;
		set;
	}
	
	[XmlAttribute]
	public string min_exp
	{
		get;
		set;
	}
	
	[XmlAttribute]
	public string max_exp
	{
		get;
		set;
	}
	
	[XmlAttribute]
	public string reward_chip
	{
		get;
		set;
	}
	
	[XmlAttribute]
	public string reward_spin
	{
		get;
		set;
	}
	
	[XmlAttribute]
	public string bet
	{
		get;
		set;
	}
	
	[XmlAttribute]
	public string publish_imgsrc
	{
		get;
		set;
	}
}
