using System;
using System.IO;
using System.Text;
using Rebex.Mime.Headers;
using Rebex.Mime.Util;

namespace Rebex.Mime
{
	/// <summary>
	/// One header of a MIME entity: its name and its parsed value (RFC 5322, RFC 2045).
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MimeHeader
	{
		private readonly string _name;
		private IHeader _value;
		private readonly string _raw;

		/// <summary>Creates a header whose value is parsed from the text.</summary>
		public MimeHeader(string name, string value)
		{
			if (name == null) throw new ArgumentNullException(nameof(name));
			if (value == null) throw new ArgumentNullException(nameof(value));
			HeaderHelper.IsValidHeaderName(name, true);
			_name = name;
			_raw = value;
			_value = ParseValue(name, value, false);
		}

		public MimeHeader(string name, IHeader value)
		{
			if (name == null) throw new ArgumentNullException(nameof(name));
			if (value == null) throw new ArgumentNullException(nameof(value));
			HeaderHelper.IsValidHeaderName(name, true);
			_name = name;
			_value = value;
		}

		/// <summary>A header read from a message; a value that can't be parsed is kept unparsed when tolerant.</summary>
		internal MimeHeader(string name, string raw, bool tolerant)
		{
			_name = name;
			_raw = raw;
			_value = ParseValue(name, raw, tolerant);
		}

		public string Name => _name;

		public IHeader Value => _value;

		/// <summary>The value as it was read (unfolded), or the encoded value of a created header.</summary>
		public string Raw
		{
			get
			{
				if (_raw != null) return StringHelpers.Unfold(_raw);
				var sw = new StringWriter();
				_value.Encode(sw);
				return StringHelpers.Unfold(sw.ToString());
			}
		}

		internal bool Is(string name) => string.Equals(_name, name, StringComparison.OrdinalIgnoreCase);

		public MimeHeader Clone() => new MimeHeader(_name, _value.Clone());

		public override string ToString() => _name + ": " + _value;

		/// <summary>Decodes the encoded words (RFC 2047) of a header text.</summary>
		public static string DecodeMimeHeader(string value)
		{
			if (value == null) return null;
			return StringHelpers.DecodeWords(StringHelpers.Unfold(value));
		}

		/// <summary>Writes "Name: value" and CR LF, folding long values.</summary>
		internal void Encode(TextWriter writer, Encoding charset)
		{
			writer.Write(_name);
			writer.Write(": ");
			var hw = new HeaderLineWriter(writer, charset, _name.Length + 2);
			_value.Encode(hw);
			writer.Write("\r\n");
		}

		private static IHeader ParseValue(string name, string raw, bool tolerant)
		{
			try
			{
				return ParseValueCore(name.ToLowerInvariant(), raw);
			}
			catch (Exception ex) when (ex is MimeException || ex is ArgumentException || ex is FormatException)
			{
				if (!tolerant)
					throw new MimeException("Unable to parse header '" + name + "'.", MimeExceptionStatus.HeaderParserError, ex);
				return Unparsed.Parse(new ColumnSeparatedSourceTextReader(raw));
			}
		}

		private static IHeader ParseValueCore(string name, string raw)
		{
			var reader = new ColumnSeparatedSourceTextReader(raw);
			switch (name)
			{
				case "from":
				case "to":
				case "cc":
				case "bcc":
				case "reply-to":
				case "resent-from":
				case "resent-to":
				case "resent-cc":
				case "resent-bcc":
				case "disposition-notification-to":
					return MailAddressCollection.Parse(reader);
				case "sender":
				case "resent-sender":
					return MailAddress.Parse(reader);
				case "message-id":
				case "content-id":
				case "resent-message-id":
					return MessageId.Parse(reader, false);
				case "in-reply-to":
				case "references":
					return MessageIdCollection.Parse(reader);
				case "date":
				case "resent-date":
					return MailDateTime.Parse(reader);
				case "content-type":
					return ContentType.Parse(reader);
				case "content-disposition":
					return ContentDisposition.Parse(reader);
				case "content-transfer-encoding":
					return ContentTransferEncoding.Parse(reader);
				case "content-location":
					return ContentLocation.Parse(reader);
				case "mime-version":
					return MimeVersion.Parse(reader);
				case "return-path":
					return ReturnPath.Parse(reader);
				case "received":
					return Received.Parse(reader);
				case "list-help":
				case "list-unsubscribe":
				case "list-subscribe":
				case "list-post":
				case "list-owner":
				case "list-archive":
					return ListCommandUrlCollection.Parse(reader);
				default:
					return Unstructured.Parse(reader);
			}
		}
	}
}
