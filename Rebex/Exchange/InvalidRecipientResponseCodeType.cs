namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration InvalidRecipientResponseCodeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum InvalidRecipientResponseCodeType
	{
		OtherError,
		RecipientOrganizationNotFederated,
		CannotObtainTokenFromSTS,
		SystemPolicyBlocksSharingWithThisRecipient,
		RecipientOrganizationFederatedWithUnknownTokenIssuer,
	}
}
