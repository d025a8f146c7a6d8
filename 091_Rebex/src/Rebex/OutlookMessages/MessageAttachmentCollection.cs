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
		internal MessageAttachmentCollection(OutlookMessage D) : base(D)
		{
		}
		public MessageAttachment Add(OutlookMessage D)
		{
			return this.Add(D, null);
		}
		public MessageAttachment Add(OutlookMessage D, string C)
		{
			return this.Add(new MessageAttachment(this.Owner, D, this.Items.Count, C));
		}
		public MessageAttachment Add(string D)
		{
			return this.Add(D, null);
		}
		public MessageAttachment Add(string D, string C)
		{
			MessageAttachment result;
			// The file is closed once Add returns. MessageAttachment receives only the file-name part of the path.
			using (FileStream fileStream = File.OpenRead(D))
			{
				result = this.Add(fileStream, Path.GetFileName(D), C);
			}
			return result;
		}
		public MessageAttachment Add(Stream D)
		{
			string fileName = LocalPathHelper.GetFileName(D);
			return this.Add(D, fileName, null);
		}
		public MessageAttachment Add(Stream D, string C, string O)
		{
			return this.Add(new MessageAttachment(this.Owner, D, this.Items.Count, C, O));
		}
		public MessageAttachment Add(Stream D, string C, string O, string A, string T, string J)
		{
			return this.Add(new MessageAttachment(this.Owner, D, this.Items.Count, C, O, A, T, J));
		}
		public MessageAttachment Add(Stream D, string C, string O, string A, string T, string J, string R)
		{
			return this.Add(new MessageAttachment(this.Owner, D, this.Items.Count, C, O, A, T, J, R));
		}
		public MessageAttachment AddHidden(Stream D, string C, string O, string A, string T)
		{
			// Hidden variants pass null as the fifth argument and set AttachmentHidden before the
			// item is added.
			MessageAttachment attachment = new MessageAttachment(this.Owner, D, this.Items.Count, C, null, O, A, T);
			attachment.Properties.Set(PropertyTag.AttachmentHidden, true);
			return this.Add(attachment);
		}
		public MessageAttachment AddHidden(Stream D, string C, string O, string A, string T, string J)
		{
			MessageAttachment attachment = new MessageAttachment(this.Owner, D, this.Items.Count, C, null, O, A, T, J);
			attachment.Properties.Set(PropertyTag.AttachmentHidden, true);
			return this.Add(attachment);
		}
	}
}
