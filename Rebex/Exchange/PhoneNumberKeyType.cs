namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration PhoneNumberKeyType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum PhoneNumberKeyType
	{
		AssistantPhone,
		BusinessFax,
		BusinessPhone,
		BusinessPhone2,
		Callback,
		CarPhone,
		CompanyMainPhone,
		HomeFax,
		HomePhone,
		HomePhone2,
		Isdn,
		MobilePhone,
		OtherFax,
		OtherTelephone,
		Pager,
		PrimaryPhone,
		RadioPhone,
		Telex,
		TtyTddPhone,
	}
}
