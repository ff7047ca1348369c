/*
 * Checks two pieces of data handling on their own, with no engine, scene or server involved. One
 * test runs the XTea cipher both ways: a mixed Korean and ASCII string through its Base64 methods,
 * and raw bytes through its binary methods. The other feeds XmlSerializer a two-row slot-level
 * table and reads the second row back field by field.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Xunit;

// P3 and P4: the first commit's XTea cipher and the slot-level table's XML classes.
public class DataTests
{
	[Fact]
	public void XTea_EncryptsAndDecryptsStringsAndBytes()
	{
		// The same instance encrypts and decrypts, so both directions share the one key string
		// given here.
		XTea tea = new XTea("ACECASINO-key");
		string base64 = tea.EncryptStringWithBase64("슬롯 level 7");
		Assert.NotEqual("슬롯 level 7", base64);
		Assert.Equal("슬롯 level 7", tea.DecryptStringWithBase64(base64));

		byte[] clear = Encoding.ASCII.GetBytes("0123456789abcdef");
		byte[] sealedBytes = tea.EncryptBinary(clear);
		Assert.NotEqual(clear, sealedBytes);
		Assert.Equal(clear, tea.DecryptBinary(sealedBytes));
		// The wrong key must not give back the clear bytes, which shows that the key takes part in
		// the result.
		Assert.NotEqual(clear, new XTea("another-key").DecryptBinary(sealedBytes));
	}

	[Fact]
	public void SlotLevelTable_IsReadFromXml()
	{
		string xml = "<ACECASINO><SLOTLEVELINFO>"
			+ "<SLOTLEVEL lid=\"1\" min_exp=\"0\" max_exp=\"500\" reward_chip=\"1000\" reward_spin=\"1\" bet=\"100\" publish_imgsrc=\"a.png\"/>"
			+ "<SLOTLEVEL lid=\"2\" min_exp=\"500\" max_exp=\"1500\" reward_chip=\"2000\" reward_spin=\"2\" bet=\"200\" publish_imgsrc=\"b.png\"/>"
			+ "</SLOTLEVELINFO></ACECASINO>";
		SLOTLEVELINFO_xml table = (SLOTLEVELINFO_xml)new XmlSerializer(typeof(SLOTLEVELINFO_xml)).Deserialize(new StringReader(xml));

		Assert.Equal(2, table.SLOTLEVELINFO.SLOTLEVEL.Length);
		SLOTLEVEL second = table.SLOTLEVELINFO.SLOTLEVEL[1];
		// The asserted values are compared as strings, numbers included, in the attribute order of
		// the XML row.
		Assert.Equal(new[] { "2", "500", "1500", "2000", "2", "200", "b.png" },
			new[] { second.lid, second.min_exp, second.max_exp, second.reward_chip, second.reward_spin, second.bet, second.publish_imgsrc });
	}
}
