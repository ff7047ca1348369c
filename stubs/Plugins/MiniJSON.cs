// Stand-in for Facebook.MiniJSON.Json, the small JSON reader/writer shipped with the Facebook SDK for Unity.
// Deserialize gives Dictionary<string,object>, List<object>, long, double, string, bool or null (null also for bad text);
// Serialize writes those (and other dictionaries, lists and numbers) back as JSON text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			Parser parser = new Parser(json);
			try
			{
				object value = parser.ParseValue();
				parser.SkipWhite();
				return parser.AtEnd ? value : null;
			}
			catch (FormatException)
			{
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			StringBuilder sb = new StringBuilder();
			WriteValue(sb, obj);
			return sb.ToString();
		}

		class Parser
		{
			readonly string s;
			int i;

			public Parser(string text) { s = text; }

			public bool AtEnd { get { return i >= s.Length; } }

			public void SkipWhite()
			{
				while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
			}

			char Next()
			{
				if (i >= s.Length) throw new FormatException("unexpected end");
				return s[i++];
			}

			void Expect(string word)
			{
				if (string.CompareOrdinal(s, i, word, 0, word.Length) != 0) throw new FormatException("expected " + word);
				i += word.Length;
			}

			public object ParseValue()
			{
				SkipWhite();
				if (AtEnd) throw new FormatException("no value");
				char c = s[i];
				switch (c)
				{
					case '{': return ParseObject();
					case '[': return ParseArray();
					case '"': return ParseString();
					case 't': Expect("true"); return true;
					case 'f': Expect("false"); return false;
					case 'n': Expect("null"); return null;
				}
				if (c == '-' || (c >= '0' && c <= '9'))
					return ParseNumber();
				throw new FormatException("unexpected " + c);
			}

			Dictionary<string, object> ParseObject()
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				i++; // {
				SkipWhite();
				if (i < s.Length && s[i] == '}') { i++; return dict; }
				while (true)
				{
					SkipWhite();
					if (AtEnd || s[i] != '"') throw new FormatException("key expected");
					string key = ParseString();
					SkipWhite();
					if (Next() != ':') throw new FormatException(": expected");
					dict[key] = ParseValue();
					SkipWhite();
					char c = Next();
					if (c == '}') return dict;
					if (c != ',') throw new FormatException(", expected");
				}
			}

			List<object> ParseArray()
			{
				List<object> list = new List<object>();
				i++; // [
				SkipWhite();
				if (i < s.Length && s[i] == ']') { i++; return list; }
				while (true)
				{
					list.Add(ParseValue());
					SkipWhite();
					char c = Next();
					if (c == ']') return list;
					if (c != ',') throw new FormatException(", expected");
				}
			}

			string ParseString()
			{
				StringBuilder sb = new StringBuilder();
				i++; // opening quote
				while (true)
				{
					char c = Next();
					if (c == '"') return sb.ToString();
					if (c != '\\') { sb.Append(c); continue; }
					char e = Next();
					switch (e)
					{
						case '"': sb.Append('"'); break;
						case '\\': sb.Append('\\'); break;
						case '/': sb.Append('/'); break;
						case 'b': sb.Append('\b'); break;
						case 'f': sb.Append('\f'); break;
						case 'n': sb.Append('\n'); break;
						case 'r': sb.Append('\r'); break;
						case 't': sb.Append('\t'); break;
						case 'u':
							if (i + 4 > s.Length) throw new FormatException("bad \\u escape");
							sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
							i += 4;
							break;
						default: throw new FormatException("bad escape");
					}
				}
			}

			object ParseNumber()
			{
				int start = i;
				bool isFloat = false;
				while (i < s.Length)
				{
					char c = s[i];
					if (c == '.' || c == 'e' || c == 'E') isFloat = true;
					else if (!(c == '-' || c == '+' || (c >= '0' && c <= '9'))) break;
					i++;
				}
				string text = s.Substring(start, i - start);
				if (!isFloat)
				{
					long l;
					if (long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l)) return l;
				}
				double d;
				if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
				throw new FormatException("bad number " + text);
			}
		}

		static void WriteValue(StringBuilder sb, object value)
		{
			if (value == null) { sb.Append("null"); return; }
			if (value is string) { WriteString(sb, (string)value); return; }
			if (value is char) { WriteString(sb, value.ToString()); return; }
			if (value is bool) { sb.Append((bool)value ? "true" : "false"); return; }
			if (value is IDictionary)
			{
				IDictionary dict = (IDictionary)value;
				sb.Append('{');
				bool first = true;
				foreach (DictionaryEntry entry in dict)
				{
					if (!first) sb.Append(',');
					first = false;
					WriteString(sb, entry.Key.ToString());
					sb.Append(':');
					WriteValue(sb, entry.Value);
				}
				sb.Append('}');
				return;
			}
			if (value is IEnumerable)
			{
				sb.Append('[');
				bool first = true;
				foreach (object item in (IEnumerable)value)
				{
					if (!first) sb.Append(',');
					first = false;
					WriteValue(sb, item);
				}
				sb.Append(']');
				return;
			}
			if (value is float) { sb.Append(((float)value).ToString("R", CultureInfo.InvariantCulture)); return; }
			if (value is double) { sb.Append(((double)value).ToString("R", CultureInfo.InvariantCulture)); return; }
			if (value is decimal) { sb.Append(((decimal)value).ToString(CultureInfo.InvariantCulture)); return; }
			if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
				|| value is long || value is ulong)
			{
				sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
				return;
			}
			WriteString(sb, value.ToString());
		}

		static void WriteString(StringBuilder sb, string str)
		{
			sb.Append('"');
			foreach (char c in str)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}
	}
}
