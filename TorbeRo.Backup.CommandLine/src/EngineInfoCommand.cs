/*
 * Prints engine and installation details: product name, engine version, either the MBS product
 * type and owner id or the edition, the entry executable path, the service name and live status,
 * and the settings, database and log locations. Run replaces the inherited Run, and the master
 * password is disallowed.
 */
using System.Reflection;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Utils;

public class EngineInfoCommand : CommandBase
{
	public override CommandParameter GetParameter()
	{
		return new CommandParameter(StringTable.Text201(), StringTable.Text202());
	}

	protected override string GetCommandName
	{
		get
		{
			return StringTable.Text203();
		}
	}

	/// <summary>
	/// Sets the help text and prepares parameters, then stops early when HandleNoArguments reports
	/// it handled the call.
	/// </summary>
	public override void Run(string[] args)
	{
		ParameterList.SetHelp(GetCommandName);
		PrepareRun();
		if (HandleNoArguments(args, false))
		{
			return;
		}

		WriteNewLine();
		WriteLineFormat(StringTable.Text204(), new object[] { EngineSettings.ProductName });
		WriteLineFormat(StringTable.Text205(), new object[] { EngineSettings.GetEngineVersion() });

		// IsMbs selects exactly one of the two identity outputs.
		if (ProductSettings.GetOptions().IsMbs)
		{
			WriteLineFormat(StringTable.Text206(), new object[] { EngineSettings.GetMBSProductType().ToString() });
			WriteLine2(StringTable.Text207() + EngineSettings.SGOwnerID.ToString());
		}
		else
			WriteLineFormat(StringTable.Text208(), new object[] { TordaFenBackupConfig.Edition });
		WriteLineFormat(StringTable.Text209(), new object[] { PathHelper.NormalizePath(Assembly.GetEntryAssembly().Location) });
		WriteLineFormat(StringTable.Text210(), new object[] { EngineSettings.ServiceName });
		// Status is queried for the configured service name each time the command runs.
		WriteLineFormat(StringTable.Text211(), new object[] { ServiceController2.GetStatus(EngineSettings.ServiceName) });
		WriteLineFormat(StringTable.Text212(), new object[] { EngineSettings.DefaultSettingsFolder });
		WriteLineFormat(StringTable.Text213(), new object[] { EngineSettings.CurrentDatabaseFilePath });
		WriteLineFormat(StringTable.Text214(), new object[] { EngineSettings.Instance.LogFolder });
	}

	protected override bool AllowsMasterPassword
	{
		get
		{
			return false;
		}
	}

	protected override void PrepareRun()
	{
		SetDestinationPath(StringTable.Text0());
	}
}
