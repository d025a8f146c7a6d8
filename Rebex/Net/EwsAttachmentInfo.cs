using System;
using Rebex.Exchange;

namespace Rebex.Net
{
	/// <summary>
	/// Describes attachment used in <see cref="Ews"/>.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class EwsAttachmentInfo
	{
		private EwsAttachmentId _id;
		private string _name;
		private string _contentType;
		private long _size;
		private bool _isInline;
		private DateTime? _lastModifiedTime;

		/// <summary>
		/// The change key of the attachment ID is never copied, so Id carries only the identifier.
		/// </summary>
		internal EwsAttachmentInfo(EwsAttachment attachment)
		{
			this.Id = new EwsAttachmentId(attachment.AttachmentId.Id);
			this.Name = attachment.Name;
			this.ContentType = attachment.ContentType;
			// -1 marks a size the server did not report, so it differs from a real zero-byte
			// attachment.
			this.Size = attachment.SizeSpecified ? attachment.Size : -1L;
			// An unreported inline flag is read as not inline.
			this.IsInline = attachment.IsInlineSpecified && attachment.IsInline;
			// Left null when the server sent no time, so callers can tell "unknown" apart from a
			// real value.
			if (attachment.LastModifiedTimeSpecified)
				this.LastModifiedTime = attachment.LastModifiedTime;
		}

		/// <summary>
		/// Gets the unique identifier for the item.
		/// </summary>
		public EwsAttachmentId Id
		{
			get { return this._id; }
			private set { this._id = value; }
		}

		/// <summary>
		/// Gets file name.
		/// </summary>
		public string Name
		{
			get { return this._name; }
			private set { this._name = value; }
		}

		/// <summary>
		/// Gets MIME content type.
		/// </summary>
		public string ContentType
		{
			get { return this._contentType; }
			private set { this._contentType = value; }
		}

		/// <summary>
		/// Gets size of attachment.
		/// </summary>
		public long Size
		{
			get { return this._size; }
			private set { this._size = value; }
		}

		/// <summary>
		/// Is the attachment inline?
		/// </summary>
		public bool IsInline
		{
			get { return _isInline; }
			private set { _isInline = value; }
		}

		/// <summary>
		/// Gets last modified time.
		/// </summary>
		public DateTime? LastModifiedTime
		{
			get { return _lastModifiedTime; }
			private set { _lastModifiedTime = value; }
		}
	}
}
