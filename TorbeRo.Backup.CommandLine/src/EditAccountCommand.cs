/*
 * Edits one stored storage account from the command line. PrepareRun creates the option fields and
 * registers them in a fixed order, CheckMasterPassword stops early when no account name was given,
 * and RunCommand finds the account by display name, copies each option that was set onto it, and
 * saves the engine settings. The credential options map to different properties depending on the
 * connection's concrete type, and some options are ignored for types they don't fit. Exceptions
 * raised while editing are caught and only their message is printed.
 */
using System;
using App.Strings;

public class EditAccountCommand : CommandBase {
    /// <summary>
    /// Returns the parameter that names this command on the command line, with its help text.
    /// </summary>
    public override CommandParameter GetParameter() {
        return new CommandParameter(StringTable.LookupString1480(), TorbeRo.Backup.CommandLine.Properties.Resources.EditAccount_GetParameter_Edit_account_command);
    }
    
    /// <summary>
    /// Every option field is created here, so RunCommand depends on PrepareRun having run first;
    /// base.PrepareRun is called only after all options are in the list.
    /// </summary>
    protected override void PrepareRun() {
        accountNameParameter = new CommandParameter(StringTable.Text305(), TorbeRo.Backup.CommandLine.Properties.Resources.EditAccount_Run_accountName_Account_name_to_edit);
        ParameterList().Add(accountNameParameter);
        
        newAccountNameParameter = new CommandParameter(StringTable.Text125(), TorbeRo.Backup.CommandLine.Properties.Resources.EditAccount_Run_newAccountName_Rename_account);
        ParameterList().Add(newAccountNameParameter);
        
        accessKeyParameter = new CommandParameter(StringTable.Text314(), TorbeRo.Backup.CommandLine.Properties.Resources.strAccessKeyParameterDescription);
        // The access key and the secret key are both marked secret.
        accessKeyParameter.SetSecret(true);
        ParameterList().Add(accessKeyParameter);
        
        secretKeyParameter = new CommandParameter(StringTable.Text315(), TorbeRo.Backup.CommandLine.Properties.Resources.strSecretKeyParameterDescription);
        secretKeyParameter.SetSecret(true);
        ParameterList().Add(secretKeyParameter);
        
        servicePointParameter = new CommandParameter(StringTable.Text316(), TorbeRo.Backup.CommandLine.Properties.Resources.strServicePointParameterDescription);
        ParameterList().Add(servicePointParameter);
        
        bucketParameter = new CommandParameter(StringTable.Text337(), TorbeRo.Backup.CommandLine.Properties.Resources.strBackupNameParameterDescription);
        ParameterList().Add(bucketParameter);
        
        backupPrefixParameter = new CommandParameter(StringTable.Text340(), TorbeRo.Backup.CommandLine.Properties.Resources.strBackupPrefixParameterDescription);
        ParameterList().Add(backupPrefixParameter);
        
        sslParameter = new CommandParameter(StringTable.Text341(), TorbeRo.Backup.CommandLine.Properties.Resources.strSslParameterDescription);
        ParameterList().Add(sslParameter);
        
        // Sorting is turned off so the options stay in the order they were added above.
        ParameterList().SetSorted(false);
        
        base.PrepareRun();
    }
    
    /// <summary>
    /// The account name is the only option this command requires; when it is missing, the error is
    /// printed and the base master-password check never runs.
    /// </summary>
    protected override bool CheckMasterPassword() {
        if (!accountNameParameter.IsSet()) {
            ConsoleWriter.WriteError(TorbeRo.Backup.CommandLine.Properties.Resources.strAccountNameIsNotSpecifed);
            return false;
        }
        
        return base.CheckMasterPassword();
    }

    protected override string GetCommandName() {
        return TorbeRo.Backup.CommandLine.Properties.Resources.strEditAccountCommandHelp;
    }
    
    protected override void RunCommand() {
        // Nothing is done when CheckIsRunning reports true.
        if (CheckIsRunning()) {
            return;
        }
        
        try {
            // The engine's proxy settings are applied before any account is looked up or changed.
            TorbeRo.Backup.Engine.EngineSettings.Instance.Proxer.ApplyProxy();
            
            TorbeRo.Backup.Engine.Cloud.Connection.BaseConnection account = null;
            // The search is a linear scan with string.Equals, which is ordinal and case-sensitive,
            // so "Backup" does not match "backup". When two accounts share a display name, the
            // first one in enumeration order is edited.
            foreach (var candidate in TorbeRo.Backup.Engine.EngineSettings.Instance.Accounts) {
                if (candidate.DisplayName.Equals(accountNameParameter.GetValue())) {
                    account = candidate;
                    break;
                }
            }
            
            // When no display name matched, the requested name goes into the error text and the
            // command finishes with failure.
            if (account == default(TorbeRo.Backup.Engine.Cloud.Connection.BaseConnection)) {
                ConsoleWriter.WriteError(string.Format(TorbeRo.Backup.CommandLine.Properties.Resources.
                              EditAccount_Run_Account_not_found, accountNameParameter.GetValue()));
                Finish(false);
                return;
            }
            
            // The rename is applied to the found object and takes effect through the
            // UpdateAccounts and Save calls at the end.
            if (newAccountNameParameter.IsSet()) {
                account.DisplayName = newAccountNameParameter.GetValue();
            }
            
            // The access key goes to Key on S3, Scality and Walrus; AccountName on Azure;
            // BackblazeAccountId on Backblaze; UserName on OpenStack; and AccessKey on Google.
            // File-system accounts are left unchanged. Any other type is cast to
            // S3CommonConnection, and if it is outside that hierarchy the cast throws
            // InvalidCastException, which the catch below reports.
            if (accessKeyParameter.IsSet()) {
                if (account is TorbeRo.Backup.Engine.Cloud.Connection.S3Connection) {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.S3Connection)account).Key = accessKeyParameter.GetValue();
                } else if (account is TorbeRo.Backup.Engine.Cloud.Connection.AzureConnection) {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.AzureConnection)account).AccountName = accessKeyParameter.GetValue();
                } else if (account is TorbeRo.Backup.Engine.Cloud.Connection.BackblazeConnection) {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.BackblazeConnection)account).BackblazeAccountId = accessKeyParameter.GetValue();
                } else if (account is TorbeRo.Backup.Engine.Cloud.Connection.OpenStackConnection) {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.OpenStackConnection)account).UserName = accessKeyParameter.GetValue();
                } else if (account is TorbeRo.Backup.Engine.Cloud.Connection.FileSystemConnection) {
                    // no key to mofify for file system account
                } else if (account is TorbeRo.Backup.Engine.Cloud.Connection.GoogleConnection) {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.GoogleConnection)account).AccessKey = accessKeyParameter.GetValue();
                } else if (account is TorbeRo.Backup.Engine.Cloud.Connection.ScalityConnection) {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.ScalityConnection)account).Key = accessKeyParameter.GetValue();
                } else if (account is TorbeRo.Backup.Engine.Cloud.Connection.WalrusConnection) {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.WalrusConnection)account).Key = accessKeyParameter.GetValue();
                } else {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.S3CommonConnection)account).Key = accessKeyParameter.GetValue();
                }
            }
            
            // The secret key goes to SecretKey on S3, Google and S3CommonConnection; ApiKey on
            // OpenStack; SharedKey on Azure; and ApplicationKey on Backblaze. Scality and Walrus
            // have no branch of their own here, so they reach the S3CommonConnection test. Unlike
            // the access-key chain, an unmatched type is only logged and no exception is thrown.
            if (secretKeyParameter.IsSet()) {
                if (account is TorbeRo.Backup.Engine.Cloud.Connection.S3Connection) {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.S3Connection)account).SecretKey = secretKeyParameter.GetValue();
                } else if (account is TorbeRo.Backup.Engine.Cloud.Connection.OpenStackConnection) {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.OpenStackConnection)account).ApiKey = secretKeyParameter.GetValue();
                } else if (account is TorbeRo.Backup.Engine.Cloud.Connection.AzureConnection) {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.AzureConnection)account).SharedKey = secretKeyParameter.GetValue();
                } else if (account is TorbeRo.Backup.Engine.Cloud.Connection.BackblazeConnection) {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.BackblazeConnection)account).ApplicationKey = secretKeyParameter.GetValue();
                } else if (account is TorbeRo.Backup.Engine.Cloud.Connection.FileSystemConnection) {
                    // no key to mofify for file system account
                } else if (account is TorbeRo.Backup.Engine.Cloud.Connection.GoogleConnection) {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.GoogleConnection)account).SecretKey = secretKeyParameter.GetValue();
                } else if (account is TorbeRo.Backup.Engine.Cloud.Connection.S3CommonConnection) {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.S3CommonConnection)account).SecretKey = secretKeyParameter.GetValue();
                } else {
                    // Only a log entry with the type name is written, so the remaining options are
                    // still applied and saved.
                    AppLog.LogErrorFormat(StringTable.LookupString1481(), account.GetType());
                }
            }
            
            // The service point is set only on Walrus and S3CommonConnection accounts, and it is
            // ignored without a message for every other type.
            if (servicePointParameter.IsSet()) {
                if (account is TorbeRo.Backup.Engine.Cloud.Connection.WalrusConnection) {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.WalrusConnection)account).ServicePoint = servicePointParameter.GetValue();
                } else if (account is TorbeRo.Backup.Engine.Cloud.Connection.S3CommonConnection) {
                    ((TorbeRo.Backup.Engine.Cloud.Connection.S3CommonConnection)account).ServicePoint = servicePointParameter.GetValue();
                }
            }
            
            // The bucket is set on every account type except file-system accounts.
            if (bucketParameter.IsSet()) {
                if (!(account is TorbeRo.Backup.Engine.Cloud.Connection.FileSystemConnection)) {
                    account.Bucket = bucketParameter.GetValue();
                }
            }
            
            if (backupPrefixParameter.IsSet()) {
                account.BackupPath = backupPrefixParameter.GetValue();
            }
            
            // SSL is changed only when the account reports IsSupportSSL, and the value is read
            // with GetBool; otherwise the option is ignored.
            if (sslParameter.IsSet()) {
                if (account.IsSupportSSL) {
                    account.UseSSL = sslParameter.GetBool();
                }
            }
            
            // The edited account is passed to UpdateAccounts before the settings are saved, and
            // the success line is printed only if both calls return without throwing.
            TorbeRo.Backup.Engine.EngineSettings.Instance.UpdateAccounts(account, false);
            TorbeRo.Backup.Engine.EngineSettings.Save();
            
            WriteLine2(TorbeRo.Backup.CommandLine.Properties.Resources.Account_is_successfully_modified);
        } catch (Exception ex) {
            // Any exception from the lookup, a cast, the update or the save ends here, and only
            // its message is printed.
            ConsoleWriter.WriteError(ex.Message);
        }
    }
    
    /// <summary>
    /// These option fields are set in PrepareRun and read in CheckMasterPassword and RunCommand.
    /// </summary>
    private CommandParameter accountNameParameter;
    private CommandParameter newAccountNameParameter;
    private CommandParameter accessKeyParameter;
    private CommandParameter secretKeyParameter;
    private CommandParameter servicePointParameter;
    private CommandParameter bucketParameter;
    private CommandParameter backupPrefixParameter;
    private CommandParameter sslParameter;

}
