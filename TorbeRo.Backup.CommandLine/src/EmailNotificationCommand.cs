/*
 * Writes e-mail notification settings into EngineSettings.Instance.NotificationSettings and saves
 * them. PrepareRun registers one option per setting. CheckMasterPassword then requires a
 * well-formed address and enforces the product's SMTP-only restriction. RunCommand copies each
 * provided option into the settings and echoes it, then calls EngineSettings.Save once. Options
 * that were not provided leave the stored values unchanged; only the address is always
 * overwritten.
 */
using System;
using System.Text.RegularExpressions;
using App.Strings;
using TorbeRo.Backup.Engine;

internal class EmailNotificationCommand : CommandBase
{
	private CommandParameter emailOption;
	private CommandParameter userNameOption;
	private CommandParameter useSmtpOption;
	private CommandParameter serverOption;
	private CommandParameter portOption;
	private CommandParameter emailFromOption;
	private CommandParameter useSslOption;
	private CommandParameter requiresAuthOption;
	private CommandParameter smtpUserOption;
	private CommandParameter smtpPasswordOption;

	public new CommandParameter GetDefaultAccount()
	{
		return new CommandParameter(StringTable.Text161(), StringTable.Text162() + Environment.NewLine);
	}

	public override CommandParameter GetParameter()
	{
		return new CommandParameter(StringTable.Text161(), StringTable.Text163());
	}

	protected override string GetCommandName
	{
		get
		{
			return StringTable.Text164();
		}
	}

	protected override void RunCommand()
	{
		// Assigned without a check, because CheckMasterPassword has already rejected a missing or
		// malformed address.
		EngineSettings.Instance.NotificationSettings.Email = emailOption.GetValue();
		WriteFormat(StringTable.Text165(), new object[] { emailOption.GetValue() });
		if (userNameOption.IsProvided())
		{
			EngineSettings.Instance.NotificationSettings.UserName = userNameOption.GetValue();
			WriteFormat(StringTable.Text166(), new object[] { userNameOption.GetValue() });
		}
		if (useSmtpOption.IsProvided())
		{
			// Unlike the SSL and authentication switches, this boolean is applied without a
			// ValidateBool check.
			EngineSettings.Instance.NotificationSettings.UseSMTPServer = useSmtpOption.GetBool();
			WriteFormat(StringTable.Text167(), new object[] { useSmtpOption.GetBool() });
		}
		if (serverOption.IsProvided())
		{
			EngineSettings.Instance.NotificationSettings.Server = serverOption.GetValue();
			WriteFormat(StringTable.Text168(), new object[] { serverOption.GetValue() });
		}
		// Port, SSL and authentication values are applied only when provided and passing
		// ValidateInt or ValidateBool. A provided but invalid value is not applied, and the
		// remaining options are still processed.
		if (portOption.IsProvided() && portOption.ValidateInt(true))
		{
			EngineSettings.Instance.NotificationSettings.Port = portOption.GetInt();
			WriteFormat(StringTable.Text169(), new object[] { EngineSettings.Instance.NotificationSettings.Port });
		}
		if (emailFromOption.IsProvided())
		{
			EngineSettings.Instance.NotificationSettings.EmailFrom = emailFromOption.GetValue();
			WriteFormat(StringTable.Text170(), new object[] { emailFromOption.GetValue() });
		}
		if (useSslOption.IsProvided() && useSslOption.ValidateBool(true))
		{
			EngineSettings.Instance.NotificationSettings.UseSSL = useSslOption.GetBool();
			WriteFormat(StringTable.Text171(), new object[] { EngineSettings.Instance.NotificationSettings.UseSSL });
		}
		if (requiresAuthOption.IsProvided() && requiresAuthOption.ValidateBool(true))
		{
			EngineSettings.Instance.NotificationSettings.SMTPRequiresAuthentication = requiresAuthOption.GetBool();
			WriteFormat(StringTable.Text172(), new object[] { EngineSettings.Instance.NotificationSettings.SMTPRequiresAuthentication });
		}
		if (smtpUserOption.IsProvided())
		{
			EngineSettings.Instance.NotificationSettings.SMTPUser = smtpUserOption.GetValue();
			WriteFormat(StringTable.Text173(), new object[] { EngineSettings.Instance.NotificationSettings.SMTPUser });
		}
		// The password is stored but never echoed; a fixed message is written in its place.
		if (smtpPasswordOption.IsProvided())
		{
			EngineSettings.Instance.NotificationSettings.SMTPPassword = smtpPasswordOption.GetValue();
			base.Write2(StringTable.Text174());
		}
		// A single save after all assignments persists every change made above.
		EngineSettings.Save();
		Connection();
	}

	protected override void PrepareRun()
	{
		emailOption = new CommandParameter(StringTable.Text175(), StringTable.Text176());
		ParameterList.Add(emailOption);
		userNameOption = new CommandParameter(StringTable.Text177(), StringTable.Text178());
		ParameterList.Add(userNameOption);
		useSmtpOption = new CommandParameter(StringTable.Text179(), StringTable.Text180(), StringTable.Text133());
		ParameterList.Add(useSmtpOption);
		serverOption = new CommandParameter(StringTable.Text181(), StringTable.Text182());
		ParameterList.Add(serverOption);
		portOption = new CommandParameter(StringTable.Text183(), StringTable.Text184());
		ParameterList.Add(portOption);
		emailFromOption = new CommandParameter(StringTable.Text185(), StringTable.Text186());
		ParameterList.Add(emailFromOption);
		useSslOption = new CommandParameter(StringTable.Text187(), StringTable.Text188(), StringTable.Text109());
		ParameterList.Add(useSslOption);
		requiresAuthOption = new CommandParameter(StringTable.Text189(), StringTable.Text190(), StringTable.Text109());
		ParameterList.Add(requiresAuthOption);
		smtpUserOption = new CommandParameter(StringTable.Text191(), StringTable.Text192());
		ParameterList.Add(smtpUserOption);
		smtpPasswordOption = new CommandParameter(StringTable.Text193(), StringTable.Text194());
		smtpPasswordOption.SetPassword(true);
		ParameterList.Add(smtpPasswordOption);
		InitializeCommonParameters();
		base.PrepareRun();
	}

	/// <summary>
	/// Runs the base check first, then the e-mail rules. The effective SMTP setting is the option
	/// value when given, else the stored setting. When product options demand SMTP-only
	/// notification, a false effective value fails. For example, with the stored setting true and
	/// no SMTP option, the check passes.
	/// </summary>
	protected override bool CheckMasterPassword()
	{
		if (!base.CheckMasterPassword())
		{
			return false;
		}
		if (!emailOption.IsProvided())
		{
			ConsoleWriter.WriteError(StringTable.Text195(), new string[0]);
			return false;
		}
		// Validity comes from Write2, a regular-expression match against the pattern held in
		// StringTable.Text198.
		bool isValidEmail = Write2(emailOption.GetValue());
		if (emailOption.IsProvided() && !isValidEmail)
		{
			ConsoleWriter.WriteError(StringTable.Text196(), new string[0]);
			return false;
		}
		bool useSmtp = EngineSettings.Instance.NotificationSettings.UseSMTPServer;
		if (useSmtpOption.IsProvided())
		{
			useSmtp = useSmtpOption.GetBool();
		}
		if (ProductSettings.GetOptions().SMTPNotificationOnly && !useSmtp)
		{
			ConsoleWriter.WriteError(StringTable.Text197(), new string[0]);
			return false;
		}
		return true;
	}

	public new void Connection()
	{
	}

	/// <summary>
	/// Builds a new Regex from the pattern on every call. IsMatch succeeds on a match anywhere in
	/// email unless the pattern itself is anchored.
	/// </summary>
	internal new static bool Write2(string email)
	{
		Regex regex = new Regex(StringTable.Text198());
		return regex.IsMatch(email);
	}
}
