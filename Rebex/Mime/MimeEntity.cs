using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Rebex.Mime.Headers;
using Rebex.Mime.Util;

namespace Rebex.Mime
{
	/// <summary>
	/// A MIME entity (RFC 2045/2046): headers and either a body, a list of parts (multipart), an
	/// embedded message (message/rfc822) or signed content with its signature (multipart/signed).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MimeEntity
	{
		private MimeHeaderCollection _headers = new MimeHeaderCollection();
		private readonly MimeEntityCollection _parts;
		private EntityContent _content = new EntityContent();
		private MemoryStream _encodedBody;
		private MemoryStream _raw;
		private byte[] _rawData;
		private MimeEntity _contentMessage;
		private MimeEntity _signature;
		private MimeEntity _parent;
		private MimeEntity _owner;
		private byte[] _preamble;
		private byte[] _epilogue;
		private MimeOptions _options;
		private Encoding _defaultCharset;
		private bool _readOnly;

		public MimeEntity()
		{
			_parts = new MimeEntityCollection(this);
		}

		/// <summary>Raised when a header value can't be parsed and is kept unparsed.</summary>
		public event MimeUnparsableHeaderEventHandler UnparsableHeader;

		public MimeHeaderCollection Headers => _headers;

		/// <summary>The parts of a multipart entity.</summary>
		public MimeEntityCollection Parts => _parts;

		public MimeEntity Parent
		{
			get => _parent;
			internal set
			{
				if (_parent == value) return;
				_parent?._parts.RemoveCore(this);
				_parent = value;
				value?._parts.AddCore(this);
			}
		}

		public MimeOptions Options
		{
			get => _owner != null ? _owner.Options : _options;
			set => _options = value;
		}

		/// <summary>The charset of text without one; UTF-8 when not set.</summary>
		public Encoding DefaultCharset
		{
			get => _owner != null ? _owner.DefaultCharset : (_defaultCharset ?? Encoding.UTF8);
			set => _defaultCharset = value;
		}

		public bool ReadOnly => _readOnly || (_owner != null && _owner.ReadOnly);

		internal void SetReadOnly(bool value) => _readOnly = value;

		public ContentType ContentType
		{
			get => (_headers[HeaderName.ContentType]?.Value as ContentType) ?? new ContentType(_parent != null && _parent.ContentType.MediaType == "multipart/digest" ? "message/rfc822" : "text/plain");
			set { CheckWritable(); _headers.Set(HeaderName.ContentType, value); }
		}

		public ContentTransferEncoding ContentTransferEncoding
		{
			get => (_headers[HeaderName.ContentTransferEncoding]?.Value as ContentTransferEncoding) ?? new ContentTransferEncoding(TransferEncoding.SevenBit);
			set { CheckWritable(); _headers.Set(HeaderName.ContentTransferEncoding, value); }
		}

		public TransferEncoding TransferEncoding
		{
			get => ContentTransferEncoding.Encoding;
			set => ContentTransferEncoding = new ContentTransferEncoding(value);
		}

		public ContentDisposition ContentDisposition
		{
			get => _headers[HeaderName.ContentDisposition]?.Value as ContentDisposition;
			set { CheckWritable(); _headers.Set(HeaderName.ContentDisposition, value); }
		}

		public MessageId ContentId
		{
			get => _headers[HeaderName.ContentId]?.Value as MessageId;
			set { CheckWritable(); _headers.Set(HeaderName.ContentId, value); }
		}

		public string ContentDescription
		{
			get => (_headers[HeaderName.ContentDescription]?.Value as Unstructured)?.Value;
			set { CheckWritable(); _headers.Set(HeaderName.ContentDescription, value == null ? null : new Unstructured(value)); }
		}

		/// <summary>The file name from Content-Disposition, or the name parameter of Content-Type.</summary>
		public string Name
		{
			get => ContentDisposition?.FileName ?? ContentType.Name;
		}

		/// <summary>True for any multipart entity, multipart/signed included.</summary>
		public bool IsMultipart => ContentType.IsMultipart;

		public bool IsMultipartSigned => ContentType.MediaType == "multipart/signed";

		public bool IsMessage => ContentType.MediaType == "message/rfc822";

		public MimeEntityKind Kind
		{
			get
			{
				if (IsMultipartSigned) return MimeEntityKind.Signed;
				if (IsMultipart) return MimeEntityKind.Multipart;
				if (IsMessage) return MimeEntityKind.Message;
				string mt = ContentType.MediaType;
				if (mt == "application/pkcs7-mime" || mt == "application/x-pkcs7-mime")
				{
					string st = (ContentType.Parameters["smime-type"] ?? "").ToLowerInvariant();
					return st == "signed-data" ? MimeEntityKind.Signed : MimeEntityKind.Enveloped;
				}
				return MimeEntityKind.Body;
			}
		}

		/// <summary>The embedded message (message/rfc822) or the signed content (multipart/signed).</summary>
		public MimeEntity ContentMessage => _contentMessage;

		/// <summary>The signature part of a multipart/signed entity.</summary>
		public MimeEntity Signature => _signature;

		/// <summary>The body decoded as text in its charset.</summary>
		public string ContentString
		{
			get
			{
				Encoding enc = StringHelpers.GetCharset(ContentType.CharSet) ?? DefaultCharset;
				using (var s = GetContentStream())
				using (var r = new StreamReader(s, enc, false))
					return r.ReadToEnd();
			}
		}

		/// <summary>The decoded body; for an embedded message its whole text.</summary>
		public Stream GetContentStream()
		{
			if (_contentMessage != null && IsMessage)
			{
				var ms = new MemoryStream();
				_contentMessage.WriteTo(ms, true);
				ms.Position = 0;
				return ms;
			}
			return _content.GetReadStream();
		}

		/// <summary>Sets a text body in the given media type (charset UTF-8 unless the text is ASCII).</summary>
		public void SetContent(string text, string mediaType)
		{
			if (text == null) throw new ArgumentNullException(nameof(text));
			CheckWritable();
			bool ascii = true;
			foreach (char c in text) if (c > 127) { ascii = false; break; }
			var ct = new ContentType(mediaType ?? "text/plain");
			ct.CharSet = ascii ? "us-ascii" : "utf-8";
			ContentType = ct;
			ContentTransferEncoding = new ContentTransferEncoding(ascii ? TransferEncoding.SevenBit : TransferEncoding.QuotedPrintable);
			SetBody(EntityContent.FromBytes((ascii ? Encoding.ASCII : Encoding.UTF8).GetBytes(text.Replace("\r\n", "\n").Replace("\n", "\r\n"))));
		}

		public void SetContent(string text) => SetContent(text, "text/plain");

		/// <summary>Sets binary content read from the stream (base64 for transport).</summary>
		public void SetContent(Stream contentStream, string name, string mediaType)
		{
			if (contentStream == null) throw new ArgumentNullException(nameof(contentStream));
			CheckWritable();
			var ct = new ContentType(mediaType ?? "application/octet-stream");
			if (name != null) ct.Name = name;
			ContentType = ct;
			ContentTransferEncoding = new ContentTransferEncoding(TransferEncoding.Base64);
			SetBody(EntityContent.FromStream(contentStream));
		}

		public void SetContentFromFile(string fileName, string name, string mediaType)
		{
			using (var fs = File.OpenRead(fileName))
				SetContent(fs, name ?? Path.GetFileName(fileName), mediaType);
		}

		/// <summary>Makes the entity a message/rfc822 entity holding the message.</summary>
		public void SetContent(MimeMessage message)
		{
			if (message == null) throw new ArgumentNullException(nameof(message));
			if (!IsMessage) ContentType = new ContentType("message/rfc822");
			_parts.ClearCore();
			_contentMessage = message;
			message._owner = this;
			_content = new EntityContent();
			_rawData = null;
		}

		private void SetBody(EntityContent content)
		{
			_parts.ClearCore();
			_contentMessage = null;
			_signature = null;
			_content = content;
			_rawData = null;
		}

		/// <summary>Drops the raw copy kept of parsed signed content: the entity is written anew.</summary>
		internal void DropRaw()
		{
			_rawData = null;
			_parent?.DropRaw();
		}

		internal void CheckWritable()
		{
			if (ReadOnly) throw new MimeException("Cannot change read-only message.", MimeExceptionStatus.OperationError);
			_rawData = null;
		}

		#region Loading

		public void Load(Stream input)
		{
			if (input == null) throw new ArgumentNullException(nameof(input));
			Parse(input, false);
		}

		public void Load(string path)
		{
			using (var fs = File.OpenRead(path))
				Load(fs);
		}

		public void Load(byte[] data)
		{
			using (var ms = new MemoryStream(data, false))
				Load(ms);
		}

		/// <summary>Parses the entity from the stream; with nested, the stream holds an embedded message.</summary>
		internal void Parse(Stream input, bool nested)
		{
			var parser = new MimeParser(this);
			parser.StopAfterHeaders = (Options & MimeOptions.OnlyParseHeaders) != 0;
			var buffer = new byte[0x8000];
			int n;
			while (!parser.IsFinished && (n = input.Read(buffer, 0, buffer.Length)) > 0)
				parser.Write(buffer, 0, n);
			parser.Close();
		}

		/// <summary>Parser: the entity is emptied before it is parsed.</summary>
		internal void ResetForParse()
		{
			_headers = new MimeHeaderCollection();
			_parts.ClearCore();
			_content = new EntityContent();
			_encodedBody = null;
			_raw = null;
			_rawData = null;
			_contentMessage = null;
			_signature = null;
			_preamble = null;
			_epilogue = null;
		}

		/// <summary>Parser: the entity takes its options and charset from the given one.</summary>
		internal void SetOwner(MimeEntity owner)
		{
			_owner = owner;
		}

		/// <summary>Parser: the headers of the entity start.</summary>
		internal void BeginHeaders()
		{
			_headers = new MimeHeaderCollection();
		}

		/// <summary>Parser: one (unfolded with LF) header line.</summary>
		internal void AddHeaderLine(byte[] bytes, int index, int count, Encoding headerEncoding)
		{
			string line = DecodeHeaderBytes(bytes, index, count, headerEncoding);
			int colon = line.IndexOf(':');
			if (colon <= 0)
			{
				RaiseUnparsable(line, line, MimeUnparsableHeaderStatus.UnableToParse, null);
				return;
			}
			string name = line.Substring(0, colon).Trim();
			string raw = line.Substring(colon + 1);
			if (raw.StartsWith(" ")) raw = raw.Substring(1);
			if (!HeaderHelper.IsValidHeaderName(name, false))
			{
				RaiseUnparsable(name, raw, MimeUnparsableHeaderStatus.UnableToParse, null);
				return;
			}
			bool tolerant = (Options & MimeOptions.IgnoreUnparsableHeaders) != 0;
			MimeHeader header;
			try
			{
				header = new MimeHeader(name, raw, tolerant);
			}
			catch (MimeException ex)
			{
				RaiseUnparsable(name, raw, MimeUnparsableHeaderStatus.UnableToParse, ex);
				throw;
			}
			if (tolerant && header.Value is Unparsed && !(name.Equals("received", StringComparison.OrdinalIgnoreCase)))
				RaiseUnparsable(name, raw, MimeUnparsableHeaderStatus.UnableToParse, null);
			_headers.Add(header);
		}

		private void RaiseUnparsable(string name, string raw, MimeUnparsableHeaderStatus status, Exception error)
		{
			MimeEntity root = this;
			while (root._owner != null) root = root._owner;
			root.UnparsableHeader?.Invoke(this, new MimeUnparsableHeaderEventArgs(name, raw, status, error == null ? MimeUnparsableHeaderSeverity.Warning : MimeUnparsableHeaderSeverity.Error, error));
		}

		/// <summary>Header bytes are read as the given encoding, else as UTF-8 when valid, else as Latin-1.</summary>
		private static string DecodeHeaderBytes(byte[] bytes, int index, int count, Encoding encoding)
		{
			if (encoding != null) return encoding.GetString(bytes, index, count);
			try
			{
				return new UTF8Encoding(false, true).GetString(bytes, index, count);
			}
			catch (DecoderFallbackException)
			{
				return Encoding.Latin1.GetString(bytes, index, count);
			}
		}

		/// <summary>Parser: the headers are complete.</summary>
		internal void EndHeaders(Encoding headerEncoding)
		{
		}

		/// <summary>Parser: the body starts.</summary>
		internal void BeginBody()
		{
			_encodedBody = new MemoryStream();
		}

		/// <summary>Parser: body bytes (still transfer-encoded).</summary>
		internal void AddBodyBytes(byte[] bytes, int index, int count)
		{
			if (_encodedBody == null) _encodedBody = new MemoryStream();
			_encodedBody.Write(bytes, index, count);
		}

		/// <summary>Parser: the body is complete; it is decoded into the content.</summary>
		internal void EndBody(Encoding headerEncoding)
		{
			var content = new EntityContent();
			var ws = content.GetWriteStream();
			var cte = ContentTransferEncoding;
			using (var dec = cte.IsKnown ? cte.CreateDecodingStream(new NonClosingStream(ws)) : new NonClosingStream(ws))
			{
				if (_encodedBody != null) _encodedBody.WriteTo(dec);
			}
			ws.Close();
			_content = content;
			_encodedBody = null;
		}

		/// <summary>Parser: raw capture of the entity's lines starts (signed content).</summary>
		internal void BeginRaw()
		{
			_raw = new MemoryStream();
		}

		/// <summary>Parser: a raw line (or line break) of the entity.</summary>
		internal void AddRawBytes(byte[] bytes, int index, int count)
		{
			_raw?.Write(bytes, index, count);
		}

		/// <summary>Parser: raw capture ends; the last line break belongs to the boundary.</summary>
		internal void EndRaw()
		{
			if (_raw == null) return;
			byte[] data = _raw.ToArray();
			int len = data.Length;
			if (len >= 2 && data[len - 2] == 13 && data[len - 1] == 10) len -= 2;
			Array.Resize(ref data, len);
			_rawData = data;
			_raw = null;
		}

		/// <summary>Parser: the embedded message or the signed content.</summary>
		internal void SetContentMessage(MimeEntity content)
		{
			_contentMessage = content;
			content._owner = this;
		}

		/// <summary>Parser: the signature of a multipart/signed entity.</summary>
		internal void SetSignature(MimeEntity signature)
		{
			_signature = signature;
			signature._owner = this;
		}

		/// <summary>Parser: the preamble of a multipart entity.</summary>
		internal void SetPreamble(byte[] bytes, int index, int count)
		{
			_preamble = new byte[count];
			Buffer.BlockCopy(bytes, index, _preamble, 0, count);
		}

		/// <summary>Parser: the epilogue of a multipart entity.</summary>
		internal void SetEpilogue(byte[] bytes, int index, int count)
		{
			_epilogue = new byte[count];
			Buffer.BlockCopy(bytes, index, _epilogue, 0, count);
		}

		#endregion

		#region Saving

		public void Save(Stream output)
		{
			if (output == null) throw new ArgumentNullException(nameof(output));
			WriteTo(output, true);
		}

		public void Save(string path)
		{
			using (var fs = File.Create(path))
				Save(fs);
		}

		public Stream ToStream()
		{
			var ms = new MemoryStream();
			WriteTo(ms, true);
			ms.Position = 0;
			return ms;
		}

		public byte[] ToArray()
		{
			var ms = new MemoryStream();
			WriteTo(ms, true);
			return ms.ToArray();
		}

		/// <summary>Writes headers, an empty line and the body (CR LF line breaks).</summary>
		internal void WriteTo(Stream output, bool root)
		{
			if (_rawData != null)
			{
				output.Write(_rawData, 0, _rawData.Length);
				return;
			}
			PrepareHeaders(root);
			var writer = new StreamWriter(new NonClosingStream(output), new UTF8Encoding(false)) { NewLine = "\r\n" };
			_headers.Encode(writer, null);
			writer.Write("\r\n");
			writer.Flush();
			WriteBody(output);
		}

		/// <summary>Adds what the structure needs: MIME-Version on a message and a multipart boundary.</summary>
		protected virtual void PrepareHeaders(bool root)
		{
			if (IsMultipart && string.IsNullOrEmpty(ContentType.Boundary))
			{
				var ct = (ContentType)ContentType.Clone();
				ct.Boundary = "----=_NextPart_" + Guid.NewGuid().ToString("N");
				_headers.Set(HeaderName.ContentType, ct);
			}
		}

		private void WriteBody(Stream output)
		{
			if (IsMultipart)
			{
				byte[] boundary = Encoding.ASCII.GetBytes("--" + ContentType.Boundary);
				if (_preamble != null)
				{
					output.Write(_preamble, 0, _preamble.Length);
					WriteCrLf(output);
				}
				var parts = new List<MimeEntity>();
				if (IsMultipartSigned)
				{
					if (_contentMessage != null) parts.Add(_contentMessage);
					if (_signature != null) parts.Add(_signature);
				}
				else
					parts.AddRange(_parts);
				foreach (var part in parts)
				{
					output.Write(boundary, 0, boundary.Length);
					WriteCrLf(output);
					part.WriteTo(output, false);
					WriteCrLf(output);
				}
				output.Write(boundary, 0, boundary.Length);
				output.WriteByte((byte)'-');
				output.WriteByte((byte)'-');
				WriteCrLf(output);
				if (_epilogue != null) output.Write(_epilogue, 0, _epilogue.Length);
				return;
			}
			if (_contentMessage != null && IsMessage)
			{
				_contentMessage.WriteTo(output, false);
				return;
			}
			var cte = ContentTransferEncoding;
			bool text = ContentType.MediaType.StartsWith("text/", StringComparison.Ordinal);
			using (var enc = cte.IsKnown ? cte.CreateEncodingStream(output, !text) : new NonClosingStream(output))
				_content.WriteTo(enc);
		}

		private static void WriteCrLf(Stream output)
		{
			output.WriteByte(13);
			output.WriteByte(10);
		}

		#endregion

		/// <summary>A deep copy of the entity.</summary>
		internal void CopyTo(MimeEntity target)
		{
			target._headers = _headers.Clone();
			target._content = _content.Share();
			target._rawData = _rawData;
			target._preamble = _preamble;
			target._epilogue = _epilogue;
			target._options = _options;
			target._defaultCharset = _defaultCharset;
			if (_contentMessage != null)
			{
				var cm = _contentMessage is MimeMessage ? new MimeMessage() : new MimeEntity();
				_contentMessage.CopyTo(cm);
				target._contentMessage = cm;
				cm._owner = target;
			}
			if (_signature != null)
			{
				var sig = new MimeEntity();
				_signature.CopyTo(sig);
				target._signature = sig;
				sig._owner = target;
			}
			foreach (var part in _parts)
			{
				var p = part is MimeMessage ? new MimeMessage() : new MimeEntity();
				part.CopyTo(p);
				p._owner = target;
				p.Parent = target;
			}
		}

		public MimeEntity Clone()
		{
			var e = new MimeEntity();
			CopyTo(e);
			return e;
		}
	}
}
