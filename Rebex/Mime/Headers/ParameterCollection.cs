using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	/// <summary>
	/// Parameters of a Content-Type or Content-Disposition header (RFC 2045, RFC 2231).
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ParameterCollection : IEnumerable
	{
		private readonly List<KeyValuePair<string, string>> _list = new List<KeyValuePair<string, string>>();

		public int Count => _list.Count;

		/// <summary>Gets the value of the parameter (null when absent), or sets it.</summary>
		public string this[string name]
		{
			get
			{
				int i = IndexOf(name);
				return i < 0 ? null : _list[i].Value;
			}
			set
			{
				int i = IndexOf(name);
				if (value == null)
				{
					if (i >= 0) _list.RemoveAt(i);
				}
				else if (i >= 0)
					_list[i] = new KeyValuePair<string, string>(_list[i].Key, value);
				else
					Add(name, value);
			}
		}

		public void Add(string name, string value)
		{
			if (name == null) throw new ArgumentNullException(nameof(name));
			if (value == null) throw new ArgumentNullException(nameof(value));
			if (name.Length == 0) throw new ArgumentException(MimeErrorTexts.EmptyParameterName, nameof(name));
			if (IndexOf(name) >= 0) throw new ArgumentException(string.Format(MimeErrorTexts.DuplicateParameter, name), nameof(name));
			_list.Add(new KeyValuePair<string, string>(name, value));
		}

		public void Remove(string name)
		{
			int i = IndexOf(name);
			if (i >= 0) _list.RemoveAt(i);
		}

		public bool Contains(string name) => IndexOf(name) >= 0;

		private int IndexOf(string name)
		{
			for (int i = 0; i < _list.Count; i++)
				if (string.Equals(_list[i].Key, name, StringComparison.OrdinalIgnoreCase)) return i;
			return -1;
		}

		public IEnumerator GetEnumerator()
		{
			foreach (var p in _list) yield return p.Key;
		}

		internal ParameterCollection Clone()
		{
			var c = new ParameterCollection();
			c._list.AddRange(_list);
			return c;
		}

		/// <summary>Writes "; name=value" for each parameter, quoting or encoding (RFC 2231) as needed.</summary>
		internal void Encode(TextWriter writer)
		{
			foreach (var p in _list)
			{
				writer.Write(';');
				HeaderEncoder.WriteFold(writer);
				bool ascii = true;
				foreach (char c in p.Value)
					if (c > 126 || (c < ' ' && c != '\t')) { ascii = false; break; }
				if (ascii)
				{
					writer.Write(p.Key);
					writer.Write('=');
					bool token = p.Value.Length > 0;
					foreach (char c in p.Value)
						if (!HeaderCharHelper.IsTokenChar(c)) { token = false; break; }
					writer.Write(token ? p.Value : HeaderCharHelper.Quote(p.Value, '"', '"'));
				}
				else
				{
					var sb = new StringBuilder("utf-8''");
					foreach (byte b in Encoding.UTF8.GetBytes(p.Value))
					{
						if (b < 127 && HeaderCharHelper.IsTokenChar((char)b) && b != '%' && b != '*' && b != '\'')
							sb.Append((char)b);
						else
							sb.Append('%').Append(b.ToString("X2"));
					}
					writer.Write(p.Key);
					writer.Write("*=");
					writer.Write(sb.ToString());
				}
			}
		}

		/// <summary>
		/// Reads "; name=value" parameters up to the end of the value; RFC 2231 continuations and
		/// charsets and RFC 2047 encoded words in quoted values are decoded.
		/// </summary>
		internal void Parse(StringParser parser)
		{
			var parts = new SortedDictionary<string, SortedDictionary<int, KeyValuePair<bool, string>>>(StringComparer.OrdinalIgnoreCase);
			var order = new List<string>();
			var plain = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			while (true)
			{
				parser.SkipWhite(';');
				if (parser.IsFinished) break;
				int start = parser.Index;
				while (!parser.IsFinished && parser.Char != '=' && parser.Char != ';') parser.Index++;
				string name = parser.Text.Substring(start, parser.Index - start).Trim();
				if (parser.Char != '=')
					continue;
				parser.Index++;
				parser.SkipWhite();
				string value;
				bool quoted = parser.Char == '"';
				if (quoted)
				{
					value = parser.ParseWord().ToString();
				}
				else
				{
					int vs = parser.Index;
					while (!parser.IsFinished && parser.Char != ';') parser.Index++;
					value = parser.Text.Substring(vs, parser.Index - vs).Trim();
				}
				if (name.Length == 0) continue;

				string baseName = name;
				int section = 0;
				bool extended = false;
				if (baseName.EndsWith("*")) { extended = true; baseName = baseName.Substring(0, baseName.Length - 1); }
				int star = baseName.IndexOf('*');
				if (star > 0 && int.TryParse(baseName.Substring(star + 1), out section))
				{
					baseName = baseName.Substring(0, star);
				}
				else if (!extended)
				{
					if (!plain.ContainsKey(baseName))
					{
						plain[baseName] = quoted || value.Contains("=?") ? StringHelpers.DecodeWords(value) : value;
						if (!order.Contains(baseName)) order.Add(baseName);
					}
					continue;
				}
				SortedDictionary<int, KeyValuePair<bool, string>> sections;
				if (!parts.TryGetValue(baseName, out sections))
				{
					sections = new SortedDictionary<int, KeyValuePair<bool, string>>();
					parts[baseName] = sections;
					if (!order.Contains(baseName)) order.Add(baseName);
				}
				sections[section] = new KeyValuePair<bool, string>(extended, value);
			}

			foreach (string name in order)
			{
				string value;
				SortedDictionary<int, KeyValuePair<bool, string>> sections;
				if (parts.TryGetValue(name, out sections))
					value = JoinSections(sections);
				else
					value = plain[name];
				if (!Contains(name)) _list.Add(new KeyValuePair<string, string>(name, value));
			}
		}

		private static string JoinSections(SortedDictionary<int, KeyValuePair<bool, string>> sections)
		{
			Encoding enc = null;
			var bytes = new MemoryStream();
			var sb = new StringBuilder();
			bool first = true;
			foreach (var s in sections.Values)
			{
				string v = s.Value;
				if (s.Key)
				{
					if (first)
					{
						int q1 = v.IndexOf('\'');
						int q2 = q1 < 0 ? -1 : v.IndexOf('\'', q1 + 1);
						if (q2 > 0)
						{
							enc = StringHelpers.GetCharset(v.Substring(0, q1));
							v = v.Substring(q2 + 1);
						}
					}
					for (int i = 0; i < v.Length; i++)
					{
						if (v[i] == '%' && i + 2 < v.Length && HeaderCharHelper.HexValue((byte)v[i + 1]) >= 0 && HeaderCharHelper.HexValue((byte)v[i + 2]) >= 0)
						{
							bytes.WriteByte((byte)(HeaderCharHelper.HexValue((byte)v[i + 1]) * 16 + HeaderCharHelper.HexValue((byte)v[i + 2])));
							i += 2;
						}
						else
							bytes.WriteByte((byte)v[i]);
					}
				}
				else
				{
					sb.Append((enc ?? Encoding.UTF8).GetString(bytes.ToArray()));
					bytes.SetLength(0);
					sb.Append(v);
				}
				first = false;
			}
			sb.Append((enc ?? Encoding.UTF8).GetString(bytes.ToArray()));
			return sb.ToString();
		}
	}
}
