namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration SensitivityChoicesType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum SensitivityChoicesType
	{
		Normal,
		Personal,
		Private,
		Confidential,
	}
}
