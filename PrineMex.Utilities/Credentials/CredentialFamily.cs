namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum CredentialFamily
    {
        Windows = 0,
        ActiveDirectory = 1
    }
}
