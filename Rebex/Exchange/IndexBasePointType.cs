namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration IndexBasePointType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum IndexBasePointType
	{
		Beginning,
		End,
	}
}
