namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The licence the cloud prerequisites check found (CloudPrerequisitesCheck.HasValidRalvorixLicense, stored as a
    /// number): _UNKNOWN while the check has not told it, the prerequisite results' Unknown.
    /// </summary>
    public enum RalvorixLicenseType
    {
        _UNKNOWN = 0
    }
}
