using System;
using System.IO;
using Rebex.Mime.Headers;

namespace Rebex.Mime
{
	/// <summary>
	/// A MIME message: an entity with the message headers of RFC 5322.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MimeMessage : MimeEntity
	{
		public MimeMessage()
		{
		}

		private T Get<T>(string name) where T : class, IHeader => Headers[name]?.Value as T;

		private MailAddressCollection GetAddresses(string name)
		{
			var list = Get<MailAddressCollection>(name);
			if (list == null)
			{
				list = new MailAddressCollection();
				if (!ReadOnly) Headers.Set(name, list);
			}
			return list;
		}

		private void Set(string name, IHeader value)
		{
			CheckWritable();
			Headers.Set(name, value);
		}

		public MailAddressCollection From { get => GetAddresses(HeaderName.From); set => Set(HeaderName.From, value); }
		public MailAddressCollection To { get => GetAddresses(HeaderName.To); set => Set(HeaderName.To, value); }
		public MailAddressCollection CC { get => GetAddresses(HeaderName.Cc); set => Set(HeaderName.Cc, value); }
		public MailAddressCollection Bcc { get => GetAddresses(HeaderName.Bcc); set => Set(HeaderName.Bcc, value); }
		public MailAddressCollection ReplyTo { get => GetAddresses(HeaderName.ReplyTo); set => Set(HeaderName.ReplyTo, value); }

		public MailAddress Sender { get => Get<MailAddress>(HeaderName.Sender); set => Set(HeaderName.Sender, value); }

		public string Subject
		{
			get => Get<Unstructured>(HeaderName.Subject)?.Value;
			set => Set(HeaderName.Subject, value == null ? null : new Unstructured(value));
		}

		public MailDateTime Date { get => Get<MailDateTime>(HeaderName.Date); set => Set(HeaderName.Date, value); }

		public MessageId MessageId { get => Get<MessageId>(HeaderName.MessageId); set => Set(HeaderName.MessageId, value); }

		public MessageIdCollection InReplyTo
		{
			get => Get<MessageIdCollection>(HeaderName.InReplyTo) ?? new MessageIdCollection();
			set => Set(HeaderName.InReplyTo, value);
		}

		public MessageIdCollection References
		{
			get => Get<MessageIdCollection>(HeaderName.References) ?? new MessageIdCollection();
			set => Set(HeaderName.References, value);
		}

		/// <summary>From the Priority, X-Priority or Importance header (RFC 2156, RFC 4021).</summary>
		public MimePriority Priority
		{
			get
			{
				string p = (Headers.GetRaw(HeaderName.Priority) ?? "").Trim().ToLowerInvariant();
				if (p == "urgent") return MimePriority.High;
				if (p == "non-urgent") return MimePriority.Low;
				string x = (Headers.GetRaw(HeaderName.XPriority) ?? "").Trim();
				if (x.Length > 0)
				{
					if (x[0] == '1' || x[0] == '2') return MimePriority.High;
					if (x[0] == '4' || x[0] == '5') return MimePriority.Low;
				}
				string i = (Headers.GetRaw(HeaderName.Importance) ?? "").Trim().ToLowerInvariant();
				if (i == "high") return MimePriority.High;
				if (i == "low") return MimePriority.Low;
				return MimePriority.Normal;
			}
			set
			{
				CheckWritable();
				Headers.Remove(HeaderName.Priority);
				Headers.Remove(HeaderName.Importance);
				Headers.Set(HeaderName.XPriority, value == MimePriority.Normal ? null : new Unstructured(value == MimePriority.High ? "1 (Highest)" : "5 (Lowest)"));
				if (value != MimePriority.Normal)
					Headers.Set(HeaderName.Importance, new Unstructured(value == MimePriority.High ? "high" : "low"));
			}
		}

		protected override void PrepareHeaders(bool root)
		{
			base.PrepareHeaders(root);
			if (root && !Headers.Contains(HeaderName.MimeVersion))
				Headers.Add(HeaderName.MimeVersion, new MimeVersion(1, 0));
		}

		/// <summary>The CMS enveloped data an application/pkcs7-mime enveloped message carries (null for another kind).</summary>
		internal Rebex.Security.Cryptography.Pkcs.EnvelopedData EnvelopedContentInfo
		{
			get { return Kind == MimeEntityKind.Enveloped ? LoadContentInfo(this) as Rebex.Security.Cryptography.Pkcs.EnvelopedData : null; }
		}

		/// <summary>The CMS signed data of a signed message: the body of application/pkcs7-mime, the signature part of multipart/signed.</summary>
		internal Rebex.Security.Cryptography.Pkcs.SignedData SignedContentInfo
		{
			get { return Kind == MimeEntityKind.Signed ? LoadContentInfo(IsMultipartSigned ? Signature : this) as Rebex.Security.Cryptography.Pkcs.SignedData : null; }
		}

		private static Rebex.Security.Cryptography.Pkcs.PkcsBase LoadContentInfo(MimeEntity entity)
		{
			if (entity == null)
				return null;
			using (Stream content = entity.GetContentStream())
				return Rebex.Security.Cryptography.Pkcs.PkcsBase.Load(content, null, false);
		}

		public new MimeMessage Clone()
		{
			var m = new MimeMessage();
			CopyTo(m);
			return m;
		}
	}
}
