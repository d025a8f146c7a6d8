using System;
using System.IO;
using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	/// <summary>
	/// Value of a Content-Transfer-Encoding header (RFC 2045, 6).
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ContentTransferEncoding : IHeader
	{
		private readonly TransferEncoding _encoding;
		private readonly string _name;

		public ContentTransferEncoding(TransferEncoding encoding)
		{
			_encoding = encoding;
			_name = GetName(encoding);
			if (_name == null) throw new ArgumentException(MimeErrorTexts.UnknownTransferEncoding, nameof(encoding));
		}

		private ContentTransferEncoding(TransferEncoding encoding, string name)
		{
			_encoding = encoding;
			_name = name;
		}

		public TransferEncoding Encoding => _encoding;

		/// <summary>False for an encoding name that is not one of RFC 2045.</summary>
		public bool IsKnown => _encoding != TransferEncoding.Unknown;

		internal static string GetName(TransferEncoding encoding)
		{
			switch (encoding)
			{
				case TransferEncoding.QuotedPrintable: return "quoted-printable";
				case TransferEncoding.Base64: return "base64";
				case TransferEncoding.SevenBit: return "7bit";
				case TransferEncoding.EightBit: return "8bit";
				case TransferEncoding.Binary: return "binary";
				default: return null;
			}
		}

		/// <summary>
		/// A stream that decodes what is written to it into the output; closing it closes the output.
		/// </summary>
		public Stream CreateDecodingStream(Stream output)
		{
			if (output == null) throw new ArgumentNullException(nameof(output));
			switch (_encoding)
			{
				case TransferEncoding.Base64: return new Base64Decoder(output, true);
				case TransferEncoding.QuotedPrintable: return new QuotedPrintableDecoder(output, true);
				default: return output;
			}
		}

		/// <summary>
		/// A stream that encodes what is written to it into the output (which stays open when it
		/// is closed); text line breaks are written as CR LF.
		/// </summary>
		internal Stream CreateEncodingStream(Stream output, bool binaryContent)
		{
			switch (_encoding)
			{
				case TransferEncoding.Base64: return new Base64Encoder(new NonClosingStream(output));
				case TransferEncoding.QuotedPrintable: return new QuotedPrintableEncoder(new NonClosingStream(output), binaryContent, false);
				default: return new NonClosingStream(output);
			}
		}

		public IHeader Clone() => new ContentTransferEncoding(_encoding, _name);

		public override string ToString() => _name;

		public void Encode(TextWriter writer)
		{
			if (writer == null) throw new ArgumentNullException(nameof(writer));
			writer.Write(_name);
		}

		internal static IHeader Parse(StringParser parser)
		{
			parser.SkipWhite();
			int start = parser.Index;
			while (!parser.IsFinished && parser.Char != ' ' && parser.Char != '\t' && parser.Char != ';' && parser.Char != '(')
				parser.Index++;
			string name = parser.Text.Substring(start, parser.Index - start).Trim('"').ToLowerInvariant();
			switch (name)
			{
				case "quoted-printable": return new ContentTransferEncoding(TransferEncoding.QuotedPrintable);
				case "base64": return new ContentTransferEncoding(TransferEncoding.Base64);
				case "7bit": case "": return new ContentTransferEncoding(TransferEncoding.SevenBit);
				case "8bit": return new ContentTransferEncoding(TransferEncoding.EightBit);
				case "binary": return new ContentTransferEncoding(TransferEncoding.Binary);
				default: return new ContentTransferEncoding(TransferEncoding.Unknown, name);
			}
		}
	}
}
