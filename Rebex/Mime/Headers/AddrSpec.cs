using System;
using System.IO;
using System.Text;
using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	/// <summary>
	/// An address specification "local-part@domain" (RFC 5322, 3.4.1).
	/// </summary>
	[Serializable]
	internal sealed class AddrSpec
	{
		public static readonly AddrSpec Empty = new AddrSpec("", null);

		private readonly string _local;
		private readonly string _domain;

		/// <summary>Creates an address from its local part and domain (domain null: the text is taken as it is).</summary>
		public AddrSpec(string localPart, string domain)
		{
			_local = localPart ?? "";
			_domain = domain;
		}

		/// <summary>Creates an address from "local@domain" text.</summary>
		public AddrSpec(string address)
		{
			address = (address ?? "").Trim().TrimStart('<').TrimEnd('>');
			int at = address.LastIndexOf('@');
			if (at < 0)
			{
				_local = address;
			}
			else
			{
				_local = address.Substring(0, at);
				_domain = address.Substring(at + 1);
			}
		}

		public string LocalPart => _local.Length == 0 ? null : _local;

		public string Domain => _domain;

		public bool IsEmpty => _local.Length == 0 && string.IsNullOrEmpty(_domain);

		public override string ToString()
		{
			return _domain == null ? _local : _local + "@" + _domain;
		}

		public void Encode(TextWriter writer, bool brackets)
		{
			EncodeInternal(writer, brackets);
		}

		internal void EncodeInternal(TextWriter writer, bool brackets)
		{
			string local = _local;
			foreach (char c in local)
			{
				if (!MailCharsOctets.IsAtext(c) && c != '.' && c < 128)
				{
					local = HeaderCharHelper.Quote(local, '"', '"');
					break;
				}
			}
			if (brackets) writer.Write('<');
			writer.Write(local);
			if (_domain != null)
			{
				writer.Write('@');
				writer.Write(_domain);
			}
			if (brackets) writer.Write('>');
		}

		/// <summary>
		/// Parses "&lt;local@domain&gt;" or a bare "local@domain"; returns null when no address is there.
		/// A bare address ends at whitespace or a special character.
		/// </summary>
		public static AddrSpec Parse(StringParser parser)
		{
			parser.SkipWhite();
			bool bracket = parser.Char == '<';
			if (bracket)
			{
				parser.Index++;
				parser.SkipWhite();
				// obsolete source route "@a,@b:" is skipped
				if (parser.Char == '@')
				{
					int colon = parser.Text.IndexOf(':', parser.Index);
					int close = parser.Text.IndexOf('>', parser.Index);
					if (colon >= 0 && (close < 0 || colon < close)) parser.Index = colon + 1;
				}
			}

			var local = new StringBuilder();
			string domain = null;
			while (!parser.IsFinished)
			{
				char c = parser.Char;
				if (c == '"')
				{
					var w = parser.ParseWord();
					local.Append(w.ToString());
					continue;
				}
				if (MailCharsOctets.IsAtext(c) || c == '.' || c > 127)
				{
					local.Append(c);
					parser.Index++;
					continue;
				}
				break;
			}

			if (parser.Char == '@')
			{
				parser.Index++;
				var dom = new StringBuilder();
				if (parser.Char == '[')
				{
					while (!parser.IsFinished)
					{
						char c = parser.ReadChar();
						dom.Append(c);
						if (c == ']') break;
					}
				}
				else
				{
					while (!parser.IsFinished && (MailCharsOctets.IsAtext(parser.Char) || parser.Char == '.' || parser.Char > 127))
						dom.Append(parser.ReadChar());
				}
				domain = dom.ToString();
			}

			if (bracket)
			{
				// anything up to the closing bracket is dropped
				while (!parser.IsFinished && parser.Char != '>') parser.Index++;
				if (parser.Char == '>') parser.Index++;
			}

			if (local.Length == 0 && domain == null)
				return bracket ? Empty : null;

			return new AddrSpec(local.ToString(), domain);
		}
	}
}
