using System;
using System.IO;
using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	/// <summary>
	/// A message identifier "&lt;id-left@id-right&gt;" (RFC 5322, 3.6.4), also used for Content-ID.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MessageId : IHeader
	{
		private readonly string _id;

		/// <summary>Creates a new unique identifier.</summary>
		public MessageId()
		{
			_id = Guid.NewGuid().ToString("N") + "@" + GetHostName();
		}

		/// <summary>Creates an identifier from the given text (angle brackets are optional).</summary>
		public MessageId(string id)
		{
			if (id == null) throw new ArgumentNullException(nameof(id));
			id = id.Trim();
			if (id.StartsWith("<") && id.EndsWith(">")) id = id.Substring(1, id.Length - 2);
			HeaderCharHelper.CheckHeaderValue(id, nameof(id), true);
			_id = id;
		}

		public static implicit operator MessageId(string id)
		{
			return id == null ? null : new MessageId(id);
		}

		/// <summary>The identifier without angle brackets.</summary>
		public string Id => _id;

		public IHeader Clone() => new MessageId(_id);

		public override string ToString() => "<" + _id + ">";

		public void Encode(TextWriter writer)
		{
			if (writer == null) throw new ArgumentNullException(nameof(writer));
			writer.Write(ToString());
		}

		public override bool Equals(object obj)
		{
			var other = obj as MessageId;
			return other != null && other._id == _id;
		}

		public override int GetHashCode() => _id.GetHashCode();

		private static string GetHostName()
		{
			try
			{
				string host = System.Net.Dns.GetHostName();
				return string.IsNullOrEmpty(host) ? "localhost" : host;
			}
			catch (System.Net.Sockets.SocketException)
			{
				return "localhost";
			}
		}

		/// <summary>
		/// Reads one identifier; with whole, the rest of the value is taken. A value without
		/// brackets is read up to the next whitespace or separator.
		/// </summary>
		internal static IHeader Parse(StringParser parser, bool whole)
		{
			parser.SkipWhite();
			int start = parser.Index;
			string id;
			if (parser.Char == '<')
			{
				int close = parser.Text.IndexOf('>', start);
				if (close < 0) close = parser.Text.Length;
				id = parser.Text.Substring(start + 1, Math.Max(0, close - start - 1));
				parser.Index = close + 1;
			}
			else
			{
				while (!parser.IsFinished && (whole || (parser.Char != ' ' && parser.Char != '\t' && parser.Char != ',' && parser.Char != ';' && parser.Char != '<')))
					parser.Index++;
				id = parser.Text.Substring(start, parser.Index - start);
				if (start == parser.Index) parser.Index++;
			}
			id = id.Replace(" ", "").Replace("\t", "");
			return new MessageId(string.Concat(Array.FindAll(id.ToCharArray(), c => c >= ' ' && c != 127)));
		}

		internal static IHeader Parse(StringParser parser)
		{
			return Parse(parser, true);
		}
	}
}
