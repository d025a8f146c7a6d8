namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration MailboxSearchLocationType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum MailboxSearchLocationType
	{
		PrimaryOnly,
		ArchiveOnly,
		All,
	}
}
