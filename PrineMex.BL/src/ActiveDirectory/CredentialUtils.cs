using System.Net;

namespace PrineMex.BL.ActiveDirectory;

internal static class CredentialUtils
{
    /// <summary>
    /// A user name written as DOMAIN\user is split into its domain and user; any other form
    /// (user, user@domain) is passed on as it stands.
    /// </summary>
    internal static NetworkCredential CreateNetworkCredential(string username, string password)
    {
        int separator = username?.IndexOf('\\') ?? -1;
        if (separator > 0)
        {
            return new NetworkCredential(username.Substring(separator + 1), password, username.Substring(0, separator));
        }

        return new NetworkCredential(username, password);
    }
}
