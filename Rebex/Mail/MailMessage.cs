using System;
using System.IO;
using System.Text;
using Rebex.Mime;
using Rebex.Mime.Headers;

namespace Rebex.Mail
{
	/// <summary>
	/// A mail message seen as a whole: addresses, subject, text and HTML bodies, linked resources
	/// and attachments. It is read from and written to a MIME message.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MailMessage
	{
		private MimeMessage _message = new MimeMessage();
		private string _bodyText;
		private string _bodyHtml;
		private readonly AttachmentCollection _attachments = new AttachmentCollection();
		private readonly LinkedResourceCollection _resources = new LinkedResourceCollection();
		private readonly AlternateViewCollection _views = new AlternateViewCollection();

		public MailMessage()
		{
		}

		/// <summary>A mail message read from the MIME message.</summary>
		public MailMessage(MimeMessage message)
		{
			if (message == null) throw new ArgumentNullException(nameof(message));
			Load(message);
		}

		/// <summary>The headers of the message (the content headers are made anew when it is written).</summary>
		public MimeHeaderCollection Headers => _message.Headers;

		public MailAddressCollection From { get => Writable(HeaderName.From, _message.From); set => _message.From = value; }
		public MailAddressCollection To { get => Writable(HeaderName.To, _message.To); set => _message.To = value; }
		public MailAddressCollection CC { get => Writable(HeaderName.Cc, _message.CC); set => _message.CC = value; }
		public MailAddressCollection Bcc { get => Writable(HeaderName.Bcc, _message.Bcc); set => _message.Bcc = value; }
		public MailAddressCollection ReplyTo { get => Writable(HeaderName.ReplyTo, _message.ReplyTo); set => _message.ReplyTo = value; }
		public MailAddress Sender { get => _message.Sender; set => _message.Sender = value; }
		public string Subject { get => _message.Subject; set => _message.Subject = value; }
		public MailDateTime Date { get => _message.Date; set => _message.Date = value; }
		public MessageId MessageId { get => _message.MessageId; set => _message.MessageId = value; }
		public MessageIdCollection InReplyTo { get => _message.InReplyTo; set => _message.InReplyTo = value; }
		public MessageIdCollection References { get => _message.References; set => _message.References = value; }
		public MailPriority Priority { get => (MailPriority)(int)_message.Priority; set => _message.Priority = (MimePriority)(int)value; }

		/// <summary>
		/// A parsed address list is read-only; it is replaced by a writable copy so that callers
		/// can add to it.
		/// </summary>
		private MailAddressCollection Writable(string name, MailAddressCollection list)
		{
			if (!((Rebex.Mime.Headers.ITrackedCollection)list).IsReadOnly) return list;
			var copy = new MailAddressCollection();
			foreach (MailAddress a in list)
				if (!a.IsGroup) copy.Add(a);
			_message.Headers.Set(name, copy);
			return copy;
		}

		public string BodyText { get => _bodyText ?? ""; set => _bodyText = value; }
		public string BodyHtml { get => _bodyHtml ?? ""; set => _bodyHtml = value; }
		public bool HasBodyText => !string.IsNullOrEmpty(_bodyText);
		public bool HasBodyHtml => !string.IsNullOrEmpty(_bodyHtml);

		public AttachmentCollection Attachments => _attachments;
		public LinkedResourceCollection Resources => _resources;
		public AlternateViewCollection AlternateViews => _views;

		#region Loading

		public void Load(Stream input)
		{
			var m = new MimeMessage();
			m.Load(input);
			Load(m);
		}

		public void Load(string path)
		{
			using (var fs = File.OpenRead(path)) Load(fs);
		}

		public void Load(byte[] data)
		{
			using (var ms = new MemoryStream(data, false)) Load(ms);
		}

		/// <summary>Takes the headers and splits the MIME tree into bodies, views, resources and attachments.</summary>
		internal void Load(MimeMessage message)
		{
			_message = message.Clone();
			_bodyText = null;
			_bodyHtml = null;
			_attachments.Clear();
			_resources.Clear();
			_views.Clear();
			Collect(message, false);
		}

		private void Collect(MimeEntity e, bool inRelated)
		{
			switch (e.Kind)
			{
				case MimeEntityKind.Multipart:
					bool related = e.ContentType.MediaType == "multipart/related";
					bool first = true;
					foreach (var part in e.Parts)
					{
						Collect(part, related && !first);
						first = false;
					}
					return;
				case MimeEntityKind.Signed:
					if (e.ContentMessage != null) Collect(e.ContentMessage, inRelated);
					return;
				case MimeEntityKind.Message:
					_attachments.Add(new Attachment(e));
					return;
			}

			var cd = e.ContentDisposition;
			string mt = e.ContentType.MediaType;
			bool attached = cd != null && cd.IsAttachment;
			if (!attached && !inRelated && mt == "text/plain" && _bodyText == null)
				_bodyText = e.ContentString;
			else if (!attached && !inRelated && mt == "text/html" && _bodyHtml == null)
				_bodyHtml = e.ContentString;
			else if (inRelated && !attached)
				_resources.Add(new LinkedResource(e));
			else if (!attached && e.Name == null && (mt.StartsWith("text/") || e.Kind == MimeEntityKind.Enveloped))
				_views.Add(new AlternateView(e));
			else
				_attachments.Add(new Attachment(e));
		}

		#endregion

		#region Saving

		/// <summary>
		/// Builds the MIME message: text and HTML bodies (multipart/alternative, the HTML with its
		/// resources in multipart/related) and the attachments (multipart/mixed).
		/// </summary>
		public MimeMessage ToMimeMessage()
		{
			var result = new MimeMessage();
			foreach (MimeHeader h in _message.Headers)
			{
				if (h.Name.StartsWith("Content-", StringComparison.OrdinalIgnoreCase) || h.Name.Equals(HeaderName.MimeVersion, StringComparison.OrdinalIgnoreCase))
					continue;
				result.Headers.Add(h.Clone());
			}
			if (!result.Headers.Contains(HeaderName.Date)) result.Date = new MailDateTime(DateTime.Now);
			if (!result.Headers.Contains(HeaderName.MessageId)) result.MessageId = new MessageId();

			var views = new System.Collections.Generic.List<MimeEntity>();
			if (_bodyText != null || (_bodyHtml == null && _views.Count == 0))
			{
				var t = new MimeEntity();
				t.SetContent(_bodyText ?? "", "text/plain");
				views.Add(t);
			}
			if (_bodyHtml != null)
			{
				var h = new MimeEntity();
				h.SetContent(_bodyHtml, "text/html");
				if (_resources.Count > 0)
				{
					var rel = new MimeEntity();
					rel.ContentType = new ContentType("multipart/related; type=\"text/html\"");
					rel.Parts.Add(h);
					foreach (var r in _resources) rel.Parts.Add(CopyOf(r.Entity));
					h = rel;
				}
				views.Add(h);
			}
			foreach (var v in _views) views.Add(CopyOf(v.Entity));

			MimeEntity body;
			if (views.Count == 1)
				body = views[0];
			else
			{
				body = new MimeEntity();
				body.ContentType = new ContentType("multipart/alternative");
				foreach (var v in views) body.Parts.Add(v);
			}

			if (_attachments.Count == 0)
			{
				Adopt(result, body);
			}
			else
			{
				result.ContentType = new ContentType("multipart/mixed");
				result.Parts.Add(body);
				foreach (var a in _attachments) result.Parts.Add(CopyOf(a.Entity));
			}
			return result;
		}

		private static MimeEntity CopyOf(MimeEntity e)
		{
			var c = new MimeEntity();
			e.CopyTo(c);
			return c;
		}

		/// <summary>The single body becomes the content of the message itself.</summary>
		private static void Adopt(MimeMessage message, MimeEntity body)
		{
			var headers = new System.Collections.Generic.List<MimeHeader>();
			foreach (MimeHeader h in message.Headers) headers.Add(h);
			body.CopyTo(message);
			var content = new System.Collections.Generic.List<MimeHeader>();
			foreach (MimeHeader h in message.Headers) content.Add(h);
			message.Headers.Clear();
			foreach (MimeHeader h in headers) message.Headers.Add(h);
			foreach (MimeHeader h in content) message.Headers.Add(h);
		}

		public void Save(Stream output) => ToMimeMessage().Save(output);

		public void Save(string path)
		{
			using (var fs = File.Create(path)) Save(fs);
		}

		public byte[] ToByteArray() => ToMimeMessage().ToArray();

		#endregion

		public MailMessage Clone()
		{
			var m = new MailMessage();
			m.Load(ToMimeMessage());
			return m;
		}
	}
}
