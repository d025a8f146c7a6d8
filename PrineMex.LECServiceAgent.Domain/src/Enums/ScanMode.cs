namespace PrineMex.LECServiceAgent.Domain.Enums
{
	public enum ScanMode
	{
		/// <summary>
		/// All is the zero value, so an unset ScanMode means All.
		/// </summary>
		All,
		Failed,
		// Force and MissingData: the warranty queue handler's modes.
		Force,
		MissingData
	}
}
