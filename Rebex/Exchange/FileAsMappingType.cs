namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration FileAsMappingType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum FileAsMappingType
	{
		None,
		LastCommaFirst,
		FirstSpaceLast,
		Company,
		LastCommaFirstCompany,
		CompanyLastFirst,
		LastFirst,
		LastFirstCompany,
		CompanyLastCommaFirst,
		LastFirstSuffix,
		LastSpaceFirstCompany,
		CompanyLastSpaceFirst,
		LastSpaceFirst,
		DisplayName,
		FirstName,
		LastFirstMiddleSuffix,
		LastName,
		Empty,
	}
}
