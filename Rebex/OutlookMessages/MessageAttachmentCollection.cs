using System;
using System.IO;

namespace Rebex.OutlookMessages
{
	/// <summary>
	/// Attachment list. Each new MessageAttachment receives the current count, which is the index it takes when
	/// appended.
	/// </summary>
	internal class MessageAttachmentCollection : MessageItemCollection<MessageAttachment>
	{
		internal MessageAttachmentCollection(OutlookMessage owner) : base(owner)
		{
		}
		public MessageAttachment Add(OutlookMessage message)
		{
			return this.Add(message, null);
		}
		public MessageAttachment Add(OutlookMessage message, string displayName)
		{
			return this.Add(new MessageAttachment(this.Owner, message, this.Items.Count, displayName));
		}
		public MessageAttachment Add(string path)
		{
			return this.Add(path, null);
		}
		public MessageAttachment Add(string path, string displayName)
		{
			MessageAttachment result;
			// The file is closed once Add returns. MessageAttachment receives only the file-name part of the path.
			using (FileStream fileStream = File.OpenRead(path))
			{
				result = this.Add(fileStream, Path.GetFileName(path), displayName);
			}
			return result;
		}
		public MessageAttachment Add(Stream data)
		{
			string fileName = LocalPathHelper.GetFileName(data);
			return this.Add(data, fileName, null);
		}
		public MessageAttachment Add(Stream data, string fileName, string displayName)
		{
			return this.Add(new MessageAttachment(this.Owner, data, this.Items.Count, fileName, displayName));
		}
		public MessageAttachment Add(Stream data, string fileName, string displayName, string mimeTag, string contentId, string contentLocation)
		{
			return this.Add(new MessageAttachment(this.Owner, data, this.Items.Count, fileName, displayName, mimeTag, contentId, contentLocation));
		}
		public MessageAttachment Add(Stream data, string fileName, string displayName, string mimeTag, string contentId, string contentLocation, string contentBase)
		{
			return this.Add(new MessageAttachment(this.Owner, data, this.Items.Count, fileName, displayName, mimeTag, contentId, contentLocation, contentBase));
		}
		public MessageAttachment AddHidden(Stream data, string fileName, string mimeTag, string contentId, string contentLocation)
		{
			// Hidden variants pass null as the fifth argument and set AttachmentHidden before the
			// item is added.
			MessageAttachment attachment = new MessageAttachment(this.Owner, data, this.Items.Count, fileName, null, mimeTag, contentId, contentLocation);
			attachment.Properties.Set(PropertyTag.AttachmentHidden, true);
			return this.Add(attachment);
		}
		public MessageAttachment AddHidden(Stream data, string fileName, string mimeTag, string contentId, string contentLocation, string contentBase)
		{
			MessageAttachment attachment = new MessageAttachment(this.Owner, data, this.Items.Count, fileName, null, mimeTag, contentId, contentLocation, contentBase);
			attachment.Properties.Set(PropertyTag.AttachmentHidden, true);
			return this.Add(attachment);
		}
	}
}
