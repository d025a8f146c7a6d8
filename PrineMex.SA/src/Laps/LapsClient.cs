using System.DirectoryServices.Protocols;
using System.Net;
using System.Security;
using Newtonsoft.Json.Linq;
using PrineMex.Logging;

namespace PrineMex.SA.Laps
{
    /// <summary>
    /// Reads a computer's local administrator password that LAPS keeps in Active Directory.
    /// </summary>
    public interface ILapsClient
    {
        LapsCredentialResult GetLocalAdminCredentials(string lapsServer, string lapsGpo, string username, SecureString password, string computerName);
    }

    /// <summary>
    /// The local administrator account LAPS manages on a computer, and until when its password holds.
    /// </summary>
    public class LapsLocalAdminCredential
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public DateTime ExpirationUtc { get; set; }
    }

    /// <summary>
    /// Whether a password was found, the credential, and what was tried (for the user).
    /// </summary>
    public class LapsCredentialResult
    {
        public bool Successful { get; set; }
        public LapsLocalAdminCredential Result { get; set; }
        public List<string> Info { get; set; } = new List<string>();

        public void Deconstruct(out bool successful, out LapsLocalAdminCredential result, out List<string> info)
        {
            successful = Successful;
            result = Result;
            info = Info;
        }
    }

    /// <summary>
    /// Asks the domain controller (LDAP) for the computer object's LAPS attributes: Windows LAPS' msLAPS-Password (JSON
    /// with the account name "n" and password "p"), else legacy LAPS' ms-Mcs-AdmPwd, whose account is the one the LAPS
    /// policy (lapsGpo) names, "Administrator" when it names none.
    /// </summary>
    public class LapsClient : ILapsClient
    {
        private const string DefaultAdministrator = "Administrator";
        private static readonly string[] Attributes =
            { "msLAPS-Password", "msLAPS-PasswordExpirationTime", "ms-Mcs-AdmPwd", "ms-Mcs-AdmPwdExpirationTime" };

        public LapsCredentialResult GetLocalAdminCredentials(string lapsServer, string lapsGpo, string username, SecureString password, string computerName)
        {
            var result = new LapsCredentialResult();
            try
            {
                using var connection = new LdapConnection(new LdapDirectoryIdentifier(lapsServer))
                {
                    Credential = new NetworkCredential(username, password),
                    AuthType = AuthType.Negotiate
                };
                connection.Bind();
                result.Info.Add($"Connected to {lapsServer} as {username}.");

                var rootDse = (SearchResponse)connection.SendRequest(new SearchRequest(string.Empty, "(objectClass=*)", SearchScope.Base, "defaultNamingContext"));
                var namingContext = rootDse.Entries[0].Attributes["defaultNamingContext"][0].ToString();

                var filter = $"(&(objectCategory=computer)(sAMAccountName={EscapeFilterValue(computerName)}$))";
                var response = (SearchResponse)connection.SendRequest(new SearchRequest(namingContext, filter, SearchScope.Subtree, Attributes));
                if (response.Entries.Count == 0)
                {
                    result.Info.Add($"Computer {computerName} not found under {namingContext}.");
                    return result;
                }

                result.Result = ReadCredential(response.Entries[0], lapsGpo);
                result.Successful = result.Result != null;
                result.Info.Add(result.Successful
                    ? $"LAPS password of {result.Result.UserName} on {computerName} read, valid until {result.Result.ExpirationUtc:u}."
                    : $"Computer {computerName} holds no LAPS password readable by {username}.");
            }
            catch (Exception e) when (e is LdapException or DirectoryOperationException or InvalidOperationException)
            {
                Logger.LogSection(LogSection.Laps, LogLevel.Warning, e, $"Reading the LAPS password of {computerName} from {lapsServer} failed");
                result.Info.Add($"Reading the LAPS password from {lapsServer} failed: {e.Message}");
            }

            return result;
        }

        private static LapsLocalAdminCredential ReadCredential(SearchResultEntry computer, string lapsGpo)
        {
            var windowsLaps = Value(computer, "msLAPS-Password");
            if (!string.IsNullOrEmpty(windowsLaps))
            {
                var json = JObject.Parse(windowsLaps);
                return new LapsLocalAdminCredential
                {
                    UserName = (string)json["n"],
                    Password = (string)json["p"],
                    ExpirationUtc = FileTime(Value(computer, "msLAPS-PasswordExpirationTime"))
                };
            }

            var legacyLaps = Value(computer, "ms-Mcs-AdmPwd");
            if (string.IsNullOrEmpty(legacyLaps))
            {
                return null;
            }

            return new LapsLocalAdminCredential
            {
                UserName = string.IsNullOrWhiteSpace(lapsGpo) ? DefaultAdministrator : lapsGpo,
                Password = legacyLaps,
                ExpirationUtc = FileTime(Value(computer, "ms-Mcs-AdmPwdExpirationTime"))
            };
        }

        private static string Value(SearchResultEntry entry, string attribute) =>
            entry.Attributes.Contains(attribute) && entry.Attributes[attribute].Count > 0 ? entry.Attributes[attribute][0]?.ToString() : null;

        private static DateTime FileTime(string value) =>
            long.TryParse(value, out var fileTime) && fileTime > 0 ? DateTime.FromFileTimeUtc(fileTime) : DateTime.MaxValue;

        /// <summary>
        /// An LDAP filter value with its special characters escaped (RFC 4515).
        /// </summary>
        internal static string EscapeFilterValue(string value) =>
            string.Concat((value ?? string.Empty).Select(c => c is '\\' or '*' or '(' or ')' or '\0' ? $"\\{(int)c:x2}" : c.ToString()));
    }
}
