namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration NotificationEventTypeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum NotificationEventTypeType
	{
		FreeBusyChangedEvent,
		CopiedEvent,
		CreatedEvent,
		DeletedEvent,
		ModifiedEvent,
		MovedEvent,
		NewMailEvent,
	}
}
