using System;
using System.IO;
using Rebex.Mime;
using Rebex.Mime.Headers;

namespace Rebex.Mail
{
	/// <summary>
	/// A part of a mail message kept in a MIME entity: an attachment, a linked resource or an
	/// alternate view of the body.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class AttachmentBase
	{
		private readonly MimeEntity _entity;

		protected AttachmentBase()
		{
			_entity = new MimeEntity();
		}

		internal AttachmentBase(MimeEntity entity)
		{
			_entity = entity ?? throw new ArgumentNullException(nameof(entity));
		}

		internal MimeEntity Entity => _entity;

		public ContentType ContentType
		{
			get => _entity.ContentType;
			set => _entity.ContentType = value;
		}

		public MessageId ContentId
		{
			get => _entity.ContentId;
			set => _entity.ContentId = value;
		}

		public ContentDisposition ContentDisposition
		{
			get => _entity.ContentDisposition;
			set => _entity.ContentDisposition = value;
		}

		public TransferEncoding TransferEncoding
		{
			get => _entity.TransferEncoding;
			set => _entity.TransferEncoding = value;
		}

		/// <summary>The file name of the part (Content-Disposition filename or Content-Type name).</summary>
		public string FileName
		{
			get => _entity.Name;
			set
			{
				var cd = _entity.ContentDisposition ?? (this is AlternateView ? null : new ContentDisposition(this is LinkedResource ? "inline" : "attachment"));
				if (cd != null)
				{
					cd = (ContentDisposition)cd.Clone();
					cd.FileName = value;
					_entity.ContentDisposition = cd;
				}
				var ct = (ContentType)_entity.ContentType.Clone();
				ct.Name = value;
				_entity.ContentType = ct;
			}
		}

		/// <summary>The decoded content.</summary>
		public Stream GetContentStream() => _entity.GetContentStream();

		public void Save(Stream output)
		{
			if (output == null) throw new ArgumentNullException(nameof(output));
			using (var s = GetContentStream())
				s.CopyTo(output);
		}

		public void Save(string path)
		{
			using (var fs = File.Create(path))
				Save(fs);
		}

		/// <summary>The content was set: a raw copy kept from parsing no longer stands for the part.</summary>
		protected void OnContentChanged()
		{
			_entity.DropRaw();
		}
	}
}
