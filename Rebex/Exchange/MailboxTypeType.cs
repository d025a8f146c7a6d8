namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration MailboxTypeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum MailboxTypeType
	{
		Unknown,
		OneOff,
		Mailbox,
		PublicDL,
		PrivateDL,
		Contact,
		PublicFolder,
		GroupMailbox,
	}
}
