/*
 * Finds the last logged-on users of a scanned Windows asset and writes them to the database.
 * GetLastLogon runs four lookups in a fixed order: logged-in users, then a management-agent WMI
 * method, then remote user events, then a credential-based query through UserScanner. All four
 * share one logonUsers list. Each lookup compares names against that list case-insensitively, and
 * only a name not yet in the list is inserted and appended. The first name found, from whichever
 * lookup runs first, becomes the asset's current user through UpdateTblComputerUser. Each lookup
 * catches and logs its own exceptions, so one failure does not stop the later ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.Versioning;
using Ralvorix.PowerShell;
using Ralvorix.Scanning.Windows.UserScanning;
using PrineMex.Utilities.Wmi;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;

namespace PrineMex.BL;

public sealed class LogonManager : ILogonManager
{
    /// <summary>
    /// Only GetLastLogonByComputerSystem uses this scanner, and one instance serves every call on
    /// this manager.
    /// </summary>
    private readonly UserScanner _userScanner;

    [SupportedOSPlatform("windows")]
    public LogonManager()
    {
        _userScanner = new UserScanner();
    }

    [SupportedOSPlatform("windows")]
    public void GetLastLogon(IScanningAsset myScanningAsset, IDbConnection sqlCon, IDB db)
    {
        var logonUsers = new List<string>();
        Logger.LogSection(LogSection.LastLogonUser, LogLevel.L7, myScanningAsset, StringLookup.bfa(1317178701),
            LoggingType.Console);
        try
        {
            // The three WMI-based lookups share this disposer, so the objects they enumerate are
            // released together when the try block ends.
            using var wmiObjects = new ManagementObjectDisposer();
            GetLastLogonFromLoggedInUsers(myScanningAsset, sqlCon, db, wmiObjects, logonUsers);
            GetLastLogonByComputerManagementAgent(myScanningAsset, sqlCon, db, wmiObjects, logonUsers);
            GetLastLogonByRemoteUserEvent(myScanningAsset, sqlCon, db, wmiObjects, logonUsers);
        }
        catch (Exception ex)
        {
            Logger.DBG(myScanningAsset, ex);
        }

        // Runs outside the try so it still gets a chance even if the WMI block throws. It sees
        // whatever names the earlier lookups already added.
        GetLastLogonByComputerSystem(myScanningAsset, sqlCon, db, logonUsers);

        // logonUsers[0] is the earliest name added, so a logged-in user outranks names found by
        // the later lookups.
        if (logonUsers.Count > 0) UpdateTblComputerUser(myScanningAsset, logonUsers[0], sqlCon, db);
    }

    [SupportedOSPlatform("windows")]
    private void GetLastLogonByComputerSystem(IScanningAsset myScanningAsset, IDbConnection sqlCon, IDatabase db,
        List<string> logonUsers)
    {
        try
        {
            var credentials = myScanningAsset.Credentials.Get(CredentialType.Windows);
            // With no Windows credentials there is nothing to authenticate with, so the lookup is
            // only logged.
            if (credentials == null || !credentials.Any())
            {
                Logger.LogSection(LogSection.LastLogonUser, LogLevel.L7, myScanningAsset,
                    StringLookup.bfa(1317178659), LoggingType.Console);
                return;
            }

            foreach (var credential in credentials)
            {
                // Credentials with an empty user name or an empty password string are skipped
                // rather than sent to the scanner.
                if (string.IsNullOrEmpty(credential.Username) || string.IsNullOrEmpty(credential.Password?.ToString()))
                    continue;

                using var domainUsernameSecure = CommonFunctions.CreateSecureString(credential.Username);

                // Targets the FQDN when the asset has one and falls back to the IP address
                // otherwise.
                var userLogon = _userScanner.GetLastestUserLogon(
                    string.IsNullOrEmpty(myScanningAsset.FQDN) ? myScanningAsset.IpAddress : myScanningAsset.FQDN,
                    new List<SecureCredentials>
                    {
                        new SecureCredentials(domainUsernameSecure, credential.Password)
                    });

                if (userLogon == null || string.IsNullOrEmpty(userLogon.User)) continue;

                // A name already collected ends the whole method, not just this credential, so the
                // remaining credentials are not tried.
                if (logonUsers.Any(user => user.Equals(userLogon.User, System.StringComparison.InvariantCultureIgnoreCase)))
                {
                    Logger.LogSection(LogSection.LastLogonUser, LogLevel.L7, myScanningAsset,
                        StringLookup.bfa(1317178822) + userLogon.User, LoggingType.Console);
                    return;
                }

                Logger.LogSection(LogSection.LastLogonUser, LogLevel.L7, myScanningAsset,
                    StringLookup.bfa(1317178782) + userLogon.User, LoggingType.Console);
                // The cast back to IDB holds because GetLastLogon passes its IDB argument through
                // this IDatabase parameter.
                InsertLogonUser(myScanningAsset, userLogon.User, sqlCon, (IDB)db);
                logonUsers.Add(userLogon.User);
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(myScanningAsset, ex);
        }
    }

    [SupportedOSPlatform("windows")]
    private void GetLastLogonByRemoteUserEvent(IScanningAsset myScanningAsset, IDbConnection sqlCon, IDatabase db,
        ManagementObjectDisposer wmiObjects, List<string> logonUsers)
    {
        // Assets flagged IsWin2000 skip this lookup entirely and only log that fact.
        if (!myScanningAsset.IsWin2000)
        {
            var sqlRDU = StringLookup.bfa(1317178962);

            try
            {
                // ReturnImmediately with Rewindable false gives a forward-only enumeration. The
                // timeout comes from ScanUtils settings.
                foreach (var mo in wmiObjects.Get(sqlRDU, myScanningAsset.WmiInfo.OmsWMI,
                             new System.Management.EnumerationOptions
                             { ReturnImmediately = true, Rewindable = false, Timeout = ScanUtils.GetWmiQueryTimeoutFromSettingsOrDefaultTo3Minutes() }))
                {
                    Logger.LogSection(LogSection.LastLogonUser, LogLevel.L7, myScanningAsset,
                        StringLookup.bfa(1317178895) + StringLookup.bfa(1317179131) +
                        StringLookup.bfa(1317068416) + mo[StringLookup.bfa(1317179090)], LoggingType.Console);
                    // A separate disposer per outer result releases the inner query's objects at
                    // the end of each iteration.
                    using var rdu = new ManagementObjectDisposer();
                    // The inner query text is built by splicing a property of the outer result
                    // between lookup strings. The if/else below is the body of this unbraced
                    // foreach.
                    foreach (var mo2 in rdu.Get(StringLookup.bfa(1317179072) +
                                 StringLookup.bfa(1317179131) + StringLookup.bfa(1317179065) +
                                 mo[StringLookup.bfa(1317179090)] + StringLookup.bfa(1317179049),
                                 myScanningAsset.WmiInfo.OmsWMI,
                                 ManagementObjectDisposer.DefaultEnumerationSettings))
                        if (mo2?[StringLookup.bfa(1317112657)] == null ||
                            string.IsNullOrWhiteSpace(mo2[StringLookup.bfa(1317112657)].ToString()))
                        {
                            Logger.LogSection(LogSection.LastLogonUser, LogLevel.L7, myScanningAsset,
                                StringLookup.bfa(1317179234), LoggingType.Console);
                        }
                        else
                        {
                            var userName = mo2[StringLookup.bfa(1317112657)].ToString();
                            // Passes false so the case-insensitive Contains test in
                            // GetLastLogonByQueryResultObject is not applied. Only its StartsWith
                            // test remains.
                            GetLastLogonByQueryResultObject(myScanningAsset, sqlCon, db, userName,
                                StringLookup.bfa(1317179131), logonUsers, false);
                        }
                }
            }
            catch (Exception ex)
            {
                Logger.DBG(myScanningAsset, ex);
            }
        }
        else
            Logger.LogSection(LogSection.LastLogonUser, LogLevel.L7, myScanningAsset,
                StringLookup.bfa(1317179196), LoggingType.Console);
    }

    [SupportedOSPlatform("windows")]
    private void GetLastLogonByComputerManagementAgent(IScanningAsset myScanningAsset, IDbConnection sqlCon, IDatabase db,
        ManagementObjectDisposer wmiObjects, List<string> logonUsers)
    {
        try
        {
            var condition = StringLookup.bfa(1317179136);
            foreach (var mo in wmiObjects.Get(condition, myScanningAsset.WmiInfo.OmsWMI,
                         new System.Management.EnumerationOptions
                         { ReturnImmediately = true, Rewindable = false, Timeout = ScanUtils.GetWmiQueryTimeoutFromSettingsOrDefaultTo3Minutes() }))
            {
                // InvokeMethod fills this two-slot array as the method's output arguments.
                var strArray = new string[2];
                ((System.Management.ManagementObject)mo).InvokeMethod(StringLookup.bfa(1317179330), strArray);
                // Element 1 is placed before the separator and element 0 after it. This is the
                // same separator GetLastLogonByQueryResultObject puts between UserDomain and
                // UserName.
                var text = strArray[1] + StringLookup.bfa(1317031678) + strArray[0];
                // When both slots come back empty or null, the text is the separator alone, and
                // that result is skipped.
                if (!string.Equals(StringLookup.bfa(1317031678), text, System.StringComparison.InvariantCultureIgnoreCase))
                    GetLastLogonByQueryResultObject(myScanningAsset, sqlCon, db, text, StringLookup.bfa(1317179315),
                        logonUsers);
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(myScanningAsset, ex);
        }
    }

    [SupportedOSPlatform("windows")]
    private void GetLastLogonFromLoggedInUsers(IScanningAsset myScanningAsset, IDbConnection sqlCon, IDatabase db,
        ManagementObjectDisposer wmiObjectDisposer, List<string> logonUsers)
    {
        try
        {
            foreach (var mo in wmiObjectDisposer.Get(StringLookup.bfa(1317175309),
                         myScanningAsset.WmiInfo.OmsWMI, ManagementObjectDisposer.DefaultEnumerationSettings))
            {
                // Results where this property is missing or blank are only logged.
                if (mo?[StringLookup.bfa(1317074918)] == null ||
                    string.IsNullOrWhiteSpace(mo[StringLookup.bfa(1317074918)].ToString()))
                {
                    Logger.LogSection(LogSection.LastLogonUser, LogLevel.L7, myScanningAsset,
                        StringLookup.bfa(1317175517), LoggingType.Console);
                }
                else if (mo[StringLookup.bfa(1317074918)].ToString().ToLowerInvariant()
                         .Contains(StringLookup.bfa(1317179311)))
                {
                    Logger.LogSection(LogSection.LastLogonUser, LogLevel.L7, myScanningAsset,
                        StringLookup.bfa(1317175462) + mo[StringLookup.bfa(1317069098)],
                        LoggingType.Console);
                }
                else
                {
                    Logger.LogSection(LogSection.LastLogonUser, LogLevel.L7, myScanningAsset,
                        StringLookup.bfa(1317175675) + mo[StringLookup.bfa(1317069098)],
                        LoggingType.Console);
                    // The user name is read from a different property than the one tested above.
                    var fullLoggedInUsername = mo[StringLookup.bfa(1317069098)].ToString();

                    if (fullLoggedInUsername != null && !logonUsers.Any(user =>
                            user.Equals(fullLoggedInUsername, System.StringComparison.InvariantCultureIgnoreCase)))
                    {
                        InsertLogonUser(myScanningAsset, fullLoggedInUsername, sqlCon, (IDB)db);
                        logonUsers.Add(fullLoggedInUsername);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(myScanningAsset, ex);
        }
    }

    private void GetLastLogonByQueryResultObject(IScanningAsset myScanningAsset, IDbConnection sqlCon, IDatabase db,
        string userFromQuery, string wmiQuery, List<string> logonUsers, bool userFromQueryIsDomainUsername = true)
    {
        var domainUsername = userFromQuery;
        // This test only writes a log entry. It does not stop the checks below, so a matching name
        // can still be inserted.
        if ((userFromQueryIsDomainUsername && domainUsername.ToLowerInvariant().Contains(StringLookup.bfa(1317179311))) ||
            domainUsername.StartsWith(StringLookup.bfa(1317179311), System.StringComparison.InvariantCultureIgnoreCase))
            Logger.LogSection(LogSection.LastLogonUser, LogLevel.L7, myScanningAsset,
                StringLookup.bfa(1317179269) + wmiQuery + StringLookup.bfa(1317068416) +
                domainUsername, LoggingType.Console);

        // The account the scan itself runs as is logged and never recorded as a logon user.
        if (domainUsername.Equals(myScanningAsset.UserDomain + StringLookup.bfa(1317031678) + myScanningAsset.UserName, System.StringComparison.InvariantCultureIgnoreCase))
            Logger.LogSection(LogSection.LastLogonUser, LogLevel.L7, myScanningAsset,
                StringLookup.bfa(1317175396) + wmiQuery + StringLookup.bfa(1317068416) +
                domainUsername, LoggingType.Console);
        else if (logonUsers.Any(user => user.Equals(domainUsername, System.StringComparison.InvariantCultureIgnoreCase)))
            Logger.LogSection(LogSection.LastLogonUser, LogLevel.L7, myScanningAsset,
                StringLookup.bfa(1317175372) + wmiQuery + StringLookup.bfa(1317068416) +
                domainUsername, LoggingType.Console);
        else
        {
            Logger.LogSection(LogSection.LastLogonUser, LogLevel.L7, myScanningAsset,
                StringLookup.bfa(1317175316) + wmiQuery + StringLookup.bfa(1317068416) +
                domainUsername, LoggingType.Console);
            // Only a name that is neither the scanning account nor already collected is written
            // and appended.
            InsertLogonUser(myScanningAsset, domainUsername, sqlCon, (IDB)db);
            logonUsers.Add(domainUsername);
        }
    }

    public void InsertLogonUser(IScanningAsset myScanningAsset, string domainUserName, IDbConnection sqlCon, IDB db)
    {
        var splitDomainUserName = domainUserName.Split('\\');
        //Insert the domain user and user name in the database
        try
        {
            string domain;
            string userName;

            switch (splitDomainUserName.Length)
            {
                case 1:
                    domain = string.Empty;
                    userName = splitDomainUserName[0];
                    break;
                case 3:
                    domain = splitDomainUserName[1];
                    userName = splitDomainUserName[2];
                    break;
                default:
                    domain = splitDomainUserName[0];
                    userName = splitDomainUserName[1];
                    break;
            }

            // Any exception from splitting or inserting is logged here and not rethrown to the
            // caller.
            InsertLogonUserWithDomainAndUsername(myScanningAsset, domain, userName, sqlCon, db);
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, StringLookup.bfa(1317175628));
        }
    }

    public void InsertLogonUserWithDomainAndUsername(IScanningAsset myScanningAsset, string domain, string username,
        IDbConnection sqlCon, IDB db)
    {
        using (var dbCommand = db.NewDbCommand())
        {
            dbCommand.CommandText = StringLookup.bfa(1317175559);

            // Writes the asset id, user name, domain and IP address. A null IP address is stored
            // as an empty string.
            db.AddParameterWithValue(dbCommand, StringLookup.bfa(1317035447), myScanningAsset.AssetIdNumeric);
            db.AddParameterWithValue(dbCommand, StringLookup.bfa(1317137527), username);
            db.AddParameterWithValue(dbCommand, StringLookup.bfa(1317036126), domain);
            db.AddParameterWithValue(dbCommand, StringLookup.bfa(1317081626), myScanningAsset.IpAddress ?? string.Empty);
            // The command runs on the caller's connection as given. A failed execute is logged and
            // swallowed.
            dbCommand.Connection = (DbConnection)sqlCon;
            try
            {
                dbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.DBG(ex, StringLookup.bfa(1317175699));
            }
        }
    }

    public void InsertLogonUserWithLogonTime(int assetId, string ipAddress, string domain, string username, System.DateTime logonTime,
        IDbConnection sqlCon, IDB db)
    {
        // A null or empty user name writes nothing.
        if (string.IsNullOrEmpty(username)) return;

        using (var dbCommand = db.NewDbCommand())
        {
            dbCommand.CommandText = StringLookup.bfa(1317175934);

            db.AddParameterWithValue(dbCommand, StringLookup.bfa(1317035447), assetId);
            db.AddParameterWithValue(dbCommand, StringLookup.bfa(1317137527), username);
            db.AddParameterWithValue(dbCommand, StringLookup.bfa(1317036126), domain);
            db.AddParameterWithValue(dbCommand, StringLookup.bfa(1317081626), ipAddress ?? string.Empty);
            // Same parameters as InsertLogonUserWithDomainAndUsername plus the logon time, with
            // its own command text.
            db.AddParameterWithValue(dbCommand, StringLookup.bfa(1317176033), logonTime);
            dbCommand.Connection = (DbConnection)sqlCon;
            try
            {
                dbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.DBG(ex, StringLookup.bfa(1317175699));
            }
        }
    }

    public void UpdateTblComputerUser(IScanningAsset myScanningAsset, string domainUsername, IDbConnection sqlCon,
        IDB db)
    {
        // The command is created before the try and disposed at the end, so the outer catch paths
        // still reach the Dispose call.
        var dbCommand = db.NewDbCommand();
        // As in InsertLogonUser, a name with no backslash is stored with an empty domain.
        var splitDomainUsername = domainUsername.Split('\\');
        try
        {
            string domain;
            string userName;

            // Same split rules as InsertLogonUser, tested in a different order.
            if (splitDomainUsername.Length == 3)
            {
                domain = splitDomainUsername[1];
                userName = splitDomainUsername[2];
            }
            else if (splitDomainUsername.Length == 1)
            {
                domain = string.Empty;
                userName = splitDomainUsername[0];
            }
            else
            {
                domain = splitDomainUsername[0];
                userName = splitDomainUsername[1];
            }

            dbCommand.CommandText = StringLookup.bfa(1317176016);

            db.AddParameterWithValue(dbCommand, StringLookup.bfa(1317035447), myScanningAsset.AssetIdNumeric);
            db.AddParameterWithValue(dbCommand, StringLookup.bfa(1317137527), userName);
            db.AddParameterWithValue(dbCommand, StringLookup.bfa(1317137511), domain);
            dbCommand.Connection = (DbConnection)sqlCon;
            try
            {
                // The asset's UserDomain and UserName are set before the command executes, so they
                // change even if the update then fails.
                myScanningAsset.UserDomain = domain;
                myScanningAsset.UserName = userName;
                dbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.DBG(ex, StringLookup.bfa(1317176177));
            }
        }
        catch (Exception ex)
        {
            // Failures building the command are logged separately from failures executing it.
            Logger.DBG(ex, StringLookup.bfa(1317176120));
        }

        dbCommand?.Dispose();
    }
}
