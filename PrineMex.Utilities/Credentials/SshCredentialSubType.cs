namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum SshCredentialSubType
    {
        Default = 0,
        SSH = 1,
        SSH_keyfile = 2
    }
}
