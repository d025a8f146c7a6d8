using System;
using System.IO;
using Rebex.Mime;
using Rebex.Mime.Headers;

namespace Rebex.Mail
{
	/// <summary>A resource (e.g. an image) referred to from the HTML body by its Content-ID.</summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class LinkedResource : AttachmentBase
	{
		internal LinkedResource(MimeEntity entity) : base(entity)
		{
		}

		public LinkedResource(Stream contentStream, string fileName, string mediaType)
		{
			if (contentStream == null) throw new ArgumentNullException(nameof(contentStream));
			Entity.SetContent(contentStream, fileName, mediaType ?? MediaTypes.FromFileName(fileName));
			Entity.ContentDisposition = new ContentDisposition("inline");
			if (fileName != null) FileName = fileName;
			OnContentChanged();
		}

		public LinkedResource(string path, string mediaType)
		{
			using (var fs = File.OpenRead(path))
				Entity.SetContent(fs, Path.GetFileName(path), mediaType ?? MediaTypes.FromFileName(path));
			Entity.ContentDisposition = new ContentDisposition("inline");
			FileName = Path.GetFileName(path);
			OnContentChanged();
		}
	}
}
