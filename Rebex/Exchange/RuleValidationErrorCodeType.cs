namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration RuleValidationErrorCodeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum RuleValidationErrorCodeType
	{
		ADOperationFailure,
		ConnectedAccountNotFound,
		CreateWithRuleId,
		EmptyValueFound,
		DuplicatedPriority,
		DuplicatedOperationOnTheSameRule,
		FolderDoesNotExist,
		InvalidAddress,
		InvalidDateRange,
		InvalidFolderId,
		InvalidSizeRange,
		InvalidValue,
		MessageClassificationNotFound,
		MissingAction,
		MissingParameter,
		MissingRangeValue,
		NotSettable,
		RecipientDoesNotExist,
		RuleNotFound,
		SizeLessThanZero,
		StringValueTooBig,
		UnsupportedAddress,
		UnexpectedError,
		UnsupportedRule,
	}
}
