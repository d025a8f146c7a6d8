namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ItemChoiceType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ItemChoiceType
	{
		AllInternal,
		And,
		RecipientIs,
		SenderDepartments,
		True,
	}
}
