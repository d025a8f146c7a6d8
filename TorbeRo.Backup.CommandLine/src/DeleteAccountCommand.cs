/*
 * Deletes one stored account chosen by its display name. OnPreRun registers the account parameter
 * from ParameterRegistry and marks the command invalid without parameters. RunCommand applies the
 * proxy settings and finds the first account whose DisplayName equals the value. It deletes and
 * logs that account, then saves EngineSettings.
 */
using System;
using System.Linq;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;

public class DeleteAccountCommand : CommandBase
{
    public override CommandParameter GetParameter()
    {
        return new CommandParameter(Resources.strDeleteAccountCommand, Resources.DeleteAccount_GetParameter_Delete_account_command + Environment.NewLine);
    }

    protected override void OnPreRun()
    {
        ParameterRegistry registry = new ParameterRegistry();
        ConnectionParameter = registry.GetParameterInfo(ParameterRegistry.ParameterType.Account);
        ParameterList().Add(ConnectionParameter);
        ParameterList().IsValidWithoutParameters = false;

        base.OnPreRun();
    }

    protected override string GetCommandName()
    {
        return Resources.strDeleteAccountCommandHelp;
    }

    /// <summary>
    /// Writes an error when the account parameter was not given, then the base check decides the
    /// result.
    /// </summary>
    protected override bool CheckMasterPassword()
    {
        if (!ConnectionParameter.IsSet)
        {
            ConsoleWriter.WriteError(Resources.strDeleteWasNotAccessParameter);
        }

        return base.CheckMasterPassword();
    }

    protected override void RunCommand()
    {
        try
        {
            var deleteName = ConnectionParameter.Value;
            EngineSettings.Instance.Proxer.ApplyProxy();
            // string.Equals is ordinal and case-sensitive, so "Backup" does not match an account
            // shown as "backup".
            BaseConnection account = EngineSettings.Instance.Accounts.FirstOrDefault(p => p.DisplayName.Equals(deleteName));
            if (account == null)
            {
                ConsoleWriter.WriteError(String.Format(Resources.EditAccount_Run_Account_not_found, deleteName));
                Finish(false);
                return;
            }

            EngineSettings.Instance.DeleteAccount(account);
            WriteLine2(String.Format(Resources.DeleteAccount_Run_Account_is_deleted, deleteName));
            AppLog.LogNotice(String.Format(Resources.wordAccountRemoved, deleteName));
        }
        catch (Exception ex)
        {
            ConsoleWriter.WriteError(ex.Message);
        }

        // Runs after both a successful deletion and a caught exception, but not after the
        // not-found return.
        EngineSettings.Save();
    }
}
