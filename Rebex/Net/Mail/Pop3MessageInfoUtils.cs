#if REBEX_MIME
namespace Rebex.Net
{
	internal static class Pop3MessageInfoUtils
	{
		/// <summary>The date of the last Received header (see HeaderHelper.GetReceivedDate).</summary>
		public static Rebex.Mime.Headers.MailDateTime GetReceivedDate(Rebex.Mime.MimeHeaderCollection headers)
		{
			return HeaderHelper.GetReceivedDate(headers);
		}
	}
}
#endif
