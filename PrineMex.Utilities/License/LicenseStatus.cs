namespace PrineMex.Utilities.License
{
    /// <summary>
    /// InvalidKey is 0, so an unset status reads as an invalid key. Some callers use shorter names
    /// for the same status; those share its value.
    /// </summary>
    public enum LicenseStatus
    {
        InvalidKey = 0,
        Invalid = InvalidKey,
        ValidKey = 1,
        Valid = ValidKey,
        OK = ValidKey,
        ExpiredKey = 2,
        Expired = ExpiredKey,
        Banned = 3,
        Unauthorised = 4,
        Trial = 5,
        Actionable = 6,
        Limitation = 7
    }
}
