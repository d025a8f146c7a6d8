/*
 * Registers a console command that stores a login and password for a network share in the engine
 * settings and reports the result. PrepareRun declares the share, login and password parameters.
 * CheckMasterPassword refuses the run if any of them is disabled or empty, before handing over to
 * the base check. RunCommand then normalizes the share path, replaces the entry whose Share string
 * matches or appends a new one, and saves the settings. EditOutput is filled during RunCommand and
 * sent by GetDefaultAccount at the end.
 */
using System;
using App.Strings;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine;
using TorbeRo.Client.Options;

/// <summary>
/// Adds network share credentials
/// </summary>
public class AddNetworkCredentialsCommand : CommandBase
{
    // Share path
    private CommandParameter ArgumentShare;
    // Share login
    private CommandParameter ArgumentLogin;
    // Share password
    private CommandParameter ArgumentPassword;

    /// <summary>
    /// Gets the name of command line args switch name
    /// </summary>
    /// <returns>Command line argument</returns>
    public override CommandParameter GetParameter()
    {
        return new CommandParameter(StringTable.LoadString572(), Resources.strAddNetworkCredentials_GetParameter_Add_network_credentials);
    }

    /// <summary>
    /// Initialize command line arguments
    /// </summary>
    protected override void PrepareRun()
    {
        ArgumentShare = new CommandParameter(StringTable.Text125(), Resources.strAddNetworkCredentials_Argument_Specify_share_path);
        ArgumentShare.Validation.Add(StringTable.LoadString573());
        ParameterList().Add(ArgumentShare);

        ArgumentLogin = new CommandParameter(StringTable.Text242(), Resources.strAddNetworkCredentials_Argument_Specify_share_login);
        ArgumentLogin.Validation.Add(StringTable.LoadString574());
        ParameterList().Add(ArgumentLogin);

        ArgumentPassword = new CommandParameter(StringTable.Text311(), Resources.strAddNetworkCredentials_Argument_Specify_share_password);
        ArgumentPassword.Validation.Add(StringTable.Text254());
        // Only the password is flagged Required here; the share and login are still refused when
        // empty, by CheckMasterPassword.
        ArgumentPassword.Required = true;
        ParameterList().Add(ArgumentPassword);
        InitializeCommonParameters();
        ParameterList().SetBaseOutput(false);

        base.PrepareRun();
    }

    /// <summary>
    /// Gets command help string
    /// </summary>
    protected override string GetCommandName
    {
        get { return Resources.strAddNetworkCredentialsCommandHelp; }
    }

    /// <summary>
    /// Command to run
    /// </summary>
    protected override void RunCommand()
    {
        try
        {
            // Trim separators
            ArgumentShare.SetValue(ArgumentShare.GetValue().Trim('\\'));
            // Add prefix
            ArgumentShare.SetValue(StringTable.LoadString575() + ArgumentShare.GetValue());
            var set = new NetworkCredentialsSettings()
                          {
                              Share = ArgumentShare.GetValue(),
                              Login = ArgumentLogin.GetValue(),
                              Password = ArgumentPassword.GetValue()
                          };
            // Record user name
            EditOutput.Share.Login = ArgumentLogin.GetValue();
            bool isReplaced = false;
            // Add share properties to list
            int index = 0;
            // Looks for an existing entry with String.Equals, which is ordinal and case-sensitive,
            // so a share differing only in letter case is added as a new entry; index stops at the
            // first match and is only used when one is found.
            foreach (NetworkCredentialsSettings network in EngineSettings.Instance.NetworkShares)
            {
                if (network.Share.Equals(set.Share))
                {
                    isReplaced = true;
                    break;
                }
                index++;
            }
            if (isReplaced)
            {
                // Overwriting at the found index keeps the share's position in the list and avoids
                // a second entry for it.
                EngineSettings.Instance.NetworkShares[index] = set;
                WriteLineFormat(Resources.strfAddNetworkCredentials_Credentials_replased, set.Share);
                // Info receives the resource format string itself; the share name reaches the
                // output through Share.Share below.
                EditOutput.Info = Resources.strfAddNetworkCredentials_Credentials_replased;
            }
            else
            {
                EngineSettings.Instance.NetworkShares.Add(set);
                WriteLineFormat(Resources.strfAddNetworkCredentials_Credentials_added, set.Share);
                EditOutput.Info = Resources.strfAddNetworkCredentials_Credentials_added;
            }

            EditOutput.Share.Share = set.Share;
            // Settings are saved only after the list is changed; if Save throws, the catch reports
            // the message and the output is never sent.
            EngineSettings.Save();
            GetDefaultAccount();
        }
        catch (Exception ex)
        {
            ConsoleWriter.WriteError(ex.Message);
            Finish(false);
        }
    }

    /// <summary>
    /// Check whether argument are correct
    /// </summary>
    /// <returns>Result</returns>
    protected override bool CheckMasterPassword()
    {
        // Checks run share, login, password in that order and stop at the first failure, so only
        // one error is written per run; a disabled parameter fails the same way as an empty one.
        if (!ArgumentShare.Enabled || string.IsNullOrEmpty(ArgumentShare.GetValue()))
        {
            ConsoleWriter.WriteError(Resources.strAddNetworkCredentials_Argument_Validation_name);
            return false;
        }

        if (!ArgumentLogin.Enabled || string.IsNullOrEmpty(ArgumentLogin.GetValue()))
        {
            ConsoleWriter.WriteError(Resources.strAddNetworkCredentials_Argument_Validation_login);
            return false;
        }
        if (!ArgumentPassword.Enabled || string.IsNullOrEmpty(ArgumentPassword.GetValue()))
        {
            ConsoleWriter.WriteError(Resources.strAddNetworkCredentials_Argument_Validation_password);
            return false;
        }
        return base.CheckMasterPassword();
    }

    /// <summary>
    /// Print out
    /// </summary>
    public new void GetDefaultAccount()
    {
        // Sends EditOutput, which RunCommand filled with the login, the final share path and the
        // Info text.
        SendOutput<NetWorkShareEdit>(EditOutput);
    }

    public NetWorkShareEdit EditOutput = new NetWorkShareEdit();
}
