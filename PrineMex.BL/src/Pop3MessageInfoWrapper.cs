/*
 * Exposes a Rebex POP3 message listing through MessageInfoWrapper, giving its subject and
 * From-header senders and domains, with null for body and attachment.
 */
using System.Collections.Generic;
using PrineMex.BL.Helpdesk;
using Rebex.Mime.Headers;
using Rebex.Net;

internal sealed class Pop3MessageInfoWrapper : MessageInfoWrapper
{
	private readonly Pop3MessageInfo messageInfo;

	public override string[] Subject
	{
		get
		{
			return new string[1] { messageInfo.Subject };
		}
	}

	public override string[] Body => null;

	public override string[] Attachment => null;

	public override string[] Sender
	{
		get
		{
			List<string> list = new List<string>();
			HeaderValueCollection from = messageInfo.From;
			// Sender and Domain walk the same From collection, one entry per address, so their
			// arrays line up index by index.
			foreach (MailAddress item in from)
			{
				list.Add(item.Address);
			}
			return list.ToArray();
		}
	}

	public override string[] Domain
	{
		get
		{
			List<string> list = new List<string>();
			HeaderValueCollection from = messageInfo.From;
			foreach (MailAddress item in from)
			{
				list.Add(item.Host);
			}
			return list.ToArray();
		}
	}

	public Pop3MessageInfoWrapper(Pop3MessageInfo messageInfo)
	{
		this.messageInfo = messageInfo;
	}
}
