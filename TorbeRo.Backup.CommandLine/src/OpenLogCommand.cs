/*
 * Builds a diagnostic zip and starts a process on the zip's file name from the zip's folder. The
 * process gets arguments formatted from a mailto resource with the recipient parameter. An empty
 * zip path ends the command quietly. Start failures are logged with their exception and the
 * message is printed.
 */
using System;
using System.Diagnostics;
using System.IO;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine;

/// <summary>
/// Command for sending a diagnostic log to a support.
/// </summary>
public class OpenLogCommand : CommandBase
{
	CommandParameter _paramEmailAddr;

	/// <summary>
	/// Get command parameters
	/// </summary>
	public override CommandParameter GetParameter()
	{
		return new CommandParameter(Resources.strDiag_log_file, Resources.strSend_diagnostic_log_file_to_support_team + Environment.NewLine);
	}

	protected override string GetCommandName
	{
		get
		{
			return Resources.cmd_desc_diag_log_file + Environment.NewLine + Environment.NewLine +
				   Resources.cmd_desc_diag_log_file_det + Environment.NewLine;
		}
	}

	/// <summary>
	/// Fill Parameters collection.
	/// </summary>
	protected override void PrepareRun()
	{
		_paramEmailAddr = new CommandParameter(Resources.strRecipientEmail, Resources.strRecipientAddress);
		// No switch is added, unlike DiagnosticLogCommand's recipient parameter.
		ParameterList().Add(_paramEmailAddr);
		ParameterList().SetStrict(false);
		// Called after this command's own parameter has been added to the list.
		base.PrepareRun();
	}

	/// <summary>
	/// Run the command.
	/// </summary>
	protected override void RunCommand()
	{
        EngineSettings.Instance.Proxer.ApplyProxy();
        // The argument is true exactly when no recipient address was given.
        string diagPath = FileDialog.CreateDiagnosticZip(!_paramEmailAddr.IsFilled());
        // A null or empty path ends the command with no output.
        if (string.IsNullOrEmpty(diagPath))
            return;
        try
        {
            var f = new FileInfo(diagPath);

            WriteLine2(Resources.cmd_StartingToOpenDiagNotepad);
            // The zip is started by its bare file name with its folder as the working directory.
            Process proc = new Process { StartInfo = { FileName = f.Name, WorkingDirectory = f.DirectoryName } };
            proc.StartInfo.Arguments = string.Format(Resources.cmd_FormatMailTo, _paramEmailAddr.GetString());
            proc.Start();
        }
        catch (Exception ex)
        {
            // Both the process setup and Start are inside this try, so either failure is logged
            // with the exception and its message is printed.
            AppLog.LogError(Resources.cmd_FailedSendDiagZip, ex);
            WriteLine2(ex.Message);
        }
	}
}
