namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration MeetingAttendeeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum MeetingAttendeeType
	{
		Organizer,
		Required,
		Optional,
		Room,
		Resource,
	}
}
