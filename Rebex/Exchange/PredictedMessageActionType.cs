namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration PredictedMessageActionType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum PredictedMessageActionType
	{
		None,
	}
}
