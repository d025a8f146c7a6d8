namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ItemsChoiceType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ItemsChoiceType
	{
		CopiedEvent,
		CreatedEvent,
		DeletedEvent,
		FreeBusyChangedEvent,
		ModifiedEvent,
		MovedEvent,
		NewMailEvent,
		StatusEvent,
	}
}
