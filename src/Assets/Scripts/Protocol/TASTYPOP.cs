using System.Xml.Serialization;

// The game-info answer of the older TASTYPOP client (GamePlayDatas.GAMEINFOs); nothing reads it.
[XmlRoot("TASTYPOP")]
public class TASTYPOP
{
}
