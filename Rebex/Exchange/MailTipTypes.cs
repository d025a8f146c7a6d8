namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration MailTipTypes (types.xsd, a list type): the mail tips a request asks
	/// for; All stands for every tip.
	/// </summary>
	[System.Flags]
	internal enum MailTipTypes
	{
		OutOfOfficeMessage = 0x1,
		MailboxFullStatus = 0x2,
		CustomMailTip = 0x4,
		ExternalMemberCount = 0x8,
		TotalMemberCount = 0x10,
		MaxMessageSize = 0x20,
		DeliveryRestriction = 0x40,
		ModerationStatus = 0x80,
		InvalidRecipient = 0x100,
		Scope = 0x200,
		All = 0x3FF,
	}
}
