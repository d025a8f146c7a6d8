/*
 * Lists stored network share credentials and can test whether each share is reachable. PrepareRun
 * registers a simple flag and a test flag, and CheckMasterPassword refuses to run unless at least
 * one of them is given; RunCommand itself reads only the test flag. Each share's path and login
 * are printed and collected into ShareList, tested and disconnected when asked. Finally the list
 * is sent as structured output through GetDefaultAccount.
 */
using System;
using App.Strings;
using TorbeRo.Backup.Engine;
using Output = TorbeRo.Backup.CommandLine.Output;
using Properties = TorbeRo.Backup.CommandLine.Properties;

public class ListNetworkCredentialsCommand : CommandBase
{
    private CommandParameter simpleParameter;
    private CommandParameter testParameter;

    public override CommandParameter GetParameter() {
        return new CommandParameter(
            StringTable.LookupString1928(),
            Properties.Resources.strListNetworkCredentials_GetParameter_List_network_credentials);
    }

    protected override void PrepareRun()
    {
        simpleParameter = new CommandParameter(StringTable.Text245(), Properties.Resources.strListNetworkCredentials_Argument_Simple);
        simpleParameter.GetAliases().Add(StringTable.LookupString1929());
        ParameterList().Add(simpleParameter);
        testParameter = new CommandParameter(StringTable.LookupString1767(), Properties.Resources.strListNetworkCredentials_Argument_Test);
        testParameter.GetAliases().Add(StringTable.LookupString1930());
        ParameterList().Add(testParameter);
        this.InitializeCommonParameters();
        ParameterList().SetRequired(false);
        base.PrepareRun();
    }

    protected override bool CheckMasterPassword() {
        // With neither flag the command prints an error and the help, marks the run failed and
        // stops before the base check.
        if (!simpleParameter.IsSpecified() && !testParameter.IsSpecified()) {
            ConsoleWriter.WriteError(Properties.Resources.strListNetworkCredentials_Arguments_are_not_specified);
            WriteLine2(ParameterList().GetHelp());
            Finish(false);
            return false;
        }
        return base.CheckMasterPassword();
    }


    protected override string GetCommandName() {
        return Properties.Resources.strListNetworkCredentialsCommandHelp;

    }

    protected override void RunCommand() {
        WriteNewLine();
        WriteLine2(Properties.Resources.strListNetworkCredentials_Credentials_existing);
        WriteNewLine();
        var networkSettings =
            EngineSettings.Instance.GetAllNetworkShares(null);
        // Every stored share is listed; the null argument to GetAllNetworkShares is passed as it
        // stands.
        foreach (var networkShare in networkSettings) {
            WriteLineFormat(
                Properties.Resources.strfListNetworkCredentials_Credentials_share, networkShare.Share);
            WriteLineFormat(
                Properties.Resources.strfListNetworkCredentials_Credentials_login, networkShare.Login);
            var networkShareExt = new Output.NetWorkShareExt {
                    Login = networkShare.Login,
                    Share = networkShare.Share,
                };
            if (testParameter.IsSpecified()) {
                WriteRaw(Properties.Resources.strListNetworkCredentials_Credentials_test);
                bool available;
                try {
                    // A null or empty error string means the share is available; any other text is
                    // printed as a warning.
                    string lastError = StatusNotifier.CheckNetworkShare(networkShare.Share, networkShare.Login,
                                            networkShare.Password, true, EngineSettings.FileName);
                    available= String.IsNullOrEmpty(lastError);
                    if (!available)
                        ConsoleWriter.WriteWarning(lastError);
                }
                catch (Exception ex) {
                    ConsoleWriter.WriteError(ex.Message);
                    Finish(false);
                    return;
                }

                WriteLine2(available
                          ? Properties.Resources.strListNetworkCredentials_Credentials_share_is_available
                          : Properties.Resources.strListNetworkCredentials_Credentials_share_is_not_available);
                // Available is set only when testing, so without the test flag the output entries
                // leave it unset.
                networkShareExt.Available = available ? StringTable.LookupString1564() : StringTable.LookupString1563();
                // The connection opened for the test is closed before moving to the next share.
                networkShare.Disconnect();
            }
            // Entries are added whether or not they were tested.
            ShareList.Shares.Add(networkShareExt);
            WriteNewLine();
        }
        GetDefaultAccount();
    }

    #region Output XML

    /// <summary>
    /// Sends the accumulated ShareList, despite what the method name suggests.
    /// </summary>
    public void GetDefaultAccount() {
        SendOutput<Output.NetWorkShareList>(ShareList);
    }

    /// <summary>
    /// Created once per command instance and only appended to, so each call to RunCommand adds to
    /// the same list.
    /// </summary>
    public Output.NetWorkShareList ShareList = new Output.NetWorkShareList();

    #endregion
}
