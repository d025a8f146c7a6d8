/*
 * Static mail header helpers: one checks that a header name is printable ASCII, the other reads a
 * plausible date from the Received header.
 */
using System;

namespace Rebex
{
	internal class HeaderHelper
	{
		public HeaderHelper()
		{
		}

		public static bool IsValidHeaderName(string name, bool throwOnError)
		{
			for (int index = 0; index < name.Length; index++)
			{
				// Rejects control characters, space, DEL and anything above.
				if (name[index] <= ' ' || name[index] >= 127)
				{
					if (throwOnError)
					{
						throw new ArgumentException("Header name contains invalid characters.", name);
					}
					return false;
				}
			}
			return true;
		}

		public static Rebex.Mime.Headers.MailDateTime GetReceivedDate(Rebex.Mime.MimeHeaderCollection headers)
		{
			Rebex.Mime.Headers.MailDateTime date = null;
			string received = headers.GetRaw("received");
			if (received != null)
			{
				int separator = received.LastIndexOf(';');
				if (separator >= 0)
				{
					// The date follows the last semicolon; without one the whole value is parsed.
					received = received.Substring(separator + 1);
				}
				try
				{
					date = new Rebex.Mime.MimeHeader("date", received).Value as Rebex.Mime.Headers.MailDateTime;
				}
				catch
				{
				}
			}
			if (date != null)
			{
				DateTime universalTime = date.UniversalTime;
				// A date more than ten years past the current year counts as invalid and yields
				// null, as does a parse failure.
				if (universalTime.Year <= DateTime.Now.Year + 10)
				{
					return date;
				}
			}
			return null;
		}
	}
}
