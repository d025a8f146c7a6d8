/*
 * Gathers rejected recipients in arrival order, added either directly with an exception or through
 * OnRejectedRecipient with the server response; Recipients builds a new typed array on each read.
 */
using System;

namespace Rebex.Net
{
	internal class RejectedRecipientCollector
	{
		private readonly System.Collections.ArrayList recipients = new System.Collections.ArrayList();

		public SmtpRejectedRecipient[] Recipients
		{
			get
			{
				return (SmtpRejectedRecipient[]) this.recipients.ToArray(typeof(SmtpRejectedRecipient));
			}
		}

		public void Add(string address, Exception error)
		{
			this.recipients.Add(new SmtpRejectedRecipient(address, error));
		}

		public void OnRejectedRecipient(object sender, SmtpRejectedRecipientEventArgs e)
		{
			e.Ignore = true;
			int c = this.recipients.Add(new SmtpRejectedRecipient(e.Recipient, e.Response));
		}
	}
}
