namespace PrineMex.BL.ActiveDirectory;

internal static class Constants
{
    /// <summary>LdapException.ErrorCode when the server cannot be reached (LDAP_SERVER_DOWN, 0x51).</summary>
    internal const int LdapServerUnavailableErrorCode = 81;
}
