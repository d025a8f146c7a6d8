namespace Rebex.Mime.Headers
{
	/// <summary>Names of the common headers.</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class HeaderName
	{
		public const string From = "From";
		public const string Sender = "Sender";
		public const string To = "To";
		public const string Cc = "Cc";
		public const string Bcc = "Bcc";
		public const string ReplyTo = "Reply-To";
		public const string Subject = "Subject";
		public const string Date = "Date";
		public const string MessageId = "Message-ID";
		public const string InReplyTo = "In-Reply-To";
		public const string References = "References";
		public const string ReturnPath = "Return-Path";
		public const string Received = "Received";
		public const string MimeVersion = "MIME-Version";
		public const string ContentType = "Content-Type";
		public const string ContentTransferEncoding = "Content-Transfer-Encoding";
		public const string ContentDisposition = "Content-Disposition";
		public const string ContentId = "Content-ID";
		public const string ContentLocation = "Content-Location";
		public const string ContentDescription = "Content-Description";
		public const string Priority = "Priority";
		public const string XPriority = "X-Priority";
		public const string Importance = "Importance";
	}
}
