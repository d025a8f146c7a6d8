namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration ProtectionRuleActionKindType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum ProtectionRuleActionKindType
	{
		RightsProtectMessage,
	}
}
