/*
 * Sets up an MBS account from command-line parameters and handles an accounts command that lists,
 * refreshes, seeds or renames stored accounts. MbsAccountHelper creates the Windows-auth
 * parameters only when ProductSettings allows them and leaves the rest null, so the later helpers
 * test for null before calling g() on them. ModifyAccount takes one of three paths: AD bridge
 * Windows auth, AD-bridge-less auth, or email and password. It then updates the stored accounts,
 * saves EngineSettings and reloads. AccountsCommand registers its parameters in PrepareRun, which
 * must run before RunCommand reads those fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using App.Strings;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.WebService.MBS;
using TorbeRo.Base.StreamImpl;
using TorbeRo.Client.SG.MBS;

/// <summary>
/// Static only. Its methods work on the parameters they are given and on shared singletons such as
/// EngineSettings.Instance, CredentialStore and LicenseData.
/// </summary>
public static class MbsAccountHelper
{
    /// <summary>
    /// All four out values start as null and stay null when IsMbs is false. The endpoint parameter
    /// uses the same ShowWinAuth check as windowsAuthParam, so the two are either both created or
    /// both null. The password parameter is created whenever IsMbs is true.
    /// </summary>
    public static void BuildAuthOptions(ICommandHandler handler, out CommandParameter windowsAuthParam, out CommandParameter windowsAuthLessParam, out CommandParameter adBridgeEndpointParam, out CommandParameter windowsPasswordParam)
    {
        windowsPasswordParam = null;
        windowsAuthParam = null;
        windowsAuthLessParam = null;
        adBridgeEndpointParam = null;
        if (ProductSettings.A().IsMbs)
        {
            AccountFeatures.A(true);
            if (ProductSettings.A().ShowWinAuth)
            {
                windowsAuthParam = new CommandParameter(StringTable.Text215(), StringTable.Text216(), true);
                handler.A(windowsAuthParam);
            }
            if (ProductSettings.A().ShowWinAuthLess)
            {
                windowsAuthLessParam = new CommandParameter(StringTable.Text217(), StringTable.Text218(), true);
                handler.A(windowsAuthLessParam);
            }
            if (ProductSettings.A().ShowWinAuth)
            {
                adBridgeEndpointParam = new CommandParameter(StringTable.Text219(), Resources.strAdBridgeEndpointParameterDescription);
                handler.A(adBridgeEndpointParam);
            }
            windowsPasswordParam = new CommandParameter(StringTable.Text220(), StringTable.Text221(), true);
            windowsPasswordParam.D(false);
            handler.A(windowsPasswordParam);
        }
    }

    /// <summary>
    /// When endpointParam.g() is false, the endpoint comes from SGOwnerID: it is upper-cased,
    /// formatted into a template and passed through OwnerIdHasher.D. If that fails, a message is
    /// printed and the same exception is rethrown. Otherwise endpointParam.F() is used as given.
    /// The login is GetToken's return value and the password is its out value.
    /// </summary>
    public static string RequestAdBridgeToken(CommandParameter endpointParam, out string login, out string password)
    {
        string text;
        if (!endpointParam.g())
        {
            try
            {
                text = OwnerIdHasher.D(string.Format(StringTable.Text222(), (object)EngineSettings.SGOwnerID.ToString().ToUpper()));
            }
            catch
            {
                ConsoleWriter.A(StringTable.Text223(), new string[0]);
                throw;
            }
        }
        else
            text = endpointParam.F();
        ADBridgeHelper adBridgeHelper = new ADBridgeHelper(text);
        login = adBridgeHelper.GetToken(out password);
        return text;
    }

    /// <summary>
    /// The two Windows options may not both be given. When no MBS connection exists yet and both
    /// Windows options were created but neither is given, email and a password are required. The
    /// checks run in a set order, so missing all three gives strAuthMethodNotSpecified, and giving
    /// only an email gives the password error. If either Windows parameter is null, no credential
    /// check runs.
    /// </summary>
    public static void ValidateAccountOptions(CommandParameter windowsAuthParam, CommandParameter windowsAuthLessParam, CommandParameter emailParam, CommandParameter passwordParam, CommandParameter encryptedPasswordParam, CommandParameter loginParam)
    {
        if (windowsAuthParam != null && windowsAuthLessParam != null && (windowsAuthParam.g() && windowsAuthLessParam.g()))
            throw new ArgumentException(string.Format(StringTable.Text224(), (object)windowsAuthParam.A(), (object)windowsAuthLessParam.A()));
        if (!EngineSettings.Instance.IsMBSConnectionDefined)
        {
            if (windowsAuthParam != null && !windowsAuthParam.g() && (windowsAuthLessParam != null && !windowsAuthLessParam.g()))
            {
                if (!emailParam.g() && !passwordParam.g() && !encryptedPasswordParam.g())
                    throw new ArgumentException(Resources.strAuthMethodNotSpecified);
                if (!emailParam.g())
                    throw new ArgumentException(Resources.strUser_email_is_not_specified);
                if (!passwordParam.g() && !encryptedPasswordParam.g())
                    throw new ArgumentException(Resources.strUser_password_is_not_specified);
            }
        }
        else if (loginParam.g())
            ConsoleWriter.a(Resources.strAccountIsAlreadyDefined, new string[0]);
    }

    /// <summary>
    /// The token is requested first, so a failing AD bridge call leaves every setting untouched.
    /// This method changes EngineSettings in memory but does not call EngineSettings.Save;
    /// ModifyAccount does that after it returns.
    /// </summary>
    public static void ConfigureMbsWindowsAuth(CommandParameter endpointParam)
    {
        string username;
        string password;
        string url = RequestAdBridgeToken(endpointParam, out username, out password);
        string environmentUser = Environment.UserName;
        // This throws after the token has been fetched but before any setting or credential is
        // written.
        if (EditionProvider.A(ConsoleMode2.ProductEdition.MBS) == null)
            throw new Exception(StringTable.Text225());
        UpdateAccountResult result = MBSWebHelper.UpdateAccount((ICancelable)null, false, (List<SGConnection>)null, true);
        // Each connection returned by UpdateAccount gets the AD bridge login and password. These
        // same connections are the ones saved at the end.
        foreach (SGConnection connection in result.Connections)
        {
            connection.SGLogin = username;
            connection.SGPassword = password;
        }
        // The value 1 marks the AD bridge mode; ConfigureAdBridgeLessAuth writes 2 and clears the
        // endpoint instead.
        EngineSettings.Instance.MBSWindowsAuthentication = (byte)1;
        EngineSettings.Instance.MBSWindowsEndpoint = url;
        EngineSettings.Instance.MBSUserDisplayName = environmentUser;
        CredentialStore.A().A(username, password);
        ApplyDefaultEdition(username, password);
        MBSWebHelper.SaveNewSGConnecetions((IEnumerable<SGConnection>)result.Connections);
    }

    /// <summary>
    /// The proxy is applied first, so every later web call in this method goes through it. An email
    /// or a password given together with the Windows option is rejected before anything changes.
    /// </summary>
    public static void ModifyAccount(CommandParameter emailParam, CommandParameter windowsAuthParam, CommandParameter passwordParam, CommandParameter encryptedPasswordParam, CommandParameter sslParam, CommandParameter adBridgeEndpointParam, CommandParameter windowsAuthLessParam, CommandParameter backupPathParam)
    {
        EngineSettings.Instance.Proxer.ApplyProxy();
        string winEmail = null;
        string winPassword = null;
        if (emailParam.g())
        {
            if (windowsAuthParam != null && windowsAuthParam.g())
                throw new Exception(string.Format(StringTable.Text226(), (object)emailParam.A(), (object)windowsAuthParam.A()));
            winEmail = emailParam.F();
        }
        if (passwordParam.g() || encryptedPasswordParam.g())
        {
            if (windowsAuthParam != null && windowsAuthParam.g())
                throw new Exception(string.Format(StringTable.Text226(), (object)passwordParam.A(), (object)windowsAuthParam.A()));
            // When both a plain and an encrypted password are given, the plain one wins. The
            // encrypted one is only passed through SizeFormatter2.c when no plain one exists.
            if (passwordParam.g())
            {
                winPassword = passwordParam.F();
            }
            else
            {
                if (encryptedPasswordParam.g())
                    winPassword = SizeFormatter2.c(encryptedPasswordParam.F(), LicenseManager<LicenseService>.F());
            }
        }
        // Credentials are stored here only when both values are non-empty. An email given without
        // a password stores nothing here.
        if (!string.IsNullOrEmpty(winEmail) && !string.IsNullOrEmpty(winPassword))
            CredentialStore.A().A(winEmail, winPassword);
        // useSsl defaults to true, and only sslParam.k() can change it. It feeds the plain
        // UpdateAccount call and, when sslParam is given, every stored account.
        bool useSsl = true;
        if (sslParam.g())
            useSsl = sslParam.k();
        if (windowsAuthParam != null && windowsAuthParam.g())
        {
            ConfigureMbsWindowsAuth(adBridgeEndpointParam);
        }
        else if (windowsAuthLessParam != null && windowsAuthLessParam.g())
        {
            // On failure the auth-less helper has already printed its message. Returning here
            // skips the account updates, EngineSettings.Save and the reload, so nothing is saved.
            if (!ConfigureAdBridgeLessAuth())
                return;
        }
        else
        {
            MBSWebHelper.UpdateAccount((ICancelable)null, true, (List<SGConnection>)null, useSsl);
            // winEmail and winPassword can still be null here if their parameters were not given;
            // ApplyDefaultEdition receives them as they are.
            ApplyDefaultEdition(winEmail, winPassword);
        }
        if (sslParam.g() || backupPathParam.g())
        {
            // Every entry in Accounts is touched, including non-storage connections. Each one is
            // passed to UpdateAccounts before the single Save call below.
            foreach (BaseConnection account in EngineSettings.Instance.Accounts)
            {
                if (sslParam.g())
                    account.UseSSL = useSsl;
                if (backupPathParam.g())
                    account.BackupPath = backupPathParam.F();
                EngineSettings.Instance.UpdateAccounts(account, false);
            }
        }
        EngineSettings.Save();
        // ReloadHelper.C sits in finally, so it runs even when EditionProvider.A throws. That
        // exception still propagates and the success message is not printed.
        try
        {
            EditionProvider.A(ConsoleMode2.ProductEdition.MBS);
        }
        finally
        {
            ReloadHelper.C();
        }
        ConsoleOutput.A(Resources.Account_is_successfully_modified);
    }

    /// <summary>
    /// GetEditions runs before the license list is read. For the MBSLegacy edition, a product whose
    /// A() equals a fixed text is tried first. If that finds nothing, or the edition is another
    /// one, B() is compared with DefaultEdition ignoring case, so "pro" matches "PRO". With no
    /// match, only a warning is logged and DefaultProductID keeps its old value.
    /// </summary>
    private static void ApplyDefaultEdition(string login, string password)
    {
        MBSWebHelper.GetEditions(login, password);
        var compatibleEditions = LicenseService.A().B().ToList();

        ProductInfo edition = null;

        if (TordaFenBackupConfig.Edition == ConsoleMode2.ProductEdition.MBSLegacy)
        {
            edition = compatibleEditions.FirstOrDefault(item => ((ProductIdentity)item).A().Equals(StringTable.Text229()));
        }

        if (edition == null)
        {
            edition = compatibleEditions.FirstOrDefault(item => string.Equals(item.B(), MBSWebHelper.DefaultEdition, StringComparison.OrdinalIgnoreCase));
        }

        if (edition != null)
        {
            LicenseData.Instance.DefaultProductID = ((ProductIdentity)edition).A();
            LicenseData.StaticSave();
            AppLog.LogInfo((object)string.Format(StringTable.Text227(), (object)edition.A()));
        }
        else
            AppLog.LogWarn((object)string.Format(StringTable.Text228(), (object)MBSWebHelper.DefaultEdition));
    }

    /// <summary>
    /// Returns false only when ADBridgeLessException is caught; any other exception propagates to
    /// the caller. Credentials and settings are written only after the try block succeeds. Unlike
    /// the AD bridge path, this path passes the existing SGConnection accounts to UpdateAccount and
    /// saves that list.
    /// </summary>
    public static bool ConfigureAdBridgeLessAuth()
    {
        ADBridgeLessHelper adBridgeLessHelper = new ADBridgeLessHelper();
        string sid;
        string token;
        List<SGConnection> list;
        try
        {
            ADLessResponse adLessResponse = adBridgeLessHelper.GetToken();
            sid = adLessResponse.SID;
            token = adLessResponse.Token;
            if (EditionProvider.A(ConsoleMode2.ProductEdition.MBS) == null)
                throw new Exception(StringTable.Text225());
            // The new List snapshots the SGConnection accounts at this moment. The same list
            // object is later passed to SaveNewSGConnecetions.
            list = new List<SGConnection>(EngineSettings.Instance.Accounts.OfType<SGConnection>());
            foreach (SGConnection sgConnection in MBSWebHelper.UpdateAccount((ICancelable)null, false, list, true).Connections)
            {
                sgConnection.SGLogin = sid;
                // Every connection returned here gets the SID as its login and the token as its
                // password. The token is also kept in the credential store (the CredentialStore
                // call after the try block) and is passed to ApplyDefaultEdition.
                sgConnection.SGPassword = token;
            }
        }
        catch (ADBridgeLessHelper.ADBridgeLessException ex)
        {
            ConsoleOutput.A(ex.Message);
            return false;
        }
        CredentialStore.A().A(sid, token);
        EngineSettings.Instance.MBSWindowsAuthentication = (byte)2;
        EngineSettings.Instance.MBSWindowsEndpoint = string.Empty;
        EngineSettings.Instance.MBSUserDisplayName = Environment.UserName;
        ApplyDefaultEdition(sid, token);
        MBSWebHelper.SaveNewSGConnecetions((IEnumerable<SGConnection>)list);
        return true;
    }
}


/// <summary>
/// RunCommand acts on only the first given option, in this order: list, name, seeding, rename. The
/// impersonation option is applied before that choice is made.
/// </summary>
public class AccountsCommand : CommandBase
{
    private CommandParameter listAccountsParam;

    private CommandParameter accountNameParam;

    private CommandParameter seedingAccountParam;

    private CommandParameter renameFilesAccountParam;

    private CommandParameter impersonationParam;

    private CommandParameter bucketParam;

    /// <summary>
    /// Each call builds a new parameter and adds two entries through a(), so callers do not share
    /// one instance.
    /// </summary>
    public override CommandParameter GetParameter()
    {
        CommandParameter result = new CommandParameter(StringTable.Text230(), StringTable.Text231());

        result.a().Add(StringTable.Text232());
        result.a().Add(StringTable.Text233());

        return result;
    }

    [SpecialName]
    protected override string GetCommandName()
    {
        return StringTable.Text234();
    }

    protected override void RunCommand()
    {
        AccountsList accountsList = new AccountsList();

        if (impersonationParam.g())
        {
            // This runs before any branch, whichever account option follows.
            ImpersonationState.A(impersonationParam.F());
        }

        if (listAccountsParam.g())
        {
            if (ProductSettings.A().IsMbs)
            {
                // The MBS user text is kept for the structured output and also printed.
                // CredentialStore.A().C is called once for each.
                accountsList.MbsUser = string.Format(StringTable.Text235(), (object)CredentialStore.A().C((ICancelable)null));
                WriteLineFormat(StringTable.Text235(), new object[] { CredentialStore.A().C((ICancelable)null) });
            }

            WriteLine2(StringTable.Text236());

            int i = 1;

            // Non-storage connections are filtered out here, so the NonStorageConnection arm of
            // the status expression is not reached for listed accounts. Numbering starts at 1.
            var accounts = EngineSettings.Instance.Accounts
                .Where(c => !c.NonStorageConnection);

            foreach (BaseConnection account in accounts)
            {
                RestoreSession validator = new RestoreSession(account);

                bool isValid;
                string exceptionString = null;

                try
                {
                    isValid = ((IBackupSource)validator).a().IsValid();
                }
                catch (Exception exc)
                {
                    isValid = false;

                    ConsoleWriter.A(StringTable.Text237(), new string[] { exc.Message });

                    exceptionString = string.Format(StringTable.Text237(), exc.Message);
                }

                // spaceUsed starts as a fixed fallback text. It is replaced by H(false) or, when H
                // throws, by a formatted error text.
                string spaceUsed = StringTable.Text200();

                try
                {
                    spaceUsed = validator.H(false).ToString();
                }
                catch (Exception exc)
                {
                    spaceUsed = string.Format(StringTable.Text238(), exc.Message);
                }

                // Invalid and restore-only accounts get Text239, and valid writable ones get
                // spaceUsed. For example, a valid account that is not restore-only has status
                // equal to H(false).ToString().
                string status = string.Format(
                    account.NonStorageConnection
                        ? StringTable.Text239()
                        : isValid
                            ? account.IsRestoreOnly
                                ? StringTable.Text239()
                                : spaceUsed
                            : StringTable.Text239());

                // A valid restore-only account shows Text240 wrapped around Text239, while an
                // invalid one shows Text239 on its own.
                string statusText = isValid
                            ? string.Format(StringTable.Text240(), status)
                            : StringTable.Text239();

                // statusText is appended to the format template itself, and placeholders 0, 1 and
                // 2 take the index, ID and DisplayName. Because i++ is a post-increment, the first
                // line prints 1 and the counter then becomes 2.
                string line = string.Format(StringTable.Text241() + statusText,
                    i++, account.ID, account.DisplayName);

                accountsList.AddAccountToList(account.ID, account.DisplayName, status, exceptionString);

                WriteLine2(line);
            }

            // When cKa is set, the collected list is also serialized in the cKB format and written
            // to standard output, after the console lines above.
            if (OutputSettings.cKa)
            {
                OutputSettings.cKb = OutputSerializer<AccountsList>.GetString(accountsList, OutputSettings.cKB);

                CommandOutput.ToOutputContentType(OutputSettings.cKB, OutputType.StdOut);

                CommandOutput.ToOutput(OutputSettings.cKb, OutputSettings.cKB, OutputType.StdOut);
            }
        }
        else if (accountNameParam.g())
        {
            // FindAccountByName prints its own message on a miss, so a null result just ends the
            // command.
            BaseConnection connection = FindAccountByName(accountNameParam.F());
            if (connection != null)
            {
                RefreshAccount(bucketParam, connection);
            }
        }
        else if (seedingAccountParam.g())
        {
            BaseConnection connection = FindAccountByName(seedingAccountParam.F());

            if (connection != null)
            {
                // The lambda registered through IJob.A writes each string payload to the console.
                // It is attached before IJob.a is called, and the account is refreshed afterward.
                SeedingJob job = new SeedingJob(connection, bucketParam.f());

                ((IJob)job).A((EventHandler<EventArgs<string>>)((obj, e) => Console.WriteLine(e.Params)));

                ((IJob)job).a();

                RefreshAccount(bucketParam, connection);
            }
        }
        else if (renameFilesAccountParam.g())
        {
            BaseConnection connection = FindAccountByName(renameFilesAccountParam.F());

            if (connection != null)
            {
                // Minio, Backblaze and OpenStack connections are refused with a message, and the
                // method returns without running a job or a refresh.
                if (connection is MinioConnection || connection is BackblazeConnection || connection is OpenStackConnection)
                {
                    ConsoleWriter.A(Resources.SeedingRenameFilesInCloudNotSupported, new string[] { connection.DisplayName });

                    return;
                }

                RenameJob job = new RenameJob(connection, bucketParam.f());

                ((IJob)job).A((EventHandler<EventArgs<string>>)((obj, e) => Console.WriteLine(e.Params)));

                ((IJob)job).a();

                RefreshAccount(bucketParam, connection);
            }
        }
    }

    /// <summary>
    /// listAccountsParam is registered before InitializeCommonParameters, and the remaining options
    /// come after it. base.PrepareRun is called last, once every field that RunCommand reads has
    /// been assigned.
    /// </summary>
    protected override void PrepareRun()
    {
        listAccountsParam = new CommandParameter(StringTable.Text242(), StringTable.Text243());

        listAccountsParam.a().Add(StringTable.Text244());

        this.ParameterList().A(listAccountsParam);
        this.InitializeCommonParameters();

        accountNameParam = new CommandParameter(StringTable.Text245(), StringTable.Text246());

        accountNameParam.a().Add(StringTable.Text247());

        this.ParameterList().A(accountNameParam);

        seedingAccountParam = new CommandParameter(StringTable.Text248(), StringTable.Text249());

        seedingAccountParam.D(ConsoleMode2.aJ());

        this.ParameterList().A(seedingAccountParam);

        renameFilesAccountParam = new CommandParameter(StringTable.Text250(), StringTable.Text251());

        this.ParameterList().A(renameFilesAccountParam);

        impersonationParam = new CommandParameter(StringTable.Text252(), StringTable.Text253());

        impersonationParam.a().Add(StringTable.Text254());

        impersonationParam.B(true);

        this.ParameterList().A(impersonationParam);

        bucketParam = new CommandParameter(StringTable.Text255(), StringTable.Text256());
        bucketParam.a().Add(StringTable.Text257());
        this.ParameterList().A(bucketParam);

        base.PrepareRun();
    }

    /// <summary>
    /// Prints the account name and applies the proxy. When ConnectionTester.B() is true, it prints
    /// a message and stops without testing. Otherwise it tests with buckets.f() and prints
    /// tester.A() together with a size read from a fresh RestoreSession.
    /// </summary>
    private void RefreshAccount(CommandParameter buckets, BaseConnection connection)
    {
        WriteLineFormat(StringTable.Text258(), new object[] { connection.DisplayName });

        EngineSettings.Instance.Proxer.ApplyProxy();

        if (ConnectionTester.B())
        {
            ConsoleWriter.a(StringTable.Text259(), new string[0]);

            return;
        }

        ConnectionTester tester = new ConnectionTester(connection, (string)null);

        tester.A((Action<ConnectionContext>)null, buckets.f(), true);

        RestoreSession validator = new RestoreSession(connection);

        WriteLineFormat(StringTable.Text260(), new object[] { tester.A(), SizeFormatter.A(validator.H(false)) });
    }

    /// <summary>
    /// Matching ignores case and stops at the first hit, so with duplicate display names the
    /// earliest in Accounts wins; for example, "backup" matches "Backup". A miss prints a message
    /// and returns null.
    /// </summary>
    private BaseConnection FindAccountByName(string name)
    {
        BaseConnection result = null;

        foreach (BaseConnection connection in EngineSettings.Instance.Accounts)
        {
            if (string.Compare(connection.DisplayName, name, StringComparison.OrdinalIgnoreCase) == 0)
            {
                result = connection;

                break;
            }
        }

        if (result != null)
        {
            return result;
        }

        ConsoleWriter.a(StringTable.Text261(), new string[] { name });
        return null;
    }

    /// <summary>
    /// The out account holds whatever GetAccountByID returns, which is null for an unknown id. In
    /// that case the result text contains only the id.
    /// </summary>
    public string DescribeAccountById(Guid id, out BaseConnection account)
    {
        string result;

        BaseConnection connection;

        account = connection = EngineSettings.Instance.GetAccountByID(id);

        if (connection != null)
        {
            result = string.Format(StringTable.Text262(), (object)(account = EngineSettings.Instance.GetAccountByID(id)).DisplayName, (object)id);
        }
        else
            result = string.Format(StringTable.Text263(), (object)id);

        return result;
    }
}
