namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration LocationSourceType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum LocationSourceType
	{
		None,
		LocationServices,
		PhonebookServices,
		Device,
		Contact,
		Resource,
	}
}
