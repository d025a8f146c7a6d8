/*
 * Refreshes the MBS account registration from the command line. RunCommand rejects non-MBS
 * products with an error and Finish(false). When an MBS connection is defined, it updates the
 * account, saves settings if the response asks for it, prints whether the registration is new, and
 * then sends Output through GetDefaultAccount. Without a defined connection it does nothing, and
 * any update failure is written as an error with Finish(false).
 */
using System;
using App.Strings;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine.WebService.MBS;
using TorbeRo.Base.CommandLine;

public class MbsAccountCommand : CommandBase {
    /// <summary>
    /// GetDefaultAccount sends this as it is; nothing in this class fills it.
    /// </summary>
    public OutputObjectBase Output = new OutputObjectBase();

    #region Overrides of CommandBase

    public override CommandParameter GetParameter() {
        var parameters = new CommandParameter(StringTable.MbsAccountCommandName(), StringTable.MbsAccountCommandDescription());
        parameters.DoeasNotContainParameters.Add(StringTable.PatchLicenseKey());
        parameters.DoeasNotContainParameters.Add(StringTable.PatchAccessKey());
        return parameters;
    }

    /// <summary>
    /// Lets the command run with no arguments at all.
    /// </summary>
    protected override bool AllowsNoArguments {
        get {
            return true;
        }
    }

    protected override void RunCommand() {
        if(!ProductSettings.GetInstance().IsMbs) {
            var message = StringTable.AccountIdIsNotApplicable();
            ConsoleOutput.WriteLine(message);
            // The message goes both to plain console output and to the error writer.
            ConsoleWriter.WriteError(message, new string[0]);
            Finish(false);
            return;
        }
        if(TorbeRo.Backup.Engine.EngineSettings.Instance.IsMBSConnectionDefined) {
            try {
                var updateResponse = MBSWebHelper.UpdateAccount(null, true, null, true);
                if(updateResponse.NeedToSaveSettings) {
                    TorbeRo.Backup.Engine.EngineSettings.Save();
                    ConsoleOutput.WriteLine(StringTable.MbsRegisterSuccess());
                    AppLog.LogInfo(StringTable.MbsRegisterSuccess());
                }
                else {
                    ConsoleOutput.WriteLine(StringTable.MbsAlreadyRegistered());
                    AppLog.LogInfo(StringTable.MbsAlreadyRegistered());
                }
                GetDefaultAccount();
            }
            catch (Exception ex) {
                // Appending the exception to the string uses its full text, stack trace included.
                ConsoleWriter.WriteError(Resources.strErrorOnUpdatingAccounts + ex, new string[0]);
                Finish(false);
            }
        }
    }
    #endregion

    #region Protected methods

    protected override void PrepareRun() {
        ParameterList().SetDescription(StringTable.CommandUsageEMBS());
        SetDestinationPath(StringTable.CommandUsageMBSAccountID());
        InitializeCommonParameters();
    }
    #endregion

    public void GetDefaultAccount() {
        SendOutput(Output);
    }
}
