namespace PrineMex.LECServiceAgent.Domain.Enums
{
	public enum ErrorCode
	{
		/// <summary>
		/// NoError is the zero value, so an unset ErrorCode means no error.
		/// </summary>
		NoError,
		GeneralError,
		Unauthenticated,
		AlreadyUnlinked,
		NotFound,
		// The codes the cloud link's managers and agents set and test (numbered after the existing five).
		Success,
		Ok,
		Failed,
		Other,
		BadRequest,
		ClientError,
		ServiceError,
		SpecificServerError,
		IdNotUnique,
		NotAuthorized,
		ExpiredAccessToken,
		TokenError,
		TokenNotValidAnyMore,
		InstallationNotFound,
		InstallationLinkedToMultipleAccounts
	}
}
