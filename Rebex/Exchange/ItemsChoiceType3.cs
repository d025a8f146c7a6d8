namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ItemsChoiceType3 (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ItemsChoiceType3
	{
		AllInternal,
		And,
		RecipientIs,
		SenderDepartments,
		True,
		rp,
		rn,
	}
}
