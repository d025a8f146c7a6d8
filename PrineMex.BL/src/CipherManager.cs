/*
 * Looks for enabled TLS cipher suites that appear in a fixed list, first on the local machine and
 * then on the SQL Server host named by a connection's data source. Suite names come from a
 * PowerShell Get-TlsCipherSuite query run through PsRunner, with the first and last characters of
 * each item stripped before matching. Any matches are logged at Info level. Exceptions from either
 * check are caught and logged rather than passed on.
 */
using Ralvorix.PowerShell;
using PrineMex.Logging;
using PrineMex.Utilities;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;

namespace PrineMex.BL;

public class CipherManager(IDateTimeService dateTimeService)
{
    /// <summary>
    /// Matching is exact and case-sensitive, and a suite that is not in this array is never
    /// reported.
    /// </summary>
    private static readonly string[] WeakCipherSuites =
    {
        "TLS_RSA_WITH_AES_256_GCM_SHA384",
        "TLS_RSA_WITH_AES_128_GCM_SHA256",
        "TLS_RSA_WITH_AES_128_CBC_SHA256",
        "TLS_RSA_WITH_AES_256_CBC_SHA256",
        "TLS_RSA_WITH_AES_128_CBC_SHA",
        "TLS_RSA_WITH_AES_256_CBC_SHA",
        "TLS_RSA_WITH_3DES_EDE_CBC_SHA",
        "TLS_RSA_WITH_NULL_SHA256",
    };

    public void CheckForWeakCiphers(IDbConnection starterSqlConnection)
    {
        try
        {
            // If the local check throws, the SQL host check is skipped.
            CheckWindowsCipherSuites();
            CheckSqlCipherSuites(starterSqlConnection);
        }
        catch (Exception e)
        {
            Logger.Error("Error while checking cipher suites", e);
        }
    }

    internal static IEnumerable<string> QueryWeakCiphers(string hostName)
    {
        SecureCredentials? credentials = null;
        var result = new PsRunner().Execute(
            string.IsNullOrEmpty(hostName) ? "localhost" : hostName,
            new List<SecureCredentials> { credentials },
            @"Get-TlsCipherSuite | Select-Object Name");

        // A null result gives an empty sequence, and the Select runs only when the sequence is
        // enumerated.
        return result == null
            ? []
            : result.Items.Select(i => RemoveFirstAndLastCharacter(i.ToString()));
    }

    internal static IEnumerable<string> GetFilteredCiphers(string hostName)
    {
        return QueryWeakCiphers(hostName).Where(c => WeakCipherSuites.Contains(c));
    }

    private void CheckWindowsCipherSuites()
    {
        // A null host becomes "localhost" in QueryWeakCiphers, and ToArray keeps the query from
        // running a second time for the Join.
        var weakCiphersFromHost = GetFilteredCiphers(null).ToArray();
        if (weakCiphersFromHost.Any())
        {
            Logger.Info(
                $"Weak ciphers found for hostname {Dns.GetHostName()}. List of weak ciphers: {string.Join(Environment.NewLine, weakCiphersFromHost)}");
        }
    }

    private void CheckSqlCipherSuites(IDbConnection starterSqlConnection)
    {
        var connectionStringBuilder = new SqlConnectionStringBuilder(starterSqlConnection.ConnectionString);
        // For example, "db1.corp.local\INST" becomes "db1.corp.local", and the next step shortens
        // it to "db1". An IP address is kept as it is.
        var sqlServer = connectionStringBuilder?.DataSource?.Split('\\')[0];

        if (string.Equals(sqlServer, "labelserver", StringComparison.InvariantCultureIgnoreCase) ||
            string.Equals("localhost", sqlServer, StringComparison.InvariantCultureIgnoreCase))
        {
            return;
        }

        sqlServer = IPAddress.TryParse(sqlServer, out _) ? sqlServer : sqlServer.Split('.')[0];
        
        string hostName = Dns.GetHostName();
        var hostAdresses = Dns.GetHostAddresses(hostName);
        // A SQL host that is this machine was already covered by the local check.
        if (string.Equals(hostName, sqlServer, StringComparison.InvariantCultureIgnoreCase) ||
            hostAdresses.Any(a => a.ToString() == sqlServer))
        {
            return;
        }

        var weakCiphersFromHost = GetFilteredCiphers(sqlServer);

        if (weakCiphersFromHost.Any())
        {
            Logger.Info(
                $"Weak ciphers found for hostname {sqlServer}. List of weak ciphers: {string.Join(Environment.NewLine, weakCiphersFromHost)}");
        }
    }


    /// <summary>
    /// For example, "[ab]" becomes "ab". Strings of two characters or fewer are returned unchanged.
    /// </summary>
    private static string RemoveFirstAndLastCharacter(string str)
    {
        return !string.IsNullOrEmpty(str) && str.Length > 2 ? str.Substring(1, str.Length - 2) : str;
    }
}
