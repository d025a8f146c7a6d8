using System;
using System.IO;
using Rebex.Mime;
using Rebex.Mime.Headers;

namespace Rebex.Mail
{
	/// <summary>A file or a message attached to a mail message.</summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Attachment : AttachmentBase
	{
		internal Attachment(MimeEntity entity) : base(entity)
		{
		}

		/// <summary>An empty attachment (application/octet-stream without content).</summary>
		public Attachment() : this(new MemoryStream(), null, null)
		{
		}

		/// <summary>An attachment read from the stream, with the file name and a media type guessed from it.</summary>
		public Attachment(Stream contentStream, string fileName) : this(contentStream, fileName, null)
		{
		}

		public Attachment(Stream contentStream, string fileName, string mediaType)
		{
			if (contentStream == null) throw new ArgumentNullException(nameof(contentStream));
			Entity.SetContent(contentStream, fileName, mediaType ?? MediaTypes.FromFileName(fileName));
			Entity.ContentDisposition = new ContentDisposition("attachment");
			if (fileName != null) FileName = fileName;
			OnContentChanged();
		}

		public Attachment(string path) : this(path, Path.GetFileName(path), null)
		{
		}

		public Attachment(string path, string fileName) : this(path, fileName, null)
		{
		}

		public Attachment(string path, string fileName, string mediaType)
		{
			using (var fs = File.OpenRead(path))
				Entity.SetContent(fs, fileName, mediaType ?? MediaTypes.FromFileName(fileName));
			Entity.ContentDisposition = new ContentDisposition("attachment");
			if (fileName != null) FileName = fileName;
			OnContentChanged();
		}

		/// <summary>An attached mail message (message/rfc822).</summary>
		public Attachment(MailMessage message)
		{
			if (message == null) throw new ArgumentNullException(nameof(message));
			Entity.SetContent(message.ToMimeMessage());
			string subject = message.Subject;
			Entity.ContentDisposition = new ContentDisposition("attachment");
			FileName = (string.IsNullOrEmpty(subject) ? "message" : subject) + ".eml";
			OnContentChanged();
		}

		public static Attachment CreateFromStream(Stream contentStream, string fileName)
		{
			return new Attachment(contentStream, fileName);
		}

		/// <summary>The description of the attachment (Content-Description), else its file name.</summary>
		public string DisplayName
		{
			get => Entity.ContentDescription ?? FileName;
			set => Entity.ContentDescription = value;
		}
	}

	/// <summary>Media types of common file name extensions.</summary>
	internal static class MediaTypes
	{
		public static string FromFileName(string fileName)
		{
			string ext = (Path.GetExtension(fileName ?? "") ?? "").ToLowerInvariant();
			switch (ext)
			{
				case ".txt": return "text/plain";
				case ".htm": case ".html": return "text/html";
				case ".xml": return "text/xml";
				case ".csv": return "text/csv";
				case ".pdf": return "application/pdf";
				case ".zip": return "application/zip";
				case ".json": return "application/json";
				case ".doc": return "application/msword";
				case ".docx": return "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
				case ".xls": return "application/vnd.ms-excel";
				case ".xlsx": return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
				case ".png": return "image/png";
				case ".gif": return "image/gif";
				case ".jpg": case ".jpeg": return "image/jpeg";
				case ".bmp": return "image/bmp";
				case ".svg": return "image/svg+xml";
				case ".eml": return "message/rfc822";
				default: return "application/octet-stream";
			}
		}
	}
}
