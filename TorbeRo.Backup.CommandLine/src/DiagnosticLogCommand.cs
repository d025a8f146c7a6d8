/*
 * Sends a diagnostic log to support from the command line. PrepareRun registers the parameters:
 * SMTP user, recipient address, SMTP password, SMTP server, connection id and an
 * installation-details switch. CheckMasterPassword refuses to run unless log sending is allowed
 * and both the SMTP user and the recipient are given. RunCommand then builds a DiagnosticRequest.
 * When a connection id is given, it attaches two temp files that list the cloud files under that
 * connection's plain and encrypted backup prefixes. ListCloudFiles writes each of these listings.
 * The message body is built from the SMTP server and password, and the request is sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using App.Strings;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;

/// <summary>
/// Command for sending a diagnostic log to a support.
/// </summary>
public class DiagnosticLogCommand : CommandBase
{
	/// <summary>
	/// Each of these fields is assigned in PrepareRun, so PrepareRun must run before
	/// CheckMasterPassword or RunCommand reads them.
	/// </summary>
	CommandParameter _paramSmtpServer;
	CommandParameter _paramEmailAddr;
	CommandParameter _paramSmtpUser;
	CommandParameter _paramSmtpPass;
	CommandParameter _paramConnectionsIDs;
	CommandParameter _paramAddInstallationInfo;

	/// <summary>
	/// Get command parameters
	/// </summary>
	public override CommandParameter GetParameter()
	{
		return new CommandParameter(Resources.strDiagnostic_log, Resources.strDiagnostic_log_desc);
	}

	/// <summary>
	/// Fill Parameters collection.
	/// </summary>
	protected override void PrepareRun()
	{
		ParameterList().AddDescription("This command used to send diagnostic information to the TordaFen Lab support" + Environment.NewLine + Environment.NewLine + "Switch /c allows to attach specific cloud connection definition logs as well. Connection definition logs contain logs errors that appeared on connection test.\r\n\r\nSMTP parameters are optional and are helpful in case of SMTP relay failure." + Environment.NewLine);
		_paramSmtpUser = new CommandParameter(Resources.strSmtp_User, Resources.strSmtp_user_name_on_server);
		_paramSmtpUser.Switches().Add("smtp_user");
		ParameterList().Add(_paramSmtpUser);
		_paramEmailAddr = new CommandParameter(Resources.strRecipientEmail, Resources.strRecipientAddress);
		_paramEmailAddr.Switches().Add("email_address");
		ParameterList().Add(_paramEmailAddr);
		_paramSmtpPass = new CommandParameter(Resources.strSmtp_password, Resources.strSmtp_server_user_password);
		_paramSmtpPass.Switches().Add("smtp_pass");
		ParameterList().Add(_paramSmtpPass);
		_paramSmtpServer = new CommandParameter(Resources.strSMTP_server, Resources.strSmtp_server_address);
		_paramSmtpServer.Switches().Add("smtp_server");
		ParameterList().Add(_paramSmtpServer);
		// The connection id parameter uses the same name and switch string-table entries as
		// PlanStatusCommand's current-status parameter.
		_paramConnectionsIDs = new CommandParameter(StringTable.Text242(), Resources.cmd_parameter_connection_id);
		_paramConnectionsIDs.Switches().Add(StringTable.Text244());
		ParameterList().Add(_paramConnectionsIDs);
		// The third constructor argument is set only for this parameter. RunCommand treats it as
		// present or absent through IsFilled.
		_paramAddInstallationInfo = new CommandParameter(Resources.cmd_parameter_include_installation_details, Resources.cmd_parameter_include_installation_details_description, true);
		_paramAddInstallationInfo.Switches().Add("i");
		ParameterList().Add(_paramAddInstallationInfo);
		SetDestinationPath(StringTable.DiagnosticLogDestination());
		ParameterList().SetStrict(false);
	}

	protected override string GetCommandName
	{
		get
		{
			return StringTable.DiagnosticLogCommandName();
		}
	}

	protected override bool CheckMasterPassword()
	{
		// Returns false at once when log sending is not allowed. Otherwise both field checks below
		// always run, so a missing user and a missing address each print their own error before
		// false is returned.
		if (!ValidateLogSending())
		{
			return false;
		}
		bool isValid = true;
		if (!_paramSmtpUser.IsFilled())
		{
			ConsoleWriter.WriteError(StringTable.SmtpUserMissing());
			isValid = false;
		}
		if (!_paramEmailAddr.IsFilled())
		{
			ConsoleWriter.WriteError(StringTable.EmailAddressMissing());
			isValid = false;
		}
		return isValid;
	}

	/// <summary>
	/// Run the command.
	/// </summary>
	protected override void RunCommand()
	{
		try
		{
			// Applied first, so that listing cloud files for attachments and sending the log both
			// use the configured proxy.
			EngineSettings.Instance.Proxer.ApplyProxy();
			DiagnosticRequest sender = new DiagnosticRequest();
			DiagnosticService.DiagnosticMessage args;
			if (_paramConnectionsIDs.IsFilled())
			{
				// GetConnectionAttachments is lazy. Each iteration of this loop runs one
				// ListCloudFiles call, so the two listings happen here, before the "starting to
				// send" line.
				foreach (Tuple<string, string> tuple in GetConnectionAttachments(_paramConnectionsIDs.GetString()))
				{
					sender.Attachments().Add(new EmailRecipient(tuple.Item1, tuple.Item2, true));
				}
			}
			WriteLine2(Resources.strStarting_to_send_the_diagnostic_log);
			args = new DiagnosticService.DiagnosticMessage();
			args.IsShow = true;
			// Each unfilled parameter falls back to the stored notification settings: the email
			// for the recipient and the user name for the customer address.
			args.RecipientAddress = _paramEmailAddr.IsFilled() ? _paramEmailAddr.GetString() : EngineSettings.Instance.NotificationSettings.Email;
			args.CustomerEmail = _paramSmtpUser.IsFilled() ? _paramSmtpUser.GetString() : EngineSettings.Instance.NotificationSettings.UserName;
			args.EmailMessage = PrepareDiagnosticLogMsg(_paramSmtpPass, _paramSmtpServer);
			args.AskConfirmation = false;
			// True whenever the installation-details switch was supplied on the command line.
			args.SendAdditionalSystemInfo = _paramAddInstallationInfo.IsFilled();
			((DiagnosticService)sender).SendDiagLog(args);
			// Reached only if SendDiagLog returns without throwing. Any exception from the proxy,
			// the listings or the send skips this line, and only its message is printed below.
			WriteLine2(Resources.strDiagnostic_log_is_successfully_sent);
		}
		catch (Exception ex)
		{
			ConsoleWriter.WriteError(ex.Message);
		}
	}

	string PrepareDiagnosticLogMsg(CommandParameter smtpPass, CommandParameter smtpServer)
	{
		// The body holds an optional server line followed by the password line. For example,
		// server " mail01 " and password "pw" give the formatted server line for "mail01", then
		// "pw". With neither parameter set, the body is a single empty line.
		string value = smtpPass.IsFilled() ? smtpPass.GetString() : string.Empty;
		string value2;
		if (smtpServer.IsFilled())
		{
			// A server value made only of whitespace passes this check but trims to empty. It is
			// then dropped by the check below, so no server line is written.
			value2 = !string.IsNullOrEmpty(smtpServer.GetString()) ? smtpServer.GetString().Trim() : string.Empty;
		}
		else
		{
			value2 = string.Empty;
		}
		StringBuilder stringBuilder = new StringBuilder();
		if (!string.IsNullOrEmpty(value2))
		{
			stringBuilder.AppendLine(string.Format(Resources.strSMTP_server_address_is, new object[]
			{
				value2
			}));
		}
		stringBuilder.AppendLine(value);
		return stringBuilder.ToString();
	}

	string ListCloudFiles(BaseConnection conn, bool isEncrypted)
	{
		// This path is returned in every case that does not throw, including a missing cloud
		// folder, so the caller always gets a file name to attach.
		string text = PathHelper.GetTempFilePath();
		CloudFolder cloudDestinationFolder = conn.GetCloudDestinationFolder(conn.GetBackupPrefix(isEncrypted));
		// Label for progress output, e.g. display name "Store", delimiter "/" and prefix
		// "TALLETOR/" give "Store/TALLETOR/".
		string text2 = conn.DisplayName + conn.Delimeter + (isEncrypted ? conn.EncryptedBackupPrefix : conn.BackupPrefix);
		try
		{
			long num = 0L;
			WriteLineFormat(Resources.strProcessing_started_for, new object[]
			{
				text2
			});
			Console.WriteLine(Resources.strConnectionD_Processing, text2);
			// Starts the counter line at 0. The loop below redraws it in place.
			Console.WriteLine(Resources.strItemsC_Processing, num);
			using (LogFileWriter streamWriter = new LogFileWriter(text))
			{
				// Writes one cloud file path per line and increases the running count for each
				// file.
				foreach (string value in cloudDestinationFolder.GetCloudFilesRecursively(null))
				{
					num += 1L;
					((TextWriter)streamWriter).WriteLine(value);
					// Moves the cursor up one row so that the next WriteLine overwrites the
					// previous count. At row 0 it stays on row 0.
					Console.SetCursorPosition(0, (Console.CursorTop == 0) ? 0 : (Console.CursorTop - 1));
					Console.WriteLine(Resources.strItemsC_Processing, num);
				}
				((TextWriter)streamWriter).Flush();
				WriteLineFormat(Resources.strProcessing_completed_for, new object[]
				{
					text2
				});
			}
		}
		catch (DirectoryNotFoundException)
		{
			// A missing cloud folder is reported as a completed run, not as an error. Any other
			// exception propagates to RunCommand's handler.
			WriteLineFormat(Resources.strProcessing_completed_for, new object[]
			{
				text2
			});
		}
		return text;
	}

	IEnumerable<Tuple<string, string>> GetConnectionAttachments(string key)
	{
		// The browser is disposed only after both items have been yielded, or when the consumer
		// stops enumerating.
		using (ArchiveBrowser browser = new ArchiveBrowser())
		{
			AccountItem account = browser.GetItem<AccountItem>(key, null);
			BaseConnection conn = ((ConnectionWrapper)account).GetConnection();
			// The first item is the plain-prefix listing and the second is the encrypted one. The
			// friendly name uses the prefix with trailing delimiter characters trimmed, so prefix
			// "Data/" with delimiter "/" gives "Data".
			yield return new Tuple<string, string>(ListCloudFiles(conn, false), string.Format(Resources.strFriendlyLogFilenamePart, conn.DisplayName,
				conn.BackupPrefix.TrimEnd(conn.Delimeter.ToCharArray())));
			yield return new Tuple<string, string>(ListCloudFiles(conn, true), string.Format(Resources.strFriendlyLogFilenamePart, conn.DisplayName,
				conn.EncryptedBackupPrefix.TrimEnd(conn.Delimeter.ToCharArray())));
		}
	}
}
