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
		NotFound
	}
}
