// Stand-in for Facebook.MiniJSON.Json of the Facebook SDK for Unity: Deserialize hands the text on to System.Text.Json
// and gives MiniJSON's shapes: Dictionary<string,object>, List<object>, long, double, string, bool or null (null also
// for bad text).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
					return Value(document.RootElement);
			}
			catch (System.Exception)
			{
				return null;
			}
		}

		static object Value(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object: return element.EnumerateObject().ToDictionary(p => p.Name, p => Value(p.Value));
				case JsonValueKind.Array: return element.EnumerateArray().Select(Value).ToList();
				case JsonValueKind.String: return element.GetString();
				case JsonValueKind.Number: return element.TryGetInt64(out long number) ? number : (object)element.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
